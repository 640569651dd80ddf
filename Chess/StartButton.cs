/*
 * Checks input every frame and loads MainGame when the left mouse button is held or space is
 * pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartButton : MonoBehaviour {
    // Update is called once per frame
    public void Update() {
        if (Input.GetMouseButton(0)) {
            SceneManager.LoadScene("MainGame");
        }
        // GetKeyDown is true only on the frame of the press.
        if (Input.GetKeyDown("space")) {
            SceneManager.LoadScene("MainGame");
            print("yes");
        }
    }

}
