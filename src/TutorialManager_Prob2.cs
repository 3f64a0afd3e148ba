using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

/// <summary>
/// Runs the lesson as an ordered list of steps. sCounter always indexes the next step to run. When
/// pause is false, ActionManager advances the steps. When pause is true, one of the wait flags in
/// Update advances them instead.
/// </summary>
public class TutorialManager_Prob2 : TutorialUtilities
{
	public System.Action[] s;
	public int sCounter;
	private FadeObjectInOut fadeHandler;

	// Gameobjects
	private GameObject robot, lever, speechBubble, cloud, 
	cloudText, roboBottom, allyBot, area, regionObj, doorObj, 
	pdIdentifier;

	private Transform enemyBot, biggerDetector;

	private ProbDense pd;

	/// <summary>
	/// These are extents, which are half the sprite size. With an extents.y of 1, "robot.y +
	/// sbHeight + .5f" puts the bubble centre 1.5 above the robot.
	/// </summary>
	private float sbWidth, sbHeight;

	private int regionCounter;

	private Text tutText, memText, continueText;

	private Vector3 sbStartingPos;

	private bool pause, trigger, waitProb, overLap,
	waitDetector, waitElectron, waitForShot, waitForEnemyDeath;

	private MemoryBox memBox;

	// List of gameobjects and stuff
	private List<GameObject> regions;

	private List<GameObject> Arrows;

	private RoboController roboC;


	/**
	* S array is an array of all the steps in the program
	*
	* counter = index of the step
	*/
	void Start()
	{
		// Initialize gameobjects
		area = GameObject.Find("ShadedArea");
		pd = GameObject.Find("ProbDenseObj").GetComponent<ProbDense>();
		allyBot = GameObject.Find("AllyBot");
		fadeHandler = gameObject.GetComponent<FadeObjectInOut>();
		robot = GameObject.Find("Robot");
		roboBottom = GameObject.Find("RoboBottom");
		roboC = robot.GetComponent<RoboController>();
		lever = GameObject.Find("Lever");
		cloud = GameObject.Find("Cloud");
		speechBubble = GameObject.Find("Speech_bubble");

		// Get the speech bubble width and height
		// so the robot appears next to the
		// speech bubble
		sbWidth = speechBubble.GetComponent<SpriteRenderer>().bounds.extents.x;
		sbHeight = speechBubble.GetComponent<SpriteRenderer>().bounds.extents.y;

		// Text stuff
		tutText = GameObject.Find("TutTextBox").GetComponent<Text>();
		continueText = GameObject.Find("PressSpace").GetComponent<Text>();
		memBox = GameObject.Find("MemTextBox").GetComponent<MemoryBox>();

		sbStartingPos = speechBubble.transform.position;

		// Additional assets for later in the tutorial
		enemyBot = GameObject.Find("EnemyBot2").transform;
		biggerDetector = GameObject.Find("DetectorBigger").transform;

		// Both references are cached before being deactivated, because GameObject.Find cannot
		// locate inactive objects later.
		enemyBot.gameObject.SetActive(false);
		biggerDetector.gameObject.SetActive(false);

		Arrows = new List<GameObject>();

		// Array of actions
		List<System.Action> temp = new System.Action[] 
		{
			() => {
				// Set the text
				Upgrade();
			}, 
			
			() => {
				// Get your detector!
				GetDetector();
			}, 

			() => {
				// Explanation of how prob works
				GotDetector();
			}, 

			() => {
				// finding shaded area portion explanation
				ShadedArea();
			}, 

			() => {
				// another explanation...
				ShadedArea1();
			}, 

			() => {
				// another explanation
				ShadedArea2();
			}, 

			() => {
				// another explanation
				ShadedArea3();
			},

			() => {
				// Catch your first electron!
				CatchElectron1();
			}, 

			() => {
				// You caught an electron!
				Shoot();
			}, 

			() => {
				// Fight dat damn bot!
				Enemy();
			}, 

			() => {
				// Exit the sprite fade off
				Exit();
			},

			() => {
				// open the door up!
				Door();
			}
			
		}.ToList();

		// The order of this list is the lesson order. Update and the coroutines call s[sCounter]
		// without a bounds check, so they rely on the pause and wait flags to stop after the last
		// step, Door (index 11).
		sCounter = 0;

		s = temp.ToArray();

		// ===============================================
		// Hide stuff
		//
		doorObj = GameObject.Find("Door");
		fadeHandler.FadeOut(GameObject.Find("Detector"));
		fadeHandler.Hide(doorObj);
		fadeHandler.Hide(GameObject.Find("ShadedArea"));
		fadeHandler.Hide(GameObject.Find("Memory"));
		fadeHandler.Hide(GameObject.Find("DetectorSmall"));
		// The door stays unusable until the Door step turns its collider and DoorScript back on.
		doorObj.GetComponent<BoxCollider2D>().enabled = false;

		// initialize instance variables
		trigger = false;
		waitProb = false;
		waitElectron = false;
		waitForShot = false;


		// Create a holder gameobject 
		// for the regions of the ShadedArea
		regionObj = new GameObject();
		regionObj.name = "Regions";
		regionCounter = 0;

		// Initializes the overlapping
		// areas of regions
		regions = new List<GameObject>();
		overLap = false;

		pause = false;

		// Start the lesson
		s[sCounter]();
		// Step 0 has run, so the lesson resumes from index 1.
		sCounter++;
	}

	void Update()
	{
		// Each step that sets a wait flag also sets pause to true, so space presses cannot skip a
		// step that the player has to perform.
		if(!pause)
			// Checks to see if the space key
			// has been pressed
			sCounter = ActionManager(s, sCounter);

		if(pause)
		{
			// GameObject.Find returns null once DetectorSmall is destroyed or inactive, and that
			// counts as picking it up.
			if(waitDetector && GameObject.Find("DetectorSmall") == null)
			{
				waitDetector = false;

				s[sCounter]();
				sCounter++;
			}
			// Any nonzero roboFill counts as a caught electron.
			if(waitElectron && roboC.roboFill != 0)
			{
				waitElectron = false;

				s[sCounter]();
				sCounter++;
			}
			if(waitForEnemyDeath && enemyBot.gameObject.GetComponent<EnemyScript2>().health <= 0)
			{
				waitForEnemyDeath = false;

				s[sCounter]();
				sCounter++;
			}
		}
	}

	// This is a bit of a hack
	// but, i have it so that 
	// the program waits a little
	// while before giving the next
	// lesson
	private IEnumerator measureWait()
	{
		yield return new WaitForSeconds(5);

		s[sCounter]();
		sCounter++;
		yield return null;
	}

	//
	// ALL LESSON METHODS:
	//
	private void Upgrade()
	{
		// Move the speech bubble close to the robot
		Move(speechBubble, new Vector3(
				robot.transform.position.x + sbWidth * .75f, 
				robot.transform.position.y + sbHeight + .5f, 1.66f
				));
		robot.GetComponent<RoboController>().enable = false;

		// Change the text
		tutText.text = "Great job so far! It's time for an upgrade.";
		continueText.text = "(Press space to continue)";
		GameObject.Find("DetectorSmall").GetComponent<DetectorScript>().ChangeSize(-.32f);

	}

	private void GetDetector()
	{
		robot.GetComponent<RoboController>().enable = true;
		// Keeping z at 1.66 in every Move keeps the bubble at one depth. It is placed below the
		// detector, because the bubble centre is sbHeight + .5 under it.
		Move(speechBubble, new Vector3(
				GameObject.Find("DetectorSmall").transform.position.x + sbWidth * .75f, 
				GameObject.Find("DetectorSmall").transform.position.y - sbHeight - .5f, 1.66f
				));

		tutText.text = "First let's get that detector";
		continueText.text = "(Use Arrow keys to move)";
		// Its position is read above while it is still findable, before the player can pick it up.
		fadeHandler.FadeIn(GameObject.Find("DetectorSmall"));
		// Waits for the pickup instead of a space press.
		pause = true;
		waitDetector = true;
	}

	private void GotDetector()
	{
		// Movement stays locked during the reading steps until CatchElectron1 enables it again.
		robot.GetComponent<RoboController>().enable = false;
		pause = false;
		Move(speechBubble, new Vector3(
				GameObject.Find("Detector").transform.position.x + sbWidth + .2f, 
				GameObject.Find("Detector").transform.position.y - sbHeight - .5f, 1.66f
				));

		robot.GetComponent<RoboController>().enable = false;

		fadeHandler.FadeIn(GameObject.Find("Detector"));

		tutText.text = "This is an electron detector. If an electron appears anywhere under it, it will be caught.";

		continueText.text = "(Press space to continue)";
	}

	private void ShadedArea()
	{
		// So we think the longer the detector, the greater the probability 
		// of catching an electron
		tutText.text = "So you might think that the longer the detector, the greater the chance of catching an electron.";

		continueText.text = "(Press space to continue)";
	}

	private void ShadedArea1()
	{
		// This centres the bubble on the curve, so an xmin of -6 and an xmax of 6 gives x = 0.
		Move(speechBubble, new Vector3(
				(pd.xmax + pd.xmin) / 2f, 
				1.9f, 
				1.66f
				));

		// But earlier, we also found that points near the peaks of the Gaussian curve
		// are more likely to measure the electron than points at the ends
		tutText.text = "But earlier, we also found that points near the peaks of the curve are more likely to measure the electron than points at the ends.";

		continueText.text = "(Press space to continue)";

		GameObject a = CreateTextArrow(cloud, "More Likely", "up", null);
		Arrows.Add(a);

		// The two "Less Likely" arrows sit 3 units to either side of the first arrow and 0.7
		// higher.
		Arrows.Add(CreateTextArrow(new Vector3(a.transform.position.x + 3f, a.transform.position.y + .7f), "Less Likely", "up", null));
		Arrows.Add(CreateTextArrow(new Vector3(a.transform.position.x - 3f, a.transform.position.y + .7f), "Less Likely", "up", null));
	}

	private void ShadedArea2()
	{
		// Destroy your identifier
		Destroy(pdIdentifier);
		Move(speechBubble, new Vector3(GameObject.Find("RoboTop").transform.position.x + sbWidth * .75f
					, GameObject.Find("RoboTop").transform.position.y + sbHeight + 1.2f
					, 1.66f));

		fadeHandler.FadeIn(GameObject.Find("ShadedArea"));

		tutText.text = "In reality, we need to combine both factors and calculate the area under the curve to get the actual probability.";

		continueText.text = "(Press Space to continue)";
		pause = false;
	}

	private void ShadedArea3()
	{

		foreach(GameObject a in Arrows)
		{
			Destroy(a);
		}
	
		// This highlight is undone at the start of CatchElectron1 by RestoreFromHighlight.
		fadeHandler.Highlight(GameObject.Find("ShadedArea"));

		tutText.text = "The greater this shaded area, the greater the probability!";
		continueText.text = "(Press Space to continue)";

	}

	private void CatchElectron1()
	{
		fadeHandler.RestoreFromHighlight();
		tutText.text = "Try and catch an electron and watch the area change as you move!";
		continueText.text = "(Use arrow keys to move)";

		pause = true;
		robot.GetComponent<RoboController>().enable = true;
		allyBot.GetComponent<AllyScript>().periodicMeasure = true;
		// Periodic measuring starts only here, so electrons can be caught only from this step on.
		waitElectron = true;

	}

	private void Shoot()
	{
		
		Move(speechBubble, new Vector3(GameObject.Find("RoboTop").transform.position.x + sbWidth * .75f
					, GameObject.Find("RoboTop").transform.position.y + sbHeight + 1.2f
					, 1.66f));

		pause = false;
		tutText.text = "Great job! Now press space to shoot!";
		continueText.text = "(Press space to shoot)";
	}

	private void Enemy()
	{
		// This returns at once, and the enemy appears 2 seconds later; Space waits until then.
		pause = true;
		StartCoroutine(WaitForShot());
	}

	/**
	* Waits briefly after the shot, then
	* shows the enemy bot to shoot down
	*/
	private IEnumerator WaitForShot()
	{
		robot.GetComponent<RoboController>().enable = false;

		yield return new WaitForSeconds(2);


		pause = false;
		tutText.text = "Great! Now let's shoot that enemy down to proceed.";
		continueText.text = "(Press space to continue)";

		// The enemy must be active before the Move below, because GameObject.Find cannot see it
		// while inactive.
		enemyBot.gameObject.SetActive(true);

		Move(speechBubble, new Vector3(GameObject.Find("EnemyBot2").transform.position.x - sbWidth
					, GameObject.Find("EnemyBot2").transform.position.y - sbHeight + 1.2F
					, 1.66f));
		yield return null;
	}

	private void Exit()
	{

		fadeHandler.FadeOut(speechBubble);
		tutText.text = string.Empty;
		continueText.text = string.Empty;

		// The lesson now waits for the enemy's health to reach 0 and then runs Door.
		waitForEnemyDeath = true;
		pause = true;
		StartCoroutine(BiggerDetectorCoroutine());
		robot.GetComponent<RoboController>().enable = true;
	}

	private IEnumerator BiggerDetectorCoroutine()
	{
		// The bigger detector appears 3 seconds after the enemy fight starts.
		yield return new WaitForSeconds(3);
		biggerDetector.gameObject.SetActive(true);
	}

	private void Door()
	{
		fadeHandler.FadeIn(GameObject.Find("Door"));
		GameObject.Find("Door").GetComponent<DoorScript>().enable = true;
		GameObject.Find("Door").GetComponent<BoxCollider2D>().enabled = true;
	}
}
