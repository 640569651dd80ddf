/*
 * Lets the player drag a bishop sprite with the mouse and checks whether a move between two world
 * positions is a legal bishop move on the grid returned by Board.getBoard(). Start measures the
 * sprite and the screen-derived cell height, then snaps the piece to the centre of its cell.
 * OnMouseDown records the start position and grab offset and lifts the sprite above the others,
 * and OnMouseDrag moves it with the cursor while keeping it on screen. ValidBishopMove converts
 * world coordinates to row and column indices and allows one single-step orthogonal swap into an
 * 'X' square. Otherwise it requires an unblocked diagonal before passing the move to
 * Board.MoveBoardPiece.
 */
using UnityEngine;

public partial class BishopMovement : MonoBehaviour
{
    Vector2 clickPos;
    Vector2 size;
    SpriteRenderer rendererThing;
    int originalSortingOrder;
    float cellHeight;
    /// <summary>
    /// Holds the result of the one allowed orthogonal swap; because it stores MoveBoardPiece's
    /// return value, a swap that the board rejects leaves it false so the swap can be tried again.
    /// </summary>
    bool didExecuteSquareSwap = false;

    // Start is called before the first frame update
    void Start()
    {
        rendererThing = GetComponent<SpriteRenderer>();
        size = rendererThing.bounds.size;
        // World-space height of the whole screen divided by eight, so each row is one eighth of
        // the visible height.
        cellHeight = (Camera.main.ScreenToWorldPoint(new Vector2(0, Screen.height)) - Camera.main.ScreenToWorldPoint(Vector2.zero)).y / 8f;
        // Moves the piece from its placed position onto the centre of its nearest cell before the
        // first frame.
        SnapToGrid(transform.position);
    }

    public void OnMouseDown()
    {
        originalPosition = transform.position;
        originalSortingOrder = rendererThing.sortingOrder;
        // Raised while dragging so the held piece draws over every piece with a lower sorting
        // order.
        rendererThing.sortingOrder = 1000;
        ogRotation = GetComponent<Transform>().rotation;
        // Offset from the piece's centre to the cursor, subtracted while dragging so the grab
        // point stays under the mouse instead of the piece jumping to centre on it.
        clickPos = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
    }

    public void OnMouseDrag()
    {
        // The cast to Vector2 drops z, so the piece keeps z at zero while it follows the cursor.
        transform.position = (Vector2) Camera.main.ScreenToWorldPoint(Input.mousePosition) - clickPos;
        CheckBoundary();
    }

    private void CheckBoundary()
    {
        float xBorder = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0)).x;
        float xLowerBorder = Camera.main.ScreenToWorldPoint(new Vector2(0, 0)).x;
        float yBorder = Camera.main.ScreenToWorldPoint(new Vector2(0, Screen.height)).y;
        float yLowerBorder = Camera.main.ScreenToWorldPoint(new Vector2(0, 0)).y;
        // Clamps by half the sprite's size so the whole sprite, not just its centre, stays inside
        // the screen edges.
        float clampedX = Mathf.Clamp(transform.position.x, xLowerBorder + size.x / 2f, xBorder - size.x / 2f);
        float clampedY = Mathf.Clamp(transform.position.y, yLowerBorder + size.y / 2f, yBorder - size.y / 2f);
        transform.position = new Vector2(clampedX, clampedY);
    }

    private void SnapToGrid(Vector2 position)
    {
        float boardSpaceX = -1f;
        // Rounds to the nearest cell centre: with cellHeight 1.25 and y 2.0, (2.0 - 0.625) / 1.25
        // = 1.1 rounds to 1, giving 1 * 1.25 + 0.625 = 1.875.
        float boardSpaceY = Mathf.Round(((position.y - cellHeight / 2f) / cellHeight)) * cellHeight + cellHeight / 2f;
        // Columns are eight equal strips of screen width (integer division of Screen.width),
        // converted to world x; the first and eighth strips are open-ended so positions off either
        // edge still land in a column.
        bool isFirstColumn = position.x < Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 8, 0)).x;
        bool isSecondColumn = position.x >= Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 8, 0)).x && position.x < Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 4, 0)).x;
        bool isThirdColumn = position.x >= Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 4, 0)).x && position.x < Camera.main.ScreenToWorldPoint(new Vector2(3 * Screen.width / 8, 0)).x;
        bool isFourthColumn = position.x >= Camera.main.ScreenToWorldPoint(new Vector2(3 * Screen.width / 8, 0)).x && position.x < Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 2, 0)).x;
        bool isFifthColumn = position.x >= Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 2, 0)).x && position.x < Camera.main.ScreenToWorldPoint(new Vector2(5 * Screen.width / 8, 0)).x;
        bool isSixthColumn = position.x >= Camera.main.ScreenToWorldPoint(new Vector2(5 * Screen.width / 8, 0)).x && position.x < Camera.main.ScreenToWorldPoint(new Vector2(3 * Screen.width / 4, 0)).x;
        bool isSeventhColumn = position.x >= Camera.main.ScreenToWorldPoint(new Vector2(3 * Screen.width / 4, 0)).x && position.x < Camera.main.ScreenToWorldPoint(new Vector2(7 * Screen.width / 8, 0)).x;
        bool isEighthColumn = position.x >= Camera.main.ScreenToWorldPoint(new Vector2(7 * Screen.width / 8, 0)).x;
        if (isFirstColumn)
        {
            boardSpaceX = (Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 8, 0)).x + Camera.main.ScreenToWorldPoint(new Vector2(0, 0)).x) / 2f;
        }
        else if (isSecondColumn)
        {
            boardSpaceX = (Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 8, 0)).x + Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 4, 0)).x) / 2f;
        }
        else if (isThirdColumn)
        {
            boardSpaceX = (Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 4, 0)).x + Camera.main.ScreenToWorldPoint(new Vector2(3 * Screen.width / 8, 0)).x) / 2f;
        }
        else if (isFourthColumn)
        {
            boardSpaceX = (Camera.main.ScreenToWorldPoint(new Vector2(3 * Screen.width / 8, 0)).x + Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 2, 0)).x) / 2f;
        }
        else if (isFifthColumn)
        {
            boardSpaceX = (Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 2, 0)).x + Camera.main.ScreenToWorldPoint(new Vector2(5 * Screen.width / 8, 0)).x) / 2f;
        }
        else if (isSixthColumn)
        {
            boardSpaceX = (Camera.main.ScreenToWorldPoint(new Vector2(5 * Screen.width / 8, 0)).x + Camera.main.ScreenToWorldPoint(new Vector2(3 * Screen.width / 4, 0)).x) / 2f;
        }
        else if (isSeventhColumn)
        {
            boardSpaceX = (Camera.main.ScreenToWorldPoint(new Vector2(3 * Screen.width / 4, 0)).x + Camera.main.ScreenToWorldPoint(new Vector2(7 * Screen.width / 8, 0)).x) / 2f;
        }
        else if (isEighthColumn)
        {
            boardSpaceX = (Camera.main.ScreenToWorldPoint(new Vector2(7 * Screen.width / 8, 0)).x + Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0)).x) / 2f;
        }

        transform.position = new Vector2(boardSpaceX, boardSpaceY);
    }

    // Rows are vertical (0 - 7)
    // Columns are horizontal (0 - 7)
    private bool ValidBishopMove(Vector2 original, Vector2 final)
    {
        // Row 0 is the top: y 4.375 gives 0 / -1.25 = 0, and y 3.125 gives -1.25 / -1.25 = 1, so
        // rows grow as y decreases.
        int yBoardOrigin = (int) System.Math.Round((original.y - 4.375) / -1.25);
        // Rounds x to the nearest multiple of 1.25, adds 17.5, divides by 1.25 and truncates
        // toward zero to get the column index.
        int xBoardOrigin = (int) ((Mathf.Round(original.x / 1.25f) * 1.25 + 17.5) / 1.25);

        // A positive yBoardOffset means moving up in world space, which is why row lookups below
        // subtract it from the origin row.
        int yBoardOffset = (int) Mathf.Round((final.y - original.y) / 1.25f);
        int xBoardOffset = (int) Mathf.Round((final.x - original.x) / 1.25f);

        char playerColor = 'W';
        char opponentColor = 'B';

        // A move of exactly one square up, down, left or right is handled as a swap, separate from
        // the diagonal rules.
        if (Mathf.Abs(xBoardOffset) == 0 && Mathf.Abs(yBoardOffset) == 1 || Mathf.Abs(yBoardOffset) == 0 && Mathf.Abs(xBoardOffset) == 1)
        {
            // The swap is only allowed when the destination cell's first character is 'X'.
            if (Board.getBoard()[yBoardOrigin - yBoardOffset, xBoardOrigin + xBoardOffset][0] == 'X')
            {
                if (didExecuteSquareSwap == false)
                {
                    didExecuteSquareSwap = Board.MoveBoardPiece(original, final);
                    return didExecuteSquareSwap;
                } else
                {
                    print("Bishop can only swap squares once a game!");
                    return false;
                }
            } else
            {
                print("Bishop can only swap squares to an empty position");
                return false;
            }
        }
        

        // Colour defaults to white and flips only when the origin cell starts with 'B', so
        // anything else there is treated as white.
        if (Board.getBoard()[yBoardOrigin, xBoardOrigin][0] == 'B')
        {
            playerColor = 'B';
            opponentColor = 'W';
        }

        // Equal row and column distance makes the move diagonal; requiring a nonzero column
        // distance rejects a drop back onto the start square.
        if (Mathf.Abs(yBoardOffset) == Mathf.Abs(xBoardOffset) && xBoardOffset != 0)
        {
            int yStep = yBoardOffset > 0 ? 1 : -1;
            int xStep = xBoardOffset > 0 ? 1 : -1;

            for (int i = 1; i <= Mathf.Abs(yBoardOffset); i++)
            {
                int row = yBoardOrigin - i * yStep;
                int col = xBoardOrigin + i * xStep;
                // Walks every square from the first step to the destination: an own piece blocks
                // anywhere, an opponent only before the last step, so capturing at the end passes.
                // From row 5, column 2 with offsets (+2, +2) it checks (4, 3) then (3, 4).
                if (Board.getBoard()[row, col][0] == playerColor || (Board.getBoard()[row, col][0] == opponentColor && i != Mathf.Abs(yBoardOffset)))
                {
                    print("Bishop ran into a piece early at [" + row + ", " + col + "]! Piece is " + Board.getBoard()[row, col]);
                    return false;
                }
            }

            // The path is clear, so the result depends on whether Board.MoveBoardPiece accepts the
            // move.
            return Board.MoveBoardPiece(original, final);
        } else
        {
            print("Error! Bishop cannot move like that");
            return false;
        }
    }
}
