/*
 * Only sets up the first multi-robot intro scene and does nothing after that. Start finds the
 * level objects and robots and turns on respawn and shiftEnemyOnDeath for each robot present. It
 * then tunes the lure as a slow, unarmored enemy with one health point and range 4, and hides the
 * probability-density display. Update is empty, and the class has no public steps.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class IntroMulti1_Tut : TutorialUtilities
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
    private GameObject mainElectron;
    private GameObject electrons;
    private GameObject[] signs;

    // Use this for initialization
    void Start()
    {
        // The lure is looked up first here. Its component is needed before the tuning block below,
        // and a missing EnemyBotLure object throws at this line.
        enem = GameObject.Find("EnemyBotLure").GetComponent<EnemyBotLure>();
        el = GameObject.Find("EnergyLevelsObj").GetComponent<EnergyLevels>();
        pd = GameObject.Find("ProbDenseObj").GetComponent<ProbDense>();
        pp = GameObject.Find("PotentialProfileObj").GetComponent<PotentialProfile>();
        robot1 = GameObject.Find("Robot");
        robot2 = GameObject.Find("Robot2");
        rc1 = robot1.GetComponent<RoboController>();
        rc1.respawn = true;
        // shiftEnemyOnDeath is on here and in IntroMulti4, but off in the energy scenes and in
        // IntroMulti2 and IntroMulti3.
        rc1.shiftEnemyOnDeath = true;
        if (robot2 != null)
        {
            rc2 = robot2.GetComponent<RoboController>();
            rc2.respawn = true;
            rc2.shiftEnemyOnDeath = true;
        }
        signs = GameObject.FindGameObjectsWithTag("Sign");

        // Health is 1 here, against 2 in every other scene in this set. Range 4 and speed 0.5 are
        // likewise unique to this scene.
        enem.health = 1;
        enem.range = 4f;
        enem.speed = 0.5f;
        enem.dirFacing = -1f;
        enem.armorEnergy = 0f;
        enem.stunPeriod = 300f;

        fadeHandler = GetComponent<FadeObjectInOut>();
        fadeHandler.Hide(GameObject.Find("ProbDenseObj"));
    }

    // Update is called once per frame
    void Update()
    {

    }
}
