/*
 * Plays a title card between scenes. Start fades out the object found by the Memory tag and runs
 * titleTransition, which fades the Overlay out, waits, fades it back in, then loads the next scene
 * in build order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using System;



public class PartManager : MonoBehaviour {

	FadeObjectInOut fadeHandler;
	GameObject overlay;

	void Start () {
		fadeHandler = GameObject.Find ("FadeHandler").GetComponent<FadeObjectInOut> ();
		overlay = GameObject.Find ("Overlay");
		StartCoroutine (titleTransition ());
		fadeHandler.FadeOut (GameObject.FindGameObjectWithTag("Memory"));
	}

	// Update is called once per frame
	void Update () {
		
	}


	IEnumerator titleTransition(){
		fadeHandler.FadeOut (overlay, 1.5f);
		yield return new WaitForSeconds (2.0f);
		fadeHandler.FadeIn (overlay, 1.5f);
		yield return new WaitForSeconds (1.5f);
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex + 1);
	}
}
