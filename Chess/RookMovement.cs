using UnityEngine;
using System;
public partial class RookMovement : MonoBehaviour
{
    private Vector2 clickPos;
    private Vector2 size;
    private SpriteRenderer rendererThing;
    private int originalSortingOrder;
    private float cellHeight;

    void Start()
    {
        rendererThing = GetComponent<SpriteRenderer>();
        // CheckBoundary uses size to keep the whole sprite inside the view.
        size = rendererThing.bounds.size;
        // Calculate the height of each cell based on the screen height
        cellHeight = Camera.main.ScreenToWorldPoint(new Vector2(0, Screen.height)).y - Camera.main.ScreenToWorldPoint(Vector2.zero).y;
        // With the view 10 units tall this gives 10 / 8 = 1.25, matching the cellSize in
        // ValidRookMove.
        cellHeight /= 8; // Divide by 8 because an 8x8 chess board will have 8 cells along the y axis
        // Snap the rook to the grid
        SnapToGrid(transform.position);
    }

    public void OnMouseDown()
    {
        // This is the snapped centre at press time, where OnMouseUp returns a refused rook and
        // where ValidRookMove reads the starting cell.
        originalPosition = transform.position;
        // It is saved before the raise to 1000 so OnMouseUp can restore it.
        originalSortingOrder = rendererThing.sortingOrder;
        rendererThing.sortingOrder = 1000; // Set this to a higher value than any other object in the scene
        ogRotation = GetComponent<Transform>().rotation;
        // This grab offset keeps the pointer on the same spot of the sprite while dragging.
        clickPos = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
    }

    public void OnMouseDrag()
    {
        // The Vector2 cast drops z, keeping the rook at z 0.
        transform.position = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition) - clickPos;
        CheckBoundary(); // clamp position to viewport
    }



    private void CheckBoundary()
    {
        float maxX = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0)).x;
        float minX = Camera.main.ScreenToWorldPoint(new Vector2(0, 0)).x;
        float maxY = Camera.main.ScreenToWorldPoint(new Vector2(0, Screen.height)).y;
        float minY = Camera.main.ScreenToWorldPoint(new Vector2(0, 0)).y;

        // Half a sprite from each edge keeps the whole sprite in view.
        float clampedX = Mathf.Clamp(transform.position.x, minX + size.x / 2, maxX - size.x / 2);
        float clampedY = Mathf.Clamp(transform.position.y, minY + size.y / 2, maxY - size.y / 2);

        transform.position = new Vector2(clampedX, clampedY); // clamp position to viewport
    }

    private void SnapToGrid(Vector2 position)
    {
        float x = -1;
        // y goes to the nearest odd multiple of half a cell, so 4.3 gives Round(2.94) = 3 and then
        // 4.375. Rows line up only because the view is centred on y 0.
        float y = Mathf.Round((position.y - cellHeight / 2) / cellHeight) * cellHeight + cellHeight / 2;

        // Define the ranges
        bool isFirstColumn = position.x < Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 8, 0)).x;
        // Columns are half-open screen eighths, 100 pixels each at width 800 by integer division,
        // and a border point goes to the higher column.
        bool isSecondColumn = position.x >= Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 8, 0)).x && position.x < Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 4, 0)).x;
        bool isThirdColumn = position.x >= Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 4, 0)).x && position.x < Camera.main.ScreenToWorldPoint(new Vector2(3 * Screen.width / 8, 0)).x;
        bool isFourthColumn = position.x >= Camera.main.ScreenToWorldPoint(new Vector2(3 * Screen.width / 8, 0)).x && position.x < Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 2, 0)).x;
        bool isFifthColumn = position.x >= Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 2, 0)).x && position.x < Camera.main.ScreenToWorldPoint(new Vector2(5 * Screen.width / 8, 0)).x;
        bool isSixthColumn = position.x >= Camera.main.ScreenToWorldPoint(new Vector2(5 * Screen.width / 8, 0)).x && position.x < Camera.main.ScreenToWorldPoint(new Vector2(3 * Screen.width / 4, 0)).x;
        bool isSeventhColumn = position.x >= Camera.main.ScreenToWorldPoint(new Vector2(3 * Screen.width / 4, 0)).x && position.x < Camera.main.ScreenToWorldPoint(new Vector2(7 * Screen.width / 8, 0)).x;
        bool isEighthColumn = position.x >= Camera.main.ScreenToWorldPoint(new Vector2(7 * Screen.width / 8, 0)).x;

        // Snap to the nearest cell
        if (isFirstColumn)
        {
            // This is the mean of the column's edges, (-18.125 + -16.875) / 2 = -17.5.
            x = (Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 8, 0)).x + Camera.main.ScreenToWorldPoint(new Vector2(0, 0)).x) / 2;
        }
        else if (isSecondColumn)
        {
            x = (Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 8, 0)).x + Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 4, 0)).x) / 2;
        }
        else if (isThirdColumn)
        {
            x = (Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 4, 0)).x + Camera.main.ScreenToWorldPoint(new Vector2(3 * Screen.width / 8, 0)).x) / 2;
        }
        else if (isFourthColumn)
        {
            x = (Camera.main.ScreenToWorldPoint(new Vector2(3 * Screen.width / 8, 0)).x + Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 2, 0)).x) / 2;
        }
        else if (isFifthColumn)
        {
            x = (Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 2, 0)).x + Camera.main.ScreenToWorldPoint(new Vector2(5 * Screen.width / 8, 0)).x) / 2;
        }
        else if (isSixthColumn)
        {
            x = (Camera.main.ScreenToWorldPoint(new Vector2(5 * Screen.width / 8, 0)).x + Camera.main.ScreenToWorldPoint(new Vector2(3 * Screen.width / 4, 0)).x) / 2;
        }
        else if (isSeventhColumn)
        {
            x = (Camera.main.ScreenToWorldPoint(new Vector2(3 * Screen.width / 4, 0)).x + Camera.main.ScreenToWorldPoint(new Vector2(7 * Screen.width / 8, 0)).x) / 2;
        }
        else if (isEighthColumn)
        {
            x = (Camera.main.ScreenToWorldPoint(new Vector2(7 * Screen.width / 8, 0)).x + Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0)).x) / 2;
        }

        // Only NaN misses every test and keeps x at -1. x follows the screen width and y follows
        // cellHeight, which agree only on a square view.
        transform.position = new Vector2(x, y);
    }

    private bool ValidRookMove(Vector2 original, Vector2 final)
    {
        float cellSize = 1.25f;                                  // Each cell in a chess board is 1.25 x 1.25
        // x -17.5 gives column 0 and x -8.75 gives column 7.
        int originalX = (int)(((Mathf.Round(original.x / cellSize) * cellSize) + 17.5) / cellSize);  // original x in cell coordinates (0-7)
        // y 4.375 gives row 0, the top, and y -4.375 gives row 7.
        int originalY = (int)Math.Round((original.y - 4.375) / -cellSize);                      // original y in cell coordinates (0-7) (-1.25 * 3.5 = -4.375). multiply by -1 bc i don't understand silly direction
        // Unlike in the queen, differenceY here is the row change (positive is up) and differenceX
        // the column change (positive is right).
        int differenceY = (int)Mathf.Round((final.y - original.y) / cellSize);  // Convert the difference to cell coordinates
        int differenceX = (int)Mathf.Round((final.x - original.x) / cellSize);  // Convert the difference to cell coordinates
        
        // This next part just let's us treat the board from black's perspective, no matter what color
        char playerColor = 'W';
        char opponentColor = 'B';
        // An origin cell not starting with 'B', even "X", counts as white.
        if(Board.getBoard()[originalY, originalX][0] == 'B')
        {
            playerColor = 'B';
            opponentColor = 'W';
        }

        // There is no same-coloured special case, so a drop on an own piece fails at its last
        // cell, and a zero or diagonal move falls through to false.
        if(differenceY != 0 && differenceX == 0) //Moving vertically
        {
            if(differenceY > 0) //If moving up
            {
                // Moving up lowers the row index, so row 5 with differenceY 2 checks rows 4 and 3.
                for(int y = originalY - 1; y >= originalY - differenceY; y-- ) //Now start by checking the cell above our rook and loop up until our rook's final destination
                {
                    // Own pieces block on any cell, but an opponent blocks only before the last
                    // cell, where it is taken.
                    if(Board.getBoard()[y, originalX][0] == playerColor || (Board.getBoard()[y, originalX][0] == opponentColor && y != originalY - differenceY)) //if the rook runs into ANYTHING that isn't the last cell in its move, return false
                    {
                        print($"Rook (moving up) ran into a piece early at row {y}! Piece is {Board.getBoard()[y, originalX]}");
                        return false;
                    }
                }
                return Board.MoveBoardPiece(original, final); //If we get through that without finding something, then its good.
            }
            else //If moving down
            {
                // differenceY is negative, so the loop runs down to row originalY + |differenceY|.
                for(int y = originalY + 1; y <= originalY - differenceY; y++ ) //Now start by checking the cell below our rook and loop down until our rook's final destination
                {
                    if(Board.getBoard()[y, originalX][0] == playerColor || (Board.getBoard()[y, originalX][0] == opponentColor && y != originalY - differenceY)) //if the rook runs into ANYTHING that isn't the last cell in its move, return false
                    {
                        print($"Rook (moving down) ran into a piece early at row {y}! Piece is {Board.getBoard()[y, originalX]}");
                        return false;
                    }
                }
                return Board.MoveBoardPiece(original, final); //if we get through that without finding something, then its good!

            }
        }

        if(differenceX != 0 && differenceY == 0) //Moving horizonatalyl
        {
            if(differenceX > 0) //If moving right
            {
                // Moving right raises the column index, up to originalX + differenceX.
                for(int x = originalX + 1; x <= originalX + differenceX; x++ ) //Now start by checking the cell right beside our rook and loop right until our rook's final destination
                {
                    if(Board.getBoard()[originalY, x][0] == playerColor || (Board.getBoard()[originalY, x][0] == opponentColor && x != originalX + differenceX)) //if the rook runs into ANYTHING that isn't the last cell in its move, return false
                    {
                        print($"Rook (moving right) ran into a piece early at col {x}! Piece is {Board.getBoard()[originalY, x]}");
                        return false;
                    }
                }
                return Board.MoveBoardPiece(original, final); //If we get through that without finding something, then its good.
            }
            else //If moving left
            {
                // differenceX is negative, so the loop walks left to column originalX +
                // differenceX.
                for(int x = originalX - 1; x >= originalX + differenceX; x-- )//Now start by checking the cell right beside our rook and loop left until our rook's final destination
                {
                    if(Board.getBoard()[originalY, x][0] == playerColor || (Board.getBoard()[originalY, x][0] == opponentColor && x != originalX + differenceX)) //if the rook runs into ANYTHING that isn't the last cell in its move, return false
                    {
                        print($"Rook (moving left) ran into a piece early at col {x}! Piece is {Board.getBoard()[originalY, x]}");
                        return false;
                    }
                }
                return Board.MoveBoardPiece(original, final); //if we get through that without finding something, then its good!
            }
        }

        //If it gets to this point, there is currently no way of the rook doing anything else
        print($"Error! Rook cannot move like that");
        return false;
    }
}
