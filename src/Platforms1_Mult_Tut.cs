/*
 * Runs the introductory two-robot tutorial: it explains the electron cloud and measurement, then
 * walks the player through luring, stunning and shocking an enemy on the platforms. Start looks up
 * scene objects, tunes the enemy and robots, hides the shaded areas, probability display, door,
 * platforms and enemy, and packs seventeen step methods into s, running the first at once. Update
 * advances through ActionManager while pause is false; while pause is true it polls wait flags,
 * each of which clears itself and runs s[sCounter] when its condition holds. Steps switch robot
 * controls and measurement settings on and off as the lesson needs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class Platforms1_Mult_Tut : TutorialUtilities
{
    /// <summary>
    /// Steps in play order, indexed by sCounter; the numbered comments in Start give each one's
    /// position.
    /// </summary>
    private Action[] s;
    private int sCounter;
    private FadeObjectInOut fadeHandler;
    private GameObject robot1;
    private GameObject robot2;
    private GameObject lever;
    private GameObject speechBubble;
    private GameObject cloud;
    private GameObject cloudText;
    private GameObject cloudText2;
    private GameObject measurementText;
    private GameObject allyBot;
    private GameObject enemyBot;
    private float sbWidth;
    private float sbHeight;
    private Text tutText;
    private Text continueText;
    private Vector3 sbStartingPos;
    private List<GameObject> Arrows;
    /// <summary>
    /// While true, Update stops calling ActionManager and polls the wait flags and the enemy's
    /// shocked state instead.
    /// </summary>
    private bool pause;
    private bool waitForJump;
    private bool waitForLever;
    private bool waitForMeasurement;
    private bool waitForEnemyPlatform;
    private bool waitForEnemyStun;
    private bool waitForEnemyShock;
    private bool waitForRoboPlatform;
    private bool lateStart;
    private Animator measuringArm;
    private EnemyBotLure enem;
    private EnergyLevels el;
    private ProbDense pd;
    private PotentialProfile pp;
    private RoboController rc1;
    private RoboController rc2;
    private GameObject arrow1;
    private GameObject arrow2;
    /// <summary>
    /// Handle to the delayed Measurement1Coroutine so Reset can stop it if it has not finished.
    /// </summary>
    private Coroutine measurementRoutine;

    // Use this for initialization
    void Start()
    {
        enem = GameObject.Find("EnemyBotLure").GetComponent<EnemyBotLure>();
        el = GameObject.Find("EnergyLevelsObj").GetComponent<EnergyLevels>();
        pd = GameObject.Find("ProbDenseObj").GetComponent<ProbDense>();
        pp = GameObject.Find("PotentialProfileObj").GetComponent<PotentialProfile>();

        robot1 = GameObject.Find("Robot");
        robot2 = GameObject.Find("Robot2");

        rc1 = robot1.GetComponent<RoboController>();
        rc2 = robot2.GetComponent<RoboController>();

        // Set parameters of enemy
        enem.health = 1;
        enem.range = 0f;
        enem.dirFacing = -1.0f;
        enem.armorEnergy = 0.0f;
        enem.stunPeriod = 300f;

        //Set respawn characteristics
        rc1.respawn = true;
        rc1.shiftEnemyOnDeath = false;
        rc2.respawn = true;
        rc2.shiftEnemyOnDeath = false;

        fadeHandler = GetComponent<FadeObjectInOut>();

        //Set first level items
        if (GameObject.Find("Lever") != null)
        {
            lever = GameObject.Find("Lever");
        }

        cloud = GameObject.Find("Cloud");
        enemyBot = GameObject.Find("EnemyBotLure");

        speechBubble = GameObject.Find("Speech_bubble");
        sbWidth = speechBubble.GetComponent<SpriteRenderer>().bounds.extents.x;
        sbHeight = speechBubble.GetComponent<SpriteRenderer>().bounds.extents.y;

        tutText = GameObject.Find("TutTextBox").GetComponent<Text>();
        continueText = GameObject.Find("PressSpace").GetComponent<Text>();
        sbStartingPos = speechBubble.transform.position;

        Arrows = new List<GameObject>();

        /****Start of instructions to run******/
        List<Action> actionList = new List<Action>();
        //Begin Tutorial 1
        sCounter = 0;

        //1st Action : Welcome Psi and Delta
        actionList.Add(() =>
        {
            PsiEntry();
        });
        //2nd Action : Quantum World
        actionList.Add(() =>
        {
            Test();
        });
        //3rd Action : Explain Charge Cloud
        actionList.Add(() =>
        {
            Cloud();
        });
        //4rd Action: Get to Lever
        actionList.Add(() =>
        {
            WalkToLever();
        });
        //5th Action: Press S to take Measurement
        actionList.Add(() =>
        {
            TakeMeasurement();
        });
        //6th Action: Explain measurment 1
        actionList.Add(() =>
        {
            Measurement1();
        });
        //7th Action : Explain Reset
        actionList.Add(() =>
        {
            Reset();
        });
        //8th Action: Measurement 2
        actionList.Add(() =>
        {
            Measurement2();
        });
        //9th Action: Platform Entry
        actionList.Add(() =>
        {
            Platforms();
        });
        //10th Action: Reveal Platform
        actionList.Add(() =>
        {
            Platforms2();
        });
        //11th Action : Enemy Entry
        actionList.Add(() =>
        {
            Enemy();
        });
        //12th Action : Get on Platform
        actionList.Add(() =>
        {
            GetOnPlatform();
        });
        //13th Action: Ally bot has to step towards lever
        actionList.Add(() =>
        {
            GetToLever();
        });
        //14th Action : Get Enemy to Platform tutorial
        actionList.Add(() =>
        {
            Enemy2();
        });
        //15th Action: Stun Enemy Tutorial
        actionList.Add(() =>
        {
            EnemyStun1();
        });
        //16th Action: Stun Enemy Tutorial round 2
        actionList.Add(() =>
        {
            ShockEnemy2();
        });
        //17th Action : Exit
        actionList.Add(() =>
        {
            Door();
        });

        s = actionList.ToArray();

        // Of the objects hidden here, Platforms is revealed by the Platforms step, EnemyBotLure by
        // Enemy and Door by Door.
        fadeHandler.Hide(GameObject.Find("ShadedArea"));
        fadeHandler.Hide(GameObject.Find("ShadedArea2"));
        fadeHandler.Hide(GameObject.Find("ShadedArea3"));
        fadeHandler.Hide(GameObject.Find("ProbDenseObj"));
        fadeHandler.Hide(GameObject.Find("Door"));
        fadeHandler.Hide(GameObject.Find("Platforms"));
        fadeHandler.Hide(GameObject.Find("EnemyBotLure"));
        // Runs before the flags below are initialized; PsiEntry sets none of them, so nothing it
        // does is overwritten.
        s[sCounter]();
        sCounter++;

        // Starts unpaused so ActionManager moves through the opening explanation steps.
        pause = false;
        waitForLever = false;
        waitForMeasurement = false;
        waitForRoboPlatform = false;
        waitForEnemyPlatform = false;
        waitForEnemyStun = false;
        waitForEnemyShock = false;
        // Robots start without control and with measureStop set; GetOnPlatform gives control back
        // and Measurement2 clears measureStop.
        rc1.enable = false;
        rc2.enable = false;
        rc1.measureStop = true;
        rc2.measureStop = true;
        

    }

    // Update is called once per frame
    void Update()
    {
        if (!pause)
        {
            sCounter = ActionManager(s, sCounter);
        }
        else
        {
            // Checked on every paused frame without a wait flag: whenever the enemy reads shocked,
            // the next step runs and pause is cleared; it answers the shock wait too, so the
            // waitForEnemyShock check below does not take a second step in the same frame.
            if (enemyBot.GetComponent<EnemyBotLure>().shocked)
            {
                s[sCounter]();
                sCounter++;
                pause = false;
                waitForEnemyShock = false;
            }
            if (waitForLever)
            {
                // Either robot being readyToMeasure counts, so whichever robot is not on the
                // platform can take the lever.
                if (rc1.readyToMeasure || rc2.readyToMeasure)
                {
                    waitForLever = false;
                    s[sCounter]();
                    sCounter++;
                }
            }
            if (waitForMeasurement)
            {

                // Only a fresh press of S in this frame counts, read directly from Input,
                // regardless of where the robots stand.
                if (Input.GetKeyDown(KeyCode.S))
                {
                    waitForMeasurement = false;
                    s[sCounter]();
                    sCounter++;
                }
            }
            if (waitForRoboPlatform)
            {
                // Passes once either robot's RoboBottom child is more than 0.4 units right of
                // pd.xmin; with pd.xmin at -2, for example, x must exceed -1.6.
                if(robot1.transform.FindDeepChild("RoboBottom").position.x > pd.xmin + 0.4f || robot2.transform.FindDeepChild("RoboBottom").position.x > pd.xmin + 0.4f)
                {
                    waitForRoboPlatform = false;
                    s[sCounter]();
                    sCounter++;
                }
            }
            if (waitForEnemyPlatform)
            {
                // Looked up by name on every paused frame while the flag is set; passes once the
                // enemy's collider is more than 0.3 units left of pd.xmax.
                if (GameObject.Find("EnemySideBottomCollider").transform.position.x < pd.xmax - 0.3f)
                {
                    waitForEnemyPlatform = false;
                    s[sCounter]();
                    sCounter++;
                }
            }
            if (waitForEnemyStun)
            {
                // ShockEnemy2, run next, does not pause again, so pause stays true from here until
                // the shocked check at the top of this branch clears it.
                if (enem.stun)
                {
                    waitForEnemyStun = false;
                    s[sCounter]();
                    sCounter++;
                }
            }
            if (waitForEnemyShock)
            {
                if (enem.shocked)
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
        // Sets the bubble's position directly rather than through Move, anchored beside robot2.
        speechBubble.transform.position = new Vector3(robot2.transform.position.x + sbWidth + 0.65f, robot2.transform.position.y + sbHeight + 0.85f, 1.66f);
        tutText.text = "Welcome Psi and Delta to the Quantum World.";
        continueText.text = "(Press Space to Continue)";
    }

    void Test()
    {
        tutText.text = "Things behave very differently here from what you are used to.";
        continueText.text = "(Press Space to Continue)";
    }

    void Cloud()
    {
        tutText.text = "Below you is an electron cloud. That whole cloud is actually just one electron" +
            " which exists in multiple places at the same time!";
        Move(speechBubble, new Vector3((pd.xmax + pd.xmin)/2, -0.3f, 1.66f));
        // The label is parented to TutorialManager and kept in cloudText so WalkToLever can
        // destroy it.
        cloudText = CreateText(new Vector3(0, 0), "Electron Cloud");
        cloudText.transform.parent = GameObject.Find("TutorialManager").transform;
        cloudText.transform.position = new Vector3((pd.xmax + pd.xmin) / 2, cloud.transform.position.y - 0.4f);
    }

    void WalkToLever()
    {
        Move(speechBubble, new Vector3(lever.transform.position.x + sbWidth * 0.85f, lever.transform.position.y + sbHeight + 0.9f, 1.66f));
        tutText.text = "To collapse the electron cloud into one position, we need to take a measurement.";
        continueText.text = "(Press Space to Continue)";
        // Measurement taking is switched off for both robots here; Measurement2 turns it back on
        // for rc2 only, and ShockEnemy2 for both.
        rc1.canTakeMeasurements = false;
        rc2.canTakeMeasurements = false;
        Destroy(cloudText);
    }

    /// <summary>
    /// Blocks on waitForMeasurement; Update runs Measurement1 on the next S key press.
    /// </summary>
    void TakeMeasurement()
    {
        rc1.enable = false;
        tutText.text = "Delta, you are already next to the lever, so can you press the 'S' key to take a measurement?";
        continueText.text = "(Press S)";
        waitForMeasurement = true;
        pause = true;
    }

    void Measurement1()
    {
		rc2.MeasureOn();
		// The arrow and label wait 0.2 seconds in the coroutine, after MeasureOn, before reading
		// the electron object's position.
		measurementRoutine = StartCoroutine(Measurement1Coroutine(0.2f));
        tutText.text = "Each time we take a measurement, the electron cloud will collape into a small region. Here it is shown as a blue dot.";
        continueText.text = "(Press space to continue)";
        fadeHandler.Highlight(new[] {lever});
        rc2.enable = false;
        // Clears pause so Reset and the following explanation steps advance through ActionManager.
        pause = false;
    }

	System.Collections.IEnumerator Measurement1Coroutine(float delay)
	{
		yield return new WaitForSeconds (delay);
		// arrow2 and measurementText are kept in fields so Reset can destroy them.
		arrow2 = CreateArrowG(GameObject.Find("electron"), "up", null);
		measurementText = CreateText(new Vector3(0, 0), "Measurement");
		measurementText.transform.parent = GameObject.Find("TutorialManager").transform;
		measurementText.transform.position = new Vector3(GameObject.Find("electron").transform.position.x, cloud.transform.position.y - 1.4f);

		Move(speechBubble, new Vector3(measurementText.transform.position.x + sbWidth*0.55f, measurementText.transform.position.y + sbHeight + 1.7f, 1.66f));
		yield return null;
	}

    void Reset()
    {
		// Stops the coroutine if it is still in its delay, so it cannot create the arrow and label
		// after they are destroyed below.
		if (measurementRoutine != null)
		{
			StopCoroutine (measurementRoutine);
		}
        rc2.MeasureOff();

        tutText.text = "If we reset the system, the dot dissapears, and the cloud returns. The electron has gone into superposition again.";
        continueText.text = "(Press space to continue)";
        fadeHandler.RestoreFromHighlight();
        Destroy(measurementText);
        Destroy(arrow2);
        // A second label, kept separately in cloudText2, which Measurement2 destroys.
        cloudText2 = CreateText(new Vector3(0, 0), "Electron Cloud");
        cloudText2.transform.parent = GameObject.Find("TutorialManager").transform;
        cloudText2.transform.position = new Vector3((pd.xmax + pd.xmin) / 2, cloud.transform.position.y - 0.3f );
    }

    void Measurement2()
    {
        Destroy(cloudText2);
        // Clears measureStop on both robots and starts periodic measurement on rc2; Enemy turns
        // periodicMeasure off again.
        rc1.measureStop = false;
        rc2.measureStop = false;
        rc2.periodicMeasure = true;
        rc2.canTakeMeasurements = true;
        tutText.text = "We can never predict which spot the electron will be measured at.";
        continueText.text = "(Press space to continue)";
    }
    void Platforms()
    {
        Move(speechBubble, new Vector3((pd.xmax + pd.xmin) / 2, -0.3f, 1.66f));
        fadeHandler.FadeIn(GameObject.Find("Platforms"));
        tutText.text = "Now let's add some metal platforms. These platforms don't really exist in the quantum world." +
            " They are there for your mission.";
        continueText.text = "(Press space to continue)";
    }
    void Platforms2()
    {
        tutText.text = "If an electron is measured anywhere under a platform, the whole platform will get charged and shock anything on it!";
        continueText.text = "(Press space to continue)";
    }
    void Enemy()
    {
        Move(speechBubble, new Vector3(GameObject.Find("EnemyBotLure").transform.position.x - sbWidth - 0.5f,
            GameObject.Find("EnemyBotLure").transform.position.y + sbHeight + 0.5f, 1.66f), 0.5f);
        fadeHandler.FadeIn(GameObject.Find("EnemyBotLure"));
        tutText.text = "Your first mission is to defeat this enemy bot. That means you have to lure it to a charged platform to shock it.";
        continueText.text = "(Press Space to Continue)";
        rc2.periodicMeasure = false;
    }
    void GetOnPlatform()
    {
        Move(speechBubble, new Vector3(robot2.transform.position.x + sbWidth + 0.5f,
            robot2.transform.position.y + sbHeight + 0.5f, 1.66f), 0.5f);
        // The enemy gets a 5.0 range once the robots can move; the step then blocks on
        // waitForRoboPlatform.
        enem.range = 5.0f;
        tutText.text = "To do this, one of you first has to get onto the platforms. Use Arrow Keys (for Psi) or W,A,S,D keys (for Delta) to move.";
        continueText.text = "(Use keys to move)";
        rc1.enable = true;
        rc2.enable = true;
        pause = true;
        waitForRoboPlatform = true;
    }
    void GetToLever()
    {
        // Arms waitForLever while pause is still true from GetOnPlatform; measurements stay off
        // until ShockEnemy2.
        waitForLever = true;
        tutText.text = "Great, now the other has to grab the lever again. Go close to it to grab it.";
        continueText.text = "(Use keys to move)";
        rc1.canTakeMeasurements = false;
        rc2.canTakeMeasurements = false;
    }
    void Enemy2()
    {
        Move(speechBubble, new Vector3((pd.xmin + pd.xmax) / 2, robot1.transform.position.y + sbHeight + 0.5f, 1.66f), 0.5f);
        enem.range = 5.0f;
        // Raises the enemy's speed to 1.5 for the chase this step asks for.
        enem.speed = 1.5f;
        tutText.text = "If you get close to enemy it will start following you. Get it onto the platform.";
        continueText.text = "(Use keys to move)";
        rc1.enable = true;
        rc2.enable = true;
        pause = true;
        waitForEnemyPlatform = true;
    }
    void EnemyStun1()
    {
        // Range and speed are zeroed once Update sees the enemy past the platform threshold; the
        // log line prints the new speed.
        enem.range = 0.0f;
        enem.speed = 0.0f;
        Debug.Log("Enemy Speed: " + enem.speed);
        Move(speechBubble, new Vector3(GameObject.Find("EnemyBotLure").transform.position.x - sbWidth - 0.6f,
            GameObject.Find("EnemyBotLure").transform.position.y + sbHeight + 1.5f, 1.66f), 0.5f);
        tutText.text = "Great! Now jump on top of the enemy to stun it. Press 'Up' or 'W' to jump!";
        continueText.text = string.Empty;
        pause = true;
        waitForEnemyStun = true;
        rc1.enable = true;
        rc2.enable = true;
    }

    void ShockEnemy2()
    {
        // Turns measurements back on for both robots and arms waitForEnemyShock; the shocked check
        // at the top of Update's paused branch takes this step's exit and clears pause.
        rc1.canTakeMeasurements = true;
        rc2.canTakeMeasurements = true;
        Move(speechBubble, new Vector3(lever.transform.position.x + sbWidth * 0.85f, lever.transform.position.y + sbHeight + 0.5f, 1.66f));
        tutText.text = "Great! You've stunned it. Now take measurements till it is shocked. Be careful or you might shock each other! ";
        continueText.text = "(Use S or 'Down' key)";
        waitForEnemyShock = true;
    }

    void Door()
    {
        // Returns the bubble to its recorded start and enables the door revealed here; as the last
        // entry of s, it is reached with pause cleared by Update's shocked check.
        Move(speechBubble, sbStartingPos);
        fadeHandler.FadeIn(GameObject.Find("Door"));
        GameObject.Find("Door").GetComponent<DoorScript>().enable = true;
        tutText.text = "Fantastic! Now go to the door to get to the next level.";
        GameObject.Find("PressSpace").GetComponent<Text>().text = "(Use Arrow Keys to Move)";
    }

}
