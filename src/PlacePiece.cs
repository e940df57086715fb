using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;


// Handles the placing of pieces, including flips, the visual aspect of it, and checking for the end of the game.
public class PlacePiece : MonoBehaviour
{
    /// <summary>
    /// The live board, indexed [x, y] with y increasing upward. '\0' marks an empty cell.
    /// </summary>
    private char[,] board = new char[8, 8];
    private Vector3 mousePos;
    public char turn;
    private float boardw;
    /// <summary>
    /// While true, Place skips the legality check, the history and the legal-move search. This lets
    /// the opening discs go on the board without needing a flip.
    /// </summary>
    public bool firstFour = true;
    public bool paused;

    // The number of lines whose flip animations are still playing.
    public int inFlip = 0;

    /// <summary>
    /// A snapshot of the board is added after each real move. boardList and turnList stay in step
    /// by index.
    /// </summary>
    public List<char[,]> boardList = new List<char[,]>();
    public List<char> turnList = new List<char>();

    /// <summary>
    /// Settings are static, so they are shared by every PlacePiece and kept across scene loads in
    /// the same session.
    /// </summary>
    private static bool hideLegalStatic;

    private static bool hideMoveMarkerStatic;

    private static bool hideTurnToggleStatic;
    private static bool hideDetailsToggleStatic;

    public int currentTurn = 0;

    void Start()
    {
        boardw = GameObject.Find("Board").GetComponent<BoxCollider2D>().bounds.extents.x;
    }

    void OnMouseDown()
    {
        mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Turns a world position into a 1-based cell index. boardw is half the board width, so (x
        // + boardw) / boardw * 4 maps the board onto 0 to 8. For example, with boardw = 4 and x =
        // -1, the result is ceil(3) = 3, which becomes column 2 after the -1. A click exactly on a
        // left or bottom line gives 0, which becomes -1 and would be out of range.
        int xspace = Mathf.CeilToInt((mousePos.x + boardw) / boardw * 4);
        int yspace = Mathf.CeilToInt((mousePos.y + boardw) / boardw * 4);

        if (!paused)
        {
            Place(xspace - 1, yspace - 1, turn);
        }
    }

    // Performs checks to determine if a move is legal, if it is, places the disc and updates the ui accordingly.
    public void Place(int xspace, int yspace, char color)
    {
        if (!firstFour)
        {
            // With flip true this both checks the move and starts the flip coroutines. Each Flip
            // writes its whole line to the board before this line returns; only the animations
            // play over time.
            if (!CheckAllDirections(xspace, yspace, color, true))   // Check all directions, performs the flip
            {
                return; // if no flips are performed, return (illegal move, attempting to place disc back on top of another disc.)
            }
        }

        // The placed cell is written here, after the flip scans, because CheckAllDirections
        // rejects a cell that is already filled.
        board[xspace, yspace] = color;  // If all checks pass, place the disc.

        if (!firstFour)
        {
            currentTurn += 1;
            // The snapshot is taken while flips are still animating, but the board already holds
            // every flipped disc.
            boardList.Add(ReturnBoard());
            turnList.Add(turn);
        }

        // "Turn " + currentTurn is shown, for example "Turn 3".
        GameObject.Find("Turn Box").GetComponent<TextMeshProUGUI>().SetText("Turn " + currentTurn.ToString()); // update turn number for ui.

        //Creates all components necessary for the disc.
        GameObject disc = new GameObject();
        // The name must be "piece" + x + y. Flip finds discs by this exact name, so renaming it
        // breaks the animations.
        disc.name = "piece" + xspace.ToString() + yspace.ToString();
        disc.tag = "Piece";
        disc.AddComponent<SpriteRenderer>();
        // Every disc starts with the white sprite and is switched to black below when needed.
        disc.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("white");
        Vector3 pos;
        // Cell centre: boardw / 8 is half a cell, and boardw / 4 is one cell. For example, with
        // boardw = 4 and x = 0, the centre is 0.5 + 0 - 4 = -3.5.
        pos.x = boardw / 8 + boardw / 4 * xspace - boardw;
        pos.y = boardw / 8 + boardw / 4 * yspace - boardw;
        pos.z = 0;
        disc.transform.localPosition = pos;
        disc.transform.localScale = new Vector3(0.44f, 0.44f, 0.44f);
        disc.AddComponent<Animator>();
        disc.GetComponent<Animator>().runtimeAnimatorController = Resources.Load("Animation/Flip Controller") as RuntimeAnimatorController;

        //Updates the position of the marker.
        if (!firstFour)
        {
            if (!hideMoveMarkerStatic)
            {
                Destroy(GameObject.Find("lastMoveMarker"));
                GameObject marker = new GameObject { name = "lastMoveMarker" };
                marker.AddComponent<SpriteRenderer>();
                marker.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Circle");
                marker.transform.localPosition = pos;
                marker.transform.localScale = new Vector3(0.033f, 0.033f, 0.033f);
                marker.GetComponent<SpriteRenderer>().sortingLayerName = "MarkerLayer";
                marker.GetComponent<SpriteRenderer>().color = Color.red;
            }
        }

        // Sets the color of the disc
        if (color == 'b')
        {
            disc.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("black");
            disc.GetComponent<Animator>().SetTrigger("Black");
        }


        // The turn is switched based on the turn field, not on the color parameter, so placing a
        // disc of the other colour still hands the turn over.
        if (turn == 'b')
        {
            turn = 'w';
            GameObject.Find("Turn Text").GetComponent<TextMeshProUGUI>().SetText("White's Turn");
        }
        else
        {
            GameObject.Find("Turn Text").GetComponent<TextMeshProUGUI>().SetText("Black's Turn");
            turn = 'b';
        }

        if (!firstFour)
        {
            StartCoroutine(FindLegalMoves());
        }
    }

    public void CallFindLegalMoves()
    {
        StartCoroutine(FindLegalMoves());
    }

    // After the placement of a disc, searches through all empty cells, performing the necessary checks and places a disc indicator of any legal move.
    private IEnumerator FindLegalMoves()
    {
        // Input stays blocked until legal moves are worked out. For an AI turn, it stays paused
        // until the AI moves.
        paused = true;

        // Waits for the flip animations of every line to finish. The board is already finished,
        // so the legal moves do not depend on it.
        while (inFlip > 0)
        {
            yield return new WaitForSeconds(0.05f); //Checks every 0.05 seconds if the animation has finished or not.
        }

        // The 0.4 s delay is only used on a human's turn.
        if (!((GameObject.Find("ScriptHolder").GetComponent<AI>().AIPlayer == "white" && turn == 'w') || (GameObject.Find("ScriptHolder").GetComponent<AI>().AIPlayer == "black" && turn == 'b')))
        {
            yield return new WaitForSeconds(0.4f); //Add a buffer to placing the indicators so they aren't too crowded.
        }


        GameObject[] go = GameObject.FindGameObjectsWithTag("Indy"); //Find all previous indicators to destroy.
        foreach (var item in go)
        {
            Destroy(item);
        }

        bool noMove = true;
        for (int x = 0; x < 8; x++)
        {
            for (int y = 0; y < 8; y++)
            {
                if (CheckAllDirections(x, y, turn, false)) //Check all directions without flipping to determine legal move.
                {
                    noMove = false;
                    if (!((GameObject.Find("ScriptHolder").GetComponent<AI>().AIPlayer == "white" && turn == 'w') || (GameObject.Find("ScriptHolder").GetComponent<AI>().AIPlayer == "black" && turn == 'b'))) // Skip placing the indicator if the AI is going to make a move to reduce clutter.
                    {
                        // Create all the needed components for the legal move indicator.
                        GameObject indy = new GameObject();
                        indy.name = "indy" + x.ToString() + y.ToString();
                        indy.tag = "Indy";
                        indy.AddComponent<SpriteRenderer>();
                        indy.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("white");
                        Vector3 pos;
                        pos.x = boardw / 8 + (boardw / 4 * x) - boardw;
                        pos.y = boardw / 8 + (boardw / 4 * y) - boardw;
                        pos.z = 0;
                        indy.transform.localPosition = pos;
                        indy.transform.localScale = new Vector3(0.03f, 0.03f, 0.03f);

                        //Set color
                        if (turn == 'b')
                        {
                            indy.GetComponent<SpriteRenderer>().color = Color.black;
                        }
                        else
                        {
                            indy.GetComponent<SpriteRenderer>().color = Color.white;
                        }

                        //pass declared variable (Settings Screen)
                        if(hideLegalStatic == true)
                        {
                            indy.GetComponent<SpriteRenderer>().enabled = false;
                        }
                    }
                }
            }
        }

        if (noMove)
        {
            StartCoroutine(DisplayWarning()); // display a warning if no legal moves are possible
            // DisplayWarning takes over from here, either ending the game or passing the turn and
            // running this search again.
            yield break; //return
        }

        if (!((GameObject.Find("ScriptHolder").GetComponent<AI>().AIPlayer == "white" && turn == 'w') || (GameObject.Find("ScriptHolder").GetComponent<AI>().AIPlayer == "black" && turn == 'b'))) //Player is not AI, so the board unpauses after all legal moves are checked.
        {
            paused = false;
        }
        else
        {
            GameObject.Find("ScriptHolder").GetComponent<AI>().AIMoveStarter(); //Otherwise, start the AI move.
        }
    }

    // Displays a warning if the current player has no legal move. If neither player can move, the game ends and the winner is determined by the current count of black and white pieces. Game-specific rules. (Othello)
    private IEnumerator DisplayWarning()
    {
        //Defines the next player to check for if there are no legals moves for the current player.
        char nextPlayer = 'b';
        // nextPlayer is the opponent of the side that has no move. If the opponent also has no
        // move, the game is over.
        if (turn == 'b')
        {
            nextPlayer = 'w';
        }

        bool gameOver = true;
        for (int x = 0; x < 8; x++)
        {
            for (int y = 0; y < 8; y++)
            {
                if (CheckAllDirections(x, y, nextPlayer, false))
                {
                    gameOver = false;
                }
            }
        }

        // Neither player can move, count the discs and display the result.
        if (gameOver)
        {
            GameObject.Find("No Move Warning").GetComponent<TextMeshProUGUI>().SetText("Game Over");
            GameObject.Find("Turn Text").GetComponent<TextMeshProUGUI>().SetText("");

            int whiteCount = 0;
            int blackCount = 0;
            for (int x = 0; x < 8; x++)
            {
                for (int y = 0; y < 8; y++)
                {
                    if (board[x, y] == 'w')
                    {
                        whiteCount++;
                    }
                    if (board[x, y] == 'b')
                    {
                        blackCount++;
                    }
                }
            }

            GameObject.Find("Box2").GetComponent<TextMeshProUGUI>().SetText("White " + whiteCount.ToString() + " Black " + blackCount.ToString());
            // The three checks do not overlap, so exactly one result is shown.
            if (whiteCount > blackCount)
            {
                GameObject.Find("Box3").GetComponent<TextMeshProUGUI>().SetText("White Wins");
            }
            if (whiteCount < blackCount)
            {
                GameObject.Find("Box3").GetComponent<TextMeshProUGUI>().SetText("Black Wins");
            }
            if (whiteCount == blackCount)
            {
                GameObject.Find("Box3").GetComponent<TextMeshProUGUI>().SetText("Tie");
            }
            yield break;
        }

        if (nextPlayer == 'b')
        {
            GameObject.Find("No Move Warning").GetComponent<TextMeshProUGUI>().SetText("No Legal Move for White"); // display the warning for white.
        }
        else
        {
            GameObject.Find("No Move Warning").GetComponent<TextMeshProUGUI>().SetText("No Legal Move for Black"); //display warning for black.
        }
        // Input is blocked for the 2 s the warning is on screen.
        paused = true; //pause the board.
        yield return new WaitForSeconds(2);
        paused = false; //unpause board.
        GameObject.Find("No Move Warning").GetComponent<TextMeshProUGUI>().SetText(""); //reset ui

        if (turn == 'b')
        {
            turn = 'w';
            GameObject.Find("Turn Text").GetComponent<TextMeshProUGUI>().SetText("White's Turn");
        }
        else
        {
            GameObject.Find("Turn Text").GetComponent<TextMeshProUGUI>().SetText("Black's Turn");
            turn = 'b';
        }
        StartCoroutine(FindLegalMoves()); // start a new round of FindLegalMoves with the opposite player.
    }

    //Calls the check in each of the eight directions, returns true if any of them are valid.
    public bool CheckAllDirections(int xspace, int yspace, char color, bool flip)
    {
        if (board[xspace, yspace] != '\0') //board space already filled, no valid move.
        {
            return false;
        }
        // The non-short-circuit | makes every direction run. With flip true, all eight directions
        // must flip, not just the first legal one.
        if (CheckAndFlip(xspace, yspace, 0, 1, color, flip) | CheckAndFlip(xspace, yspace, 0, -1, color, flip) | CheckAndFlip(xspace, yspace, -1, 0, color, flip) | CheckAndFlip(xspace, yspace, 1, 0, color, flip) | CheckAndFlip(xspace, yspace, 1, 1, color, flip) | CheckAndFlip(xspace, yspace, -1, 1, color, flip) | CheckAndFlip(xspace, yspace, -1, -1, color, flip) | CheckAndFlip(xspace, yspace, 1, -1, color, flip))
        {
            return true;
        }
        return false;
    }

    // Checks if a move is legal in one direction
    private bool CheckAndFlip(int xspace, int yspace, int xdir, int ydir, char color, bool flip)
    {
        // The same edge guard as CheckOneDirection, so the live board and the AI agree on what a
        // legal move is.
        if ((ydir == 1 && yspace == 7) || (ydir == -1 && yspace == 0) || (xdir == 1 && xspace == 7) || (xdir == -1 && xspace == 0))
        {
            return false;
        }

        if (board[xspace + xdir, yspace + ydir] == '\0' || board[xspace + xdir, yspace + ydir] == color)
        {
            return false;
        }

        int xloc = xspace + (2 * xdir);
        int yloc = yspace + (2 * ydir);

        // Keeps checking until it hits a wall or another disc of the same color, called from placepiece, so we will always be placing a piece of the same color as the turn.
        while (xloc < 8 && xloc > -1 && yloc < 8 && yloc > -1) 
        {
            if (board[xloc, yloc] == '\0')
            {
                return false;
            }
            if (board[xloc, yloc] == color)
            {
                if (flip) //Called with false to check if a move is legal, and with true to perform any pieces flips.
                {
                    // Flip writes the line to the board at once; the discs' animations then play
                    // one at a time over the frames that follow.
                    StartCoroutine(Flip(new Vector2(xspace, yspace), new Vector2(xloc, yloc), color, xdir, ydir));
                }
                return true;
            }
            xloc += xdir;
            yloc += ydir;
        }

        return false;
    }

    // Runs an animation on the disc for each disc that needs to be flipped.
    private IEnumerator Flip(Vector2 startP, Vector2 endP, char color, int incX, int incY)
    {
        // Animation trigger names are set up in the flip controller. The "White - …" triggers are
        // used when black flips white discs, and the reverse for black.
        inFlip++;

        startP.x += incX; //start the animation with the disc adjacent to the one placed by the player.
        startP.y += incY;

        //Determines the direction of the legal move, triggers the specified animation accordingly.
        string direction = "NA";
        if (color == 'b')
        {
            if (incX == 1 && incY == 0)
            {
                direction = "White - Right";
            }
            if (incX == -1 && incY == 0)
            {
                direction = "White - Left";
            }
            if (incX == 0 && incY == 1)
            {
                direction = "White - Up";
            }
            if (incX == 0 && incY == -1)
            {
                direction = "White - Down";
            }
            if (incX == 1 && incY == 1)
            {
                direction = "White - Up Right";
            }
            if (incX == -1 && incY == 1)
            {
                direction = "White - Up Left";
            }
            if (incX == 1 && incY == -1)
            {
                direction = "White - Down Right";
            }
            if (incX == -1 && incY == -1)
            {
                direction = "White - Down Left";
            }
        }
        else //Same as above, but with black direction.
        {
            if (incX == 1 && incY == 0)
            {
                direction = "Black - Right";
            }
            if (incX == -1 && incY == 0)
            {
                direction = "Black - Left";
            }
            if (incX == 0 && incY == 1)
            {
                direction = "Black - Up";
            }
            if (incX == 0 && incY == -1)
            {
                direction = "Black - Down";
            }
            if (incX == 1 && incY == 1)
            {
                direction = "Black - Up Right";
            }
            if (incX == -1 && incY == 1)
            {
                direction = "Black - Up Left";
            }
            if (incX == 1 && incY == -1)
            {
                direction = "Black - Down Right";
            }
            if (incX == -1 && incY == -1)
            {
                direction = "Black - Down Left";
            }
        }

        // Vector2 holds floats, but the values stay whole numbers, so the exact comparison and the
        // int casts are reliable.
        // The whole line is written before the first yield, so the board holds the finished move
        // when Place returns.
        for (Vector2 p = startP; p.x != endP.x || p.y != endP.y; p.x += incX, p.y += incY)
        {
            board[(int)p.x, (int)p.y] = color; //changes the color of the disc
        }
        while (startP.x != endP.x || startP.y != endP.y) // runs until it hits the bounds on the valid disc.
        {
            //triggers the flip animation.
            GameObject.Find("piece" + startP.x.ToString() + startP.y.ToString()).GetComponent<Animator>().SetTrigger(direction);

            yield return new WaitForSeconds(0.1f); //buffer time between flips to make it look good.
            startP.x += incX;
            startP.y += incY;
        }
        inFlip--; //animation is complete, set for coroutine to end.
    }

    //Returns the board, called to add to the boardList object.
    public char[,] ReturnBoard()
    {
        // Returns a copy so the history entries stay unchanged as the live board changes.
        char[,] tempBoard = new char[8, 8];

        for(int i = 0; i < 8; i++)
        {
            for(int j = 0; j < 8; j++)
            {
               tempBoard[i, j] = board[i,j];
            }
        }

        return tempBoard;
    }

    //Called from the settings gui toggles.
    public void ChangeHideLegal(bool hide)
    {
        hideLegalStatic = hide;
    }

    public void ChangeMoveMarker(bool hide)
    {
        hideMoveMarkerStatic = hide;
    }

    public bool HideLegalValue()
    {
        return hideLegalStatic;
    }

    public bool MoveMarkerValue()
    {
        return hideMoveMarkerStatic;
    }

    public void ChangeTurnToggle(bool hide)
    {
        hideTurnToggleStatic = hide;
    }
    public void ChangeDetailsToggle(bool hide)
    {
        hideDetailsToggleStatic = hide;
    }

    public bool TurnToggleValue()
    {
        return hideTurnToggleStatic;
    }
    public bool DetailsToggleValue()
    {
        return hideDetailsToggleStatic;
    }

    //Called when going back and forth between turns in the turn view canvas, sets all values of the board to match.
    public void ChangeBoard(char[,] newBoard)
    {
        for(int i = 0; i < 8; i++)
        {
            for(int j = 0; j < 8; j++)
            {
                board[i,j] = newBoard[i,j];
            }
        }
    }
}
