/// <summary>
/// EarlyTree with the count of the opponent's legal moves at each leaf in place of the AI's frontier
/// discs.
/// </summary>
public class EarlyTree2 : EarlyTree
{
    public EarlyTree2(char[,] inputBoard, string turn, int depth) : base(inputBoard, turn, depth)
    {
    }

    protected override int LeafCount(char[,] board)
    {
        string opponent = "white";
        if (AIPlayer == "white")
        {
            opponent = "black";
        }
        return TreeHelper.FindAllLegalMoves(board, opponent).Count;
    }
}
