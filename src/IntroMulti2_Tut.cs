/*
 * Introduces the electron, then turns it into a cloud. Start hides the density display, fades out
 * the cloud and the main electron, blanks the labels, records the electron's x and sets the cloud
 * animator's "measure" to true. MainElectron fades the electron in, labels it and starts a
 * self-restarting coroutine that bobs it between y −0.1 and 0.1. MainElectronExit stops that
 * coroutine and starts ElectronSuperposition. That coroutine drops the electron to the potential
 * floor, swaps it for the cloud, clears "measure" and relabels the wire as Superposition.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class IntroMulti2_Tut : TutorialUtilities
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
        signs = GameObject.FindGameObjectsWithTag("Sign");
        cloud = GameObject.Find("Cloud");

        fadeHandler = GetComponent<FadeObjectInOut>();
        fadeHandler.Hide(GameObject.Find("ProbDenseObj"));
        // mainElectron must be found before the fades and the x capture below use it.
        mainElectron = GameObject.Find("MainElectron");
        fadeHandler.FadeOut(cloud, 0.1f);
        fadeHandler.FadeOut(mainElectron, 0.1f);
        labels = GameObject.FindGameObjectsWithTag("Label");
        for (int i = 0; i < labels.Length; i++)
        {
            labels[i].GetComponent<Text>().text = string.Empty;
        }

        // electronX is captured once. Every later Move targets this x, so the electron stays on
        // that vertical line even if it has moved sideways since Start.
        electronX = mainElectron.transform.position.x;
        cloud.GetComponent<Animator>().SetBool("measure", true);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void MainElectron()
    {
        fadeHandler.FadeIn(mainElectron, 1f);
        GameObject.Find("Electron Label").GetComponent<Text>().text = "Electron";
        GameObject.Find("Wire Label").GetComponent<Text>().text = "Quantum Wire";

        // Each call starts a new oscillation chain. Calling it twice leaves two chains running
        // until MainElectronExit stops them.
        StartCoroutine(ElectronOscillate());
    }

    /// <summary>
    /// One cycle is two moves with a 0.5 wait after each, so 1 s in all, to fixed y targets of −0.1
    /// and 0.1. Rather than looping, each cycle starts a fresh copy of the coroutine and then ends.
    /// </summary>
    IEnumerator ElectronOscillate()
    {
        Move(mainElectron, new Vector3(electronX, -0.1f, 0f), 0.5f);
        yield return new WaitForSeconds(0.5f);
        Move(mainElectron, new Vector3(electronX, 0.1f, 0f), 0.5f);
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(ElectronOscillate());
    }

    public void MainElectronExit()
    {
        // StopAllCoroutines ends every coroutine on this component, which includes the oscillation
        // chain. It has to run before ElectronSuperposition starts, or it would stop that
        // coroutine too.
        StopAllCoroutines();
        StartCoroutine(ElectronSuperposition());
        GameObject.Find("Electron Label").GetComponent<Text>().text = string.Empty;
        // Sign 0 is faded out and disabled here, although nothing in this class shows it.
        fadeHandler.FadeOut(GameObject.Find("Sign 0"), 0.05f);
        GameObject.Find("Sign 0").GetComponent<SignScript>().signDisabled = true;

    }

    IEnumerator ElectronSuperposition()
    {
        // The target y comes from pp.yfloor, read when the coroutine starts. After a 0.5 wait, the
        // electron and cloud crossfade over 0.5.
        Move(mainElectron, new Vector3(electronX, pp.yfloor, 0f), 0.7f);
        yield return new WaitForSeconds(0.5f);
        fadeHandler.FadeOut(mainElectron, 0.5f);
        fadeHandler.FadeIn(cloud, 0.5f);
        // "measure" was set to true in Start while the cloud was hidden. It is cleared only as the
        // cloud fades in.
        cloud.GetComponent<Animator>().SetBool("measure", false);
        GameObject.Find("Wire Label").GetComponent<Text>().text = "Superposition";

    }

    public void SuperpositionLabel()
    {
    }
}
