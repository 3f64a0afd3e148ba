using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Two-player variant: both robots get the same respawn rules and the enemy is stunned for only 1.5
/// seconds.
/// </summary>
public class Platforms2_Mult_Manager : TutorialUtilities {

	private System.Action[] s;		// List of all tutorial steps
	private int sCounter;			// Current step of the tutorial
	private FadeObjectInOut fadeHandler;
	private GameObject robot1, robot2;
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

	private RoboController rc1;
	private RoboController rc2;

	EnemyBotLure enem;
	EnergyLevels el;
	ProbDense pd;
	PotentialProfile pp;

	private bool lateStart;

	// Use this for initialization
	void Start () {
		
		enem = GameObject.Find("EnemyBotLure").GetComponent<EnemyBotLure>();
		el = GameObject.Find("EnergyLevelsObj").GetComponent<EnergyLevels>();
		pd = GameObject.Find("ProbDenseObj").GetComponent<ProbDense>();
		pp = GameObject.Find("PotentialProfileObj").GetComponent<PotentialProfile>();
		robot1 = GameObject.Find("Robot");
		robot2 = GameObject.Find("Robot2");
		rc1 = robot1.GetComponent<RoboController>();
		rc2 = robot2.GetComponent<RoboController>();

		enem.health = 2;
		enem.range = 6;
		enem.speed = 1.3f;
		enem.dirFacing = -1;
		enem.armorEnergy = 0;
		enem.stunPeriod = 1.5f;

		rc1.respawn = true;
		// Both controllers shift the enemy when their robot dies, so either player's death affects
		// the shared enemy.
		rc1.shiftEnemyOnDeath = true;

		rc2.respawn = true;
		rc2.shiftEnemyOnDeath = true;

		lateStart = true;

		fadeHandler = GetComponent<FadeObjectInOut>();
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
		// The bubble is parked far off screen at (100,100) instead of being hidden, since this
		// level shows no tutorial text.
		speechBubble.transform.position = new Vector2(100,100);
		fadeHandler.Hide(GameObject.Find ("ShadedArea"));
		fadeHandler.Hide(GameObject.Find ("ShadedArea2"));
		fadeHandler.Hide(GameObject.Find ("ShadedArea3"));
		fadeHandler.Hide(GameObject.Find ("ProbDenseObj"));

		// Starts the tute
		pause = false;
	}

	// Update is called once per frame
	void Update () {

		// lateStart only stays true until the first frame; no work is attached to it yet.
		if (lateStart) {
			lateStart = false;
		}


	}
}
