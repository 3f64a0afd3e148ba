using UnityEngine;

/// <summary>
/// A detector: DetectorLeftEnd and DetectorRightEnd with DetectorMiddle between them. One lying in
/// the level (not tagged Owned) is a pick-up: when a robot's RoboBottom touches it, the robot's
/// detector (tag Owned) takes its size and the pick-up is removed.
/// </summary>
public class DetectorScript : MonoBehaviour {

	Transform left, right, middle;

	/// <summary>
	/// Widens the detector by delta (narrows when negative), each end moving delta/2, and rescales
	/// the middle as ToolStretchScript does. Children are resolved on first use, so it works when
	/// called from another script's Start.
	/// </summary>
	public void ChangeSize(float delta) {
		FindParts();
		left.position = new Vector3(left.position.x - delta / 2, left.position.y, left.position.z);
		right.position = new Vector3(right.position.x + delta / 2, right.position.y, right.position.z);
		float dist = right.GetComponent<SpriteRenderer>().bounds.min.x - left.GetComponent<SpriteRenderer>().bounds.max.x;
		float size = middle.GetComponent<SpriteRenderer>().bounds.size.x;
		float factor = 2 * dist / size;
		middle.localScale = new Vector3(middle.localScale.x * factor, middle.localScale.y, middle.localScale.z);
	}

	float Width () {
		FindParts();
		return right.position.x - left.position.x;
	}

	void FindParts () {
		if (left == null) {
			left = transform.FindDeepChild("DetectorLeftEnd");
			right = transform.FindDeepChild("DetectorRightEnd");
			middle = transform.FindDeepChild("DetectorMiddle");
		}
	}

	void OnCollisionEnter2D(Collision2D coll) {
		PickUp(coll.gameObject);
	}

	void OnTriggerEnter2D(Collider2D coll) {
		PickUp(coll.gameObject);
	}

	void PickUp(GameObject other) {
		if (other.name == "RoboBottom" && gameObject.tag != "Owned") {
			DetectorScript owned = GameObject.FindGameObjectWithTag("Owned").GetComponent<DetectorScript>();
			owned.ChangeSize(Width() - owned.Width());
			Destroy(gameObject);
		}
	}
}
