/*
 * Maps the slider's x across the Spectrum sprite to a wavelength, from 800 nm at the left edge to
 * 350 nm at the right. From that it derives a photon energy of 1240/λ eV, shown in
 * LightEnergyText, and a light colour sampled from the spectrum texture. The slider follows
 * contactRoboBottom's x while pressed, or while Down Arrow is held when there is no Robot2. It
 * moves only inside the spectrum and while that robot touches Side Platform1. checkDifference
 * matches the energy against EnergyLevels transitions.
 */
using UnityEngine;

public class Slider : MonoBehaviour {

	// Use this for initialization

	float spectrumMinX;
	float spectrumMaxX;
	float spectrumMinY;
	float spectrumMaxY;

	GameObject spectrum;
	GameObject roboBottom;
	


	EnergyLevels el;
	public float lambda;
	public float energy;
	public float leftLambda;
	public float rightLambda;
	public float minEnergy;
	public float maxEnergy;


	Texture2D tpix;

	public bool pressed;
	public bool increase;
	

// used for spectrum limiter

	public float limitX;
	
	bool startSlider;


	float pos;

	GameObject sb,light;
	public GameObject contactRoboBottom;

	public 	bool asItem;

	public bool excite;

	void Start(){
				leftLambda=800;
				rightLambda=350;

				// 1240/800 = 1.55, and maxEnergy becomes 1240/350 ≈ 3.5429, rounded to 3.54.
				minEnergy=Mathf.Round(100*(1240f/leftLambda))/100f;
				maxEnergy=Mathf.Round(100*(1240f/rightLambda))/100f;

				spectrum=GameObject.Find("Spectrum");
				el=GameObject.Find("EnergyLevelsObj").GetComponent<EnergyLevels>();

				spectrumMinX=spectrum.GetComponent<SpriteRenderer>().bounds.min.x;
				spectrumMaxX=spectrum.GetComponent<SpriteRenderer>().bounds.max.x;

				spectrumMinY=spectrum.GetComponent<SpriteRenderer>().bounds.min.y;
				spectrumMaxY=spectrum.GetComponent<SpriteRenderer>().bounds.max.y;

				limitX = spectrumMaxX;

				tpix=spectrum.GetComponent<SpriteRenderer>().sprite.texture;

				light=GameObject.Find("Light");

				lambda=getWavelength(transform.position.x);
				light.GetComponent<SpriteRenderer>().color=getPixelColor();

				// Rounded to one decimal, unlike the two-decimal limits; a 620 nm wavelength gives
				// 2.0.
				energy=Mathf.Round(10*(1240f/lambda))/10f;

				GameObject.Find("LightEnergyText").GetComponent<TextMesh>().text=""+energy+" eV";

				


				pressed=false;
				excite=false;

				// used during immigration
				if(GameObject.Find("Robot2")==null){
				// In the single-robot scene the slider follows this robot by default; otherwise
				// SpectrumSwitch sets it.
				contactRoboBottom=GameObject.Find("RoboBottom");
				}


	}

	// Update is called once per frame


	
	
	void Update () {
		 // Either branch dereferences contactRoboBottom, so it must be set whenever pressed is
		 // true or the key path applies.
		 if (pressed || ((GameObject.Find("Robot2")==null)&&(Input.GetKey(KeyCode.DownArrow)) ))
		 {

						if (contactRoboBottom.transform.position.x >= spectrumMinX )
						{

									

									if (contactRoboBottom.transform.position.x <= spectrumMaxX)
										{

											if(contactRoboBottom.GetComponent<Collider2D>().IsTouching(GameObject.Find("Side Platform1").GetComponent<Collider2D>()))
												{

											// Only x follows the robot; the slider keeps its own
											// height.
											transform.position=new Vector2(contactRoboBottom.transform.position.x,transform.position.y);


										lambda=getWavelength(transform.position.x);
										energy=Mathf.Round(10*(1240f/lambda))/10f;
										GameObject.Find("LightEnergyText").GetComponent<TextMesh>().text=""+energy+" eV";


										light.GetComponent<SpriteRenderer>().color=getPixelColor();

												}
												
										}
										

						}
		 }
		 
	


	

	}

public int checkDifference(){

		// Searches upward from the current level, including i = E. It returns the first level
		// whose transition energy from E is within 0.1 eV of the light energy; e.g., 2.0 against a
		// 1.95 difference matches.
		int i = el.E;

		for(; i<el.num_elevel; i+=1 )
		{
			if (Mathf.Abs(energy-el.energyDifference(el.E,i))<0.1f)
				{excite=true;
					break;}
		}
			
		if (excite)
		{
			return i;
		}
		else
		{return el.E;}
		

}



	public Color getPixelColor() {

		int _x,_y;
			
		// At spectrumMinX the column is 0, at the midpoint width/2; the row is always the
		// texture's middle.
		_x = Mathf.FloorToInt( tpix.width * (transform.position.x -spectrumMinX )/(spectrumMaxX - spectrumMinX));
		_y = Mathf.FloorToInt( tpix.height/2);

		 Color myColor = tpix.GetPixel( _x, _y);

		return myColor;
		

    }

	public float getWavelength(float x){

		// The line passes through (spectrumMinX, 800) and (spectrumMaxX, 350). A spectrum from -2
		// to 2 gives m = -112.5 and c = 575, so x = 0 maps to 575 nm.
		float m=(leftLambda-rightLambda)/(spectrumMinX-spectrumMaxX);
		float c=(leftLambda-m*spectrumMinX);

		float buff=(m*x+c);
		buff=Mathf.Round(100*buff)/100f;

		return buff;
	}
}
