using UnityEngine;

public class RoboLivesText : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		// Always shows the object named "Robot", whichever player this label belongs to.
		GetComponent<TextMesh>().text = "x " + GameObject.Find("Robot").GetComponent<RoboController>().lives;
	}
}
