using UnityEngine;

/// <summary>
/// Battery bar, drawn like TankFill: a LineRenderer inside its parent's outline sprite. filled is
/// energy in eV; tools spend from it and the enemy scripts use it as their health bar.
/// </summary>
public class BatteryFill : MonoBehaviour {

	public float capacity;
	public float filled;

	float filledToTotalHeightRatio = 0.9173f;
	float fillableLength;
	LineRenderer lr;

	void Start () {
		lr = GetComponent<LineRenderer>();
		SpriteRenderer outline = transform.parent.GetComponent<SpriteRenderer>();
		fillableLength = (outline.bounds.max.y - outline.bounds.min.y) * filledToTotalHeightRatio;
		DrawBar();
	}

	/// <summary>
	/// Adds the value, clamps to 0..capacity and rounds to 1 dp, as TankFill.changeTankFill.
	/// </summary>
	public void changeBatteryFill(float value) {
		filled = filled + value;
		if (filled > capacity) { filled = capacity; }
		if (filled <= 0) { filled = 0; }
		filled = Mathf.Round(filled * 10) / 10;
		DrawBar();
	}

	void DrawBar () {
		// A zero capacity leaves the line as it is instead of dividing by zero.
		if (capacity != 0) {
			lr.SetPosition(1, new Vector3(0, fillableLength * filled / capacity, 0));
		}
		TextMesh text = transform.parent.GetComponentInChildren<TextMesh>();
		if (text != null) {
			text.text = filled + "eV";
		}
	}
}
