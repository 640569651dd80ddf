using UnityEngine;
using System;
public partial class QueenMovement : MonoBehaviour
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
        // With the view 10 units tall this gives 10 / 8 = 1.25, the same cell size ValidQueenMove
        // assumes.
        cellHeight /= 8; // Divide by 8 because an 8x8 chess board will have 8 cells along the y axis
        // Snap the queen to the grid
        SnapToGrid(transform.position);
    }

    public void OnMouseDown()
    {
        // This is the snapped centre at press time, where OnMouseUp sends a refused queen back and
        // where ValidQueenMove reads the starting cell.
        originalPosition = transform.position;
        // It is saved before the raise to 1000 so OnMouseUp can put it back.
        originalSortingOrder = rendererThing.sortingOrder;
        rendererThing.sortingOrder = 1000; // Set this to a higher value than any other object in your scene
        ogRotation = GetComponent<Transform>().rotation;
        // This is the offset from the piece centre to the pointer, so a drag keeps the grab point
        // under the pointer instead of jumping the centre to it.
        clickPos = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
    }

    public void OnMouseDrag()
    {
        // The Vector2 cast drops z, so the queen stays at z 0.
        transform.position = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition) - clickPos;
        CheckBoundary(); // clamp position to viewport
    }



    private void CheckBoundary()
    {
        float maxX = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0)).x;
        float minX = Camera.main.ScreenToWorldPoint(new Vector2(0, 0)).x;
        float maxY = Camera.main.ScreenToWorldPoint(new Vector2(0, Screen.height)).y;
        float minY = Camera.main.ScreenToWorldPoint(new Vector2(0, 0)).y;

        // The centre keeps half a sprite from each edge, so with a 1.25-wide sprite x stays within
        // -17.5 .. -8.75.
        float clampedX = Mathf.Clamp(transform.position.x, minX + size.x / 2, maxX - size.x / 2);
        float clampedY = Mathf.Clamp(transform.position.y, minY + size.y / 2, maxY - size.y / 2);

        transform.position = new Vector2(clampedX, clampedY); // clamp position to viewport
    }

    private void SnapToGrid(Vector2 position)
    {
        float x = -1;
        // y goes to the nearest odd multiple of half a cell: 4.3 gives Round((4.3 - 0.625) / 1.25)
        // = 3, and 3 * 1.25 + 0.625 = 4.375. This lines up with rows only because the view is
        // centred on y 0.
        float y = Mathf.Round((position.y - cellHeight / 2) / cellHeight) * cellHeight + cellHeight / 2;

        // Define the ranges
        bool isFirstColumn = position.x < Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 8, 0)).x;
        // Columns are screen eighths, and Screen.width / 8 is integer division, exactly 100 pixels
        // at width 800. Each test is half-open, so a point on a border goes to the higher column.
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
            // Each centre is the mean of its column's edges, so the first is (-18.125 + -16.875) /
            // 2 = -17.5.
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

        // Only NaN misses every test and leaves x at -1. x follows the screen width and y follows
        // cellHeight, which agree only on a square view.
        transform.position = new Vector2(x, y);
    }

    private bool ValidQueenMove(Vector2 original, Vector2 final)
    {
        float cellSize = 1.25f;                                  // Each cell in a chess board is 1.25 x 1.25
        // x -17.5 gives column 0 and x -8.75 gives column 7.
        int originalX = (int)(((Mathf.Round(original.x / cellSize) * cellSize) + 17.5) / cellSize);  // original x in cell coordinates (0-7)
        // y 4.375 gives row 0, the top, and y -4.375 gives row 7.
        int originalY = (int)Math.Round((original.y - 4.375) / -cellSize);                      // original y in cell coordinates (0-7) (-1.25 * 3.5 = -4.375). multiply by -1 bc i don't understand silly direction

        // Despite the names, differenceX is the row change (positive is up) and differenceY the
        // column change (positive is right), so the target cell is [originalY - differenceX,
        // originalX + differenceY].
        int differenceX = (int)Mathf.Round((final.y - original.y) / cellSize);  // Convert the difference to cell coordinates
        int differenceY = (int)Mathf.Round((final.x - original.x) / cellSize);  // Convert the difference to cell coordinates

        // This next part just let's us treat the board from black's perspective, no matter what color
        char playerColor = 'W';
        char opponentColor = 'B';
        // Any origin cell not starting with 'B' counts as white, an empty "X" included.
        if(Board.getBoard()[originalY, originalX][0] == 'B')
        {
            playerColor = 'B';
            opponentColor = 'W';
        }

        //Start with our special cases
        if(Board.getBoard()[originalY, originalX][0] == playerColor && Board.getBoard()[originalY - differenceX, originalX + differenceY][0] == playerColor) //if there is another of the queen's color where we move
        {
            // The origin cell has playerColor unless it is "X", so every drop on a same-coloured
            // piece, the queen's own square included, lands in this branch.
            if(differenceY == 0 && differenceX == 0)                    //If the player tries to move the queen to the same spot
            {
                print("Queen cannot replcae itself");
                return false;                                           //Is an invalid move
            }
            // This skips the shape and path checks below, so the result is whatever
            // Board.MoveBoardPiece returns, and Board.exception stays set, so OnMouseUp does not
            // send the queen back.
            Board.exception = true;                                     //if they are moving to a new something of the queen's color
            return Board.MoveBoardPiece(original, final);               //then it is a capture, the whole moving of the knights to each other, doesn't work.
        }

        //Now check for valid moves assuming no special cases
        if(Mathf.Abs(differenceX) == Mathf.Abs(differenceY)) //Moving diagnally
        {
            // stepX is the row sign (up is +1, so the row index falls) and stepY the column sign,
            // following the same swapped names.
            int stepX = (differenceX > 0) ? 1 : -1; //First we determine the direction of the move X
            int stepY = (differenceY > 0) ? 1 : -1; //Direction of X
            for(int i = 1; i <= Mathf.Abs(differenceX); i++)    //This for loop moves one cell at a time...
            {
                int newY = originalY - (i * stepX);  //determine next cell based on our direction of X
                int newX = originalX + (i * stepY);  //determine the next cell based on our direction of Y
                // Own pieces block on any cell, but an opponent blocks only before the last cell,
                // where it is a capture. Up-right 3 from [5, 2] checks [4, 3], [3, 4] and [2, 5].
                if(Board.getBoard()[newY, newX][0] == playerColor || (Board.getBoard()[newY, newX][0] == opponentColor && i != Mathf.Abs(differenceX))) //if the queen runs into ANYTHING that isn't the last cell of our move
                {
                    print($"Queen ran into a piece early at [{newY}, {newX}]! Piece is {Board.getBoard()[newY, newX]}");
                    return false;                       //we don't let the player cover the piece
                }
            }
            return Board.MoveBoardPiece(original, final); //if the queen moves all the way diagnally without running into a problem??en
        }

        if(differenceX != 0 && differenceY == 0) //Moving vertically
        {
            if(differenceX > 0) //If moving up
            {
                // Moving up lowers the row index, so from row 5 with differenceX 2 the loop checks
                // rows 4 and 3.
                for(int y = originalY - 1; y >= originalY - differenceX; y-- ) //Now start by checking the cell above our queen and loop up until our queen's final destination
                {
                    if(Board.getBoard()[y, originalX][0] == playerColor || (Board.getBoard()[y, originalX][0] == opponentColor && y != originalY - differenceX)) //if the queen runs into ANYTHING that isn't the last cell in its move, return false
                    {//we don't let the player cover the piece
                        print($"Queen (moving up) ran into a piece early at row {y}! Piece is {Board.getBoard()[y, originalX]}");
                        return false;
                    }
                }
                return Board.MoveBoardPiece(original, final); //If we get through that without finding something, then its good.
            }
            else //If moving down
            {
                // differenceX is negative here, so from row 2 with -3 the loop checks rows 3 to 5.
                for(int y = originalY + 1; y <= originalY - differenceX; y++ )//Now start by checking the cell below our queen and loop down until our queen's final destination
                {
                    if(Board.getBoard()[y, originalX][0] == playerColor || (Board.getBoard()[y, originalX][0] == opponentColor && y != originalY - differenceX)) //if the queen runs into ANYTHING that isn't the last cell in its move, return false
                    {//we don't let the player cover the piece
                        print($"Queen (moving down) ran into a piece early at row {y}! Piece is {Board.getBoard()[y, originalX]}");
                        return false;
                    }
                }
                return Board.MoveBoardPiece(original, final); //if we get through that without finding something, then its good!
            }
        }

        if(differenceY != 0 && differenceX == 0) //Moving horizonatalyl
        {
            if(differenceY > 0) //If moving right
            {
                for(int x = originalX + 1; x <= originalX + differenceY; x++ ) //Now start by checking the cell right beside our queen and loop right until our queen's final destination
                {
                    if(Board.getBoard()[originalY, x][0] == playerColor || (Board.getBoard()[originalY, x][0] == opponentColor && x != originalX + differenceY)) //if the queen runs into ANYTHING that isn't the last cell in its move, return false
                    {//we don't let the player cover the piece
                        print($"Queen (moving right) ran into a piece early at col {x}! Piece is {Board.getBoard()[originalY, x]}");
                        return false;
                    }
                }
                return Board.MoveBoardPiece(original, final); //If we get through that without finding something, then its good.
            }
            else //If moving left
            {
                for(int x = originalX - 1; x >= originalX + differenceY; x-- )//Now start by checking the cell right beside our queen and loop left until our queen's final destination
                {
                    if(Board.getBoard()[originalY, x][0] == playerColor || (Board.getBoard()[originalY, x][0] == opponentColor && x != originalX + differenceY)) //if the queen runs into ANYTHING that isn't the last cell in its move, return false
                    {//we don't let the player cover the piece
                        print($"Queen (moving left) ran into a piece early at col {x}! Piece is {Board.getBoard()[originalY, x]}");
                        return false;
                    }
                }
                return Board.MoveBoardPiece(original, final); //if we get through that without finding something, then its good!
            }
        }

        //If it gets to this point, there is currently no way of the queen doing anything else
        print($"Error! Queen cannot move like that");
        // Anything neither straight nor diagonal, such as a knight's jump, ends here.
        return false;
    }
}
