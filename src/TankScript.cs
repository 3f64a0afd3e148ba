/*
 * When an object whose root is named Robot collides, moves that robot's roboFill into the TankFill
 * and sets the robot's fill to 0. If the tank is then full, it spawns the LevelComplete prefab and
 * loads the next build index.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class TankScript : MonoBehaviour {

	TankFill tank;
	public float storage;
	GameObject levelComplete;

	// Use this for initialization
	void Start () {
		tank=GameObject.Find("TankFill").GetComponent<TankFill>();
		levelComplete=Resources.Load("LevelComplete") as GameObject;

	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnCollisionEnter2D(Collision2D coll){
		if(coll.transform.root.name=="Robot"){
			
			// TankFill caps the sum at capacity, and the robot is zeroed next, so any excess is
			// dropped.
			tank.changeTankFill(coll.transform.root.GetComponent<RoboController>().roboFill);

			coll.transform.root.GetComponent<RoboController>().changeRoboFillToValue(0);
			
			  if(tank.filled==tank.capacity)
        	{
            	Instantiate(levelComplete , Vector3.zero , Quaternion.identity);
            	// No check exists for a next index past the last scene in the build.
            	SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex+1);
        	}


			
		} 
		
	}
}
