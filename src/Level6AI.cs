/*
 * Chooses the AI's move with one of three searches, picked by the number of empty squares, each
 * run on a background thread: EarlyTree above 30, MiddleTree from 12 to 30, and the end-game Tree
 * at 11 or fewer. A worker stores its tree and nextMove, then raises threadFinished. Update then
 * starts PauseAndPrint on the main thread, which shows the search's score, plays the move and
 * unpauses input. The end-game search hands over to MiddleTree when it finds no AI win.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using TMPro;

public class Level6AI : MonoBehaviour
{
    public bool threadRunning;
    public Thread secondThread;
    char[,] board;
    string AIPlayer;
    MiddleTree activeTree;
    EarlyTree activeEarlyTree;
    Tree activeFinalTree;
    int[] nextMove;
    bool threadFinished;
    bool useFinalTree;
    bool secondGo;
    int emptySpaces;
    /// <summary>
    /// The root score of the previous early or middle search. It is kept between turns, and a fall
    /// from non-negative to negative earns one extra search level.
    /// </summary>
    int lastMoveScore;

    public void Level6AIMove(char[,] inputBoard, string inputAIPlayer)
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

        
        // Player input stays paused from here until PauseAndPrint plays the move.
        if (emptySpaces > 30)
        {
            //lock the player ablity to play moves
            GameObject.Find("Board").GetComponent<PlacePiece>().paused = true;
            GameObject.Find("Winner Box").GetComponent<TextMeshProUGUI>().SetText("Calculating...");

            secondThread = new Thread(RunEarlyTree);

            secondThread.Start();

            return;
        }

        if (emptySpaces > 11)
        { 
            //lock the player ablity to play moves
            GameObject.Find("Board").GetComponent<PlacePiece>().paused = true;
            GameObject.Find("Winner Box").GetComponent<TextMeshProUGUI>().SetText("Calculating...");

            secondThread = new Thread(RunMiddleTree);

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
        // Cleared first, so Update starts only one coroutine for each result.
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
            // emptySpaces still holds this turn's count, so it tells which tree produced the
            // result being shown.
            if (emptySpaces > 30)
            {
                GameObject.Find("Winner Box").GetComponent<TextMeshProUGUI>().SetText("AI Predicted Score = " + activeEarlyTree.root.subgameWinner.ToString() + " AI frontiers prediction = " + activeEarlyTree.root.subgameFrontiers.ToString());
            }
            else
            {
                GameObject.Find("Winner Box").GetComponent<TextMeshProUGUI>().SetText("AI Predicted Score = " + activeTree.root.subgameWinner.ToString());
            }
            
        }


        // A null move falls back to Level3AI.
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

        // Starts at depth 4 and adds levels while the tree has under 50,000 nodes and
        // maxDepthChecked is below 10 but at least maxDepth. emptySpaces is above 30 here, so the
        // emptiness test always passes.
        EarlyTree tree = new EarlyTree(board, AIPlayer, 4);
        int[] move = tree.BestPath();

        while (tree.numberNodes < 50000 && emptySpaces > 4 && tree.maxDepthChecked < 10 && tree.maxDepthChecked >= tree.maxDepth)
        {
            tree.AddLevel();
            move = tree.BestPath();
        }

        // Example: last turn scored 2 and this search scores -3 with 40,000 nodes, so one more
        // level is added and its move is used.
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

        MiddleTree tree = new MiddleTree(board, AIPlayer, 5);
        int[] move = tree.BestPath();

        // The budget here is 75,000 nodes. When this runs as the end-game fallback, emptySpaces is
        // 11 or fewer, and at 4 or fewer no level is added.
        while(tree.numberNodes < 75000 && emptySpaces > 4 && tree.maxDepthChecked < 10 && tree.maxDepthChecked >= tree.maxDepth)
        {
            tree.AddLevel();
            move = tree.BestPath();
        }
        
        if(lastMoveScore >= 0 && tree.root.subgameWinner < 0 && tree.numberNodes < 150000)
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

        // threadFinished is raised only for an AI win. Otherwise the middle search below produces
        // the move that is played, and secondGo makes PauseAndPrint show both results.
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
