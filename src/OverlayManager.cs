/*
 * Fades its own GameObject out over half a second when the scene starts, using the FadeObjectInOut
 * on the FadeHandler object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OverlayManager : MonoBehaviour {

	FadeObjectInOut fadeHandler;
	GameObject overlay;

	void Start () {
		fadeHandler = GameObject.Find ("FadeHandler").GetComponent<FadeObjectInOut> ();
		fadeHandler.FadeOut (this.gameObject, .5f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
