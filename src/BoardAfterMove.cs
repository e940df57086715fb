using UnityEngine;

// The board after a move, as a component on the ScriptHolder, for the AI scripts. The rules are TreeHelper's.
public class BoardAfterMove : MonoBehaviour
{
    public char[,] ReturnBoardAfterMove(char[,] old_board, int x, int y, string AIPlayer)
    {
        return TreeHelper.ReturnBoardAfterMove(old_board, x, y, AIPlayer);
    }
}
