using UnityEngine;

public class Spectrum : MonoBehaviour {

	private Slider sl;
	float spectrumMinX,spectrumMaxX;
	
	
	// Use this for initialization
	void Start () {
		sl=GameObject.Find("Slider").GetComponent<Slider>();
		// The bounds are cached at Start, so moving or rescaling the sprite later does not update
		// them.
		spectrumMinX=GetComponent<SpriteRenderer>().bounds.min.x;
		spectrumMaxX=GetComponent<SpriteRenderer>().bounds.max.x;

		
		
	}
	
	// Update is called once per frame
	void Update () {


	}

	
}
