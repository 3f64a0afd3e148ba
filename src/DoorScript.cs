using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The level exit: while enable is on, a robot reaching the door loads the next build index, as
/// TankScript does. enable comes from the scene or from the tutorial that unlocks the door.
/// </summary>
public class DoorScript : MonoBehaviour {

	public bool enable;

	void OnCollisionEnter2D(Collision2D coll) {
		Reached(coll.gameObject);
	}

	void OnTriggerEnter2D(Collider2D coll) {
		Reached(coll.gameObject);
	}

	void Reached(GameObject other) {
		if (enable && (other.name == "RoboBottom" || other.name == "Robot")) {
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
		}
	}
}
