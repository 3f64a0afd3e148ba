using UnityEngine;

/// <summary>
/// Holds no behaviour; it only marks or tags an object.
/// </summary>
public class TriggerBox_IP2 : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
