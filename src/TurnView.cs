using UnityEngine;
using TMPro;

// The turn view canvas: its two buttons step back and forth through the boards recorded after each move.
public class TurnView : MonoBehaviour
{
    private int shownTurn; // The turn shown, 1 to boardList.Count; 0 while the live game is shown.

    // Called from the turn view's back button. Browsing starts at the newest turn, and only while the board waits for a person or once the game is over.
    public void PreviousTurn()
    {
        PlacePiece placePiece = GameObject.Find("Board").GetComponent<PlacePiece>();
        int turn = shownTurn;
        if (turn == 0)
        {
            if (placePiece.paused && !GameOver())
            {
                return;
            }
            turn = placePiece.boardList.Count;
        }
        if (turn > 1)
        {
            ShowTurn(placePiece, turn - 1);
        }
    }

    // Called from the turn view's next button.
    public void NextTurn()
    {
        if (shownTurn != 0)
        {
            ShowTurn(GameObject.Find("Board").GetComponent<PlacePiece>(), shownTurn + 1);
        }
    }

    // Shows the board of turn n; the board stays paused until the newest turn, the live game, is shown again, and for good once the game is over.
    private void ShowTurn(PlacePiece placePiece, int n)
    {
        char[,] board = placePiece.boardList[n - 1];
        placePiece.ChangeBoard(board);

        // Discs are named "piece" + x + y; each shows its square's colour, and is hidden where the square was still empty.
        foreach (GameObject disc in GameObject.FindGameObjectsWithTag("Piece"))
        {
            char square = board[disc.name[5] - '0', disc.name[6] - '0'];
            disc.GetComponent<SpriteRenderer>().enabled = square != '\0';
            if (square == 'b')
            {
                disc.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("black");
            }
            if (square == 'w')
            {
                disc.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("white");
            }
        }
        GameObject.Find("Turn Box").GetComponent<TextMeshProUGUI>().SetText("Turn " + n.ToString());

        bool newest = n == placePiece.boardList.Count;
        shownTurn = newest ? 0 : n;
        placePiece.paused = !newest || GameOver();
    }

    // PlacePiece shows "Game Over" in the No Move Warning box once neither side can move.
    private bool GameOver()
    {
        return GameObject.Find("No Move Warning").GetComponent<TextMeshProUGUI>().text == "Game Over";
    }
}
