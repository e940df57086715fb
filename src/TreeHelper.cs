using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Helper functions for the Tree minimax algorithm, primarily dealing with game-specific code.
/// </summary>
public static class TreeHelper
{
    /// <summary>
    /// The board is always treated as 8 by 8. '\0' means an empty cell, 'w' a white disc and 'b' a
    /// black disc.
    /// </summary>
    public static char[,] DeepCopyBoard(char[,] inputBoard)
    {
        char[,] tempBoard = new char[8, 8];

        for (int i = 0; i <= 7; i++)
        {
            for (int j = 0; j <= 7; j++)
            {
                tempBoard[i, j] = inputBoard[i, j];
            }
        }
        return tempBoard;
    }

    // Creates a list, calls the check for a legal placement for every space, adding that space if it is legal.
    public static List<int[]> FindAllLegalMoves(char[,] board, string AIPlayer)
    {
        List<int[]> legalMoves = new List<int[]>();
        for (int x = 0; x <= 7; x++)
        {
            for (int y = 0; y <= 7; y++)
            {
                if (CheckLegalPlacement(x, y, board, AIPlayer))
                {
                    legalMoves.Add(new int[2] { x, y });
                }
            }
        }
        return legalMoves;
    }

    // Checks all 8 directions for a piece flip, returns true if any of them do.
    private static bool CheckLegalPlacement(int x, int y, char[,] board, string AIPlayer)
    {
        // An occupied cell can never be a legal move, whatever its neighbours are.
        if (board[x, y] != '\0')
        {
            return false;
        }
        if (CheckOneDirection(x, y, 0, 1, board, AIPlayer) || CheckOneDirection(x, y, 0, -1, board, AIPlayer) || CheckOneDirection(x, y, -1, 0, board, AIPlayer) || CheckOneDirection(x, y, 1, 0, board, AIPlayer) || CheckOneDirection(x, y, 1, 1, board, AIPlayer) || CheckOneDirection(x, y, -1, 1, board, AIPlayer) || CheckOneDirection(x, y, -1, -1, board, AIPlayer) || CheckOneDirection(x, y, 1, -1, board, AIPlayer))
        {
            return true;
        }
        return false;
    }

    // Checks if there exists a piece to be flipped in one direction. Loops until it reaches another piece of the same color.
    private static bool CheckOneDirection(int x, int y, int xdir, int ydir, char[,] board, string AIPlayer)
    {
        char color = 'b';
        if (AIPlayer == "white")
        {
            color = 'w';
        }


        // A step from the edge would leave the board, so no flip is possible in that direction.
        if ((ydir == 1 && y == 7) || (ydir == -1 && y == 0) || (xdir == 1 && x == 7) || (xdir == -1 && x == 0))
        {
            return false;
        }

        //one space over is same color, not possible to have a flip.
        if (board[x + xdir, y + ydir] == '\0' || board[x + xdir, y + ydir] == color)
        {
            return false;
        }

        // Scanning starts two cells out because the adjacent cell has already been checked as an
        // opponent disc.
        x += (2 * xdir);
        y += (2 * ydir);

        while (x < 8 && x > -1 && y < 8 && y > -1)
        {
            if (board[x, y] == '\0')
            {
                return false;
            }
            if (board[x, y] == color)
            {
                return true;
            }
            x += xdir;
            y += ydir;
        }
        return false;
    }

    // Creates a new board, identical to the old, calling the flip methods on each of the 8 directions on the new move. Then returns the new board.
    public static char[,] ReturnBoardAfterMove(char[,] old_board, int x, int y, string AIPlayer)
    {
        char[,] new_board = new char[8, 8];

        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                new_board[i, j] = old_board[i, j];
            }
        }
        char color = 'b';

        if (AIPlayer == "white")
        {
            color = 'w';
        }
        // Every direction is scanned on the board before the disc is placed. Placing the disc
        // first would not change the scans, because each scan only starts from the neighbour
        // cells.
        new_board = FlipOneDirection(new_board, x, y, color, 0, 1);
        new_board = FlipOneDirection(new_board, x, y, color, 0, -1);
        new_board = FlipOneDirection(new_board, x, y, color, -1, 0);
        new_board = FlipOneDirection(new_board, x, y, color, 1, 0);
        new_board = FlipOneDirection(new_board, x, y, color, 1, 1);
        new_board = FlipOneDirection(new_board, x, y, color, -1, 1);
        new_board = FlipOneDirection(new_board, x, y, color, -1, -1);
        new_board = FlipOneDirection(new_board, x, y, color, 1, -1);

        // This can overwrite an occupied cell if the caller passes a filled square.
        new_board[x, y] = color; // sets the space of the move to the players turn.

        return new_board;
    }

    // Loops through one direction, if there is a piece that needs to flip, it flips it by calling the flip method.
    private static char[,] FlipOneDirection(char[,] board, int xspace, int yspace, char color, int xdir, int ydir)
    {
        // These guards match CheckOneDirection, so a direction flips here exactly when it counted
        // as legal there.
        if ((ydir == 1 && yspace == 7) || (ydir == -1 && yspace == 0) || (xdir == 1 && xspace == 7) || (xdir == -1 && xspace == 0))
        {
            return board;
        }

        if (board[xspace + xdir, yspace + ydir] == '\0' || board[xspace + xdir, yspace + ydir] == color)
        {
            return board;
        }

        int xloc = xspace + (2 * xdir);
        int yloc = yspace + (2 * ydir);

        while (xloc < 8 && xloc > -1 && yloc < 8 && yloc > -1)
        {
            if (board[xloc, yloc] == '\0')
            {
                return board;
            }
            if (board[xloc, yloc] == color)
            {
                // The endpoint is the first disc of the mover's colour found. Every disc strictly
                // between the placed cell and that endpoint becomes the mover's colour.
                board = Flip(board, xspace, yspace, xloc, yloc, color, xdir, ydir);
                return board;
            }
            xloc += xdir;
            yloc += ydir;
        }
        return board;
    }

    // Sets all pieces between two points to a specified color.
    private static char[,] Flip(char[,] board, int startPx, int startPy, int endPx, int endPy, char color, int incX, int incY)
    {
        // The start is moved one step first, so the placed cell is neither included nor counted.
        // The loop stops before the endpoint, which is already the mover's colour.
        startPx += incX;
        startPy += incY;

        // The endpoint must lie exactly on the line from the start; otherwise this loop would not
        // stop inside the board.
        while (startPx != endPx || startPy != endPy)
        {
            board[startPx, startPy] = color;
            startPx += incX;
            startPy += incY;
        }
        return board;
    }

    // returns a int list of scores for each player, calling the count method.
    public static int[] SetStableDiscScore(char[,] board)
    {
        int whitescore = 0;
        int blackscore = 0;

        whitescore = CountStableDiscs(board, "white");
        blackscore = CountStableDiscs(board, "black");

        return new int[2] { whitescore, blackscore };
    }

    private static int CountStableDiscs(char[,] board, string AIplayer)
    {
        char color = 'w';
        if (AIplayer == "black")
        {
            color = 'b';
        }

        int score = 0;
        for (int i = 0; i <= 7; i++)
        {
            for (int j = 0; j <= 7; j++)
            {
                if (CheckStableDisc(board, i, j, color))
                {
                    score += 1;
                }
            }
        }
        return score;
    }


    // checks if a disc is stable in all directions.
    private static bool CheckStableDisc(char[,] board, int disc_x, int disc_y, char player)
    {
        // Counts a disc as stable only if each of its four lines passes the test below. This is a
        // rule about each line on its own, not a full check of stability.
        if (board[disc_x, disc_y] == '\0')
        {
            return false;
        }
        if (board[disc_x, disc_y] != player)
        {
            return false;
        }
        if (!DiskStableHorizontal(board, disc_x, disc_y, player))
        {
            return false;
        }
        if (!DiskStableVertical(board, disc_x, disc_y, player))
        {
            return false;
        }
        if (!DiskStableDiagonal_TLBR(board, disc_x, disc_y, player))
        {
            return false;
        }
        if (!DiskStableDiagonal_TRBL(board, disc_x, disc_y, player))
        {
            return false;
        }
        return true;
    }

    // Horizontal check, returns true if left or right is a wall, checks if the rest of the line is filled or not.
    private static bool DiskStableHorizontal(char[,] board, int disc_x, int disc_y, char player)
    {
        // A line is safe if either side is a run of the same colour out to the edge, or both sides
        // are full to the edge. A disc on the edge passes at once, because the off-board side
        // counts as same-coloured.
        if (OneDirectionSame(board, disc_x, disc_y, player, 1, 0) || OneDirectionSame(board, disc_x, disc_y, player, -1, 0))
        {
            return true;
        }
        else if (OneDirectionFilled(board, disc_x, disc_y, player, 1, 0) && OneDirectionFilled(board, disc_x, disc_y, player, -1, 0))
        {
            return true;
        }
        return false;
    }

    // Same as above, but vertical
    private static bool DiskStableVertical(char[,] board, int disc_x, int disc_y, char player)
    {
        if (OneDirectionSame(board, disc_x, disc_y, player, 0, 1) || OneDirectionSame(board, disc_x, disc_y, player, 0, -1))
        {
            return true;
        }
        else if (OneDirectionFilled(board, disc_x, disc_y, player, 0, 1) && OneDirectionFilled(board, disc_x, disc_y, player, 0, -1))
        {
            return true;
        }
        return false;
    }


    // Same as above, but TL to BR diagonal
    private static bool DiskStableDiagonal_TLBR(char[,] board, int disc_x, int disc_y, char player)
    {
        if (OneDirectionSame(board, disc_x, disc_y, player, -1, 1) || OneDirectionSame(board, disc_x, disc_y, player, 1, -1))
        {
            return true;
        }
        else if (OneDirectionFilled(board, disc_x, disc_y, player, -1, 1) && OneDirectionFilled(board, disc_x, disc_y, player, 1, -1))
        {
            return true;
        }
        return false;
    }

    // Same as above, but TR to BL diagonal
    private static bool DiskStableDiagonal_TRBL(char[,] board, int disc_x, int disc_y, char player)
    {

        if (OneDirectionSame(board, disc_x, disc_y, player, 1, 1) || OneDirectionSame(board, disc_x, disc_y, player, -1, -1))
        {
            return true;
        }
        else if (OneDirectionFilled(board, disc_x, disc_y, player, 1, 1) && OneDirectionFilled(board, disc_x, disc_y, player, -1, -1))
        {
            return true;
        }
        return false;
    }

    // Returns true if the line in one direction is completely filled.
    private static bool OneDirectionFilled(char[,] board, int disc_x, int disc_y, char player, int dir_x, int dir_y)
    {
        // A disc next to the wall counts the off-board side as filled.
        if (disc_x + dir_x > 7 || disc_x + dir_x < 0 || disc_y + dir_y > 7 || disc_y + dir_y < 0)
        {
            return true;
        }

        int x = disc_x + dir_x;
        int y = disc_y + dir_y;

        while (x <= 7 && x >= 0 && y <= 7 && y >= 0)
        {
            if (board[x, y] == '\0')
            {
                return false;
            }
            x += dir_x;
            y += dir_y;
        }
        return true;
    }

    // Returns true if the line in one direction consists of one color.
    private static bool OneDirectionSame(char[,] board, int disc_x, int disc_y, char player, int dir_x, int dir_y)
    {
        if (disc_x + dir_x > 7 || disc_x + dir_x < 0 || disc_y + dir_y > 7 || disc_y + dir_y < 0)
        {
            return true;
        }

        int x = disc_x + dir_x;
        int y = disc_y + dir_y;

        while (x <= 7 && x >= 0 && y <= 7 && y >= 0)
        {
            if (board[x, y] != player)
            {
                return false;
            }
            x += dir_x;
            y += dir_y;
        }
        return true;
    }

    // Checks an early game over, stable disc scoring won't work, other than determining the tie condition.
    public static string EarlyGameOver(char[,] board)
    {

        if (CheckAllSame(board, "white"))
        {
            return "white";
        }
        if (CheckAllSame(board, "black"))
        {
            return "black";
        }

        return null;
    }

    // returns true if the whole board is filled with one color.
    private static bool CheckAllSame(char[,] board, string colorToCheck)
    {

        char color = 'w';
        if (colorToCheck == "black")
        {
            color = 'b';
        }

        for (int i = 0; i <= 7; i++)
        {
            for (int j = 0; j <= 7; j++)
            {
                // Empty cells are ignored, so a board holding only the given colour, in any
                // number, counts as all-same. A board with no discs at all would return "white".
                if (board[i, j] != color && board[i, j] != '\0')
                {
                    return false;
                }
            }
        }
        return true;
    }

    // Counts the discs of a player that border an empty space.
    public static int FrontierScore(char[,] board, string Player)
    {
        int score = 0;

        for (int i = 0; i <= 7; i++)
        {
            for (int j = 0; j <= 7; j++)
            {
                if (IsFrontier(board, Player, i, j))
                {
                    score += 1;
                }
            }
        }
        return score;
    }
    private static bool IsFrontier(char[,] board, string Player, int x, int y)
    {
        char color = 'b';

        if (Player == "white")
        {
            color = 'w';
        }

        if (board[x, y] != color)
        {
            return false;
        }

        // This check must come before the neighbour lookups, because indices x±1 or y±1 would fall
        // outside the array for cells on the edge.
        if (x == 0 || x == 7 || y == 0 || y == 7)
        {
            return false;
        }
        if (board[x + 1, y] == '\0')
        {
            return true;
        }
        if (board[x - 1, y] == '\0')
        {
            return true;
        }
        if (board[x, y + 1] == '\0')
        {
            return true;
        }
        if (board[x, y - 1] == '\0')
        {
            return true;
        }
        if (board[x + 1, y + 1] == '\0')
        {
            return true;
        }
        if (board[x + 1, y - 1] == '\0')
        {
            return true;
        }
        if (board[x - 1, y + 1] == '\0')
        {
            return true;
        }
        if (board[x - 1, y - 1] == '\0')
        {
            return true;
        }
        return false;
    }

    // Checks for a 'bad' move, where the player places the disc diagonally next to a corner. Game-specific rules. (Othello Strategy)
    public static bool BadCorner(int[] previousMove)
    {
        if (previousMove[0] == 1 && previousMove[1] == 1)
        {
            return true;
        }
        if (previousMove[0] == 6 && previousMove[1] == 1)
        {
            return true;
        }
        if (previousMove[0] == 1 && previousMove[1] == 6)
        {
            return true;
        }
        if (previousMove[0] == 6 && previousMove[1] == 6)
        {
            return true;
        }
        return false;
    }
}
