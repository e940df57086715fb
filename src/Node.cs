using System.Collections.Generic;

/// <summary>
/// A position in the Tree search. winner is set only where the game is over, and subgameWinner once
/// the result of the game from here is known: "white", "black" or "tie", null while not yet known.
/// </summary>
public class Node
{
    public int[] previousMove; // The move that led here, [x, y]; null for the root or a pass.
    public string turn; // The side to move, "white" or "black".
    public bool gameOver;
    public string winner;
    public string subgameWinner;
    public List<Node> children = new List<Node>();
}
