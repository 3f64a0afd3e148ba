using UnityEngine;

public class SpectrumLimiter : MonoBehaviour {

	float spectrumMinX;
	float spectrumMaxX;
	float spectrumMinY;
	float spectrumMaxY;

	float sliderWidth;

	public float batteryLambda;
	GameObject spectrum;

	EnergyLevels el;
	BatteryFill battery;

	Slider sl;
	Mesh mesh;

	Color c,c2,c3;

	// Use this for initialization
	void Start () {
		
		spectrum=GameObject.Find("Spectrum");

		sl=GameObject.Find("Slider").GetComponent<Slider>();
		battery=GameObject.Find("BatteryFill").GetComponent<BatteryFill>();
		el = GameObject.Find("EnergyLevelsObj").GetComponent<EnergyLevels>();

		spectrumMinX=spectrum.GetComponent<SpriteRenderer>().bounds.min.x;
		spectrumMinY=spectrum.GetComponent<SpriteRenderer>().bounds.min.y;

		spectrumMaxX=spectrum.GetComponent<SpriteRenderer>().bounds.max.x;
		spectrumMaxY=spectrum.GetComponent<SpriteRenderer>().bounds.max.y;

		c = GameObject.Find("LightEnergyText").GetComponent<TextMesh>().color;
		c2 = GameObject.Find("E =").GetComponent<TextMesh>().color;

		
	}
	
	// Update is called once per frame
	void Update () {
		


		// 1240 converts an energy in eV into a wavelength in nm
		batteryLambda = 1240f/battery.filled;

		// Maps the wavelength the battery can afford linearly onto spectrum x, using the same line
		// as Slider.getWavelength. sliderWidth is never set, so it is 0.
		sl.limitX=((batteryLambda-sl.leftLambda)/(sl.rightLambda-sl.leftLambda))*(spectrumMaxX-spectrumMinX)+spectrumMinX + sliderWidth;

		// Light shorter than 350 nm pushes the limit to the right edge, which leaves no grey
		// region.
		if (batteryLambda< sl.rightLambda){sl.limitX=spectrumMaxX;}
		// When the battery cannot reach even 800 nm, the slider is pinned to the left edge with the
		// minimum energy, its wavelength and colour, and the text is dimmed to half alpha.
		if (batteryLambda > sl.leftLambda) {
						sl.limitX = spectrumMinX;
						sl.transform.position = new Vector3 (sl.limitX, sl.transform.position.y);
						sl.lambda = sl.getWavelength (sl.limitX);
						sl.energy = sl.minEnergy;
						GameObject.Find ("Light").GetComponent<SpriteRenderer> ().color = sl.getPixelColor ();
						GameObject.Find ("LightEnergyText").GetComponent<TextMesh> ().text = "" + sl.minEnergy + " eV";
						GameObject.Find ("LightEnergyText").GetComponent<TextMesh> ().color = new Color (c.r, c.g, c.b, 0.5f);
						GameObject.Find ("E =").GetComponent<TextMesh> ().color = new Color (c2.r, c2.g, c2.b, 0.5f);
				} else {
						GameObject.Find ("LightEnergyText").GetComponent<TextMesh> ().color = new Color (c.r, c.g, c.b, 1f);
						GameObject.Find ("E =").GetComponent<TextMesh> ().color = new Color (c2.r, c2.g, c2.b, 1f);
				}


		// One mesh, made on the first frame and refilled every frame: a quad covering the spectrum
		// from limitX to the right edge.
		if (mesh == null) mesh =new Mesh();
		// custom mesh generator

		Vector3[] vert = new Vector3[4];

		int[] tri= new int[6];

		vert[0] = new Vector3(sl.limitX,spectrumMinY);
		vert[1] = new Vector3(sl.limitX,spectrumMaxY);
		vert[2] = new Vector3(spectrumMaxX,spectrumMaxY);
		vert[3] = new Vector3(spectrumMaxX,spectrumMinY);


		// Two triangles, 0-1-2 and 0-2-3, with normals facing the camera along -z.
		tri[0]=0;
		tri[1]=1;
		tri[2]=2;

		tri[3]=0;
		tri[4]=2;
		tri[5]=3;

		Vector3[] normals = new Vector3[vert.Length];

			for(int i=0;i<normals.Length;i++)
				normals[i] = -Vector3.forward;

		mesh.vertices = vert;
		mesh.triangles=tri;
		mesh.normals=normals;

		GetComponent<MeshFilter>().mesh = mesh;
	}
}
