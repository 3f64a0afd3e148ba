/*
 * Keeps a tank's filled amount in eV, clamped to 0..capacity and rounded to one decimal. It is
 * drawn as a LineRenderer whose second point rises by the filled share of the fillable height,
 * with two text labels updated alongside. changeTankToValue sets an absolute level through the
 * same path.
 */
using UnityEngine;

public class TankFill : MonoBehaviour {

	public float filled;
	public float capacity;

	float ratio;
	float tankLength;

	public bool fillingEvent;

	public float increment;
	public float decrement;

	LineRenderer lr;

	SpriteRenderer tankOutline;

	ProbDense pd;

	MeshTest area;

	RoboController robot;

	EnergyLevels el;

	/// <summary>
	/// Only 91.73% of the outline's height can show fill.
	/// </summary>
	float filledToTotalHeightRatio = 0.9173f;
	float fillableLength;
	float filledLength;
	// Use this for initialization
	void Start () {
		lr = GetComponent<LineRenderer>();
		el=GameObject.Find("EnergyLevelsObj").GetComponent<EnergyLevels>();

		// The tank outline must be a SpriteRenderer on the parent object.
		tankOutline=transform.parent.GetComponent<SpriteRenderer>();
		pd=GameObject.Find("ProbDenseObj").GetComponent<ProbDense>();
		area=GameObject.Find("ShadedArea").GetComponent<MeshTest>();
		robot=GameObject.Find("Robot").GetComponent<RoboController>();

		filled=0;
		tankLength=tankOutline.bounds.max.y - tankOutline.bounds.min.y;
		
		fillableLength=tankLength*filledToTotalHeightRatio;

		// Adds 0 so the line and labels show the empty tank at start.
		changeTankFill(filled);




	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void changeTankFill(float value){

		filled=filled+value;
		
		// Clamping comes before rounding: with capacity 5, filled 4.2 plus 1.3 gives 5.5, clamped
		// to 5. The ratio is then 1 and the line reaches the full fillable length.
		if (filled > capacity){ filled=capacity;}
		if (filled <=0 ){filled=0;}

		filled=Mathf.Round(filled*10)/10;// to 1dp

		ratio=filled/capacity;
		filledLength=fillableLength*ratio;
		lr.SetPosition(1,new Vector3(0,filledLength,0));

		GameObject.Find("TankFilledText").GetComponent<TextMesh>().text=filled+"eV";
		GameObject.Find("TankCapacityText").GetComponent<TextMesh>().text=capacity+"eV";

		// Turns the line white when full; this method never sets it back.
		if (filled==capacity){

			lr.startColor = Color.white;
			lr.endColor = Color.white;
		}

		
		
	}

	public void changeTankToValue(float value){

		// Passes the difference, so filled 2.3 and value 4 adds 1.7, still subject to the clamp.
		changeTankFill(value-filled);

	}
}
