/*
 * Checks the move each computer level chooses by laying a position with Scene.Lay, letting the
 * host run, and comparing the Winner Box text and the first stored board against TreeHelper and
 * the search trees. Level 3 has already moved by the time Lay returns, while level 4 first shows
 * Calculating... and reports only after the host runs. The later tests build Tree, MiddleTree,
 * EarlyTree and EarlyTree2 directly and check the square each returns and how each breaks ties
 * between equal scores. BestPath gives column index then row index, both from zero, so {5, 7} is
 * f8.
 */
using System.Text.RegularExpressions;
using Xunit;

public class AITests
{
    static readonly string[] Opening = { "........", "........", "........", "...bw...", "...wb...", "........", "........", "........" };

    [Fact]
    public void Level3TakesTheCornerAtOnce()
    {
        // Black's corner move a1 flanks the white disc on b2 against the black one on c3.
        PlacePiece placePiece = Scene.Lay("black", 3, 'b', "........", "........", "...b....", "...w....", "........", "..b.....", ".w......", "........");
        // These are read before any frame runs, so level 3 has played its move and the flip by the
        // time Lay returns.
        Assert.Equal('b', placePiece.ReturnBoard()[0, 0]);
        Assert.Equal('b', placePiece.ReturnBoard()[1, 1]);
        Host.RunUntilWaiting();
        // After the computer's move the game goes on rather than pausing.
        Assert.False(placePiece.paused);
    }

    [Fact]
    public void Level4SearchesTheEndgameOnAWorkerThread()
    {
        string[] rows = { "wbbbb..w", "bbbbbbw.", "bbwwwwww", "wbbbbwww", "wbwbwwww", "wwwwbbww", "wwwbb.bb", "www.bbbb" };
        PlacePiece placePiece = Scene.Lay("white", 4, 'w', rows);
        // Straight after Lay, before any frame, the level 4 search has only announced itself; its
        // result appears after the host has run.
        Assert.Equal("Calculating...", Host.Text("Winner Box"));
        Host.RunUntilWaiting();
        // The node count may carry digit-grouping commas.
        Assert.Matches("^Winner is white Nodes = [0-9,]+$", Host.Text("Winner Box"));
        // boardList[0] holds the board after the first move played from the laid position, here
        // the computer's.
        Assert.True(Scene.OneLegalMove(Scene.Parse(rows), placePiece.boardList[0], "white"));
    }

    [Fact]
    public void Level5SearchesTheMiddleGame()
    {
        string[] rows = { "w.bbb.bw", ".w.bbbb.", ".wbwwwww", ".bbwbbb.", "..wwwbwb", "wwwwbww.", ".wwbwwww", "w.bbb.wb" };
        PlacePiece placePiece = Scene.Lay("black", 5, 'b', rows);
        Host.RunUntilWaiting();
        // Level 5 reports only the predicted score, which can be negative.
        Assert.Matches("^AI Predicted Score = -?[0-9]+$", Host.Text("Winner Box"));
        Assert.True(Scene.OneLegalMove(Scene.Parse(rows), placePiece.boardList[0], "black"));
        Assert.False(placePiece.paused);
    }

    [Fact]
    public void Level6SearchesTheOpeningByScoreAndFrontiers()
    {
        PlacePiece placePiece = Scene.Lay("black", 6, 'b', Opening);
        Host.RunUntilWaiting();
        // Level 6 adds the predicted frontier count to the score.
        Assert.Matches("^AI Predicted Score = -?[0-9]+ AI frontiers prediction = [0-9]+$", Host.Text("Winner Box"));
        Assert.True(Scene.OneLegalMove(Scene.Parse(Opening), placePiece.boardList[0], "black"));
    }

    [Fact]
    public void Level7SearchesTheOpeningByScoreAndOpponentMoves()
    {
        PlacePiece placePiece = Scene.Lay("black", 7, 'b', Opening);
        Host.RunUntilWaiting();
        Assert.Matches("^AI Predicted Score = -?[0-9]+ Other player moves = [0-9]+ Max depth = 4$", Host.Text("Winner Box"));
        // The reported depth is 4, so an EarlyTree2 of that depth on the same position must pick a
        // square the computer took.
        int[] move = new EarlyTree2(Scene.Parse(Opening), "black", 4).BestPath();
        Assert.Equal('b', placePiece.boardList[0][move[0], move[1]]);
    }

    [Theory]
    [InlineData(5, new[] { "bbbbbb..", "bbbbbw..", "bbbbb...", "bbbbb...", "bbbbb...", "bbbbbw..", "bbbbb...", "bb.bb..." })]
    [InlineData(7, new[] { "bbbbbb..", "bbbbbw..", "bbbbb...", "bbbbb...", "bbbbb...", "bbbbbw..", "bbbbb...", "bb.bb..." })]
    [InlineData(6, new[] { "........", "........", "..bbbb..", "..bbbb..", "..bwbb..", "...bbb..", "........", "........" })]
    public void TheSearchesMoveWhenEveryLineEndsInAWipeOut(int level, string[] rows)
    {
        // Every line wipes white out before the depth limit, so deepening adds no node.
        PlacePiece placePiece = Scene.Lay("black", level, 'b', rows);
        // Levels 5 and 7 share one wipe-out position and level 6 gets its own; each must still
        // play a legal move and end the game with no white disc left.
        Host.RunUntilWaiting();
        Assert.True(Scene.OneLegalMove(Scene.Parse(rows), placePiece.boardList[0], "black"));
        Assert.Equal("Game Over", Host.Text("No Move Warning"));
        Assert.StartsWith("White 0 ", Host.Text("Box2"));
    }

    [Fact]
    public void TreeFindsTheOnlyWinningMove()
    {
        // White's first move in scan order, d1, loses; only f8 wins.
        Tree tree = new Tree(Scene.Parse("wbbbb..w", "bbbbbbw.", "bbwwwwww", "wbbbbwww", "wbwbwwww", "wwwwbbww", "wwwbb.bb", "www.bbbb"), "white");
        // {5, 7} is column f, row 8.
        Assert.Equal(new[] { 5, 7 }, tree.BestPath());
        // For Tree the root's winner is a side's name rather than a score.
        Assert.Equal("white", tree.root.subgameWinner);
    }

    [Fact]
    public void MiddleTreeKeepsAWipeOutWinAfterAddLevel()
    {
        char[,] board = new char[8, 8];
        board[0, 0] = 'b';
        board[1, 3] = 'b';
        board[1, 1] = 'w';
        board[2, 2] = 'w';
        // With black to move at depth 2, d4 flanks c3 and b2 against a1 and takes both white discs
        // at once.
        MiddleTree tree = new MiddleTree(board, "black", 2);
        Assert.Equal(new[] { 3, 3 }, tree.BestPath());
        tree.AddLevel();
        Assert.Equal(new[] { 3, 3 }, tree.BestPath());
        // The root still carries 100, the value this tree gives the wipe-out win, after the extra
        // level.
        Assert.Equal(100, tree.root.subgameWinner);
    }

    [Fact]
    public void EarlyTreeBreaksEqualScoresByFewerFrontierDiscs()
    {
        // e2 comes first among the best scores with 10 frontier discs; e7 leaves 9.
        EarlyTree tree = new EarlyTree(Scene.Parse("........", "........", "....w.w.", "...bbww.", "...bw.w.", "..bbw...", ".bb.....", "........"), "black", 1);
        // {4, 6} is e7.
        Assert.Equal(new[] { 4, 6 }, tree.BestPath());
        // The root keeps the frontier count of the chosen move.
        Assert.Equal(9, tree.root.subgameFrontiers);
    }

    [Fact]
    public void EarlyTree2BreaksEqualScoresByFewerOpponentMoves()
    {
        // f2 comes first and has the fewest frontier discs, but leaves white 6 moves; f3 leaves 5.
        char[,] board = Scene.Parse("........", "........", "....w.w.", "...bww..", "...bw...", "..bbw...", ".bb.....", "........");
        // EarlyTree alone picks f2 here, so the different choice below comes only from
        // EarlyTree2's tie-break.
        Assert.Equal(new[] { 5, 1 }, new EarlyTree(board, "black", 1).BestPath());
        EarlyTree2 tree = new EarlyTree2(board, "black", 1);
        Assert.Equal(new[] { 5, 2 }, tree.BestPath());
        // The root keeps how many moves white has after the chosen move.
        Assert.Equal(5, tree.root.subgameEnemyMoves);
    }

    [Fact]
    public void EarlyTreePassesOverAMoveNextToACorner()
    {
        // b2 and c2 score alike; b2 comes first but sits next to the empty corner.
        EarlyTree tree = new EarlyTree(Scene.Parse("..bbb...", "....w...", "....bw..", "...bbw..", "...www..", ".bbb....", "........", "........"), "white", 1);
        // {2, 1} is c2, the later of the two in scan order, so the corner rule overrides scan
        // order.
        Assert.Equal(new[] { 2, 1 }, tree.BestPath());
    }
}
