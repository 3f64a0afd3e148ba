/*
 * Moves only the local player's sprite in a networked scene, turning it 180° about y to face left
 * or right. The serialization overrides send and read no state.
 */
using UnityEngine;
using UnityEngine.Networking;

public class RoboControllerMulti : NetworkBehaviour {

	SpriteRenderer sr;
	float speed = 0.1f, dir = 1;

	// Use this for initialization
	void Start () {
		
	}

	public override void OnStartLocalPlayer() {
		GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
	}

	// Update is called once per frame
	void Update () {
		if (!isLocalPlayer) {
			return;
		}

		if (Input.GetKey(KeyCode.LeftArrow)) {
			if (transform.rotation.eulerAngles.y != 180) {
				transform.Rotate(0, -180, 0);
				dir = -1;
			}
		}
		if (Input.GetKey(KeyCode.RightArrow)) {
			if (transform.rotation.eulerAngles.y != 0) {
				transform.Rotate(0, 180, 0);
				dir = 1;
			}
		}

		// Translate works in local space, and after the 180° turn local x points the other way;
		// multiplying by dir keeps world movement in the input's direction.
		float dx = Input.GetAxis("Horizontal") * dir * speed;
		transform.Translate(dx, 0, 0);
	}

	void UNetVersion() {

	}

	public override bool OnSerialize(NetworkWriter writer, bool forceAll) {
		bool hasData = false;
		return hasData;
	}
	public override void OnDeserialize(NetworkReader reader, bool initialState) {

	}

}
