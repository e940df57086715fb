public class Tree
{
	//Tree object for determining if game is winnable, and whether this node is better than the next node
	public Node root;
	public int numberNodes;
	/// <summary>
	/// Builds the whole tree at once, down to every finished game. numberNodes grows by one per
	/// position, and the count can be very large from an early board.
	/// </summary>
	public Tree(char[,] inputBoard, string turn){
		root = CreateNewNode(inputBoard, turn, null);
	}
	private Node CreateNewNode(char[,] inputBoard, string turn, int[] move){
		numberNodes++;
		Node newNode = new Node();
		newNode.previousMove = move;
		char[,] board = DeepCopyBoard(inputBoard);
		newNode.turn = turn;
		var moves = FindAllLegalMoves(board, turn);
		string oppTurn = "white";
		if (turn == "white"){
			oppTurn = "black";
		}
		// The game ends only when neither side can place a disc. One side being stuck is a pass.
		if (moves.Count == 0 && FindAllLegalMoves(board, oppTurn).Count == 0) {
			newNode.gameOver = true;
		}
		if (newNode.gameOver) {
			int[] score = SetScore(board);
			int whiteScore = score[0];
			int blackScore = score[1];
			if (whiteScore > blackScore) {
				newNode.winner = "white";
			}
			if (whiteScore < blackScore) {
				newNode.winner = "black";
			}
			if (whiteScore == blackScore) {
				newNode.winner = "tie";
			}
		}
		// A side with no legal move passes. It gets a single child with the same board, the other
		// side on turn, and a null move.
		if (moves.Count == 0 && !newNode.gameOver){
			newNode.children.Add(CreateNewNode(board, oppTurn, null));
			return newNode;
		}
		for (int i = 0; i < moves.Count; i++){
			// Stores its own copy of the move, so each child keeps its own previousMove.
			int[] childMove = new int[2];
			childMove[0] = moves[i][0];
			childMove[1] = moves[i][1];
			// ReturnBoardAfterMove gives back a new array. The shared board is never changed, so
			// every sibling starts from the same position.
			newNode.children.Add(CreateNewNode(ReturnBoardAfterMove(board, moves[i][0], moves[i][1], turn), oppTurn, childMove));
		}
		return newNode;
	}
	private char[,] DeepCopyBoard(char[,] inputBoard){
		char[,] newBoard = new char[8,8];
		for (int i = 0; i <= 7; i++) {
			for (int j = 0; j <= 7; j++){
				newBoard[i, j] = inputBoard[i, j];
			}
		}
		return newBoard;
	}
	private int[] SetScore(char[,] board){
		int scoreW = 0;
		int scoreB = 0;
		for (int i = 0; i <= 7; i++) {
			for (int j = 0; j <= 7; j++){
				if (board[i, j] == 'b') {
					scoreB += 1;
				}else if (board[i, j] == 'w') {
					scoreW += 1;
				}
			}
		}
		// Order is white then black. Empty cells count for neither side, so 30 white, 20 black and
		// 14 empty gives {30, 20}.
		int[] score = new int[2] { scoreW, scoreB };
		return score;
	}
	public int[] BestPath(){
		//call methods to determine winner
		
		bool unfinished = false;
		for (int i=0; i < root.children.Count; i++){
			if (root.children[i].subgameWinner == null) {
				unfinished = true;
			}
		}
		if (unfinished) {
			// Runs only when some child has no result yet. Solved branches are skipped, so a
			// second call reuses earlier results.
			CheckSubgames( root);
		}

		//check if any child leads to win
		for (int i=0; i < root.children.Count; i++){
			// Matches on the root's own result: a win for the side to move, else a tie, else the
			// loss every child shares. On the loss case the first child is returned, and on a pass
			// it is null.
			if (root.subgameWinner == root.children[i].subgameWinner) {
				return root.children[i].previousMove;
			}
		}
		return null;
	}
	private void CheckSubgames(Node root){
		//determine if any subgames have a winner, and save accordingley
		if (root.winner != null) {
			root.subgameWinner = root.winner;
			return;
		}
		for (int i = 0; i < root.children.Count; i++) {
			if (root.children[i].subgameWinner == null){
				CheckSubgames(root.children[i]);
			}
		}

		//check if any child is a win for our team
		for (int i = 0; i < root.children.Count; i++) {
			// The side to move picks its move, so one child won for it makes the whole node a win.
			// Order matters: win is checked before tie, and tie before loss.
			if (root.children[i].subgameWinner == root.turn) {
				root.subgameWinner = root.turn;
				return;
			}
		}

		//check if any child is a tie
		for (int i = 0; i < root.children.Count; i++) {
			if (root.children[i].subgameWinner == "tie") {
				root.subgameWinner = "tie";
				return;
			}
		}

		//loose on each branch
		string loser = "white";
		if (root.turn == "white") {
			loser = "black";
		}
		root.subgameWinner = loser;
		return;
	}

	public System.Collections.Generic.List<int[]> FindAllLegalMoves(char[,] board, string AIPlayer) {
        System.Collections.Generic.List<int[]> toReturn = new System.Collections.Generic.List<int[]>();

        for (int x = 0; x < 8; x++) {
            for (int y = 0; y < 8; y++) {
                if (CheckLegalPlacement(x, y, board, AIPlayer))
                {
                    toReturn.Add(new int[2] { x, y });
                }
            }
        }
        return toReturn;
    }
	private bool CheckLegalPlacement(int x, int y, char[,] board, string AIPlayer) {
        //check if placement on an empty spot
        if (board[x, y] != '\0') { return false; }
        //check cols, rows, and diagonals for legal placement
        if (CheckOneDirection(x, y, 0, +1, board, AIPlayer)
        || CheckOneDirection(x, y, 0, -1, board, AIPlayer)
        || CheckOneDirection(x, y, -1, 0, board, AIPlayer)
        || CheckOneDirection(x, y, +1, 0, board, AIPlayer)
        || CheckOneDirection(x, y, +1, +1, board, AIPlayer)
        || CheckOneDirection(x, y, -1, +1, board, AIPlayer)
        || CheckOneDirection(x, y, -1, -1, board, AIPlayer)
        || CheckOneDirection(x, y, +1, -1, board, AIPlayer))
        {
            return true;
        }
        return false;
    }
	private bool CheckOneDirection(int x, int y, int xdir, int ydir, char[,] board, string AIPlayer) {
        //function which iterates along one row col or diagonal to see if there is a legal placement
        //check if on an edge without a potential capture
        if (((ydir == 1) && (y == 7)) || ((ydir == -1) && (y == 0)) || (xdir == 1 && x == 7) || (xdir == -1 && x == 0))
        {
            return false;
        }

        //check if direction already is an AI player
        char AIPlayerPiece = (AIPlayer == "white" ? 'w':'b');
        // The next cell must hold an opponent disc. An empty cell or an own disc gives no capture
        // in this direction.
        if(board[x + xdir, y + ydir] == '\0' || board[x + xdir, y + ydir] == AIPlayerPiece) { return false; }

        //move through line until blank space is encountered or ai player, if x and y stop es edge of board then there is no possible capture
        x += 2 * xdir;
        y += 2 * ydir;
        for (; x < 8 && x > -1 && y < 8 && y > -1; x += xdir, y += ydir)
        {
            if (board[x, y] == '\0') { return false; }
            if (board[x, y] == AIPlayerPiece)
            {
                return true;
            }
        }
        return false;
    }
	public char[,] ReturnBoardAfterMove(char[,] old_board, int x, int y, string AIPlayer) {
        //write the starting state into new_board
        char[,] new_board = new char[8, 8];
        for (int i = 0; i < 8; i++) 
        {
            for (int j = 0; j < 8; j++) 
            {
				new_board[i, j] = old_board[i, j];
            }
        }
        char AIPlayerPiece = (AIPlayer == "white" ? 'w':'b');
        //flip pieces in each direction
        new_board = FlipOneDirection(new_board, x, y, AIPlayerPiece, 0, 1);
        new_board = FlipOneDirection(new_board, x, y, AIPlayerPiece, 0, -1);
        new_board = FlipOneDirection(new_board, x, y, AIPlayerPiece, -1, 0);
        new_board = FlipOneDirection(new_board, x, y, AIPlayerPiece, 1, 0);
        new_board = FlipOneDirection(new_board, x, y, AIPlayerPiece, 1, 1);
        new_board = FlipOneDirection(new_board, x, y, AIPlayerPiece, -1, 1);
        new_board = FlipOneDirection(new_board, x, y, AIPlayerPiece, -1, -1);
        new_board = FlipOneDirection(new_board, x, y, AIPlayerPiece, 1, -1);
        // The new disc is placed last. The scans start from (x, y), so the order doesn't change
        // which discs flip.
        new_board[x, y] = AIPlayerPiece;
        return new_board;
    }
	private char[,] FlipOneDirection(char[,] board, int xspace, int yspace, char color, int xdir, int ydir) {
        //check if on an edge without a potential capture
        if (((ydir == 1) && (yspace == 7)) || ((ydir == -1) && (yspace == 0)) || (xdir == 1 && xspace == 7) || (xdir == -1 && xspace == 0))
        {
            return board;
        }

        //check if direction already is an AI player
        if (board[xspace + xdir, yspace + ydir] == '\0' || board[xspace + xdir, yspace + ydir] == color) { return board; }

        //move through line until blank space is encountered or ai player, if x and y stop es edge of board then there is no possible capture
        int x = xspace + 2 * xdir;
        int y = yspace + 2 * ydir;
        for (; x < 8 && x > -1 && y < 8 && y > -1; x += xdir, y += ydir)
        {
            if (board[x, y] == '\0') { return board; }
            if (board[x, y] == color)
            {
                //pieces must be flipped
                board = Flip(board, xspace, yspace, x, y, color, xdir, ydir);
                return board;
            }
        }
        return board;
    }
	private char[,] Flip(char[,] board, int startPx, int startPy, int endPx, int endPy, char color, int incX, int incY) {
        //start start iterate until hiting endP
        startPx += incX;
        startPy += incY;
        // The loop stops on the closing own disc and leaves it as is. Both coordinates move
        // together along the line.
        for (; !(startPx == endPx) || !(startPy == endPy); startPx += incX, startPy += incY)
        {
            board[startPx, startPy] = color;
        }
        return board;
    }
}
