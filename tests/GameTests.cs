/*
 * Drives whole games through the scene as a player would: clicking squares, stepping frames, and
 * reading the texts, indicators and stored boards. Most tests pass none as the computer side, so
 * clicks play both colours. The tests cover a legal move and ignored clicks, passing and the end
 * of a game, the settings that hide parts of the display, when the computer replies after a click,
 * and stepping through past turns with TurnView. The last test also types commands into Host.Main
 * and compares the boards it prints.
 */
using System;
using System.Collections.Generic;
using System.IO;
using StandIn;
using TMPro;
using UnityEngine;
using Xunit;

public class GameTests
{
    [Fact]
    public void TwoPeoplePlayALegalMoveAndAnIllegalClickChangesNothing()
    {
        // The computer side is none, so clicks play both colours, and all four display flags are
        // off.
        Host.BuildScene("none", 3, false, false, false, false);
        Host.RunUntilWaiting();
        PlacePiece placePiece = Scene.Board();
        // Rows read from row 8 down, so the start has black on d5 and e4.
        Assert.Equal(Scene.Parse("........", "........", "........", "...bw...", "...wb...", "........", "........", "........"), placePiece.ReturnBoard());
        Assert.Equal("Black's Turn", Host.Text("Turn Text"));
        // Indicator names end in the column then the row index, so 23 is c4; these are black's
        // four opening moves.
        Assert.Equal(new List<string> { "23", "32", "45", "54" }, Scene.Indicators());

        Host.Click(3, 2); // d3
        Host.RunUntilWaiting();
        // d3 flanks the white disc on d4 against d5.
        Assert.Equal(Scene.Parse("........", "........", "........", "...bw...", "...bb...", "...b....", "........", "........"), placePiece.ReturnBoard());
        Assert.Equal("Turn 1", Host.Text("Turn Box"));
        Assert.Equal("White's Turn", Host.Text("Turn Text"));
        Assert.Contains("3 . . * B * . . .", Host.Show()); // the last-move marker on d3
        // White's three replies are c3, c5 and e3.
        Assert.Equal(new List<string> { "22", "24", "42" }, Scene.Indicators());

        char[,] before = placePiece.ReturnBoard();
        Host.Click(3, 3); // d4, taken
        Host.Click(0, 0); // a1, no line closed
        Host.RunUntilWaiting();
        Assert.Equal(before, placePiece.ReturnBoard());
        Assert.Equal("Turn 1", Host.Text("Turn Box"));
        Assert.Equal('w', placePiece.turn);
    }

    [Fact]
    public void ASideWithNoMovePassesAndTheGameEndsWhenNeitherCanMove()
    {
        // Black's only disc, b1, sits beside white's a1 with no square that flanks it, so black
        // must pass.
        PlacePiece placePiece = Scene.Lay("none", 3, 'b', "........", "........", "........", "........", "........", "........", "........", "wb......");
        // Frames are stepped one at a time because the warning is cleared again once the pass is
        // done, so running until waiting would miss it.
        while (Host.Text("No Move Warning") == "")
        {
            Engine.Frame();
        }
        Assert.Equal("No Legal Move for Black", Host.Text("No Move Warning"));
        Host.RunUntilWaiting();
        Assert.Equal("", Host.Text("No Move Warning"));
        Assert.Equal("White's Turn", Host.Text("Turn Text"));
        // c1 is white's only move.
        Assert.Equal(new List<string> { "20" }, Scene.Indicators());

        Host.Click(2, 0); // c1 takes the last black disc
        Host.RunUntilWaiting();
        Assert.Equal("Game Over", Host.Text("No Move Warning"));
        // a1, b1 and c1 are now white and no black disc is left.
        Assert.Equal("White 3 Black 0", Host.Text("Box2"));
        Assert.Equal("White Wins", Host.Text("Box3"));
        Assert.True(placePiece.paused);
    }

    [Fact]
    public void SettingsHideIndicatorsMarkerAndTexts()
    {
        // With the four flags on, the indicators still exist but none is shown.
        Host.BuildScene("none", 3, true, true, true, true);
        Host.RunUntilWaiting();
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("Indy").Length);
        Assert.Empty(Scene.Indicators());
        Assert.False(GameObject.Find("Turn Box").GetComponent<TextMeshProUGUI>().enabled);
        Assert.False(GameObject.Find("Winner Box").GetComponent<TextMeshProUGUI>().enabled);
        // Turn Text stays visible while Turn Box and Winner Box are hidden.
        Assert.True(GameObject.Find("Turn Text").GetComponent<TextMeshProUGUI>().enabled);

        Host.Click(3, 2);
        Host.RunUntilWaiting();
        Assert.Equal(1, Scene.Board().currentTurn);
        // With the marker setting on, no lastMoveMarker object exists after the move.
        Assert.Null(GameObject.Find("lastMoveMarker"));
    }

    [Fact]
    public void TheBoardHoldsEveryFlipWhenTheClickReturnsAndTheComputerPlaysOnIt()
    {
        // The computer plays white and black moves first; a5 flanks a6 against a7, and b5 to d5
        // against e5.
        PlacePiece placePiece = Scene.Lay("white", 3, 'b', "........", "b.......", "w.......", ".wwwbw..", "w.......", "........", "........", "........");
        Host.RunUntilWaiting();

        Host.Click(0, 4); // a5 closes one disc upward and three to the right
        char[,] moved = Scene.Parse("........", "b.......", "b.......", "bbbbbw..", "w.......", "........", "........", "........");
        // This is read straight after Click, before any frame, yet every flip and the stored board
        // are already in place.
        Assert.Equal(moved, placePiece.ReturnBoard());
        Assert.Equal(moved, placePiece.boardList[placePiece.boardList.Count - 1]);

        // The computer moves once every line has played its flips, the longest taking 0.3 s (15 frames).
        int frames = 0;
        // currentTurn reaches 2 only once the computer has moved.
        while (placePiece.currentTurn < 2)
        {
            Engine.Frame();
            frames++;
        }
        Assert.True(frames >= 15, frames + " frames");
        Host.RunUntilWaiting();
        Assert.Equal(2, placePiece.currentTurn);
        Assert.True(Scene.OneLegalMove(moved, placePiece.ReturnBoard(), "white"));
        // boardList[1] is the board after turn 2, the computer's reply.
        Assert.Equal(placePiece.ReturnBoard(), placePiece.boardList[1]);
    }

    [Fact]
    public void TheTurnViewStepsBackAndForthAndGivesBackTheLiveGame()
    {
        Host.BuildScene("none", 3, false, false, false, false);
        Host.RunUntilWaiting();
        PlacePiece placePiece = Scene.Board();
        foreach (string side in new[] { "black", "white", "black" })
        {
            // Each side plays its first legal move in scan order.
            int[] move = TreeHelper.FindAllLegalMoves(placePiece.ReturnBoard(), side)[0];
            Host.Click(move[0], move[1]);
            Host.RunUntilWaiting();
        }
        char[,] live = placePiece.ReturnBoard();
        TurnView turnView = GameObject.Find("ScriptHolder").GetComponent<TurnView>();

        turnView.PreviousTurn();
        // One step back shows the board after turn 2.
        Assert.Equal(placePiece.boardList[1], placePiece.ReturnBoard());
        Assert.Equal("Turn 2", Host.Text("Turn Box"));
        turnView.PreviousTurn();
        turnView.PreviousTurn(); // nothing before turn 1
        Assert.Equal(placePiece.boardList[0], placePiece.ReturnBoard());
        Assert.Equal("Turn 1", Host.Text("Turn Box"));
        int[] third = TreeHelper.FindAllLegalMoves(placePiece.boardList[1], "black")[0];
        // The square black took on turn 3 shows no disc while turn 1 is viewed.
        Assert.False(GameObject.Find("piece" + third[0] + third[1]).GetComponent<SpriteRenderer>().enabled);

        // Clicks made while an earlier turn is shown change neither the shown board nor the turn
        // count, even a move that is legal on the live board.
        Host.Click(0, 0);
        Host.Click(TreeHelper.FindAllLegalMoves(live, "white")[0][0], TreeHelper.FindAllLegalMoves(live, "white")[0][1]);
        Assert.Equal(placePiece.boardList[0], placePiece.ReturnBoard());
        Assert.Equal(3, placePiece.boardList.Count);

        turnView.NextTurn();
        turnView.NextTurn();
        turnView.NextTurn(); // nothing past the newest
        // Stepping forward past the newest turn gives back the live board and leaves the game
        // running.
        Assert.Equal(live, placePiece.ReturnBoard());
        Assert.Equal("Turn 3", Host.Text("Turn Box"));
        Assert.False(placePiece.paused);

        int[] next = TreeHelper.FindAllLegalMoves(live, "white")[0];
        Host.Click(next[0], next[1]);
        Host.RunUntilWaiting();
        // A move played after returning to the live board counts as turn 4.
        Assert.Equal(4, placePiece.currentTurn);

        // Through the example's own loop: a square typed while an earlier turn is shown, in a game
        // going on and in the nine-move wipe-out once it is over.
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Console.SetIn(new StringReader("e6\nf4\nback\na4\nnext\ne3\nf6\ng5\nd6\ne7\nf5\nc5\nback\na4\nnext\n"));
        Assert.Equal(0, Host.Main(new[] { "none", "3" }));
        // Each of the fifteen typed lines prints one board after the starting one, so the split
        // gives 17 parts, and part k + 1 follows the k-th line.
        string[] shown = output.ToString().Split("  a b c d e f g h\n");
        Assert.Equal(17, shown.Length);
        Assert.Contains("Turn Box: Turn 1\n", shown[4]);
        // a4 typed while turn 1 is shown leaves the printed board unchanged.
        Assert.Equal(shown[4], shown[5]);
        // next shows the board after f4 again.
        Assert.Equal(shown[3], shown[6]);
        // The nine moves leave black 13 discs and white none, which ends the game.
        Assert.Contains("No Move Warning: Game Over\nBox2: White 0 Black 13\n", shown[13]);
        Assert.Contains("Turn Box: Turn 8\n", shown[14]);
        Assert.Equal(shown[14], shown[15]);
        // Stepping back over the end and forward again gives back the final board.
        Assert.Equal(shown[13], shown[16]);
        // The game stays paused after being stepped back and forward over its end.
        Assert.True(Scene.Board().paused);
    }
}
