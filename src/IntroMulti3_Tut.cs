/*
 * Sets up the third multi-robot intro scene. Start finds the level objects, gives each robot
 * present respawn with shiftEnemyOnDeath off, and tunes the lure with health 2, range 0, speed
 * 1.3, no armor and a stun period of 300. It then hides the probability-density display and blanks
 * every label. Update is empty, and the only further step is the public ShowSign, which fades Sign
 * 1 in.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class IntroMulti3_Tut : TutorialUtilities
{
    //INDEX VARIABLES
    private System.Action[] s;
    private int sCounter;
    //FADEHANDLER VARIABLE
    private FadeObjectInOut fadeHandler;
    //GAMEOBEJECTS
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
    //UI VARIABLES
    private float sbWidth;
    private float sbHeight;
    private float electronX;
    private Text tutText;
    private Text continueText;
    private Vector3 sbStartingPos;
    private List<GameObject> Arrows;
    //BOOLEANS
    private bool pause;
    private bool waitForJump;
    private bool waitForLever;
    private bool waitForMeasurement;
    private bool waitForEnemyPlatform;
    private bool waitForEnemyStun;
    private bool waitForEnemyShock;
    private bool waitForRoboPlatform;
    private bool lateStart;
    //OTHER VARIABLES
    private Animator measuringArm;
    private EnemyBotLure enem;
    private EnergyLevels el;
    private ProbDense pd;
    private PotentialProfile pp;
    private RoboController rc1;
    private RoboController rc2;
    private GameObject arrow1;
    private GameObject arrow2;
    private GameObject mainElectron;
    private GameObject[] signs;
    private GameObject[] labels;



    // Use this for initialization
    void Start()
    {
        el = GameObject.Find("EnergyLevelsObj").GetComponent<EnergyLevels>();
        pd = GameObject.Find("ProbDenseObj").GetComponent<ProbDense>();
        pp = GameObject.Find("PotentialProfileObj").GetComponent<PotentialProfile>();
        robot1 = GameObject.Find("Robot");
        robot2 = GameObject.Find("Robot2");
        rc1 = robot1.GetComponent<RoboController>();
        rc1.respawn = true;
        rc1.shiftEnemyOnDeath = false;
        if (robot2 != null)
        {
            rc2 = robot2.GetComponent<RoboController>();
            rc2.respawn = true;
            rc2.shiftEnemyOnDeath = false;
        }
        // The lure is found after the robots here. A missing EnemyBotLure object throws before the
        // tuning block runs.
        enem = GameObject.Find("EnemyBotLure").GetComponent<EnemyBotLure>();
        signs = GameObject.FindGameObjectsWithTag("Sign");
        lever = GameObject.Find("Lever");

        enem.health = 2;
        enem.range = 0f;
        enem.speed = 1.3f;
        enem.dirFacing = -1f;
        enem.armorEnergy = 0f;
        enem.stunPeriod = 300f;

        // fadeHandler must be fetched before Hide uses it, and before any later ShowSign call.
        fadeHandler = GetComponent<FadeObjectInOut>();
        fadeHandler.Hide(GameObject.Find("ProbDenseObj"));
        // cloud is assigned here but not used by anything else in this class.
        cloud = GameObject.Find("Cloud");
        labels = GameObject.FindGameObjectsWithTag("Label");
        // Every Label-tagged object needs a Text component, or this loop throws.
        for (int i = 0; i < labels.Length; i++)
        {
            labels[i].GetComponent<Text>().text = string.Empty;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Only the fade is applied. Unlike the sign steps in the energy scenes,
    /// SignScript.signDisabled is not touched, so Sign 1 keeps whatever enabled state the scene
    /// gave it.
    /// </summary>
    public void ShowSign()
    {
        fadeHandler.FadeIn(GameObject.Find("Sign 1"), 0.5f);
    }
}
