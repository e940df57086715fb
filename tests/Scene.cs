using System.Collections.Generic;
using StandIn;
using UnityEngine;
using Xunit;

// The stand-in engine is one scene for the whole process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Helpers that play the host's part through the example's scene.
static class Scene
{
    public static PlacePiece Board()
    {
        return GameObject.Find("Board").GetComponent<PlacePiece>();
    }

    // Rows from row 8 down to row 1, as the example prints them: b, w or '.' for empty.
    public static char[,] Parse(params string[] rows)
    {
        char[,] board = new char[8, 8];
        for (int x = 0; x < 8; x++)
        {
            for (int y = 0; y < 8; y++)
            {
                board[x, y] = rows[7 - y][x] == '.' ? '\0' : rows[7 - y][x];
            }
        }
        return board;
    }

    // Lays a position as the start does, through Place with firstFour set, then lets the side to
    // move go on; the example's start is left out.
    public static PlacePiece Lay(string aiPlayer, int level, char turn, params string[] rows)
    {
        Host.BuildScene(aiPlayer, level, false, false, false, false);
        GameObject.Find("ScriptHolder").GetComponent<NewGame>().enabled = false;
        Engine.Frame();
        PlacePiece placePiece = Board();
        char[,] board = Parse(rows);
        for (int x = 0; x < 8; x++)
        {
            for (int y = 0; y < 8; y++)
            {
                if (board[x, y] != '\0')
                {
                    placePiece.Place(x, y, board[x, y]);
                }
            }
        }
        placePiece.turn = turn;
        placePiece.firstFour = false;
        placePiece.CallFindLegalMoves();
        return placePiece;
    }

    // The squares whose legal-move indicator is shown.
    public static List<string> Indicators()
    {
        List<string> shown = new List<string>();
        foreach (GameObject indicator in GameObject.FindGameObjectsWithTag("Indy"))
        {
            if (indicator.GetComponent<SpriteRenderer>().enabled)
            {
                shown.Add(indicator.name.Substring(4));
            }
        }
        shown.Sort();
        return shown;
    }

    // True when after is before with one legal move of side played on it.
    public static bool OneLegalMove(char[,] before, char[,] after, string side)
    {
        foreach (int[] move in TreeHelper.FindAllLegalMoves(before, side))
        {
            if (Same(TreeHelper.ReturnBoardAfterMove(before, move[0], move[1], side), after))
            {
                return true;
            }
        }
        return false;
    }

    public static bool Same(char[,] a, char[,] b)
    {
        for (int x = 0; x < 8; x++)
        {
            for (int y = 0; y < 8; y++)
            {
                if (a[x, y] != b[x, y])
                {
                    return false;
                }
            }
        }
        return true;
    }
}
