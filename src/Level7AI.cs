/*
 * Chooses the AI's move on a background thread: EarlyTree2 while more than 11 squares are empty,
 * and the end-game Tree otherwise. MiddleTree runs only when the end-game search finds no AI win.
 * Each worker stores its tree and nextMove, then raises threadFinished. Update then starts
 * PauseAndPrint on the main thread, which shows the score, the opponent move count and the search
 * depth, plays the move or falls back to Level3AI, and unpauses input.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using TMPro;

public class Level7AI : MonoBehaviour
{
    public bool threadRunning;
    public Thread secondThread;
    char[,] board;
    string AIPlayer;
    MiddleTree activeTree;
    EarlyTree2 activeEarlyTree;
    Tree activeFinalTree;
    int[] nextMove;
    bool threadFinished;
    bool useFinalTree;
    bool secondGo;
    int emptySpaces;
    /// <summary>
    /// The root score of the previous search. It is kept between turns, so a drop from non-negative
    /// to negative can trigger one extra level.
    /// </summary>
    int lastMoveScore;

    public void Level7AIMove(char[,] inputBoard, string inputAIPlayer)
    {
        board = inputBoard;
        AIPlayer = inputAIPlayer;

        emptySpaces = 0;
        for (int i = 0; i <= 7; i++)
        {
            for (int j = 0; j <= 7; j++)
            {
                if (board[i, j] == '\0')
                {
                    emptySpaces++;
                }
            }
        }

        // There is no direct Level3AI branch here: every position with 12 or more empty squares
        // goes to EarlyTree2.
        if (emptySpaces > 11)
        {
            //lock the player ablity to play moves
            GameObject.Find("Board").GetComponent<PlacePiece>().paused = true;
            GameObject.Find("Winner Box").GetComponent<TextMeshProUGUI>().SetText("Calculating...");

            secondThread = new Thread(RunEarlyTree);

            secondThread.Start();

            return;
        }


        useFinalTree = true;

        //lock the player ablity to play moves
        GameObject.Find("Board").GetComponent<PlacePiece>().paused = true;
        GameObject.Find("Winner Box").GetComponent<TextMeshProUGUI>().SetText("Calculating...");

        secondThread = new Thread(RunFinalTree);

        secondThread.Start();

        return;
    }

    // Update is called once per frame
    void Update()
    {
        if (threadFinished)
        {
            StartCoroutine(PauseAndPrint());
        }
    }



    IEnumerator PauseAndPrint()
    {
        // Cleared before anything else, so a later Update frame does not start a second coroutine
        // for the same result.
        threadFinished = false;

        char playerPiece = 'b';

        if (AIPlayer == "white")
        {
            playerPiece = 'w';
        }
        if (useFinalTree)
        {
            if (secondGo)
            {
                GameObject.Find("Winner Box").GetComponent<TextMeshProUGUI>().SetText("Winner is " + activeFinalTree.root.subgameWinner + " but best score is " + activeTree.root.subgameWinner.ToString());
                secondGo = false;
            }
            else
            {
                GameObject.Find("Winner Box").GetComponent<TextMeshProUGUI>().SetText("Winner is " + activeFinalTree.root.subgameWinner);
            }

        }

        else
        {
            // maxDepth is read from the tree after any deepening, so it reflects the depth the
            // played move came from.
            GameObject.Find("Winner Box").GetComponent<TextMeshProUGUI>().SetText("AI Predicted Score = " + activeEarlyTree.root.subgameWinner.ToString() 
                + " Other player moves = " + activeEarlyTree.root.subgameEnemyMoves.ToString() 
                + " Max depth = " + activeEarlyTree.maxDepth.ToString());
        }


        if (nextMove == null)
        {
            GameObject.Find("ScriptHolder").GetComponent<Level3AI>().Level3AIMove(board, AIPlayer);
        }
        else
        {
            GameObject.Find("Board").GetComponent<PlacePiece>().Place(nextMove[0], nextMove[1], playerPiece);
        }


        //unlock the players ablity to play moves
        GameObject.Find("Board").GetComponent<PlacePiece>().paused = false;
        yield return null;
    }

    void RunEarlyTree()
    {
        threadRunning = true;

        EarlyTree2 tree;
        if (emptySpaces > 30)
        {
            tree = new EarlyTree2(board, AIPlayer, 4);
        }
        else
        {
            tree = new EarlyTree2(board, AIPlayer, 4);
        }
        int[] move = tree.BestPath();

        // Deepening needs fewer than 54 empty squares, so with 54 to 60 empty the depth-4 result
        // is played. It stops at 50,000 nodes, at maxDepthChecked of 10, or once maxDepthChecked
        // falls below maxDepth.
        while (tree.numberNodes < 50000 && emptySpaces < 54 && tree.maxDepthChecked < 10 && tree.maxDepthChecked >= tree.maxDepth)
        {
            tree.AddLevel();
            move = tree.BestPath();
        }

        // One extra level is added when the score drops from non-negative to negative and the tree
        // is still under 150,000 nodes.
        if (lastMoveScore >= 0 && tree.root.subgameWinner < 0 && tree.numberNodes < 150000)
        {
            tree.AddLevel();
            move = tree.BestPath();
        }

        lastMoveScore = tree.root.subgameWinner;

        activeEarlyTree = tree;
        nextMove = move;

        threadFinished = true;
        threadRunning = false;
    }

    void RunMiddleTree()
    {
        threadRunning = true;

        // Here this runs only from RunFinalTree, so emptySpaces is 11 or fewer. The emptiness test
        // lets deepening run only while more than 4 squares are empty.
        MiddleTree tree = new MiddleTree(board, AIPlayer, 5);
        int[] move = tree.BestPath();

        while (tree.numberNodes < 75000 && emptySpaces > 4 && tree.maxDepthChecked < 10 && tree.maxDepthChecked >= tree.maxDepth)
        {
            tree.AddLevel();
            move = tree.BestPath();
        }

        if (lastMoveScore >= 0 && tree.root.subgameWinner < 0 && tree.numberNodes < 150000)
        {
            tree.AddLevel();
            move = tree.BestPath();
        }


        lastMoveScore = tree.root.subgameWinner;

        activeTree = tree;
        nextMove = move;

        threadFinished = true;
        threadRunning = false;
    }

    void RunFinalTree()
    {
        threadRunning = true;

        Tree tree = new Tree(board, AIPlayer);
        int[] move = tree.BestPath();

        activeFinalTree = tree;
        nextMove = move;

        // threadFinished is raised only for an AI win. Otherwise MiddleTree's move replaces this
        // one, and secondGo makes PauseAndPrint show both results.
        threadFinished = tree.root.subgameWinner == AIPlayer;
        threadRunning = false;

        if (tree.root.subgameWinner != AIPlayer)
        {
            threadFinished = false;
            threadRunning = true;

            secondThread = new Thread(RunMiddleTree);

            secondThread.Start();
            secondGo = true;
        }

    }


}
