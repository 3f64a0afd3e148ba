using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

//All functions below are ordered by when they appear in the tutorial. This script
// uses the TutorialUtilities class and has specific interactions with other scripts
public class EnergyLevels1_TutManager : TutorialUtilities
{
    // Array of functions to control the whole tutorial process
    private Action[] s;

    // Tracks current tutorial state
    private int sCounter;

    // Handler for fading in and out entities
    private FadeObjectInOut fadeHandler;

    // Robot gameobject to reference in code
    private GameObject robot;

    //lever gameObject for LampShine()
    private GameObject lever;

    // Speech bubble object to set its text and position
    private GameObject speechBubble;

    // Cloud object to x to mirror floor scaling of tut room
    private GameObject cloud;

    //Cloud objs that display the species label
    private GameObject cloudText;
    private GameObject cloudText2;

    // Measurement text for arrows
    private GameObject measurementText;

    // Allied bot gameobject
    private GameObject allyBot;

    //Enemy bot used for recalibrating text box by its unit height
    private GameObject enemyBot;

    // Speech bubble object dimensions
    private float sbWidth, sbHeight;

    // Button prompt / tutorial text component within speech bubble
    private Text tutText;
    private Text continueText;

    //Starting position of Speech bubble so it can return when needed
    private Vector3 sbStartingPos;

    // Stores arrows created from arrow prefab so they can be destroyed when no longer needed
    private List<GameObject> Arrows;

    //Boolean to pause the tutorial if something is remaining
    private bool pause;

    //Boolean if waiting for bot to get shocked
    private bool waitForShock;

    //Boolean if waiting for player reach lamp
    private bool waitToReachLamp;

    //Boolean if waiting to shine light
    private bool waitToShineLight;

    //Boolean if waiting for player to adjust light
    private bool waitToAdjust;

    //Boolean if waiting for player to shine light second time.
    private bool waitToShineLight2;

    //the energy slider for lampchange
    private Slider slider;

    //the physical light ray
    private LightString ls;

    //the level generator scripts
    private EnemyBotLure enem;
    private EnergyLevels el;
    private ProbDense pd;
    private PotentialProfile pp;
    private RoboController rc;

    //arrow1 for arrow checks
    private GameObject arrow1;

    // Initializes class variables on open
    void Start ()
    {
        //initialize level and find level components
        enem = GameObject.Find("EnemyBotLure").GetComponent<EnemyBotLure>();
        el = GameObject.Find ("EnergyLevelsObj").GetComponent<EnergyLevels> ();
        pd = GameObject.Find ("ProbDenseObj").GetComponent<ProbDense> ();
        pp = GameObject.Find ("PotentialProfileObj").GetComponent<PotentialProfile> ();
		robot = GameObject.Find ("Robot");
		rc = robot.GetComponent<RoboController> ();
		enem.health = 2;
		enem.range = 3.0f;
		enem.speed = 1.4f;
		enem.dirFacing = -1.0f;
		// An armour energy of 2.0 is above the starting level of 0.5, so the first shock has to
		// fail, and below 2.2, so a single jump is enough.
		enem.armorEnergy = 2.0f;
		enem.stunPeriod = 6f;
		el.customizeLevels = true;
		rc.respawn = true;
		rc.shiftEnemyOnDeath = true;
		// The tutorial text relies on these values: 0.5 is the starting level, and 2.2 - 0.5 = 1.7
		// eV is the slider target checked in Update. Changing them means changing the dialogue and
		// that check too.
		el.custom_levels = new float[]{ .5f, 2.2f, 4.3f, 7.7f };
        //find components needed for the tutorial interation
        fadeHandler = GetComponent <FadeObjectInOut>();
        lever = GameObject.Find("Lever");
        cloud = GameObject.Find("Cloud");
        enemyBot = GameObject.Find("EnemyBotLure");
        speechBubble = GameObject.Find("Speech_bubble");
        // bounds.extents are half sizes, so these hold half the bubble's width and height.
        sbWidth = speechBubble.GetComponent<SpriteRenderer>().bounds.extents.x;
        sbHeight = speechBubble.GetComponent<SpriteRenderer>().bounds.extents.y;
        slider = GameObject.Find("Slider").GetComponent<Slider>();
        ls = GameObject.Find("LightString").GetComponent<LightString>();

        // Initialize tutorial text object and fetch speech bubble properties
        tutText = GameObject.Find ("TutTextBox").GetComponent<Text>();
        // The second shaded area stays off until ProbChange enables it, so the probability curve
        // change is shown only after the jump.
        GameObject.Find("ShadedArea2").GetComponent<MeshTest>().enable = false;
        continueText = GameObject.Find("PressSpace").GetComponent<Text>();
        sbStartingPos = speechBubble.transform.position;

        //Initialize list of arrows that are not yet destroyed
        Arrows = new List<GameObject>();

        //Queue of functions needed to be called at certain points during the tutorial
        List<Action> _s = new List<Action>();
        sCounter = 0;

        //All of the procedures to spawn and clean up resources at certain points during the tutorial process
        _s.Add(() => Entry());
        _s.Add(() => EnergyLevels1());
        _s.Add(() => EnergyLevels2());
        _s.Add(() => ShockFailure1());
        _s.Add(() => StrongEnemy1());
        _s.Add(() => StrongEnemy2());
        _s.Add(() => LampEntry1());
        _s.Add(() => LampEntry2());
        _s.Add(() => LampShine());
        _s.Add(() => RightEnergy1());
        _s.Add(() => RightEnergy2());
        _s.Add(() => RightEnergy3());
        _s.Add(() => RightEnergy4());
        _s.Add(() => Spectrum());
        _s.Add(() => LampChange());
        _s.Add(() => ShineLightAgain());
        _s.Add(() => EnergyChange());
        _s.Add(() => ProbChange());
        _s.Add(() => Exit());

        //Store all the functions in an array
        s = _s.ToArray();

        // The lamp stays hidden until LampEntry1 fades it in, so it cannot be reached before the
        // tutorial introduces it.
        fadeHandler.Hide(GameObject.Find("Lamp Post Single Player"));
        

        // Runs Entry immediately and leaves sCounter at 1, so the first call made from Update
        // through ActionManager starts at EnergyLevels1.
        s[sCounter++]();

        //Initialize variables
        pause = false;
        waitForShock = false;
        waitToReachLamp = false;
        waitToShineLight = false;
    }

    // Update is called once per frame
    void Update()
    {
        // If this is not pausing the tutorial then outside of the s function it calls the next function
        if (!pause) sCounter = ActionManager(s, sCounter);
        else
        {
            // If the switches on level are measured then try next function
            if (GameObject.Find("Platform2").GetComponent<PlatformScript>().measured && waitForShock)
            {              
                // Every wait flag is cleared before the next step runs, so a held condition cannot
                // move the tutorial on more than once.
                waitForShock = false;
                s[sCounter++]();
                // Unpausing here gives control back to ActionManager for the explanation steps
                // that follow the shock.
                pause = false;
            }

            //Wait for player to pickup lamp
            if (waitToReachLamp && robot.GetComponent<RoboController>().holdingSlider)
            {
                // pause stays true. LampShine then sets waitToShineLight and keeps the tutorial
                // waiting for Space.
                waitToReachLamp = false;
                s[sCounter++]();
            }

            //Wait for player to shine light
            if (waitToShineLight && robot.GetComponent<RoboController>().holdingSlider && Input.GetKeyDown(KeyCode.Space))
            {
                waitToShineLight = false;
                s[sCounter++]();
            }

            // while waiting to adjust lights, if player has 1.7 eV then go to next function
            if (waitToAdjust && slider.energy == 1.7f)
            {
                waitToAdjust  = false;
                s[sCounter++]();
            }

            // The step is not advanced directly. WaitForLight runs it after a delay, and pause
            // stays true until EnergyChange clears it.
            if(waitToShineLight2 && ls.running && slider.energy == 1.7f && Input.GetKeyDown(KeyCode.Space))
            {
            	waitToShineLight2 = false;
            	StartCoroutine(WaitForLight());
            }
        }
    }


    /* These are functions used within the tutorial process, in order of their usage*/

    // Speech bubble appears and starts off tutorial by introducing concepts
    void Entry()
    {
        // The z of 1.66 is used for every bubble move in this tutorial. sbHeight is a half-extent,
        // so adding it lifts the bubble's bottom edge above the target.
        Move(speechBubble, new Vector3(robot.transform.position.x, robot.transform.position.y + sbHeight + 0.5f, 1.66f), 0.5f);
        tutText.text = "Great job so far! Now we will need to use the electron's energy levels to beat a stronger enemy";
        continueText.text = "(Press Space to Continue)";
        robot.GetComponent<RoboController>().enable = false;
    }
    // Begin energy level tutorial with physics explanation
    void EnergyLevels1()
    {
        fadeHandler.Highlight(GameObject.Find("EnergyLevelsObj"));
        Move(speechBubble, new Vector3((pd.xmin + pd.xmax) / 2, robot.transform.position.y + sbHeight + 3.1f, 1.66f), 0.5f);
        tutText.text = "The electron, unlike our daily experiences can only have a few fixed energies inside a quantum well.";
        continueText.text = "(Press Space to Continue)";
    }

    // Move speech bubble down and highlight the electron's current energy level
    void EnergyLevels2()
    {
        fadeHandler.Highlight(GameObject.Find("EnergyLevel 0"));
        Move(speechBubble, new Vector3(pd.xmax, robot.transform.position.y + sbHeight + 1.5f, 1.66f), 0.5f);
        tutText.text = "The electron's current energy level is colored in blue. So right now, the electron's energy is exactly 0.5 eV";
        continueText.text = "(Press Space to Continue)";
    }

    // Let's the user control robot and see for themselves the failed consequences
    // of trying to shock the enemy with too little energy
    void ShockFailure1()
    {
        fadeHandler.RestoreFromHighlight();
        Move(speechBubble, new Vector3(enemyBot.transform.position.x + sbWidth + 0.2f, enemyBot.transform.position.y + sbHeight + 1.5f, 1.66f), 0.5f);
        tutText.text = "Let's see if this energy is enough to shock the enemy bot. Take a few measurements to see if the enemy bot can get shocked. ";
        continueText.text = "(Use Arrow keys)";
        pause = true;
        waitForShock = true;
        robot.GetComponent<RoboController>().enable = true;
    }

    // Robot's energy is not enough to shock the enemy
    void StrongEnemy1()
    {
        robot.GetComponent<RoboController>().enable = false;
        tutText.text = "It seems that the electron's current energy is not enough to shock this enemy bot. It has some protection on.";
        continueText.text = "(Press Space to Continue)";
    }

    void StrongEnemy2()
    {
        Move(speechBubble, new Vector3(enemyBot.transform.position.x + sbWidth + 0.2f, enemyBot.transform.position.y + sbHeight + 0.5f, 1.66f), 0.5f);
        fadeHandler.Highlight(enemyBot);
        tutText.text = "The value next to the enemy bot shows the minimum amount of energy the electron needs to have to break its protection. It is 2 eV now.";
        continueText.text = "(Press Space to Continue)";
    }
    // Introduce the lamp as a source of light
    void LampEntry1()
    {
        GameObject lampPost = GameObject.Find("Lamp Post Single Player");
        fadeHandler.FadeIn(lampPost);
        Move(speechBubble, new Vector3(lampPost.transform.position.x + sbWidth + 0.5f, GameObject.Find("RoboBottom").transform.position.y + sbHeight + 0.8f, 1.66f), 0.5f);
        tutText.text = "To increase the electron's energy we need light. To help you with your mission, we have sent down a special lamp.";
        continueText.text = "(Press Space to Continue)";

    }

    // Inform the user to approach the lamp
    // Stop the tutorial process until they interact with it
    void LampEntry2()
    {
        fadeHandler.RestoreFromHighlight();
        tutText.text = "This lamp can shine light of many different colors. Let's walk over to the lamp to see how it works.";
        continueText.text = "(Use arrow keys)";
        robot.GetComponent<RoboController>().enable = true;
        pause = true;
        waitToReachLamp = true;
    }

    //have the player know how to shine the light.
    void LampShine()
    {
        fadeHandler.RestoreFromHighlight();
        Move(speechBubble, new Vector3(lever.transform.position.x + sbWidth + 0.2f, sbStartingPos.y, 1.66f), 0.5f);
        tutText.text = "To shine light, press the 'Space' key";
        continueText.text = "(Press space to shine)";
        waitToShineLight = true;
    }

    /// <summary>
    /// The one-second delay gives the light time to play before EnergyChange highlights the new
    /// level.
    /// </summary>
    IEnumerator WaitForLight()
    {
    	yield return new WaitForSeconds(1f);
    	s[sCounter++]();
    }


    // Point out that the electron's energy did not change
    void RightEnergy1()
    {
        ls.enable = false;
        Move(speechBubble, new Vector3(pd.xmax, robot.transform.position.y + sbHeight + 1.5f, 1.66f), 0.5f);
        tutText.text = "Great job! But if you look up here,the electron's energy did not change";
        continueText.text = "(Press Space to Continue)";
        robot.GetComponent<RoboController>().enable = false;
        // RightEnergy1 is reached while paused, through the LampShine wait, so this is where
        // Space-driven progression starts again.
        pause = false;
    }

    // Explain that the exact energy difference is needed to jump
    void RightEnergy2()
    {
        fadeHandler.RestoreFromHighlight();
        tutText.text = "That's because you need to give it exactly enough energy to jump between any two levels";
        continueText.text = "(Press Space to Continue)";
        robot.GetComponent<RoboController>().enable = false;
        pause = false;
    }
    //Get the electrons to jump from one to the other;
    void RightEnergy3()
    {
        fadeHandler.Highlight(new GameObject[]{GameObject.Find("EnergyLevel 1"), GameObject.Find("EnergyLevel 0")});
        Move(speechBubble, new Vector3(pd.xmax, robot.transform.position.y + sbHeight + 1.5f, 1.66f), 0.5f);
        tutText.text = "In this case, to get from 0.5 eV to 2.2 eV level you need 2.2 - 0.5 = 1.7 eV. ";
        continueText.text = "(Press Space to Continue)";
    }
    void RightEnergy4()
    {
        Move(speechBubble, new Vector3(pd.xmax, robot.transform.position.y + sbHeight + 2.3f, 1.66f), 0.5f);
        fadeHandler.Highlight(new GameObject[] {GameObject.Find("EnergyLevel 2"), GameObject.Find("EnergyLevel 0")});
        tutText.text = "To get from 0.5 eV to 4.3 eV, you need 4.3 - 0.5 = 3.8 eV, and so on. You need the exact energy difference to jump between any 2 levels.";
        continueText.text = "(Press Space to Continue)";
    }
    void Spectrum()
    {
        fadeHandler.RestoreFromHighlight();
        Move(speechBubble, new Vector3(GameObject.Find("Spectrum").transform.position.x + sbWidth, GameObject.Find("Spectrum").transform.position.y + sbHeight + 0.5f, 1.66f), 0.5f);
        tutText.text = "Different colors of light have different energies. Right now the slider is on green light which has 2.1 eV";
        continueText.text = "(Press Space to Continue)";
    }

    // Changing the energy of the lamp and wait until 1.7 eV is set
    void LampChange()
    {
    	// Light is turned back on only once the player is asked to adjust it. RightEnergy1 had
    	// turned it off.
    	ls.enable = true;
        tutText.text = "Now use the up and down arrow keys to move the slider. Adjust the slider to 1.7 eV.";
        continueText.text = string.Empty;
        waitToAdjust = true;
        pause = true;
    }

    //To show that only if the energy of shine is exactly 1.7 eV will the electron make the exact change.
    void ShineLightAgain()
    {
        tutText.text = "Now shine some light!";
        continueText.text = "(Press space to shine)";
        // pause is still true from LampChange, so the Update branch for the second shine is the
        // one that handles this.
        waitToShineLight2 = true;
    }

    // Displaying the electrons movement from one level to the other
    void EnergyChange()
    {
        Move(speechBubble, new Vector3(pd.xmax, robot.transform.position.y + sbHeight + 1.9f, 1.66f), 0.5f);
        fadeHandler.Highlight(GameObject.Find("EnergyLevel 1"));
        tutText.text = "Fantastic! As you can see the electron now has 2.2 eV since you gave it enough energy to make the jump!";
        continueText.text = "(Press Space to Continue)";
        robot.GetComponent<RoboController>().enable = false;
        ls.enable = false;

        
        
        // Clears the pause that has been held since LampChange, so the remaining steps go back to
        // advancing on Space.
        pause = false;
    }

    // Display the changing of the probability distribution curve
    void ProbChange()
    {
        fadeHandler.RestoreFromHighlight();
        
        Move(speechBubble, new Vector3((pd.xmin + pd.xmax) / 2, enemyBot.transform.position.y + sbHeight + 1.5f, 1.66f), 0.5f);
        tutText.text = "Now you can shock the enemy like before! Also notice how the probability curve changed its shape. ";
        continueText.text = "(Press Space to Continue)";
        ls.enable = false;
        GameObject.Find("ShadedArea2").GetComponent<MeshTest>().enable = true;
    }

    // End tutorial and enable all components back
    void Exit()
    {
        // Undoes every restriction the tutorial set up: highlights, robot control and the light.
        fadeHandler.RestoreFromHighlight();
        robot.GetComponent<RoboController>().enable = true;
        ls.enable = true;
        fadeHandler.FadeOut(speechBubble);
        tutText.text = string.Empty;
        continueText.text = string.Empty;
    }

    // Move the speechbubble and make the door fade in
    void Door()
    {
        // Nothing in the step list calls this method, and allyBot is never assigned in this class.
        Move(speechBubble, sbStartingPos);
        fadeHandler.FadeIn(GameObject.Find("Door"));
        allyBot.GetComponent<AllyScript>().periodicMeasure = false;
        GameObject.Find("Door").GetComponent<DoorScript>().enable = true;
        tutText.text = "Fantastic! Now go to the door to get to the next level.";
        GameObject.Find("PressSpace").GetComponent<Text>().text = "(Use Arrow Keys to Move)";
    }
}
