/*
 * Drives one player robot built from separate bottom, top and arm objects. The bottom carries the
 * physics body; each physics step sets its horizontal velocity from that player's keys and places
 * the top and arm over it for the facing direction. When roboType is above 1, the robot also
 * tracks the detector tagged "Owned" and an energy gauge (roboFill out of roboCapacity), drawn by
 * a line renderer and two text meshes. Firing spends the whole gauge on a projectile, and
 * overfilling the gauge starts Death. The enable and shocked flags, shared by the per-step loop
 * and the Shock, Death and RoboAttack coroutines, decide when input is read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RoboController : MonoBehaviour {

	public float speed;
	/// <summary>
	/// Share of the storage outline's height that a full gauge reaches; Start multiplies the
	/// outline height by it to get fillableLength.
	/// </summary>
	float filledToTotalHeightRatio = 0.9173f;
	public bool moving, enable, shocked, gotANewElectron, support, supported;
	public int lives;
	float oldX, newX, storageLength, fillableLength;
	public bool isShooting;
	Sprite roboOriginalTopSprite, roboOriginalBottomSprite;		// Original sprites for Robot Top and Bottom
	public Sprite roboFrontSprite, roboChargeSprite, roboTopShockSprite, roboBottomShockSprite;
	public float roboFill, roboCapacity;
	/// <summary>
	/// dirFacing is +1 for right and -1 for left; Start offsets detectorMax and detectorMin from
	/// detectorSize by detectorDelta.
	/// </summary>
	public float dirFacing, detectorDelta = 0.2f;
	FadeObjectInOut fadeHandler;
	GameObject roboTop, roboBottom, roboArm;
	SpriteRenderer srDetector, srDetectorAnim;
	GameObject detectorHandle, detectorAnim, detector, detectorBase;
	SpriteRenderer roboStorageOutline, srRoboTop, srRoboBottom, srRoboArm;
	MeshTest area;
	GameObject detectorLeft, detectorRight, detectorMiddle;
	GameObject currentDetector;
	float detectorSize, detectorMax, detectorMin;
	public bool shiftEnemyOnDeath, measureStop;
	LineRenderer lr;
	/// <summary>
	/// roboTopHeightDiff is the vertical gap from bottom to top, measured once in Start and reused
	/// every step to re-seat the top.
	/// </summary>
	float detectorRightX, wallCollisionX, roboTopHeightDiff, roboArmRelativeHeight;
	public bool allowSizeChange;
	public int roboType;


	/// <summary>
	/// Selects the key set: 1 reads the arrow keys, 2 reads WASD, and any other value reads no
	/// movement.
	/// </summary>
	public float Player;
	public bool firstTime;
	public bool isElectronBeingMeasured, isElectronBeingIntroduced;
	Measurements measurements;
	public bool periodicMeasure;
	/// <summary>
	/// Seconds a measurement is held (displayTime) and the pause before the next periodic one
	/// (gapTime); zero means 0.8 s, set in Start.
	/// </summary>
	public float gapTime, displayTime;
	LeverScript lever;
	Animator measuringArm;
	public bool shockable, readyToMeasure;
	GameObject otherBottom, otherBot;


	public float jumpForce;
	public bool holdingSlider, respawn, canTakeMeasurements;
	/// <summary>
	/// Respawn point of the bottom, used by Death.
	/// </summary>
	Vector2 startPos;


	RoboParts parts;

	// Use this for initialization
	void Start() {
		lives = 3;
		moving = false;
		shocked = false;
		gotANewElectron = false;
		// Gauge and detector wiring runs only for roboType above 1; every later gauge or detector
		// access is behind the same check, except when RoboAttack or roboFillFunction is called.
		if (roboType > 1) {
			detectorMax = detectorSize + detectorDelta;
			detectorMin = detectorSize - detectorDelta;

			area = GameObject.Find("ShadedArea").GetComponent<MeshTest>();

			GameObject owned = GameObject.FindGameObjectWithTag("Owned");

			detectorLeft = owned.transform.FindDeepChild("DetectorLeftEnd").gameObject;
			detectorRight = owned.transform.FindDeepChild("DetectorRightEnd").gameObject;
			detectorMiddle = owned.transform.FindDeepChild("DetectorMiddle").gameObject;
			detectorBase = owned.transform.FindDeepChild("DetectorBase").gameObject;
			detectorHandle = owned.transform.FindDeepChild("DetectorHandle").gameObject;

			detector = owned;
			srDetector = detectorHandle.GetComponent<SpriteRenderer>();
			GameObject.Find("DetectorCapacity").GetComponent<TextMesh>().text = roboFill + "/" + roboCapacity;
			detectorRightX = detectorHandle.transform.position.x - transform.position.x;

			lr = GameObject.Find("RobotFill").GetComponent<LineRenderer>();
			roboStorageOutline = GameObject.Find("RoboStorage").GetComponent<SpriteRenderer>();
			GameObject.Find("RoboCapacityText").GetComponent<TextMesh>().text = roboCapacity + "";

			roboFill = 0;
			// Example: an outline 2 units tall gives fillableLength 2 × 0.9173 = 1.8346.
			storageLength = roboStorageOutline.bounds.max.y - roboStorageOutline.bounds.min.y;
			fillableLength = storageLength * filledToTotalHeightRatio;

			// With roboFill already 0, this adds nothing but draws the empty gauge and writes
			// "0/capacity".
			changeRoboFillToValue(roboFill);

			detectorBase.GetComponent<SpriteRenderer>().enabled = false;
		}

		roboTop = transform.FindDeepChild("RoboTop").gameObject;
		roboBottom = transform.FindDeepChild("RoboBottom").gameObject;
		roboArm = transform.FindDeepChild("RoboArmObj").gameObject;

		srRoboArm = roboArm.GetComponentInChildren<SpriteRenderer>();
		srRoboTop = roboTop.GetComponent<SpriteRenderer>();
		srRoboBottom = roboBottom.GetComponent<SpriteRenderer>();

		fadeHandler = GameObject.Find("FadeHandler").GetComponent<FadeObjectInOut>();

		// Get original sprites
		roboOriginalTopSprite = roboTop.GetComponent<SpriteRenderer>().sprite;
		roboOriginalBottomSprite = roboBottom.GetComponent<SpriteRenderer>().sprite;

		roboTopHeightDiff = roboTop.transform.position.y - roboBottom.transform.position.y;
		// The top starts 0.05 left of the bottom and at 1/1.2 of the measured gap; the first step
		// with control enabled moves it to the full gap.
		roboTop.transform.position = new Vector3(roboBottom.transform.position.x - 0.05f, roboBottom.transform.position.y + roboTopHeightDiff / 1.2f);

		// Arm height is taken relative to the top after that placement, so the arm keeps this
		// offset when it is re-seated facing right.
		roboArmRelativeHeight = roboArm.transform.position.y - roboTop.transform.position.y;

		if (GameObject.Find("Lever") != null) {
			lever = GameObject.Find("Lever").GetComponent<LeverScript>();
		}

		GameObject measuringArmOBJ = transform.FindDeepChild("RoboArmTest").gameObject;
		measuringArm = measuringArmOBJ.GetComponent<Animator>();

		readyToMeasure = false;
		isElectronBeingIntroduced = false;
		isElectronBeingMeasured = false;

		// Zero is read as "not set in the Inspector" and replaced by a default.
		if (displayTime == 0) {
			displayTime = 0.8f;
		}

		if (gapTime == 0) {
			gapTime = 0.8f;
		}
		support = false;


		// RoboParts is looked up only when there is no second robot in the scene, that is, in
		// single-player scenes.
		if (GameObject.Find("Robot2") == null && GameObject.Find("RoboParts") != null) {
			parts = GameObject.Find("RoboParts").GetComponent<RoboParts>();
			Debug.Log(parts.test);
		}

		// Player 1 pairs with Robot2 only if it exists; any other Player value pairs with the
		// object named Robot.
		if (Player == 1) {
			if (GameObject.Find("Robot2") != null) {
				otherBot = GameObject.Find("Robot2");
				otherBottom = GameObject.Find("Robot2").transform.FindDeepChild("RoboBottom").gameObject;
			}
		}
		else {
			otherBot = GameObject.Find("Robot");
			otherBottom = GameObject.Find("Robot").transform.FindDeepChild("RoboBottom").gameObject;
		}
		if (jumpForce == 0) {
			jumpForce = 120;
		}

		holdingSlider = false;

		periodicMeasure = false;
		canTakeMeasurements = true;

		// The health meter is set up in the first FixedUpdate instead of here.
		lateStart = true;

		startPos = roboBottom.transform.position;
	}

	SpriteRenderer healthSprite;
	Sprite[] healthMeters;

	bool lateStart;
	// A press on a rendered frame in which no physics step falls is kept for the next step.
	bool measureKeyDown, fireKeyDown, steppedThisFrame;

	void Update() {
		if (!steppedThisFrame) {
			measureKeyDown = measureKeyDown || MeasureKeyDown();
			fireKeyDown = fireKeyDown || Input.GetKeyDown(KeyCode.Space);
		}
		steppedThisFrame = false;
	}

	bool MeasureKeyDown() {
		return (Player == 1 && Input.GetKeyDown(KeyCode.DownArrow)) || (Player == 2 && Input.GetKeyDown(KeyCode.S));
	}

	void FixedUpdate() {
		steppedThisFrame = true;
		if (lateStart) {
			healthSprite = transform.FindDeepChild("RoboHealthMeter").gameObject.GetComponent<SpriteRenderer>();
			// Sprites are loaded from a folder named after the current life count, and index lives
			// - 1 is shown; with 3 lives that is element 2 of "Enemy Health Meter/3", and Death
			// later picks lower elements of the same array.
			healthMeters = Resources.LoadAll<Sprite>("Enemy Health Meter/" + lives);
			healthSprite.sprite = healthMeters[lives - 1];

			lateStart = false;
		}
		


		// Measuring is allowed unless support and supported are both true.
		if (readyToMeasure && (support == false || supported == false)) {

			measuringArm.SetBool("ready", true);

			if (measureKeyDown || MeasureKeyDown()) {
				// A measurement snaps the bottom to 0.3 left of the lever and turns it to face
				// right, toward the lever.
				roboBottom.transform.position = new Vector3(lever.transform.position.x - 0.3f, roboBottom.transform.position.y);
				dirFacing = 1;
				if (!isElectronBeingMeasured) {
					StartCoroutine(electronMeasure());
				}
			}

			// In periodic mode a new coroutine starts as soon as the last one clears the flag; the
			// flag stops two from running at once.
			if (!isElectronBeingMeasured && periodicMeasure == true) {
				StartCoroutine(electronMeasure());
			}
		}
		if (!readyToMeasure) {
			measuringArm.SetBool("ready", false);
		}
	


		if (holdingSlider) {
			// While holding the slider, the bottom is pinned 0.4 right of the Spectrum object at
			// the lever's height; moving right releases it.
			roboBottom.transform.position = new Vector3(GameObject.Find("Spectrum").transform.position.x + 0.4f, lever.transform.position.y);
		}

		if (roboType > 1) {
			// The detector parts are looked up again each step, so whichever object currently has
			// the "Owned" tag is the one that follows the robot.
			currentDetector = GameObject.FindGameObjectWithTag("Owned");

			detectorLeft = currentDetector.transform.FindDeepChild("DetectorLeftEnd").gameObject;
			detectorRight = currentDetector.transform.FindDeepChild("DetectorRightEnd").gameObject;
			detectorMiddle = currentDetector.transform.FindDeepChild("DetectorMiddle").gameObject;
			detectorBase = currentDetector.transform.FindDeepChild("DetectorBase").gameObject;
			detectorHandle = currentDetector.transform.FindDeepChild("DetectorHandle").gameObject;

			detector = currentDetector;
			srDetector = detectorHandle.GetComponent<SpriteRenderer>();
			GameObject.Find("DetectorCapacity").GetComponent<TextMesh>().text = roboFill + "/" + roboCapacity;
			detectorRightX = detectorHandle.transform.position.x - transform.position.x;

			lr = GameObject.Find("RobotFill").GetComponent<LineRenderer>();
			roboStorageOutline = GameObject.Find("RoboStorage").GetComponent<SpriteRenderer>();
			GameObject.Find("RoboCapacityText").GetComponent<TextMesh>().text = roboCapacity + "";
		}

		if (enable && !shocked) {

			float translationX;
			// Right wins when both direction keys are held, because it is tested first.
			if (Player == 1) {
				if (Input.GetKey(KeyCode.RightArrow)) {
					translationX = 1;
				}
				else if (Input.GetKey(KeyCode.LeftArrow)) {
					translationX = -1;
				}
				else {
					translationX = 0;
				}
			}
			else if (Player == 2) {
				if (Input.GetKey(KeyCode.D)) {
					translationX = 1;
				}
				else if (Input.GetKey(KeyCode.A)) {
					translationX = -1;
				}
				else {
					translationX = 0;
				}
			}
			else {
				translationX = 0;
			}

			// Only the x velocity is replaced and the body's y velocity is kept, so gravity and
			// jumps still act. Example: speed 3 with the left key gives velocity (-3, y).
			float t = translationX * speed;
			if (t != 0) {
				moving = true;
			}
			else {
				moving = false;
			}

			float y = roboBottom.GetComponent<Rigidbody2D>().velocity.y;
			roboBottom.GetComponent<Rigidbody2D>().velocity = new Vector2(t, y);

			// Turning left is blocked while readyToMeasure is set, so the robot keeps facing the
			// lever.
			if (translationX < 0) {
				if (!support || !supported) {
					if (!readyToMeasure) {
						dirFacing = -1;
					}
				}
			}
			else if (translationX > 0) {
				if (!support || !supported) {
					holdingSlider = false;
					dirFacing = 1;
				}
			}





			// For Player 1 the top sits 0.05 toward the facing side's back; Player 2's top stays
			// centred. The detector sprite flips and switches between two fixed local x positions.
			if (dirFacing == -1) {
				srRoboTop.flipX = true;
				srRoboArm.flipX = true;
				if (Player == 1) {
					roboTop.transform.position = new Vector3(roboBottom.transform.position.x + 0.05f, roboBottom.transform.position.y + roboTopHeightDiff);
				}
				else {
					roboTop.transform.position = new Vector3(roboBottom.transform.position.x, roboBottom.transform.position.y + roboTopHeightDiff);
				}

				if (roboType > 1) {
					srDetector.flipX = true;
					detector.transform.localPosition = new Vector3(-1.03f, detector.transform.localPosition.y);
				}
			}
			else {
				srRoboTop.flipX = false;
				srRoboArm.flipX = false;
				if (Player == 1) {
					roboTop.transform.position = new Vector3(roboBottom.transform.position.x - 0.05f, roboBottom.transform.position.y + roboTopHeightDiff);
				}
				else {
					roboTop.transform.position = new Vector3(roboBottom.transform.position.x, roboBottom.transform.position.y + roboTopHeightDiff);
				}

				roboArm.transform.position = new Vector3(roboTop.transform.position.x, roboTop.transform.position.y + roboArmRelativeHeight);

				if (roboType > 1) {
					srDetector.flipX = false;
					detector.transform.localPosition = new Vector3(-0.21f, detector.transform.localPosition.y);
				}
			}


			// Firing needs a non-empty gauge. RoboAttack clears enable at once, so the next steps
			// skip this branch until it gives control back.
			if ((fireKeyDown || Input.GetKeyDown(KeyCode.Space)) && roboFill != 0) {

				StartCoroutine(RoboAttack());

			}
		} else if (!enable && !shocked) {
			roboBottom.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			if (srRoboTop.flipX) {
				roboTop.transform.position = new Vector3(roboBottom.transform.position.x + 0.05f, roboBottom.transform.position.y + roboTopHeightDiff);
			}
			else {
				roboTop.transform.position = new Vector3(roboBottom.transform.position.x - 0.05f, roboBottom.transform.position.y + roboTopHeightDiff);
			}
		}
		// Latched presses are dropped after every step, including steps where input was not read.
		measureKeyDown = false;
		fireKeyDown = false;
	}

	public void roboFillFunction(float value) {
		// Adds value, which may be negative. Going over capacity empties the gauge, drops the held
		// electron and starts a death; the result is clamped at zero and rounded to one decimal,
		// so 2.46 becomes 2.5.
		roboFill += value;
		// Overcharge is tested before the clamp and rounding, and the coroutine is started by
		// name.
		if (roboFill > roboCapacity) {
			roboFill = 0;	// Overcharge
			gotANewElectron = false;
			StartCoroutine("Death");
		}

		if (roboFill <= 0) {
			roboFill = 0;
		}

		roboFill = Mathf.Round(10 * roboFill) / 10;

		// With zero capacity the line is not moved, which avoids a division by zero. Example: fill
		// 2 of 4 with fillableLength 1.8 puts the line's end at height 0.9.
		if (roboCapacity != 0) {
			float proportionalValue = roboFill / roboCapacity;
			lr.SetPosition(1, new Vector3(0, fillableLength * proportionalValue, 0));
		}

		GameObject.Find("DetectorCapacity").GetComponent<TextMesh>().text = roboFill + "/" + roboCapacity;
	}


	/// <summary>
	/// Only the text is updated; the line keeps its old length until the fill next changes.
	/// </summary>
	public void changeRoboCapacity(float value) {
		roboCapacity = value;
		GameObject.Find("DetectorCapacity").GetComponent<TextMesh>().text = roboFill + "/" + roboCapacity;
	}

	/// <summary>
	/// Passes the difference so roboFillFunction lands on the target. Example: fill 1.5 with target
	/// 0 adds -1.5, and a target above capacity triggers the overcharge death.
	/// </summary>
	public void changeRoboFillToValue(float value) {
		roboFillFunction(value - roboFill);
	}

	/// <summary>
	/// Timeline: control is off at once; after 0.75 s the projectile spawns and the gauge empties;
	/// 0.5 s later control and the animation reset; isShooting clears 0.5 s after that.
	/// </summary>
	public IEnumerator RoboAttack() {
		isShooting = true;
		enable = false;

		if (dirFacing > 0) {
			roboTop.GetComponent<Animator>().SetBool("shoot", true);
		}
		else {
			roboTop.GetComponent<Animator>().SetBool("shootL", true);
		}
		yield return new WaitForSeconds(0.75f);

		gotANewElectron = false;
		// The projectile is spawned at the detector base and then moved under BaseScene, so it
		// does not move with the robot.
		GameObject electronFire = Instantiate((GameObject)Resources.Load("electronFire"), detectorBase.transform);

		electronFire.GetComponent<SpriteRenderer>().enabled = true;
		Rigidbody2D electronFireRB = electronFire.GetComponent<Rigidbody2D>();
		electronFireRB.simulated = true;
		// Example: facing left launches at (-10, 10), up and to the left.
		electronFireRB.velocity = new Vector2(dirFacing * 10f, 10f);
		electronFire.GetComponent<BoxCollider2D>().enabled = true;

		electronFire.transform.parent = GameObject.Find("BaseScene").transform;

		changeRoboFillToValue(0);

		yield return new WaitForSeconds(0.5f);
		enable = true;

		if (dirFacing > 0) {
			roboTop.GetComponent<Animator>().SetBool("shoot", false);
		}
		else {
			roboTop.GetComponent<Animator>().SetBool("shootL", false);
		}
		yield return new WaitForSeconds(0.5f);
		isShooting = false;
		Debug.Log(isShooting);
	}
	/// <summary>
	/// Costs a life and hides the robot and disables its physics for 0.7 s. Unlike Death, it leaves
	/// the health meter, position and scene as they are.
	/// </summary>
	public IEnumerator Shock() {
		roboBottom.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		enable = false;
		shocked = true;	// Set the flag.

		lives--;

		transform.FindDeepChild("RoboShockObject").gameObject.GetComponent<SpriteRenderer>().enabled = true;
		roboBottom.GetComponent<Rigidbody2D>().simulated = false;
		roboBottom.GetComponent<Collider2D>().enabled = false;
		roboBottom.GetComponent<SpriteRenderer>().enabled = false;
		roboTop.GetComponent<SpriteRenderer>().enabled = false;
		transform.FindDeepChild("RoboArmTest").gameObject.GetComponent<SpriteRenderer>().enabled = false;

		yield return new WaitForSeconds(0.7f);

		transform.FindDeepChild("RoboShockObject").gameObject.GetComponent<SpriteRenderer>().enabled = false;
		roboBottom.GetComponent<Rigidbody2D>().simulated = true;
		roboBottom.GetComponent<Collider2D>().enabled = true;
		roboBottom.GetComponent<SpriteRenderer>().enabled = true;
		roboTop.GetComponent<SpriteRenderer>().enabled = true;
		transform.FindDeepChild("RoboArmTest").gameObject.GetComponent<SpriteRenderer>().enabled = true;
		enable = true;
		shocked = false;
	}

	/// <summary>
	/// The robot fades out for 1 s. If no lives remain, the active scene is reloaded; otherwise the
	/// robot fades back in at startPos with the meter reduced by one.
	/// </summary>
	public IEnumerator Death() {
		shocked = true;		// Set flag
		enable = false;
		transform.FindDeepChild("RoboShockObject").gameObject.GetComponent<SpriteRenderer>().enabled = true;
		roboBottom.GetComponent<Rigidbody2D>().simulated = false;
		roboBottom.GetComponent<SpriteRenderer>().enabled = false;
		roboTop.GetComponent<SpriteRenderer>().enabled = false;
		transform.FindDeepChild("RoboArmTest").gameObject.GetComponent<SpriteRenderer>().enabled = false;

		fadeHandler.FadeOut(gameObject, 1f);

		lives--;
		// The meter index is lives - 1, so it is cleared once lives reach zero.
		if (lives > 0) {
			healthSprite.sprite = healthMeters[lives - 1];
		}
		else {
			healthSprite.sprite = null;
		}

		yield return new WaitForSeconds(1f);

		if (lives <= 0) {
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
		}

		fadeHandler.FadeIn(gameObject, 0.5f);

		shocked = false;
		enable = true;

		transform.FindDeepChild("RoboShockObject").gameObject.GetComponent<SpriteRenderer>().enabled = false;
		roboBottom.GetComponent<Rigidbody2D>().simulated = true;
		roboBottom.GetComponent<SpriteRenderer>().enabled = true;
		roboTop.GetComponent<SpriteRenderer>().enabled = true;
		transform.FindDeepChild("RoboArmTest").gameObject.GetComponent<SpriteRenderer>().enabled = true;
		roboBottom.transform.position = startPos;

		// Moves the enemy-side top and bottom colliders to 1 unit left of the door, keeping their
		// heights.
		if (shiftEnemyOnDeath) {
			GameObject.Find("EnemySideBottomCollider").transform.position = new Vector2(GameObject.Find("Door").transform.position.x - 1, GameObject.Find("EnemySideBottomCollider").transform.position.y);
			GameObject.Find("EnemySideTop").transform.position = new Vector2(GameObject.Find("Door").transform.position.x - 1, GameObject.Find("EnemySideTop").transform.position.y);
		}
	}


	/// <summary>
	/// When canTakeMeasurements is false or measureStop is true, the coroutine ends at once and the
	/// flag stays false. With defaults, a periodic cycle is 0.8 s measuring plus 0.8 s gap.
	/// </summary>
	IEnumerator electronMeasure() {
		if (canTakeMeasurements && !measureStop) {
			isElectronBeingMeasured = true;
			lever.TakeMeasurement();
			measuringArm.SetBool("measure", true);
			yield return new WaitForSeconds(displayTime);
			lever.Reset();
			measuringArm.SetBool("measure", false);
			if (periodicMeasure) {
				yield return new WaitForSeconds(gapTime);
			}
			isElectronBeingMeasured = false;
		}
	}

	/// <summary>
	/// Untimed pair with MeasureOff; while it is on, the flag keeps FixedUpdate from starting a
	/// timed measurement.
	/// </summary>
	public void MeasureOn() {
		isElectronBeingMeasured = true;
		lever.TakeMeasurement();
		measuringArm.SetBool("measure", true);
	}

	public void MeasureOff() {
		isElectronBeingMeasured = false;
		lever.Reset();
		measuringArm.SetBool("measure", false);
	}

	/// <summary>
	/// Records this object's x at the first wall contact as the limit for the stay handler.
	/// </summary>
	void OnCollisionEnter2D(Collision2D coll) {
		if (coll.gameObject.tag == "wall") {
			wallCollisionX = transform.position.x;
		}
	}

	/// <summary>
	/// While touching a wall, x is clamped so it cannot go past the recorded point: below it for
	/// WallLeft, above it for WallRight.
	/// </summary>
	void OnCollisionStay2D(Collision2D coll) {
		if (coll.gameObject.tag == "wall") {
			if (coll.gameObject.name == "WallLeft") {
				if (transform.position.x <= wallCollisionX) {
					transform.position = new Vector3(wallCollisionX, transform.position.y);
				}
			}
			if (coll.gameObject.name == "WallRight") {
				if (transform.position.x >= wallCollisionX) {
					transform.position = new Vector3(wallCollisionX, transform.position.y);
				}
			}
		}
	}
}
