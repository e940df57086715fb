using UnityEngine;
using TMPro;

// Sets a new game going when the scene starts: the four opening discs, black to move, and the settings that hide texts.
public class NewGame : MonoBehaviour
{
    void Start()
    {
        PlacePiece placePiece = GameObject.Find("Board").GetComponent<PlacePiece>();

        // Each Place hands the turn over, so after the four opening discs it is back to black, with "Black's Turn" shown.
        placePiece.firstFour = true;
        placePiece.turn = 'b';
        placePiece.Place(3, 3, 'w');
        placePiece.Place(4, 4, 'w');
        placePiece.Place(3, 4, 'b');
        placePiece.Place(4, 3, 'b');
        placePiece.firstFour = false;

        //apply declared variables (Settings Screen)
        if (placePiece.TurnToggleValue())
        {
            GameObject.Find("Turn Box").GetComponent<TextMeshProUGUI>().enabled = false;
        }
        if (placePiece.DetailsToggleValue())
        {
            GameObject.Find("Winner Box").GetComponent<TextMeshProUGUI>().enabled = false;
        }

        placePiece.CallFindLegalMoves();
    }
}
