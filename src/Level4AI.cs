/*
 * Plays the AI's late-game move with a full tree search on a background thread, and uses Level3AI
 * while more than 12 squares are empty. Level4AIMove stores the board, pauses player input and
 * starts RunTree. RunTree fills activeFinalTree and nextMove, then raises threadDone. Update sees
 * the flag on the main thread and starts PauseAndPrint, which plays the move and unpauses input.
 * While the search runs, Update shows an estimated node count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using TMPro;

public class Level4AI : MonoBehaviour
{
    char[,] board;
    string AIPlayer;
    Tree activeFinalTree;
    int[] nextMove;
    bool threadDone;
    public bool threadRunning;
    float startTime;
    /// <summary>
    /// The last estimate shown. A new one is printed only once the estimate is more than 100,000
    /// above it.
    /// </summary>
    public float printedNodes;
    public Thread myThread;


    public void Level4AIMove(char[,] inputBoard, string inputAIPlayer)
    {
        board = inputBoard;
        AIPlayer = inputAIPlayer;

        //Level3 if numSpaces > 12
        int numSpaces = 0;
        for (int i = 0; i <= 7; i++)
        {
            for (int j = 0; j <= 7; j++)
            {
                if (board[i, j] == '\0')
                {
                    numSpaces++;
                }
            }
        }

        // With 13 or more empty squares the simpler move is played at once on the main thread,
        // with no thread and no pause.
        if (numSpaces > 12)
        {
            GameObject.Find("ScriptHolder").GetComponent<Level3AI>().Level3AIMove(board, AIPlayer);
            return;
        }

        //lock the player ablity to play moves
        GameObject.Find("Board").GetComponent<PlacePiece>().paused = true;
        GameObject.Find("Winner Box").GetComponent<TextMeshProUGUI>().SetText("Calculating...");

        // Seconds since the start, so a search that crosses the hour still gives its elapsed time.
        startTime = Time.realtimeSinceStartup;

        //Create tree to find a move in a subthread
        myThread = new Thread(RunTree);

        myThread.Start();
    }

    // Update is called once per frame
    void Update()
    {
        if (threadDone)
        {
            StartCoroutine(PauseAndPrint());
        }

        if (threadRunning)
        {
            // An estimate based on time, not a count from the tree: 250,000 per elapsed second, so
            // 2 seconds shows 500,000.
            float nodesChecked = (Time.realtimeSinceStartup - startTime) * 250000;
            if (nodesChecked - 100000 > printedNodes)
            {
                printedNodes = nodesChecked;
                GameObject.Find("Winner Box").GetComponent<TextMeshProUGUI>().SetText("Approximate Nodes Checked: " + nodesChecked.ToString("n0"));
            }
        }
    }

    

    IEnumerator PauseAndPrint()
    {
        float tnow = Time.realtimeSinceStartup;
        print("time for new tree to run " + (tnow - startTime).ToString());

        // Cleared before the first yield, so Update does not start a second coroutine on the next
        // frame.
        threadDone = false;

        // Waits longer after long searches, judged by the last estimate shown.
        if(printedNodes > 1000000)
        { yield return new WaitForSeconds(1.2f); }
        else { yield return new WaitForSeconds(0.1f); }
        
        char playerPiece = 'b';
        if (AIPlayer == "white")
        {
            playerPiece = 'w';
        }

        // A null move hands the turn to Level3AI.
        if (nextMove == null)
        {
            GameObject.Find("ScriptHolder").GetComponent<Level3AI>().Level3AIMove(board, AIPlayer);
        }
        else
        {
            GameObject.Find("Winner Box").GetComponent<TextMeshProUGUI>().SetText("Winner is " + activeFinalTree.root.subgameWinner + " Nodes = " + activeFinalTree.numberNodes.ToString("n0"));
            GameObject.Find("Board").GetComponent<PlacePiece>().Place(nextMove[0], nextMove[1], playerPiece);
        }
        System.GC.Collect();
        GameObject.Find("Board").GetComponent<PlacePiece>().paused = false;

        // Reset so the next search's estimate starts printing again from zero.
        printedNodes = 0;
    }

    void RunTree()
    {

        threadRunning = true;

        Tree tree = new Tree(board, AIPlayer);
        int[] move = tree.BestPath();

        // Results are stored before threadDone is raised, so Update acts on this search's move.
        activeFinalTree = tree;
        nextMove = move;

        threadDone = true;
        threadRunning = false;
    }
}
