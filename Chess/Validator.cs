using System;
using UnityEngine;

public class Validator {

    // No piece but a knight passes over another on its way along a row, a column or a diagonal.
    public static bool Validate(bool log, bool whiteTurn, int x, int y, int x1, int y1, string[,] board) {
        int steps = Math.Max(Math.Abs(x1 - x), Math.Abs(y1 - y));
        // x and x1 are rows, y and y1 columns. Knights and moves that are neither straight nor
        // diagonal pass unchecked.
        if (board[x, y][1] == 'n' || (x1 != x && y1 != y && Math.Abs(x1 - x) != Math.Abs(y1 - y))) {
            return true;
        }
        // Only cells strictly between count, so (0,0) to (3,3) checks (1,1) and (2,2).
        for (int i = 1; i < steps; i++) {
            int row = x + i * Math.Sign(x1 - x);
            int col = y + i * Math.Sign(y1 - y);
            if (board[row, col] != "X") {
                if (log) {
                    Debug.Log("The way is blocked by " + board[row, col] + " at row " + row + " col " + col + ".");
                }
                return false;
            }
        }
        return true;
    }
}
