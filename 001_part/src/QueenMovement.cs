using UnityEngine;

public class QueenMovement : MonoBehaviour {

    private Vector2 originalPosition;
    private Vector2 point;
    private Quaternion ogRotation;

    public void OnMouseDown() {
        originalPosition = this.gameObject.transform.position;
        ogRotation = GetComponent<Transform>().rotation;
    }

    public void OnMouseDrag() {
        Vector2 mouseP = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        Vector2 objPos = Camera.main.ScreenToWorldPoint(mouseP);
        this.gameObject.transform.position = objPos;
    }

    public void OnMouseUp() {
        point = new Vector2(transform.position.x, transform.position.y);

        if (!Board.MoveBoardPiece(originalPosition, point)) {
            if (!Board.exception) {
                this.gameObject.transform.position = new Vector3(originalPosition.x, originalPosition.y, 0);
                Board.exception = false;
            }
            GetComponent<Transform>().rotation = ogRotation;
        }
    }

}
