using UnityEngine;

// The computer opponent: which side it plays and at what level, and the start of its move.
public class AI : MonoBehaviour
{
    /// <summary>
    /// "white" or "black" is the side the computer plays; anything else means two people play.
    /// </summary>
    public string AIPlayer;
    public int level = 3; // 3 to 7.

    // Called by PlacePiece when it is the computer's turn; hands the live board to the chosen level.
    public void AIMoveStarter()
    {
        char[,] board = GameObject.Find("Board").GetComponent<PlacePiece>().ReturnBoard();

        switch (level)
        {
            case 3:
                GameObject.Find("ScriptHolder").GetComponent<Level3AI>().Level3AIMove(board, AIPlayer);
                break;
            case 4:
                GameObject.Find("ScriptHolder").GetComponent<Level4AI>().Level4AIMove(board, AIPlayer);
                break;
            case 5:
                GameObject.Find("ScriptHolder").GetComponent<Level5AI>().Level5AIMove(board, AIPlayer);
                break;
            case 6:
                GameObject.Find("ScriptHolder").GetComponent<Level6AI>().Level6AIMove(board, AIPlayer);
                break;
            case 7:
                GameObject.Find("ScriptHolder").GetComponent<Level7AI>().Level7AIMove(board, AIPlayer);
                break;
        }
    }
}
