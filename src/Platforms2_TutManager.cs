using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene setup for the second platforms level: enemy rules, UI cleared and player control on from
/// the start, with no steps.
/// </summary>
public class Platforms2_TutManager : TutorialUtilities {

	private System.Action[] s;		// List of all tutorial steps
	private int sCounter;			// Current step of the tutorial
	private FadeObjectInOut fadeHandler;
	private GameObject robot;
	private GameObject lever;
	private GameObject speechBubble;
	private GameObject cloud;
	private GameObject cloudText, cloudText2;
	private GameObject measurementText;
	private GameObject allyBot;
	private GameObject enemyBot;
	private float sbWidth;
	private float sbHeight;
	private Text tutText;			// Text box for the tutorial text
	private Text continueText;		// Text box for the prompt to continue
	private Vector3 sbStartingPos;
	private List<GameObject> Arrows;

	private bool pause;   			// each step always has 1 waiting condition		
	private bool waitForJump;

	EnemyBotLure enem;
	EnergyLevels el;
	ProbDense pd;
	PotentialProfile pp;
	RoboController rc;

	// Use this for initialization
	void Start () {
		
		enem = GameObject.Find("EnemyBotLure").GetComponent<EnemyBotLure>();
		el = GameObject.Find("EnergyLevelsObj").GetComponent<EnergyLevels>();
		pd = GameObject.Find("ProbDenseObj").GetComponent<ProbDense>();
		pp = GameObject.Find("PotentialProfileObj").GetComponent<PotentialProfile>();
		robot = GameObject.Find("Robot");
		rc = robot.GetComponent<RoboController>();

		// Two hits and a 6-second stun, one hit fewer than the Platforms2_Manager settings.
		enem.health = 2;
		enem.range = 5;
		enem.speed = 1.5f;
		enem.dirFacing = -1;
		enem.armorEnergy = 0;
		enem.stunPeriod = 6;

		rc.respawn = true;
		rc.shiftEnemyOnDeath = true;

		fadeHandler = GetComponent<FadeObjectInOut>();
		robot = GameObject.Find ("Robot");
		lever = GameObject.Find ("Lever");
		cloud = GameObject.Find ("Cloud");
		enemyBot = GameObject.Find ("EnemyBotLure");
		speechBubble = GameObject.Find ("Speech_bubble");
		sbWidth = speechBubble.GetComponent<SpriteRenderer>().bounds.extents.x;
		sbHeight = speechBubble.GetComponent<SpriteRenderer>().bounds.extents.y;
		tutText = GameObject.Find ("TutTextBox").GetComponent<Text>();
		continueText = GameObject.Find ("PressSpace").GetComponent<Text>();

		sCounter = 0;


		// Do anything through the inspector that needs to be done by the start of the tutorial
		// If your step changes this, make sure you are changing the initialized visibility in the inspector

		// Hides objects you do not intend to use in the first step.
		tutText.text = string.Empty;
		continueText.text = string.Empty;
		// Moved off screen at (100,100) with empty text, so the bubble remains in the scene but is
		// out of view.
		speechBubble.transform.position = new Vector2(100,100);
		fadeHandler.Hide(GameObject.Find ("ShadedArea"));
		fadeHandler.Hide(GameObject.Find ("ShadedArea2"));
		fadeHandler.Hide(GameObject.Find ("ProbDenseObj"));

		// Starts the tute
		pause = false;
		// Movement is enabled here because no tutorial step is there to enable it.
		robot.GetComponent<RoboController> ().enable = true;
	}

	// Update is called once per frame
	void Update () {
		
	}
}
