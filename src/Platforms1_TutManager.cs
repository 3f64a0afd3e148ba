using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Drives the first platform tutorial as an ordered list of steps: Start runs step 0, Update
/// advances through the base class when not paused, or runs the next step once the current wait
/// flag is satisfied.
/// </summary>
public class Platforms1_TutManager : TutorialUtilities {
	// This is my attempt at making a more uniform way of handling tutorials
	// If you need to change anything, things should stay fairly modular and organized, allowing you to add pauses, infinite continues etc.
	// Feel free to edit any part of it though to keep it working more to our needs

	private System.Action[] s;		// List of all tutorial steps
	/// <summary>
	/// Always the index of the next step to run, not the one on screen, because every call site
	/// runs s[sCounter] and then increments it.
	/// </summary>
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

	/// <summary>
	/// When true, only the wait-flag checks in Update can advance; steps that set no wait flag
	/// leave advancing to ActionManager.
	/// </summary>
	private bool pause;   			// each step always has 1 waiting condition		
	private bool waitForJump;
	private bool waitForLever;
	private bool waitForMeasurement;
	private bool waitForEnemyPlatform;
	private bool waitForEnemyStun;
	private bool waitForEnemyShock;

	private bool lateStart;



	Animator measuringArm;
	EnemyBotLure enem;
	EnergyLevels el;
	ProbDense pd;
	PotentialProfile pp;
	RoboController rc;
	GameObject arrow1, arrow2;

	// Use this for initialization
	void Start () {

		// Gets all the necessary objects and scripts
		enem = GameObject.Find("EnemyBotLure").GetComponent<EnemyBotLure>();
		el = GameObject.Find("EnergyLevelsObj").GetComponent<EnergyLevels>();
		pd = GameObject.Find("ProbDenseObj").GetComponent<ProbDense>();
		pp = GameObject.Find("PotentialProfileObj").GetComponent<PotentialProfile>();
		robot = GameObject.Find("Robot");
		lever = GameObject.Find ("Lever");
		cloud = GameObject.Find ("Cloud");
		rc = robot.GetComponent<RoboController>();

		// Health 1 and a very long stun period keep the lured enemy down long enough for the
		// player to walk back to the lever and measure.
		enem.health = 1;
		enem.range = 3;
		enem.speed = 1.3f;
		enem.dirFacing = -1;
		enem.armorEnergy = 0;
		enem.stunPeriod = 300; //changed this from 3 seconds bc we want enemy to be permanently stunned

		// Respawn stays on so dying to the enemy during the lesson doesn't end it; not shifting
		// the enemy keeps it where the player lured it.
		rc.respawn = true;
		rc.shiftEnemyOnDeath = false;

		fadeHandler = GetComponent<FadeObjectInOut>();
		enemyBot = GameObject.Find ("EnemyBotLure");
		speechBubble = GameObject.Find ("Speech_bubble");
		sbWidth = speechBubble.GetComponent<SpriteRenderer>().bounds.extents.x;
		sbHeight = speechBubble.GetComponent<SpriteRenderer>().bounds.extents.y;
		tutText = GameObject.Find ("TutTextBox").GetComponent<Text>();
		continueText = GameObject.Find ("PressSpace").GetComponent<Text>();
		sbStartingPos = speechBubble.transform.position;
		Arrows = new List<GameObject>();

		// Creates a list of delegates, whether through lambda expressions or by making new private void functions
		List<System.Action> temp = new List<System.Action>();
		// The order of these entries is the lesson order; a step that sets a wait flag relies on
		// the next entry being the one that answers that condition.
		sCounter = 0;
		temp.Add (() => PsiEntry ());
        temp.Add (() => Test ());
        temp.Add (() => Cloud ());
		temp.Add (() => WalkToLever());
		temp.Add (() => TakeMeasurement ());
		temp.Add (() => Measurement1 ());
		temp.Add (() => Reset ());
		temp.Add (() => Measurement2());
		temp.Add (() => Platforms());
		temp.Add (() => Platforms2());
		temp.Add (() => Enemy());
		temp.Add (() => Enemy2());
		temp.Add (() => EnemyStun1());
		temp.Add (() => EnemyStun2());
		temp.Add (() => ShockEnemy1());
		temp.Add (() => ShockEnemy2());
		temp.Add (() => Door ());


// Converts the List<Action> into a regular array
		s = temp.ToArray();

		// Do anything through the inspector that needs to be done by the start of the tutorial
		// If your step changes this, make sure you are changing the initialized visibility in the inspector

		// Hides objects you do not intend to use in the first step.
		fadeHandler.Hide(GameObject.Find ("ShadedArea"));
		fadeHandler.Hide(GameObject.Find ("ShadedArea2"));
		fadeHandler.Hide(GameObject.Find ("ProbDenseObj"));
		fadeHandler.Hide(GameObject.Find ("Platforms"));
		fadeHandler.Hide(GameObject.Find ("EnemyBotLure"));

		

		// Starts the tute
		s[sCounter]();
		// Step 0 has already run here, so Update starts from step 1.
		sCounter++;
		pause = false ;
		waitForLever = false;
		waitForMeasurement = false;
		waitForEnemyPlatform = false;
		waitForEnemyStun = false;
		waitForEnemyShock = false;

		// Measuring stays blocked until Measurement2 clears this, so the down key can't collapse
		// the cloud before the lesson explains it.
		rc.measureStop = true;
	}
	
	// Update is called once per frame
	void Update () {

		// if it's not waiting for a condition, move onto the next step
		if (!pause)
		{
			// ActionManager returns the updated index, so the result must be stored back into
			// sCounter.
			sCounter = ActionManager(s, sCounter);
		} 
		else			// Check that the step's condition has been fulfilled in order to move on.
		{
			// Checked apart from the wait flags: once the enemy is shocked this fires every paused
			// frame, and only pause being false stops it from running later steps again.
			if (enemyBot.GetComponent<EnemyBotLure>().shocked) {
				s[sCounter]();
				sCounter++;
				pause = false;
				waitForEnemyShock = false;

			}
			
			// Used twice, by WalkToLever and ShockEnemy1; pause is left set, so the step that runs
			// must decide whether to keep waiting.
			if (waitForLever == true)
			{
				if (rc.readyToMeasure == true)
				{
					waitForLever = false;
					s[sCounter]();
					sCounter++;
				}
			}

			if (waitForMeasurement == true)
			{
				if (Input.GetKeyDown (KeyCode.DownArrow))
				{
					waitForMeasurement = false;
					s[sCounter]();
					sCounter++;
				}
			}
			if (waitForEnemyPlatform == true)
			{
				// Counts as on the platform once the enemy's bottom collider is more than 0.4 left
				// of the cloud's right edge, pd.xmax.
				if (GameObject.Find("EnemySideBottomCollider").transform.position.x < pd.xmax - 0.4f)
				{
					waitForEnemyPlatform = false;
					s[sCounter]();
					sCounter++;
				}
			}
			if (waitForEnemyStun == true)
			{
				if (enem.stun == true)
				{
					waitForEnemyStun = false;
					s[sCounter]();
					sCounter++;
				}
			}
			if (waitForEnemyShock == true)
			{
				if (enem.shocked == true)
				{
					waitForEnemyShock = false;
					s[sCounter]();
					sCounter++;
				}
			}
		}
	}

	void PsiEntry()
	{
		// This function moves the speech bubble to a position relative to the position of an object.
		Move (speechBubble, new Vector3(robot.transform.position.x + sbWidth + 0.5f, robot.transform.position.y + sbHeight + 0.5f,  1.66f), 0.5f);
		// This function fades in an object over a given time period.
		fadeHandler.FadeIn(robot, 2);
		// This is the text that you update to control what the player reads.
		tutText.text = "Welcome to the Quantum World. Things behave very differently here.";
		continueText.text = "(Press Space to Continue)";
		// Set to false to disable the character movement while the tutorial is talking
		rc.enable = false;
        // Measuring is kept off so the first measurement happens only at the lever step.
        rc.canTakeMeasurements = false;
    }

    void Test()
    {
        tutText.text = "Things behave very differently here from what you are used to.";
        continueText.text = "(Press Space to Continue)";

    }

    void Cloud()
	{
		tutText.text = "Below you is an electron cloud. That whole cloud is actually just one electron which exists in multiple places at the same time!";


		//This function creates text at a certain position for a given string, in this case it is labeling the region that is the electron's location, based on its probability density.
		Move (speechBubble, new Vector3((pd.xmax + pd.xmin)/2, -0.3f, 1.66f));
		// The text is created at the origin and then moved after being parented to
		// TutorialManager, so its final position is the world position set below.
		cloudText = CreateText (new Vector3 (0,0), "Electron Cloud");
		cloudText.transform.parent = GameObject.Find ("TutorialManager").transform;
		cloudText.transform.position = new Vector3 ((pd.xmax + pd.xmin)/2, cloud.transform.position.y - 0.4f);
	}

	void WalkToLever()
	{
		rc.enable = true;
		Move (speechBubble, new Vector3(lever.transform.position.x + sbWidth*0.85f, lever.transform.position.y + sbHeight + 0.5f, 1.66f));
		tutText.text = "To collapse the electron cloud into one position, we need to take a measurement. Walk over to the lever on the left.";
		continueText.text = "(Use arrow keys to move)";
		waitForLever = true;
		pause = true;
		// The cloud label from the previous step is removed here, so Cloud must always run before
		// this step.
		Destroy (cloudText);
	}

	void TakeMeasurement()
	{
		tutText.text = "Now, press down to take a measurement.";
		continueText.text = "(Press Down)";
		waitForMeasurement = true;
		pause = true;
	}

	void Measurement1()
	{
		// The measurement is triggered here by script because measureStop still blocks the
		// player's own one.
		rc.MeasureOn();
		tutText.text = "Each time we take a measurement, the electron cloud collapses into a small region. Here it is shown as a blue dot.";
		continueText.text = "(Press space to continue)";
        fadeHandler.Highlight(GameObject.Find("Lever"));
		// Cleared so the next step waits for space again after the down-key press.
		pause = false;
		// Started by name so Reset can stop it by the same string; a small delay is allowed before
		// the arrow and label are placed.
		StartCoroutine("Measurement1Coroutine");
	}

	IEnumerator Measurement1Coroutine(){
		yield return new WaitForSeconds (0.2f);

		//this arrow's start position is the same as the PsiDotEvent dot from electron source
		arrow2 = CreateArrowG(GameObject.Find("electron"), "up") as GameObject;
		measurementText = CreateText(new Vector3(0,0), "Measurement");
		measurementText.transform.parent = GameObject.Find ("TutorialManager").transform;
		measurementText.transform.position = new Vector3(GameObject.Find("electron").transform.position.x, cloud.transform.position.y - 1.4f);




		//worked out the math for this since the speech bubble is attatched to electron
		Move (speechBubble, new Vector3(measurementText.transform.position.x + sbWidth*0.55f, measurementText.transform.position.y + sbHeight + 1.7f, 1.66f));
	}







	void Reset()
	{
		// Stopped first so a late coroutine can't create an arrow or label after they are
		// destroyed below.
		StopCoroutine ("Measurement1Coroutine");
		rc.MeasureOff ();
		tutText.text = "If we reset the system, the dot dissapears, and the cloud returns. The electron has gone into superposition again.";
		continueText.text = "(Press space to continue)";
		fadeHandler.RestoreFromHighlight ();
		Destroy (measurementText);
		Destroy (arrow2);
		cloudText2 = CreateText (new Vector3 (0,0), "Electron Cloud");
		cloudText2.transform.parent = GameObject.Find ("TutorialManager").transform;
		cloudText2.transform.position = new Vector3 ((pd.xmax + pd.xmin)/2, cloud.transform.position.y - 0.3f);
	}

    void Measurement2()
	{
		Destroy (cloudText2);
		// From here the player may measure freely and measurements also happen periodically.
		rc.measureStop = false;
		rc.periodicMeasure = true;
        rc.canTakeMeasurements = true;
        tutText.text = "We can never predict which spot the electron cloud will collapse to";
		continueText.text = "(Press space to continue)";
	}

	void Platforms()
	{
		Move (speechBubble, new Vector3((pd.xmax + pd.xmin) / 2, -0.3f, 1.66f));
		fadeHandler.FadeIn (GameObject.Find ("Platforms"));
		tutText.text = "Now lets add some metal platforms. These platforms don't really exist in the quantum world. They are there for your mission.";
		continueText.text = "(Press space to continue)";
	}

	void Platforms2()
	{
		tutText.text = "If an electron is measured anywhere under a platform, the whole platform will get charged and shock anything on it!";
		continueText.text = "(Press space to continue)";
	}

	void Enemy()
	{
		Move (speechBubble, new Vector3(GameObject.Find("EnemyBotLure").transform.position.x - sbWidth - 0.5f, GameObject.Find("EnemyBotLure").transform.position.y + sbHeight + 0.5f, 1.66f), 0.5f);
		fadeHandler.FadeIn (GameObject.Find ("EnemyBotLure"));
		tutText.text = "Your first mission is to defeat this enemy bot. That means we have to lure it to a charged platform to shock it.";
		continueText.text = "(Press Space to Continue)";
		// Periodic measuring is switched off so the platforms don't charge on their own while the
		// player lures the enemy.
		rc.periodicMeasure = false;
	}

	void Enemy2()
	{
		Move (speechBubble, new Vector3(robot.transform.position.x + sbWidth + 0.5f, robot.transform.position.y + sbHeight + 0.5f, 1.66f), 0.5f);
		// The range grows from 3 to 5 so the enemy notices the player more easily while being
		// lured.
		enem.range = 5f;
		tutText.text = "Use the up arrow key to jump, left/right arrow keys to move. If you get close to enemy it will start following you. Get it onto the platform.";
		continueText.text = string.Empty;
		rc.enable = true;
		pause = true;
		waitForEnemyPlatform = true;
	}

	void EnemyStun1()
	{
		Move (speechBubble, new Vector3(GameObject.Find("EnemyBotLure").transform.position.x - sbWidth - 0.6f, GameObject.Find("EnemyBotLure").transform.position.y + sbHeight + 1.5f, 1.66f), 0.5f);
		tutText.text = "Great! Now you have try to jump on top of the enemy to stun it. If touch the enemy anywhere else you will die.";
		continueText.text = "(Press Space to Continue)";
		pause = false;
		// Range 0 keeps the enemy still while the player reads.
		enem.range = 0;
		rc.enable = false;
		// The lever collider is disabled so the player can't trigger lever behaviour during the
		// stun steps; ShockEnemy1 enables it again.
		lever.GetComponent<BoxCollider2D>().enabled = false;
	}

	void EnemyStun2()
	{
		tutText.text = "Use up and the arrow keys to jump on the enemy.";
		continueText.text = string.Empty;
		pause = true;
		waitForEnemyStun = true;
		enem.range = 0;
		rc.enable = true;
	}

	void ShockEnemy1()
	{
		Move (speechBubble, new Vector3(lever.transform.position.x + sbWidth*0.85f, lever.transform.position.y + sbHeight + 0.5f, 1.66f));
		tutText.text = "Great! You've stunned it temporarily. Go quickly to the lever.";
		continueText.text = "(Use arrow keys to move)";
		// pause is still true from EnemyStun2, so reaching the lever runs ShockEnemy2 through the
		// lever check.
		waitForLever = true;
		lever.GetComponent<BoxCollider2D>().enabled = true;
	}

	void ShockEnemy2()
	{
		Move (speechBubble, new Vector3(lever.transform.position.x + sbWidth*0.85f, lever.transform.position.y + sbHeight + 0.5f, 1.66f));
		tutText.text = "Now press the down arrow to take measurements and charge the platforms. Do this until the enemy gets shocked.";
		continueText.text = "(Use arrow keys)";
		// The last wait: once the enemy is shocked, Door runs and pause is cleared.
		waitForEnemyShock = true;
	}

	void Door()
	{
		Move (speechBubble, sbStartingPos);
		fadeHandler.FadeIn (GameObject.Find ("Door"));
		GameObject.Find ("Door").GetComponent<DoorScript>().enable = true;
		tutText.text = "Fantastic! Now go to the door to get to the next level.";
		GameObject.Find ("PressSpace").GetComponent<Text>().text = "(Use Arrow Keys to Move)";
	}
}
