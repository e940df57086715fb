/*
 * Picks and plays a move for the AI by passing its legal moves through fixed rules in order. A
 * corner is taken at once. Diagonal squares beside an empty corner are dropped unless nothing else
 * remains. Edge moves that the opponent cannot flip back and that leave no gaps are scored by edge
 * pieces gained, and the best is played. Otherwise the interior move leaving the fewest exposed AI
 * pieces is played, with a penalty next to the edge. Legal moves and simulated boards come from
 * FindLegalMoves and BoardAfterMove on ScriptHolder, and PlacePiece on Board plays the chosen
 * square.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level3AI : MonoBehaviour
{
    /// <summary>
    /// Each legal move is an int array holding the two board indices. The last step reads index 0
    /// of the list, so the method expects at least one legal move. Each path ends in a single Place
    /// call and a return.
    /// </summary>
    public void Level3AIMove(char[,] board, string AIPlayer)
    {
        List<int[]> allLegalMoves;
        // Any AIPlayer other than "white" plays 'b'.
        char playerPiece = 'b';
        if (AIPlayer == "white")
        {
            playerPiece = 'w';
        }


        allLegalMoves = GameObject.Find("ScriptHolder").GetComponent<FindLegalMoves>().FindAllLegalMoves(board, AIPlayer);

        //if a corner move is avilable, it takes it

        for (int i = 0; i < allLegalMoves.Count; i++)
        {
            // Corners are checked before any filtering, so one is played even when a later rule
            // would drop it. The first corner in list order wins.
            if ((allLegalMoves[i][0] == 0 && allLegalMoves[i][1] == 0) || (allLegalMoves[i][0] == 0 && allLegalMoves[i][1] == 7) || (allLegalMoves[i][0] == 7 && allLegalMoves[i][1] == 0) || (allLegalMoves[i][0] == 7 && allLegalMoves[i][1] == 7))
            {
                GameObject.Find("Board").GetComponent<PlacePiece>().Place(allLegalMoves[i][0], allLegalMoves[i][1], playerPiece);
                return;
            }
        }

        // tempMoves copies the references, so Remove below finds the same array objects by
        // reference and leaves allLegalMoves itself unchanged.
        List<int[]> tempMoves = new List<int[]>();
        for (int i = 0; i < allLegalMoves.Count; i++)
        {
            tempMoves.Add(allLegalMoves[i]);
        }
        for (int i = 0; i < allLegalMoves.Count; i++)
        {
            if (IsXNoCorner(allLegalMoves[i], board))
            {
                tempMoves.Remove(allLegalMoves[i]);
            }
        }
        // If every move is a diagonal square beside an empty corner, this filter is dropped and
        // the full list is kept, so something is always left to play.
        if (tempMoves.Count != 0)
        {
            allLegalMoves = tempMoves;
        }

        // No corner can remain after the first step. Each edge move therefore lies on exactly one
        // edge, at position 1 to 6 along it, and BadSpacing relies on this.
        List<int[]> edgeLegalMoves = new List<int[]>();
        for (int i = 0; i < allLegalMoves.Count; i++)
        {
            if (allLegalMoves[i][0] == 0 || allLegalMoves[i][0] == 7 || allLegalMoves[i][1] == 0 || allLegalMoves[i][1] == 7)
            {
                edgeLegalMoves.Add(allLegalMoves[i]);
            }
        }

        if (edgeLegalMoves.Count != 0)
        {
            List<int[]> safeEdgeMoves = new List<int[]>();
            for (int i = 0; i < edgeLegalMoves.Count; i++)
            {
                safeEdgeMoves.Add(edgeLegalMoves[i]);
            }
            // Remove does nothing for an array that is already gone, so both filters can loop over
            // the whole of edgeLegalMoves.
            for (int i = 0; i < edgeLegalMoves.Count; i++)
            {
                if (CanTakeBack(edgeLegalMoves[i], board, AIPlayer))
                {
                    safeEdgeMoves.Remove(edgeLegalMoves[i]);
                }
            }

            // The spacing filter runs only if some edge move survives the flip-back test. If it
            // then empties the list, play falls through to the interior moves.
            if (safeEdgeMoves.Count != 0)
            {
                for (int i = 0; i < edgeLegalMoves.Count; i++)
                {
                    if (BadSpacing(edgeLegalMoves[i], board, AIPlayer))
                    {
                        safeEdgeMoves.Remove(edgeLegalMoves[i]);
                    }
                }
            }

            if (safeEdgeMoves.Count != 0)
            {
                for (int i = 0; i < safeEdgeMoves.Count; i++)
                {
                    // Each surviving move is replaced by a new three-element array whose third
                    // slot holds the edge-piece gain. edgeLegalMoves keeps the original
                    // two-element arrays, which the edge removal below matches by reference.
                    safeEdgeMoves[i] = new int[] { safeEdgeMoves[i][0], safeEdgeMoves[i][1], SideMoveScore(board, safeEdgeMoves[i][0], safeEdgeMoves[i][1], AIPlayer) };
                }

                // The highest gain wins. On a tie the earlier move stays, because only a strictly
                // greater score replaces it.
                int[] bestChoice = safeEdgeMoves[0];
                for (int i = 1; i < safeEdgeMoves.Count; i++)
                {
                    if (safeEdgeMoves[i][2] > bestChoice[2])
                    {
                        bestChoice = safeEdgeMoves[i];
                    }
                }

                GameObject.Find("Board").GetComponent<PlacePiece>().Place(bestChoice[0], bestChoice[1], playerPiece);
                return;
            }
        }

        // Edge moves are discarded only when some non-edge move exists. If every remaining move is
        // on an edge, they are all scored by frontier count instead.
        if (edgeLegalMoves.Count < allLegalMoves.Count)
        {
            for (int i = 0; i < edgeLegalMoves.Count; i++)
            {
                allLegalMoves.Remove(edgeLegalMoves[i]);
            }
        }

        for (int i = 0; i < allLegalMoves.Count; i++)
        {
            // The third slot becomes the number of frontier pieces after the move. Lower is better
            // here, the opposite of the edge score.
            allLegalMoves[i] = new int[] { allLegalMoves[i][0], allLegalMoves[i][1], FrontierScore(board, allLegalMoves[i][0], allLegalMoves[i][1], AIPlayer) };
        }

        // Moves beside the edge get 3 added. Leaving 4 frontier pieces from square (1,3) scores 7,
        // so it loses to a move leaving 6 elsewhere.
        int middleReduction = 3;
        for (int i = 0; i < allLegalMoves.Count; i++)
        {
            if (IsMiddleEdge(allLegalMoves[i]))
            {
                allLegalMoves[i][2] += middleReduction;
            }
        }

        // Only a strictly smaller score replaces the choice, so the first of equally scored moves
        // is played.
        int[] bestMove = allLegalMoves[0];
        for (int i = 1; i < allLegalMoves.Count; i++)
        {
            if (allLegalMoves[i][2] < bestMove[2])
            {
                bestMove = allLegalMoves[i];
            }
        }

        GameObject.Find("Board").GetComponent<PlacePiece>().Place(bestMove[0], bestMove[1], playerPiece);
    }


    /// <summary>
    /// True only for the squares (1,1), (1,6), (6,1) and (6,6) while the corner each one touches is
    /// still empty ('\0'). Once that corner is filled, the square counts as an ordinary move.
    /// </summary>
    bool IsXNoCorner(int[] move, char[,] board)
    {
        if (move[0] == 1 && move[1] == 1 && board[0, 0] == '\0')
        {
            return true;
        }
        else if (move[0] == 1 && move[1] == 6 && board[0, 7] == '\0')
        {
            return true;
        }
        else if (move[0] == 6 && move[1] == 1 && board[7, 0] == '\0')
        {
            return true;
        }
        else if (move[0] == 6 && move[1] == 6 && board[7, 7] == '\0')
        {
            return true;
        }
        else
        {
            return false;
        }

    }


    /// <summary>
    /// Plays the move on a simulated board, then each opponent reply on a board of its own. Returns
    /// true if any reply leaves the moved-to square without the AI's piece. Returns false when the
    /// opponent has no reply.
    /// </summary>
    bool CanTakeBack(int[] move, char[,] board, string AIPlayer)
    {
        char[,] tempBoard = GameObject.Find("ScriptHolder").GetComponent<BoardAfterMove>().ReturnBoardAfterMove(board, move[0], move[1], AIPlayer);
        string oppPlayer = "white";
        if (AIPlayer == "white") { oppPlayer = "black"; }
        List<int[]> tempMoves = GameObject.Find("ScriptHolder").GetComponent<FindLegalMoves>().FindAllLegalMoves(tempBoard, oppPlayer);

        if (tempMoves.Count == 0)
        {
            return false;
        }

        List<char[,]> listNewBoards = new List<char[,]>();
        for (int i = 0; i < tempMoves.Count; i++)
        {
            listNewBoards.Add(GameObject.Find("ScriptHolder").GetComponent<BoardAfterMove>().ReturnBoardAfterMove(tempBoard, tempMoves[i][0], tempMoves[i][1], oppPlayer));
        }

        char playerPiece = 'b';
        if (AIPlayer == "white") { playerPiece = 'w'; }
        for (int i = 0; i < listNewBoards.Count; i++)
        {
            if (listNewBoards[i][move[0], move[1]] != playerPiece)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Reads the whole edge line holding the move, after the move is played. The move is not bad
    /// spacing when the line holds a single AI piece or when the new square touches an AI piece
    /// along the line; otherwise it is. Example: on the index-0 edge, playing 3 with AI pieces at 3
    /// and 5 gives a count of 2 and no AI neighbour at 2 or 4, so the result is true.
    /// </summary>
    bool BadSpacing(int[] move, char[,] board, string AIPlayer)
    {

        char[,] tempBoard = GameObject.Find("ScriptHolder").GetComponent<BoardAfterMove>().ReturnBoardAfterMove(board, move[0], move[1], AIPlayer);
        char[] compareSpaces = new char[8];

        // Only one of these four blocks fills the array, because the move is a non-corner edge
        // square.
        if (move[0] == 0)
        { 
            compareSpaces[0] = tempBoard[0, 0];
            compareSpaces[1] = tempBoard[0, 1];
            compareSpaces[2] = tempBoard[0, 2];
            compareSpaces[3] = tempBoard[0, 3];
            compareSpaces[4] = tempBoard[0, 4];
            compareSpaces[5] = tempBoard[0, 5];
            compareSpaces[6] = tempBoard[0, 6];
            compareSpaces[7] = tempBoard[0, 7];
        }
        if (move[0] == 7)
        {
            compareSpaces[0] = tempBoard[7, 0];
            compareSpaces[1] = tempBoard[7, 1];
            compareSpaces[2] = tempBoard[7, 2];
            compareSpaces[3] = tempBoard[7, 3];
            compareSpaces[4] = tempBoard[7, 4];
            compareSpaces[5] = tempBoard[7, 5];
            compareSpaces[6] = tempBoard[7, 6];
            compareSpaces[7] = tempBoard[7, 7];
        }

        if (move[1] == 0)
        {
            compareSpaces[0] = tempBoard[0, 0];
            compareSpaces[1] = tempBoard[1, 0];
            compareSpaces[2] = tempBoard[2, 0];
            compareSpaces[3] = tempBoard[3, 0];
            compareSpaces[4] = tempBoard[4, 0];
            compareSpaces[5] = tempBoard[5, 0];
            compareSpaces[6] = tempBoard[6, 0];
            compareSpaces[7] = tempBoard[7, 0];
        }
        if (move[1] == 7)
        {
            compareSpaces[0] = tempBoard[0, 7];
            compareSpaces[1] = tempBoard[1, 7];
            compareSpaces[2] = tempBoard[2, 7];
            compareSpaces[3] = tempBoard[3, 7];
            compareSpaces[4] = tempBoard[4, 7];
            compareSpaces[5] = tempBoard[5, 7];
            compareSpaces[6] = tempBoard[6, 7];
            compareSpaces[7] = tempBoard[7, 7];
        }

        char playerPiece = 'b';
        if (AIPlayer == "white")
        {
            playerPiece = 'w';
        }

        int comparisonCount = 0;
        for (int i = 0; i < 8; i++)
        {
            if (compareSpaces[i] == playerPiece)
            {
                comparisonCount++;
            }

        }

        //if theres only 1 instance of your piece on the row/col then its not bad spacing
        if (comparisonCount == 1)
        {
            return false;
        }

        //if the row/col has 2 way or more in the row/col and the new piece connects 2 that are horizontal/verticle its not bad spacing
        if (((move[0] == 0 || move[0] == 7) && (compareSpaces[move[1] + 1] == playerPiece || compareSpaces[move[1] - 1] == playerPiece)))
        {
            return false;
        }

        // The same neighbour test for moves on the edges of the second index, where move[0] is
        // between 1 and 6.
        if ((move[1] == 0 || move[1] == 7) && (compareSpaces[move[0] + 1] == playerPiece || compareSpaces[move[0] - 1] == playerPiece))
        {
            return false;
        }

        //return true if all items above are false
        return true;
    }

    /// <summary>
    /// Returns how many AI pieces the move (x, y) adds to the four edges. Example: 5 edge pieces
    /// before the move and 7 after gives 2.
    /// </summary>
    int SideMoveScore(char[,] board, int x, int y, string AIPlayer)
    {
        int oldNumSides = CountSides(board, AIPlayer);
        char[,] tempBoard = GameObject.Find("ScriptHolder").GetComponent<BoardAfterMove>().ReturnBoardAfterMove(board, x, y, AIPlayer);
        int newNumSides = CountSides(tempBoard, AIPlayer);

        return newNumSides - oldNumSides;
    }

    /// <summary>
    /// Sums AI pieces along the outer lines of both indices. A corner piece appears in two loops,
    /// so it counts twice. Any AIPlayer other than "black" counts 'w'.
    /// </summary>
    int CountSides(char[,] board, string AIPlayer)
    {
        int numSides = 0;

        //count top row
        char playerPiece = 'w';
        if (AIPlayer == "black") { playerPiece = 'b'; }

        int xloc = 0;
        for (int yloc = 0; yloc < 8; yloc++)
        {
            if (board[xloc, yloc] == playerPiece)
            {
                numSides++;
            }
        }

        //count bottom row
        xloc = 7;
        for (int yloc = 0; yloc < 8; yloc++)
        {
            if (board[xloc, yloc] == playerPiece)
            {
                numSides++;
            }
        }

        //count left row
        xloc = 0;
        for (int yloc = 0; yloc < 8; yloc++)
        {
            if (board[yloc, xloc] == playerPiece)
            {
                numSides++;
            }
        }

        //count right row
        xloc = 7;
        for (int yloc = 0; yloc < 8; yloc++)
        {
            if (board[yloc, xloc] == playerPiece)
            {
                numSides++;
            }
        }

        return numSides;
    }

    /// <summary>
    /// Counts, on the board after the move, the AI pieces that IsFrontier marks: pieces off the
    /// edge that have at least one empty neighbour.
    /// </summary>
    int FrontierScore(char[,] board, int x, int y, string AIPlayer)
    {
        char[,] tempBoard = GameObject.Find("ScriptHolder").GetComponent<BoardAfterMove>().ReturnBoardAfterMove(board, x, y, AIPlayer);
        int numOfFrontiers = 0;

        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                if (IsFrontier(tempBoard, AIPlayer, i, j))
                {
                    numOfFrontiers++;
                }
            }
        }


        return numOfFrontiers;
    }

    bool IsFrontier(char[,] temp_board, string AIPlayer, int xloc, int yloc)
    {
        char player = 'b';
        if (AIPlayer == "white")
        {
            player = 'w';
        }

        if (temp_board[xloc, yloc] != player)
        {
            return false;
        }
        // Edge squares are excluded first, which also keeps the ±1 lookups below inside the 8 by 8
        // board.
        if (xloc == 0 || xloc == 7 || yloc == 0 || yloc == 7)
        {
            return false;
        }
        if (temp_board[xloc + 1, yloc] == '\0')
        {
            return true;
        }
        if (temp_board[xloc - 1, yloc] == '\0')
        {
            return true;
        }
        if (temp_board[xloc, yloc + 1] == '\0')
        {
            return true;
        }
        if (temp_board[xloc, yloc - 1] == '\0')
        {
            return true;
        }
        if (temp_board[xloc + 1, yloc + 1] == '\0')
        {
            return true;
        }
        if (temp_board[xloc + 1, yloc - 1] == '\0')
        {
            return true;
        }
        if (temp_board[xloc - 1, yloc + 1] == '\0')
        {
            return true;
        }
        if (temp_board[xloc - 1, yloc - 1] == '\0')
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// True for the ring one square inside the edge: any square with an index of 1 or 6 whose other
    /// index is not 0 or 7. (1,3) and (6,6) count; (0,1) and (3,3) do not.
    /// </summary>
    bool IsMiddleEdge(int[] move)
    {
        if ((move[0] == 1 && move[1] != 0 && move[1] != 7) || (move[0] == 6 && move[1] != 0 && move[1] != 7) || (move[1] == 1 && move[0] != 0 && move[0] != 7) || (move[1] == 6 && move[0] != 0 && move[0] != 7))
        {
            return true;
        }
        return false;
    }

}
