/*
 * Keeps the game state as a static 8x8 grid of piece ids, shared by every piece, along with the
 * side to move. MoveBoardPiece turns two world positions into grid cells. It rejects an empty
 * origin, the wrong side's piece, an unmoved drop and a same-colour target. It then promotes pawns
 * or asks Validator about other moves. PlacePiece updates the grid and the turn, and CheckWin
 * loads a win scene once one colour has no ids left.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Board : MonoBehaviour {
    /// <summary>
    /// The first letter of an id, W or B, gives its colour, and "X" marks an empty cell; the same
    /// id is the tag of the piece's GameObject, so captures find their object by it.
    /// </summary>
    public static string[,] board;
    public static bool whiteTurn;
    /// <summary>
    /// Every MoveBoardPiece call reads this flag and then clears it, so a set flag lifts the
    /// same-colour target check for exactly one move.
    /// </summary>
    public static bool exception = false;

    public void Awake() {
        whiteTurn = true;
        // Row 0 holds white's back rank and row 7 holds black's; a piece's column is its position
        // within the row.
        SetBoard(new string[,] {
            { "Wr1", "Wn1", "Wb1", "Wq", "Wk", "Wb2", "Wn2", "Wr2" },
            { "Wp1", "Wp2", "Wp3", "Wp4", "Wp5", "Wp6", "Wp7", "Wp8" },
            { "X", "X", "X", "X", "X", "X", "X", "X" },
            { "X", "X", "X", "X", "X", "X", "X", "X" },
            { "X", "X", "X", "X", "X", "X", "X", "X" },
            { "X", "X", "X", "X", "X", "X", "X", "X" },
            { "Bp1", "Bp2", "Bp3", "Bp4", "Bp5", "Bp6", "Bp7", "Bp8" },
            { "Br1", "Bn1", "Bb1", "Bq", "Bk", "Bb2", "Bn2", "Br2" }
        });
    }

    public static void SetBoard(string[,] b) {
        board = b;
    }

    public static string[,] getBoard() {
        return board;
    }

    public static void PrintBoard(string[,] board) {
        for (int i = 0; i < 8; i++) {
            for (int j = 0; j < 8; j++) {
                Debug.Log(board[i, j]);
            }

        }
    }

    public static bool MoveBoardPiece(Vector2 original, Vector2 final) {
        // Rows count down from world y 4.375 and columns from world x -17.5, in 1.25 steps: (x
        // -8.75, y -4.375) gives row round(8.75/1.25)=7 and column round(-7)+14=7.
        int x = (int)Mathf.Round((4.375f - original.y) / 1.25f);
        int y = (int)Mathf.Round(original.x / 1.25f) + 14;
        int x1 = (int)Mathf.Round((4.375f - final.y) / 1.25f);
        int y1 = (int)Mathf.Round(final.x / 1.25f) + 14;
        // The flag is saved before it is reset, so the check below still sees the value it had
        // when this call began.
        bool flagged = exception;
        exception = false;
        if (board[x, y] == "X") {
            Debug.LogError("The position you are trying to move from does not have a piece. Row is: " + x + " Col is: " + y);
            PrintBoard(board);
            return false;
        } else if ((whiteTurn && board[x, y].StartsWith("B")) || (!whiteTurn && board[x, y].StartsWith("W"))) {
            Debug.Log("You can only move your pieces on your turn.");
            return false;
        } else if (original == final) {
            Debug.Log("The piece is back at its starting location.");
            return false;
        } else if (board[x1, y1][0] == board[x, y][0] && !flagged) {
            PrintBoard(board);
            Debug.Log(board[x1, y1]);
            Debug.Log(original.x + original.y + final.x + final.y);
            Debug.Log(x + "    " + y);
            Debug.Log("The final square already has a piece on it.");
            return false;
        } else {
            if (board[x, y].StartsWith("Bp")) {
                // A black pawn reaching row 0, or a white pawn reaching row 7, is swapped for a
                // queen object and moved without consulting Validator.
                if (x1 == 0) {
                    Destroy(GameObject.FindGameObjectWithTag(board[x, y]));
                    GameObject queen = Instantiate(Resources.Load<GameObject>("EntranceScene/Prefab/bq"), new Vector3(final.x, final.y, 0), Quaternion.Euler(0, 0, 0));
                    // "Bp3" becomes "Bq3", and this one string is stored as both the new object's
                    // tag and the grid id.
                    queen.tag = board[x, y] = board[x, y].Replace('p', 'q');
                    return PlacePiece(x, y, x1, y1);
                }

            } else if (board[x, y].StartsWith("Wp")) {
                if (x1 == 7) {
                    Destroy(GameObject.FindGameObjectWithTag(board[x, y]));
                    GameObject queen = Instantiate(Resources.Load<GameObject>("EntranceScene/Prefab/wq"), new Vector3(final.x, final.y, 0), Quaternion.Euler(0, 0, 0));
                    queen.tag = board[x, y] = board[x, y].Replace('p', 'q');
                    return PlacePiece(x, y, x1, y1);
                }
            }
            if (Validator.Validate(true, whiteTurn, x, y, x1, y1, board)) {
                // Different world points can round to the same cell, so a move is placed only when
                // the cells differ.
                if(x != x1 || y != y1) {
                    return PlacePiece(x, y, x1, y1);
                }
            }
            return false;
        }
    }

    // The piece on [x, y] takes [x1, y1], and the turn passes.
    static bool PlacePiece(int x, int y, int x1, int y1) {
        // Capturing removes the target's GameObject through its tag before the cell is
        // overwritten.
        if (board[x1, y1] != "X") {
            Destroy(GameObject.FindGameObjectWithTag(board[x1, y1]));
        }
        board[x1, y1] = board[x, y];
        board[x, y] = "X";
        whiteTurn = !whiteTurn;
        Board.SetBoard(board);
        Board.PrintBoard(board);
        CheckWin();
        return true;
    }

    public static void CheckWin() {
        int whitePieces = 0;
        int blackPieces = 0;
        for (int i = 0; i < 8; i++) {
            for (int j = 0; j < 8; j++) {
                // Null cells are skipped and count for neither side.
                if (board[i, j] != null) {
                    if (board[i, j].StartsWith("B")) {
                        blackPieces++;
                    } else if (board[i, j].StartsWith("W")) {
                        whitePieces++;
                    }
                }
            }
        }
        // No scene loads while both colours still have at least one id on the grid.
        if (whitePieces == 0) {
            SceneManager.LoadScene("BlackWins");
        } else if (blackPieces == 0) {
            SceneManager.LoadScene("WhiteWins");
        }
    }
}
