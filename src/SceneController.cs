/*
 * Each frame, reads the keyboard and jumps to a scene by build index. The backquote key loads
 * index 0, digits 1 through 8 load fixed indices, and equals or minus step one index forward or
 * back from the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Read before any load, so both step keys use the index of the scene active this frame.
		int idx=SceneManager.GetActiveScene().buildIndex;
        if (Input.GetKeyDown(KeyCode.BackQuote))
        {
            SceneManager.LoadScene(0);
        }

        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            SceneManager.LoadScene(1);
        }

        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            SceneManager.LoadScene(3);
        }

        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            SceneManager.LoadScene(6);
        }

        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            SceneManager.LoadScene(11);
        }

        if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            SceneManager.LoadScene(13);
        }

        if (Input.GetKeyDown(KeyCode.Alpha6))
        {
            SceneManager.LoadScene(16);
        }

        if (Input.GetKeyDown(KeyCode.Alpha7))
        {
            SceneManager.LoadScene(20);
        }

        if (Input.GetKeyDown(KeyCode.Alpha8))
        {
            SceneManager.LoadScene(21);
        }

        // Stepping forward stops at index 22, and minus stops at 0, so pressing minus on index 0
        // does nothing.
        if (Input.GetKeyDown(KeyCode.Equals) && idx<22)
        {
            SceneManager.LoadScene(idx+1);
        }

        if (Input.GetKeyDown(KeyCode.Minus) && idx>0)
        {
            SceneManager.LoadScene(idx-1);
        }

    }
}
