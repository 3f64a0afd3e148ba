using UnityEngine;

public class Trigger_IP3 : MonoBehaviour 
{
	private bool isColliding;

	// Use this for initialization
	void Start () 
	{
		isColliding = false;
	}

	// Update is called once per frame
	void Update () 
	{
		// The flag is cleared every frame, so at most one trigger enter is handled between frames.
		// Any collider, not only RoboBottom, uses up that slot.
		isColliding = false;
	}

	void OnTriggerEnter2D(Collider2D c)
	{

		// Ignore repeated triggers within the same frame
		if(isColliding)
			return;

		isColliding = true;

		if (c.gameObject.name == "RoboBottom")
		{
			GameObject.Find("TutorialManager").GetComponent<TutorialManager_IP3>().trigger = true;
			// Moves the trigger to (10, 10), away from where the robot touched it.
			transform.position = new Vector2(10, 10);
		}

	}
}
