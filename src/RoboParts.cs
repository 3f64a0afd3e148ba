/*
 * Holds the robot-part choice across scenes. Start loads matching front and side sprite sets for
 * the bottom, shows the current pair and records the side sprite in RoboBottomSideMemory.
 * DontDestroyOnLoad keeps the object alive into later scenes, where RoboController looks it up by
 * name. Pressing Return loads scene index 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RoboParts : MonoBehaviour {

	// storage for parts

	public float test;
	public Sprite RoboTopSideMemory, RoboBottomSideMemory, RoboArmsSideMemory, RoboTopFrontMemory, RoboBottomFrontMemory, RoboArmsFrontMemory;

	SpriteRenderer RoboTopSide, RoboBottomSide, RoboArmsSide, RoboTopFront, RoboBottomFront, RoboArmsFront, TopDisplay, BottomDisplay, ArmsDisplay;
	Sprite[] RoboTopFrontOptions, RoboBottomFrontOptions, RoboArmsFrontOptions, RoboTopSideCorresp, RoboBottomSideCorresp, RoboArmsSideCorresp;
	int bottomIndex, topIndex, armsIndex;

	// Use this for initialization
	void Start () {
		bottomIndex = 0;
		topIndex = 0;
		armsIndex = 0;

		RoboTopSide = GameObject.Find("RoboTopSide").GetComponent<SpriteRenderer>();
		RoboBottomSide = GameObject.Find("RoboBottomSide").GetComponent<SpriteRenderer>();
		RoboArmsSide = GameObject.Find("RoboArmsSide").GetComponent<SpriteRenderer>();

		TopDisplay = GameObject.Find("TopDisplay").GetComponent<SpriteRenderer>();
		BottomDisplay = GameObject.Find("BottomDisplay").GetComponent<SpriteRenderer>();
		ArmsDisplay = GameObject.Find("ArmsDisplay").GetComponent<SpriteRenderer>();

		DontDestroyOnLoad(transform);

		RoboBottomFrontOptions = Resources.LoadAll<Sprite>("Robo Parts/Bottom Front");
		RoboBottomSideCorresp = Resources.LoadAll<Sprite>("Robo Parts/Bottom Side");
		// The front and side arrays are paired by index, and the wrap-around uses the front
		// array's length, so the side folder needs at least as many sprites.
		RoboBottomSide.sprite = RoboBottomSideCorresp[bottomIndex];
		BottomDisplay.sprite = RoboBottomFrontOptions[bottomIndex];
		RoboBottomSideMemory = RoboBottomSide.sprite;
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Return)) {
			SceneManager.LoadScene(2);
		}
	}

	public void BottomToggleRight() {
		bottomIndex++;
		// Wraps past the end. Example: with 3 options, index 2 goes to 0.
		if (bottomIndex >= RoboBottomFrontOptions.Length) {
			bottomIndex = 0;
		}
		RoboBottomSide.sprite = RoboBottomSideCorresp[bottomIndex];
		BottomDisplay.sprite = RoboBottomFrontOptions[bottomIndex];
		// Remembers the choice; Start stores the starting bottom.
		RoboBottomSideMemory = RoboBottomSide.sprite;
	}

	public void BottomToggleLeft() {
		bottomIndex--;
		// Wraps below zero. Example: index 0 goes to Length - 1.
		if (bottomIndex < 0) {
			bottomIndex = RoboBottomFrontOptions.Length - 1;
		}
		RoboBottomSide.sprite = RoboBottomSideCorresp[bottomIndex];
		BottomDisplay.sprite = RoboBottomFrontOptions[bottomIndex];
		RoboBottomSideMemory = RoboBottomSide.sprite;
	}

	void Sort(Sprite[] arr) {
	}
}
