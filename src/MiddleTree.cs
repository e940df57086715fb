using System.Collections.Generic;
using UnityEngine;

// pay attention to the encapsulation, only use "public" where necessary, "private" otherwise.
/// <summary>
/// A tree for use in the minimax algorithm, used to make moves in Othello.
/// </summary>
/// 
public class MiddleTree
{
    /// <summary>
    /// Each node owns a copy of its board, so children never alter a parent's board or the board
    /// passed in by the game.
    /// </summary>
    public MiddleNode root;
    public int numberNodes;
    private string AIPlayer; // Stores the player char that the AI is representing
    public int maxDepthChecked; // debugging tool
    public int maxDepth = 5; //The maximum depth of the tree, default to 5.

    /// <summary>
    /// depth counts plies below the root; the root sits at depth 0, so a depth of 5 scores nodes
    /// five moves ahead. turn must be "white" or "black", and the AI is taken to be the side that
    /// moves at the root.
    /// </summary>
    public MiddleTree(char[,] inputBoard, string turn, int depth) // InputBoard is the board state of the main game, turn represends the next player to place a piece.
    {
        maxDepth = depth;
        AIPlayer = turn;
        root = CreateNewNode(inputBoard, turn, null, -1);
    }

    /// <summary>
    /// Builds the whole subtree below this position at once, so node count grows with the branching
    /// factor to the power of maxDepth. Pass move as null for the root or for a forced pass.
    /// </summary>
    private MiddleNode CreateNewNode(char[,] inputBoard, string turn, int[] move, int parentDepth)
    {
        numberNodes++; // Debugging tool.      

        MiddleNode newNode = new MiddleNode();

        newNode.depth = parentDepth + 1;
        newNode.previousMove = move;

        char[,] tempBoard = TreeHelper.DeepCopyBoard(inputBoard);
        newNode.board = tempBoard;

        newNode.turn = turn;

        List<int[]> allLegalMoves = TreeHelper.FindAllLegalMoves(tempBoard, turn);

        // Any turn other than "white" is treated as black, so the next player is white.
        string nextTurn = "white";
        if (turn == "white")
        {
            nextTurn = "black";
        }

        // Max board depth reached, return rating of node.
        if (newNode.depth >= maxDepth)
        {
            newNode.maxDepthReached = true;
        }
        // Depth is checked before the empty-move case, so a leaf at maxDepth is scored by stable
        // discs even when neither side could move there.
        if (newNode.maxDepthReached)
        {
            int[] tempScore = TreeHelper.SetStableDiscScore(tempBoard); // Rates node using stable disc scoring algorithm     
            int white = tempScore[0];
            int black = tempScore[1];

            // Returns the node with a rating depending on who the AI player is.
            if (AIPlayer == "white")
            {
                newNode.winner = white - black;            
            }
            if (AIPlayer == "black")
            {
                newNode.winner = black - white;              
            }
            return newNode;
        }

        // if there are no legal moves
        if (allLegalMoves.Count == 0)
        {
            // EarlyGameOver returns null unless only one colour is on the board, so a board with
            // both colours and no move for this side falls through to a pass.
            string winningPlayer = TreeHelper.EarlyGameOver(tempBoard);

            //Check if only one color remains on the board, if the AI is the winning player, it returns a max score, if the opponent is the winning player, it returns a min score.
            if (winningPlayer == "white" && AIPlayer == "white" || winningPlayer == "black" && AIPlayer == "black")
            {
                // A wipe-out is scored 100 or -100, outside the -64 to 64 range of stable-disc
                // scores, so it always ranks above or below any scored leaf. It is set in winner,
                // as on a depth-limit leaf, so it is scored again after ClearSubgames.
                newNode.winner = 100;
                return newNode;
            }
            else if (winningPlayer == "white" && AIPlayer == "black" || winningPlayer == "black" && AIPlayer == "white")
            {
                newNode.winner = -100;
                return newNode;
            }

            //Otherwise, pass the turn and create a node for the other player.
            newNode.children.Add(CreateNewNode(tempBoard, nextTurn, null, newNode.depth));
            return newNode;
        }

        // Loops through all legal moves, adding them as child nodes and recursively calling the method.
        for (int i = 0; i < allLegalMoves.Count; i++)
        {
            // Each child gets its own move array, so previousMove values stay separate between
            // children.
            int[] tempMove = new int[2];
            tempMove[0] = allLegalMoves[i][0]; // Format of the move, [x, y].
            tempMove[1] = allLegalMoves[i][1];
            newNode.children.Add(CreateNewNode(TreeHelper.ReturnBoardAfterMove(tempBoard, allLegalMoves[i][0], allLegalMoves[i][1], turn), nextTurn, tempMove, newNode.depth));
        }

        return newNode;
    }

    /// <summary>
    /// Returns null when the root has no children or when no child matches the root's value, for
    /// example when the only child is a pass. Callers must handle null.
    /// </summary>
    public int[] BestPath() // Look through the children of the root and return the move of the most favourable child
    {
        bool unfinished = false;

        //After creating the tree, check if any subgames are unfinished
        for (int i = 0; i < root.children.Count; i++)
        {
            // -99 is the marker for "not yet evaluated". The same value is used in winner to mean
            // "not a leaf".
            if (root.children[i].subgameWinner == -99)
            {
                unfinished = true;
            }
        }

        // If there are any unfinished subgames, calculate the optimal move for each.
        if (unfinished)
        {
            CheckSubgames(root);
        }

        // Compares root to its children, returning the move of the child with the expected outcome.
        for (int i = 0; i < root.children.Count; i++)
        {
            // Takes the first child in board scan order whose value equals the root's, so ties go
            // to the lowest x, then the lowest y.
            if (root.subgameWinner == root.children[i].subgameWinner)
            {
                return root.children[i].previousMove;
            }
        }

        //should never reach this, occurs only when children are not checked.
        return null;
    }

    /// <summary>
    /// Minimax: the node takes the highest child value on the AI's turn and the lowest child value
    /// on the opponent's turn.
    /// </summary>
    private void CheckSubgames(MiddleNode root)
    {

        // If the node has a win condition, set its subgame winner to its normalized score.
        if (root.winner != -99)
        {
            // Only leaves set winner: depth-limit leaves and wipe-outs.
            root.subgameWinner = root.winner;

            //debugging - used only to check the max depth reached.
            if (root.depth > maxDepthChecked)
            {
                maxDepthChecked = root.depth;
            }
            return;
        }

        //Otherwise, check all the children to determine their subgame winner.
        for (int i = 0; i < root.children.Count; i++)
        {
            if (root.children[i].subgameWinner == -99)
            {
                CheckSubgames(root.children[i]);
            }
        }

        // if the turn is the player's, choose the highest of the subgame winners.
        if (root.turn == AIPlayer)
        {
            // The starting value is below every score, wipe-out losses included, so the node
            // always takes a child's value.
            int highest = int.MinValue;
            for (int i = 0; i < root.children.Count; i++)
            {
                if (root.children[i].subgameWinner > highest)
                {
                    highest = root.children[i].subgameWinner;
                    root.subgameWinner = root.children[i].subgameWinner;
                }
            }
            return;
        }

        // if the turn is the opponent's, choose the lowest of the subgame winners. (Assuming worst case scenario)
        int lowest = int.MaxValue;
        for (int i = 0; i < root.children.Count; i++)
        {
            if (root.children[i].subgameWinner < lowest)
            {
                lowest = root.children[i].subgameWinner;
                root.subgameWinner = root.children[i].subgameWinner;
            }
        }
    }

    /// <summary>
    /// The subgame values are cleared first because they were computed for the old depth and would
    /// block CheckSubgames from recomputing.
    /// </summary>
    public void AddLevel()
    {
        ClearSubgames(root);
        maxDepthChecked = 0;
        maxDepth++;
        // maxDepth is raised before the rebuild, so CreateNewNode treats the old leaves as inner
        // nodes and grows them one ply deeper.
        Add1Level(root);
    }

    private void Add1Level(MiddleNode currentRoot)
    {
        // Go to the bottom of the tree
        if (currentRoot.depth < maxDepth - 2)
        {
            for (int i = 0; i < currentRoot.children.Count; i++)
            {
                Add1Level(currentRoot.children[i]);
            }
            return;
        }

        for (int i = 0; i < currentRoot.children.Count; i++)
        {
            // Passing depth - 1 as the parent depth keeps the rebuilt child at the same depth as
            // the node it replaces.
            currentRoot.children[i] = CreateNewNode(currentRoot.children[i].board, currentRoot.children[i].turn, currentRoot.children[i].previousMove, currentRoot.children[i].depth - 1);
        }
    }

    /// <summary>
    /// Stops at leaves, which have winner set, so CheckSubgames scores them again from it.
    /// </summary>
    private void ClearSubgames(MiddleNode root)
    {
        root.subgameWinner = -99;
        if (root.winner == -99)
        {
            for (int i = 0; i < root.children.Count; i++)
            {
                ClearSubgames(root.children[i]);
            }
        }
    }
}
