/*
 * Releasing a dragged knight snaps it to the grid under the cursor, restores its sorting order and
 * runs CheckBoundary before ValidKnightMove judges the jump.
 */
using UnityEngine;


public partial class KnightMovement : MonoBehaviour {

    private Vector2 originalPosition;
    private Vector2 point;
    private Quaternion ogRotation;

    public void OnMouseUp() {
        SnapToGrid(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        rendererThing.sortingOrder = originalSortingOrder;
        CheckBoundary();
        point = new Vector2(transform.position.x, transform.position.y);

        // When the jump is refused, the knight goes back to originalPosition unless
        // Board.exception is set; ogRotation is restored in both cases.
        if (!ValidKnightMove(originalPosition, point)) {
            if (!Board.exception) {
                this.gameObject.transform.position = new Vector3(originalPosition.x, originalPosition.y, 0);
                Board.exception = false;
            }
            GetComponent<Transform>().rotation = ogRotation;
        }
    }
}
