using UnityEngine;
using UnityEngine.SceneManagement;

public class StartButton : MonoBehaviour
{
    public void Update()
    {
        if (Input.GetKeyDown("space"))
        {
            SceneManager.LoadScene("Gameplay");
            print("yes");
        }
    }
}
