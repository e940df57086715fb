using System.Collections.Generic;

/// <summary>
/// A position in the EarlyTree and EarlyTree2 searches. subgameWinner is the score from here and
/// subgameCount the count that breaks ties between equal scores, both taken from the chosen child,
/// or set at a leaf.
/// </summary>
public class EarlyNode
{
    public int depth; // Plies below the root, which sits at depth 0.
    public int[] previousMove; // The move that led here, [x, y]; null for the root or a pass.
    public char[,] board;
    public string turn; // The side to move, "white" or "black".
    public int subgameWinner;
    public int subgameCount;
    public List<EarlyNode> children = new List<EarlyNode>();

    // EarlyTree counts the AI's frontier discs.
    public int subgameFrontiers
    {
        get { return subgameCount; }
    }

    // EarlyTree2 counts the opponent's legal moves.
    public int subgameEnemyMoves
    {
        get { return subgameCount; }
    }
}
