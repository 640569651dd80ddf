using UnityEngine;
using UnityEngine.SceneManagement;

public class Board : MonoBehaviour {
    public static string[,] board;
    public static bool whiteTurn;
    public static bool exception = false;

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
        int x = 8 - ((int)original.y + (8 - ((int)original.y + 1)) * 2) - 1;
        int y = 8 - ((int)original.x + (8 - ((int)original.x + 1)) * 2) - 1;
        if (board[x, y] == null) {
            Debug.LogError("The position you are trying to move from does not have a piece. Row is: " + x + " Col is: " + y);
            PrintBoard(board);
            return false;
        } else if ((whiteTurn && board[x, y].Contains("-")) || (!whiteTurn && board[x, y].Contains("+"))) {
            Debug.Log("You can only move your pieces on your turn.");
            return false;
        } else if (original == final) {
            Debug.Log("The piece is back at its starting location.");
            return false;
        } else if (board[y, x] != null) {
            PrintBoard(board);
            Debug.Log(board[y, x].ToString());
            Debug.Log(original.x + original.y + final.x + final.y);
            Debug.Log(x + "    " + y);
            Debug.Log("The final square already has a piece on it.");
            return false;
        } else {
            int x1 = 8 - ((int)final.y + (8 - ((int)final.y + 1)) * 2) - 1;
            int y1 = -(int)final.x + 8;

            if (board[x, y] == "bp") {
                if (x1 == 0) {
                    exception = true;
                    Destroy(GameObject.FindGameObjectWithTag(board[x, y]));
                    GameObject pawn = Instantiate(Resources.Load<GameObject>("EntranceScene/Prefab/bq"), new Vector3(final.x, final.y, 0), Quaternion.Euler(0, 0, 0));
                    Board.SetBoard(board);
                    Board.PrintBoard(board);
                    return true;
                }

            } else if (board[x, y] == "wp") {
                if (x1 == 7) {
                    exception = true;
                    Destroy(GameObject.FindGameObjectWithTag(board[x, y]));
                    GameObject pawn = Instantiate(Resources.Load<GameObject>("EntranceScene/Prefab/wq"), new Vector3(final.x, final.y, 0), Quaternion.Euler(0, 0, 0));
                    Board.SetBoard(board);
                    Board.PrintBoard(board);
                    return true;
                }
            }
            if (Validator.Validate(true, whiteTurn, x, y, x1, y1, board)) {
                if(x != x1 || y != y1) {
                    board[x1, y1] = board[x, y];
                    board[x, y] = null;
                    Board.SetBoard(board);
                    Board.PrintBoard(board);
                    return true;
                }
            }
            return false;
        }
    }

    public static void CheckWin() {
        int blackPieces = 0;
        int whitePieces = 0;
        for (int i = 0; i < 8; i++) {
            for (int j = 0; j < 8; j++) {
                if (board[i, j] != null) {
                    if (board[i, j].Contains("-")) {
                        whitePieces++;
                    } else if (board[i, j].Contains("+")) {
                        blackPieces++;
                    }
                }
            }
        }
        if (blackPieces == 0) {
            SceneManager.LoadScene("BlackWins");
        } else if (whitePieces == 0) {
            SceneManager.LoadScene("WhiteWins");
        }
    }
}
