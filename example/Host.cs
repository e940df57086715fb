// The host's part for the example: builds the scene's objects as the engine would load them, runs
// frames, turns a typed square into a click, and prints the board and the texts.
using System;
using System.Text;
using StandIn;
using TMPro;
using UnityEngine;

public static class Host
{
    public static readonly string[] TextNames = { "Turn Box", "Turn Text", "Winner Box", "No Move Warning", "Box2", "Box3" };

    const string Usage = "usage: <white|black|none> <level 3-7> [--hide-legal] [--hide-marker] [--hide-turn] [--hide-details]";
    const string Commands = "type a square such as d3 to place a disc there, back or next to step through the turns played, or quit";

    public static int Main(string[] args)
    {
        int level = 0;
        if (args.Length < 2 || Array.IndexOf(new[] { "white", "black", "none" }, args[0]) < 0 || !int.TryParse(args[1], out level) || level < 3 || level > 7)
        {
            Console.WriteLine(Usage);
            return 1;
        }
        for (int i = 2; i < args.Length; i++)
        {
            if (Array.IndexOf(new[] { "--hide-legal", "--hide-marker", "--hide-turn", "--hide-details" }, args[i]) < 0)
            {
                Console.WriteLine(Usage);
                return 1;
            }
        }
        BuildScene(args[0], level, Array.IndexOf(args, "--hide-legal") > 1, Array.IndexOf(args, "--hide-marker") > 1, Array.IndexOf(args, "--hide-turn") > 1, Array.IndexOf(args, "--hide-details") > 1);
        RunUntilWaiting();
        Console.Write(Show());

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim().ToLowerInvariant();
            if (line == "quit")
            {
                break;
            }
            if (line == "back" || line == "next")
            {
                // The board stays paused while an earlier turn is shown, so it is printed at once.
                TurnView turnView = GameObject.Find("ScriptHolder").GetComponent<TurnView>();
                if (line == "back")
                {
                    turnView.PreviousTurn();
                }
                else
                {
                    turnView.NextTurn();
                }
                Console.Write(Show());
            }
            else if (line.Length == 2 && line[0] >= 'a' && line[0] <= 'h' && line[1] >= '1' && line[1] <= '8')
            {
                // A click on a paused board changes nothing, so the board is printed at once, as after back.
                bool paused = GameObject.Find("Board").GetComponent<PlacePiece>().paused;
                Click(line[0] - 'a', line[1] - '1');
                if (!paused)
                {
                    RunUntilWaiting();
                }
                Console.Write(Show());
            }
            else
            {
                Console.WriteLine(Commands);
            }
        }
        return 0;
    }

    // The scene as the engine loads it, the settings screen's toggles applied first. The board comes
    // before the ScriptHolder, so PlacePiece has read the board size before the discs are placed.
    public static void BuildScene(string aiPlayer, int level, bool hideLegal, bool hideMarker, bool hideTurn, bool hideDetails)
    {
        Engine.Reset();

        GameObject camera = new GameObject { name = "Main Camera", tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.localPosition = new Vector3(0, 0, -10);

        GameObject board = new GameObject { name = "Board" };
        board.AddComponent<BoxCollider2D>().size = new Vector2(8, 8);
        PlacePiece placePiece = board.AddComponent<PlacePiece>();
        placePiece.ChangeHideLegal(hideLegal);
        placePiece.ChangeMoveMarker(hideMarker);
        placePiece.ChangeTurnToggle(hideTurn);
        placePiece.ChangeDetailsToggle(hideDetails);

        GameObject scriptHolder = new GameObject { name = "ScriptHolder" };
        AI ai = scriptHolder.AddComponent<AI>();
        ai.AIPlayer = aiPlayer;
        ai.level = level;
        scriptHolder.AddComponent<FindLegalMoves>();
        scriptHolder.AddComponent<BoardAfterMove>();
        scriptHolder.AddComponent<Level3AI>();
        scriptHolder.AddComponent<Level4AI>();
        scriptHolder.AddComponent<Level5AI>();
        scriptHolder.AddComponent<Level6AI>();
        scriptHolder.AddComponent<Level7AI>();
        scriptHolder.AddComponent<TurnView>();
        scriptHolder.AddComponent<NewGame>();

        foreach (string name in TextNames)
        {
            new GameObject { name = name }.AddComponent<TextMeshProUGUI>();
        }
    }

    // Runs frames until the board waits for a person (not paused and no coroutine pending) or the game is over.
    public static void RunUntilWaiting()
    {
        PlacePiece placePiece = GameObject.Find("Board").GetComponent<PlacePiece>();
        do
        {
            Engine.Frame();
        }
        while (Engine.PendingCoroutines > 0 || (placePiece.paused && Text("No Move Warning") != "Game Over"));
    }

    // A click on the centre of square (x, y), through the camera and the mouse position.
    public static void Click(int x, int y)
    {
        float boardw = HalfBoardWidth();
        Vector3 centre = new Vector3(boardw / 8 + boardw / 4 * x - boardw, boardw / 8 + boardw / 4 * y - boardw, 0);
        Engine.Click(Camera.main.WorldToScreenPoint(centre));
    }

    public static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<TextMeshProUGUI>().text;
    }

    static float HalfBoardWidth()
    {
        return GameObject.Find("Board").GetComponent<BoxCollider2D>().bounds.extents.x;
    }

    // The board, row 8 at the top: b and w are discs, B or W the last move, * a legal move shown;
    // then every text that is shown and not empty.
    public static string Show()
    {
        char[,] board = GameObject.Find("Board").GetComponent<PlacePiece>().ReturnBoard();
        char[,] cells = new char[8, 8];
        for (int x = 0; x < 8; x++)
        {
            for (int y = 0; y < 8; y++)
            {
                cells[x, y] = board[x, y] == '\0' ? '.' : board[x, y];
            }
        }
        foreach (GameObject indicator in GameObject.FindGameObjectsWithTag("Indy"))
        {
            if (indicator.GetComponent<SpriteRenderer>().enabled)
            {
                cells[indicator.name[4] - '0', indicator.name[5] - '0'] = '*';
            }
        }
        GameObject marker = GameObject.Find("lastMoveMarker");
        if (marker != null)
        {
            float boardw = HalfBoardWidth();
            int x = (int)Math.Floor((marker.transform.localPosition.x + boardw) / (boardw / 4));
            int y = (int)Math.Floor((marker.transform.localPosition.y + boardw) / (boardw / 4));
            cells[x, y] = char.ToUpperInvariant(cells[x, y]);
        }

        StringBuilder text = new StringBuilder("  a b c d e f g h\n");
        for (int y = 7; y >= 0; y--)
        {
            text.Append(y + 1);
            for (int x = 0; x < 8; x++)
            {
                text.Append(' ').Append(cells[x, y]);
            }
            text.Append('\n');
        }
        foreach (string name in TextNames)
        {
            TextMeshProUGUI box = GameObject.Find(name).GetComponent<TextMeshProUGUI>();
            if (box.enabled && box.text != "")
            {
                text.Append(name).Append(": ").Append(box.text).Append('\n');
            }
        }
        return text.ToString();
    }
}
