using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using TMPro;

/// <summary>
/// Uses rules while over 30 squares are empty, a depth-limited middle search down to 12, then an
/// exhaustive end search.
/// </summary>
public class Level5AI : MonoBehaviour
{
    public bool threadRunning;
    public Thread secondThread;
    char[,] board;
    string AIPlayer;
    MiddleTree activeTree;
    Tree activeFinalTree;
    int[] nextMove;
    bool threadFinished;
    bool useFinalTree;
    bool secondGo;
    int emptySpaces;
    int lastMoveScore;

    public void Level5AIMove(char[,] inputBoard, string inputAIPlayer)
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

        if(emptySpaces > 30)
            {
            GameObject.Find("ScriptHolder").GetComponent<Level3AI>().Level3AIMove(board, AIPlayer);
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

    

    /// <summary>
    /// Runs on the main thread because the UI and board may only be touched from there.
    /// </summary>
    IEnumerator PauseAndPrint()
    {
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
                // secondGo means the end search found no win for the AI and the middle search then
                // chose the move, so both results are shown.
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
            GameObject.Find("Winner Box").GetComponent<TextMeshProUGUI>().SetText("AI Predicted Score = " + activeTree.root.subgameWinner.ToString());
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

    void RunMiddleTree()
    {
        threadRunning = true;

        MiddleTree tree = new MiddleTree(board, AIPlayer, 5);
        int[] move = tree.BestPath();

        // Deepens one level at a time until the tree passes 75,000 nodes or depth 10, or no leaf
        // lies at the depth limit; the move from the last finished level is kept.
        while(tree.numberNodes < 75000 && emptySpaces > 4 && tree.maxDepthChecked < 10 && tree.maxDepthChecked >= tree.maxDepth)
        {
            tree.AddLevel();
            move = tree.BestPath();
        }
        
        // If the previous turn looked non-negative and this one now looks negative, one more level
        // is tried while the tree is under 150,000 nodes.
        if(lastMoveScore >= 0 && tree.root.subgameWinner < 0 && tree.numberNodes < 150000)
        {
            tree.AddLevel();
            move = tree.BestPath();
        }


        // Kept for the next turn's drop check.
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

        threadFinished = tree.root.subgameWinner == AIPlayer;
        threadRunning = false;

        // When the end search does not give an AI win, the middle search is run and its move
        // replaces this one. threadFinished is raised above only for an AI win, so the second
        // search's result is the only one that gets played.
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
