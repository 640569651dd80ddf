/*
 * Picks an ending from the sign of bonus, but only for tags containing a lowercase "q": positive
 * loads Victory, negative loads Loser, and zero quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Victory : MonoBehaviour {

    public void VictoryView(string tag, int bonus) {
        if (tag.Contains("q")) {
            if (bonus > 0) {
                Debug.Log("Victory!");
                SceneManager.LoadScene("Victory");

            }
            else if (bonus < 0) {
                Debug.Log("Loser!");
                SceneManager.LoadScene("Loser");

            }
            else {
                Debug.Log("Tie!");
                //forfeit
                Application.Quit();
            }
        }
    }
}
