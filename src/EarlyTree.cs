using System.Collections.Generic;

/// <summary>
/// A depth-limited minimax tree for the early game. Leaves are scored as in MiddleTree, by stable
/// discs, and also counted by LeafCount, here the AI's frontier discs: between children of equal
/// score the AI takes the one with the lower count and the opponent the one with the higher.
/// </summary>
public class EarlyTree
{
    public EarlyNode root;
    public int numberNodes;
    protected string AIPlayer; // The side the AI plays, which moves at the root.
    public int maxDepthChecked; // The depth of the deepest leaf scored.
    public int maxDepth;

    public EarlyTree(char[,] inputBoard, string turn, int depth)
    {
        maxDepth = depth;
        AIPlayer = turn;
        root = CreateNewNode(inputBoard, turn, null, 0);
    }

    private EarlyNode CreateNewNode(char[,] inputBoard, string turn, int[] move, int depth)
    {
        numberNodes++;

        EarlyNode newNode = new EarlyNode();
        newNode.depth = depth;
        newNode.previousMove = move;
        newNode.board = TreeHelper.DeepCopyBoard(inputBoard);
        newNode.turn = turn;
        Grow(newNode);
        return newNode;
    }

    // Scores a board holding one colour only, or a leaf at maxDepth; otherwise adds a child for each
    // legal move, or a single pass child, and builds below them.
    private void Grow(EarlyNode node)
    {
        string winningPlayer = TreeHelper.EarlyGameOver(node.board);
        if (winningPlayer != null || node.depth >= maxDepth)
        {
            if (winningPlayer != null)
            {
                node.subgameWinner = winningPlayer == AIPlayer ? 100 : -100;
            }
            else
            {
                int[] tempScore = TreeHelper.SetStableDiscScore(node.board); // [white, black]
                node.subgameWinner = AIPlayer == "white" ? tempScore[0] - tempScore[1] : tempScore[1] - tempScore[0];
            }
            node.subgameCount = LeafCount(node.board);
            return;
        }

        string nextTurn = "white";
        if (node.turn == "white")
        {
            nextTurn = "black";
        }

        List<int[]> allLegalMoves = TreeHelper.FindAllLegalMoves(node.board, node.turn);
        if (allLegalMoves.Count == 0)
        {
            node.children.Add(CreateNewNode(node.board, nextTurn, null, node.depth + 1));
        }
        for (int i = 0; i < allLegalMoves.Count; i++)
        {
            node.children.Add(CreateNewNode(TreeHelper.ReturnBoardAfterMove(node.board, allLegalMoves[i][0], allLegalMoves[i][1], node.turn), nextTurn, allLegalMoves[i], node.depth + 1));
        }
    }

    protected virtual int LeafCount(char[,] board)
    {
        return TreeHelper.FrontierScore(board, AIPlayer);
    }

    /// <summary>
    /// The move of the first root child whose score and count equal the root's, passing over a move
    /// next to a corner while another such child remains; null when no move fits, as on a pass.
    /// </summary>
    public int[] BestPath()
    {
        CheckSubgames(root);

        int[] bestMove = null;
        for (int i = 0; i < root.children.Count; i++)
        {
            EarlyNode child = root.children[i];
            if (child.subgameWinner == root.subgameWinner && child.subgameCount == root.subgameCount && (bestMove == null || TreeHelper.BadCorner(bestMove)))
            {
                bestMove = child.previousMove;
            }
        }
        return bestMove;
    }

    // Minimax on the score, the count breaking ties; every node is worked out again, so a deeper
    // tree needs nothing cleared first.
    private void CheckSubgames(EarlyNode node)
    {
        if (node.children.Count == 0)
        {
            if (node.depth > maxDepthChecked)
            {
                maxDepthChecked = node.depth;
            }
            return;
        }

        // sign turns the opponent's minimum into a maximum.
        int sign = node.turn == AIPlayer ? 1 : -1;
        EarlyNode best = null;
        for (int i = 0; i < node.children.Count; i++)
        {
            EarlyNode child = node.children[i];
            CheckSubgames(child);
            if (best == null || sign * child.subgameWinner > sign * best.subgameWinner || (child.subgameWinner == best.subgameWinner && sign * child.subgameCount < sign * best.subgameCount))
            {
                best = child;
            }
        }
        node.subgameWinner = best.subgameWinner;
        node.subgameCount = best.subgameCount;
    }

    // One ply deeper: each leaf is built on from its own board.
    public void AddLevel()
    {
        maxDepth++;
        Add1Level(root);
    }

    private void Add1Level(EarlyNode node)
    {
        if (node.children.Count == 0)
        {
            Grow(node);
            return;
        }
        for (int i = 0; i < node.children.Count; i++)
        {
            Add1Level(node.children[i]);
        }
    }
}
