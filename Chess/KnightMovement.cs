/*
 * Lets a knight sprite be dragged with the mouse across a board that covers the camera's visible
 * area, split into eight columns and eight rows. Start caches the renderer, the sprite size and
 * the cell sizes, then snaps the piece to a cell centre. OnMouseDown records the start position,
 * sorting order, rotation and grab offset, and OnMouseDrag moves the piece with the cursor and
 * keeps it on screen. ValidKnightMove compares a start and end position in world units and, when
 * the distances match its pattern, hands the move to Board.MoveBoardPiece and returns that result.
 */
using UnityEngine;

public partial class KnightMovement : MonoBehaviour
{
    /// <summary>
    /// World-space offset from the piece's position to the point where the mouse grabbed it. It is
    /// set on press and subtracted on every drag so the piece keeps that offset instead of jumping
    /// under the cursor.
    /// </summary>
    Vector2 clickPos;
    /// <summary>
    /// World-space extent of the sprite's bounds, read once in Start. CheckBoundary uses half of it
    /// as the margin from each screen edge.
    /// </summary>
    Vector2 size;

    SpriteRenderer rendererThing;

    /// <summary>
    /// Sorting order from before the drag, saved on press while the sprite is raised to 1000.
    /// </summary>
    private int originalSortingOrder;
    /// <summary>
    /// One eighth of the visible world width and height. cellHeight drives the row rounding in
    /// SnapToGrid.
    /// </summary>
    private float cellWidth, cellHeight;

    // Start is called before the first frame update
    void Start()
    {
        rendererThing = GetComponent<SpriteRenderer>();
        size = rendererThing.bounds.size;

        // Example: if the screen spans world x from -8 to 8, cellWidth is 16 / 8 = 2.
        cellWidth = (Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0)) - Camera.main.ScreenToWorldPoint(Vector2.zero)).x / 8;
        cellHeight = (Camera.main.ScreenToWorldPoint(new Vector2(0, Screen.height)) - Camera.main.ScreenToWorldPoint(Vector2.zero)).y / 8;

        // Snapping at startup puts the piece on a cell centre even if the scene placed it
        // off-grid.
        SnapToGrid(transform.position);
    }

    public void OnMouseDown()
    {
        originalPosition = transform.position;
        originalSortingOrder = rendererThing.sortingOrder;
        // A higher sorting order makes the dragged sprite draw above sprites that use lower
        // orders.
        rendererThing.sortingOrder = 1000;
        ogRotation = GetComponent<Transform>().rotation;

        clickPos = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
    }

    public void OnMouseDrag()
    {
        // Casting to Vector2 before subtracting drops z, so the assigned position has z 0.
        transform.position = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition) - clickPos;
        CheckBoundary();
    }

    private void CheckBoundary()
    {
        float xMax = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0)).x;
        float xMin = Camera.main.ScreenToWorldPoint(new Vector2(0, 0)).x;
        float yMax = Camera.main.ScreenToWorldPoint(new Vector2(0, Screen.height)).y;
        float yMin = Camera.main.ScreenToWorldPoint(new Vector2(0, 0)).y;
        // Clamping by half the sprite size keeps the whole sprite visible. For example, with xMin
        // -8 and size.x 2, the lowest allowed x is -7.
        float xboundary = Mathf.Clamp(transform.position.x, xMin + size.x / 2, xMax - size.x / 2);
        float yboundary = Mathf.Clamp(transform.position.y, yMin + size.y / 2, yMax - size.y / 2);
        transform.position = new Vector2(xboundary, yboundary);
    } 

    private void SnapToGrid(Vector2 position)
    {
        float x = -1;
        // Rounds to the nearest row centre measured from world y 0. With cellHeight 1.25 and y
        // 0.9, (0.9 - 0.625) / 1.25 = 0.22 rounds to 0, which gives 0.625.
        float y = Mathf.Round((position.y - (cellHeight / 2)) / cellHeight)* cellHeight + (cellHeight/2);
        // Column borders come from screen eighths. Screen.width is an int, so these divisions
        // truncate: a width of 1001 puts the first border at pixel 125.
        bool isFirstColumn = (position.x < Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 8, 0)).x);
        bool isSecondColumn = (position.x >= Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 8, 0)).x && position.x < Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 4, 0)).x);
        bool isThirdColumn = (position.x >= Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 4, 0)).x && position.x < Camera.main.ScreenToWorldPoint(new Vector2(3 * Screen.width / 8, 0)).x);
        bool isFourthColumn = (position.x >= Camera.main.ScreenToWorldPoint(new Vector2(3 * Screen.width / 8, 0)).x && position.x < Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 2, 0)).x);
        bool isFifthColumn = (position.x >= Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 2, 0)).x && position.x < Camera.main.ScreenToWorldPoint(new Vector2(5 * Screen.width / 8, 0)).x);
        bool isSixthColumn = (position.x >= Camera.main.ScreenToWorldPoint(new Vector2(5 * Screen.width / 8, 0)).x && position.x < Camera.main.ScreenToWorldPoint(new Vector2(3 * Screen.width / 4, 0)).x);
        bool isSeventhColumn = (position.x >= Camera.main.ScreenToWorldPoint(new Vector2(3 * Screen.width / 4, 0)).x && position.x < Camera.main.ScreenToWorldPoint(new Vector2(7 * Screen.width / 8, 0)).x);
        bool isEighthColumn = (position.x >= Camera.main.ScreenToWorldPoint(new Vector2(7 * Screen.width / 8, 0)).x);

        // Each branch sets x to the midpoint of the two borders that enclose the matched column.
        if (isFirstColumn)
        {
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

        transform.position = new Vector2(x, y);
    }

    private bool ValidKnightMove(Vector2 original, Vector2 final)
    {
        // Width of the rightmost column in world units, used as the cell size for every distance
        // test below.
        float width = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0)).x - Camera.main.ScreenToWorldPoint(new Vector2(7*Screen.width/8, 0)).x;
        // This tolerance applies only to the two-cell test; the straight-line tests compare
        // differences exactly.
        float epsilon = 0.1f;
        float yDiff = Mathf.Abs(final.y - original.y);
        float xDiff = Mathf.Abs(final.x - original.x);
        float twoCellsMin = 2 * width - epsilon;
        float twoCellsMax = 2*width + epsilon;
        // Accepts a move of about two cells on both axes, with each difference in [2 * width -
        // 0.1, 2 * width + 0.1); for width 2 that means 3.9 up to below 4.1. It also accepts a
        // move along one axis with a nonzero distance of at most one width, but only when the
        // other coordinate's difference is exactly zero.
        if ((twoCellsMin <= yDiff && twoCellsMax > yDiff && twoCellsMin <= xDiff && twoCellsMax > xDiff) || (width >= Mathf.Abs(final.y - original.y) && final.x - original.x == 0 && final.y - original.y != 0) || (width >= Mathf.Abs(final.x - original.x) && final.y - original.y == 0 && final.x - original.x != 0))
        {
            // The board's answer is returned unchanged, so a move that matches the pattern can
            // still be refused there.
            return (Board.MoveBoardPiece(original, final)); 
        }
        print("Error! Knight cannot move like that");
        return false;

    }
}
