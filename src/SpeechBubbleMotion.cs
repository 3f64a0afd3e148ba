using UnityEngine;

/// <summary>
/// An empty component with no behaviour.
/// </summary>
public class SpeechBubbleMotion : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
