using System.Collections.Generic;
using UnityEngine;

// The legal-move search as a component on the ScriptHolder, for the AI scripts. The rules are TreeHelper's.
public class FindLegalMoves : MonoBehaviour
{
    public List<int[]> FindAllLegalMoves(char[,] board, string AIPlayer)
    {
        return TreeHelper.FindAllLegalMoves(board, AIPlayer);
    }
}
