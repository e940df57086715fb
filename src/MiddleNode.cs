using System.Collections.Generic;

/// <summary>
/// A position in the MiddleTree search. -99 in winner means "not a leaf" (leaves are scored at the
/// depth limit or on a wipe-out), and in subgameWinner "not yet evaluated".
/// </summary>
public class MiddleNode
{
    public int depth; // Plies below the root, which sits at depth 0.
    public int[] previousMove; // The move that led here, [x, y]; null for the root or a pass.
    public char[,] board;
    public string turn; // The side to move, "white" or "black".
    public bool maxDepthReached;
    public int winner = -99;
    public int subgameWinner = -99;
    public List<MiddleNode> children = new List<MiddleNode>();
}
