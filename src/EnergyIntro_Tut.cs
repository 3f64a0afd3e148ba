/*
 * Runs the first light lesson in four stages. Start configures the robots and the lure enemy,
 * hides whichever lamp post matches the player count, hides Signs 1, 1a, 2 and 3, and blanks the
 * labels. Update waits for Platform2 to report a measurement before showing Sign 1, and for the
 * light to run before calling ShinedLight. ShowSecondSign and LampShow are public steps that
 * reveal Sign 1a and then Sign 2 together with the lamp. ShinedLight closes the earlier signs,
 * opens Sign 3 and clears the lamp label.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class EnergyIntro_Tut : TutorialUtilities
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
    private bool waitForShock;
    private bool waitForLight;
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
    private LightString ls;
    private int measureCounter;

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
        // Robot2's presence decides both whether a second controller is configured and, below and
        // in LampShow, which lamp post is used.
        if (robot2 != null)
        {
            rc2 = robot2.GetComponent<RoboController>();
            rc2.respawn = true;
            rc2.shiftEnemyOnDeath = false;
        }
        signs = GameObject.FindGameObjectsWithTag("Sign");
        cloud = GameObject.Find("Cloud");
        enem = GameObject.Find("EnemyBotLure").GetComponent<EnemyBotLure>();
        lever = GameObject.Find("Lever");

        enem.health = 2;
        enem.range = 0f;
        enem.speed = 1.3f;
        enem.dirFacing = -1f;
        // The lure's armor is 3 here and 4 in EnergyIntro2; all its other settings match.
        enem.armorEnergy = 3f;
        enem.stunPeriod = 300f;

        fadeHandler = GetComponent<FadeObjectInOut>();

        // With Robot2, "Lamp Post" is hidden; without it, "Lamp Post Single" is hidden. LampShow
        // repeats the same test, so the lamp it fades in is the one hidden here.
        if (robot2 != null)
        {
            fadeHandler.Hide(GameObject.Find("Lamp Post"));
        }
        else
        {
            fadeHandler.Hide(GameObject.Find("Lamp Post Single"));
        }

        fadeHandler.FadeOut(GameObject.Find("Sign 1"),0.05f);
        GameObject.Find("Sign 1").GetComponent<SignScript>().signDisabled = true;
        fadeHandler.FadeOut(GameObject.Find("Sign 1a"), 0.05f);
        GameObject.Find("Sign 1a").GetComponent<SignScript>().signDisabled = true;
        fadeHandler.FadeOut(GameObject.Find("Sign 2"), 0.05f);
        GameObject.Find("Sign 2").GetComponent<SignScript>().signDisabled = true;
        fadeHandler.FadeOut(GameObject.Find("Sign 3"), 0.05f);
        GameObject.Find("Sign 3").GetComponent<SignScript>().signDisabled = true;

        labels = GameObject.FindGameObjectsWithTag("Label");
        for (int i = 0; i < labels.Length; i++)
        {
            labels[i].GetComponent<Text>().text = string.Empty;
        }

        // The two wait flags are independent, so the light can trigger ShinedLight before the
        // platform measurement has shown Sign 1.
        waitForShock = true;
        waitForLight = true;

        measureCounter = 0;

        ls = GameObject.Find("LightString").GetComponent<LightString>();
    }

    // Update is called once per frame
    void Update()
    {
        // Platform2 and its PlatformScript are looked up on every frame, even after waitForShock
        // is cleared, because the measured check is evaluated first in the condition.
        if (GameObject.Find("Platform2").GetComponent<PlatformScript>().measured && waitForShock)
        {
            waitForShock = false;
            fadeHandler.FadeIn(GameObject.Find("Sign 1"), 0.5f);
            GameObject.Find("Sign 1").GetComponent<SignScript>().signDisabled = false;
        }

        // The light is polled through ls.running. ShinedLight fires only on the first frame the
        // light is seen running.
        if (waitForLight && ls.running)
        {
            waitForLight = false;
            ShinedLight();
        }
    }

    public void ShowSecondSign()
    {
        fadeHandler.FadeIn(GameObject.Find("Sign 1a"), 0.5f);
        GameObject.Find("Sign 1a").GetComponent<SignScript>().signDisabled = false;
    }

    public void LampShow()
    {
        fadeHandler.FadeIn(GameObject.Find("Sign 2"), 0.5f);
        GameObject.Find("Sign 2").GetComponent<SignScript>().signDisabled = false;

        // This test must match the one in Start, so the lamp faded in over 2 is the one Start hid.
        if (robot2 != null)
        {
            fadeHandler.FadeIn(GameObject.Find("Lamp Post"), 2f);
        }
        else
        {
            fadeHandler.FadeIn(GameObject.Find("Lamp Post Single"), 2f);
        }

        // The "Lamp" text set here stays until ShinedLight empties the label.
        GameObject.Find("Lamp Label").GetComponent<Text>().text = "Lamp";
    }

    /// <summary>
    /// ShinedLight opens Sign 3 before closing the rest. Signs 1, 1a and 2 are faded out, disabled
    /// and have their "open" animator bool reset, whether or not they were shown.
    /// </summary>
    public void ShinedLight()
    {
        fadeHandler.FadeIn(GameObject.Find("Sign 3"), 1f);
        GameObject.Find("Sign 3").GetComponent<SignScript>().signDisabled = false;
        
        fadeHandler.FadeOut(GameObject.Find("Sign 1"), 0.5f);
        GameObject.Find("Sign 1").GetComponent<SignScript>().signDisabled = true;
        GameObject.Find("Sign 1").GetComponentInChildren<Animator>().SetBool("open", false);

        fadeHandler.FadeOut(GameObject.Find("Sign 1a"), 0.5f);
        GameObject.Find("Sign 1a").GetComponent<SignScript>().signDisabled = true;
        GameObject.Find("Sign 1a").GetComponentInChildren<Animator>().SetBool("open", false);

        fadeHandler.FadeOut(GameObject.Find("Sign 2"), 0.5f);
        GameObject.Find("Sign 2").GetComponent<SignScript>().signDisabled = true;
        GameObject.Find("Sign 2").GetComponentInChildren<Animator>().SetBool("open", false);

        GameObject.Find("Lamp Label").GetComponent<Text>().text = string.Empty;
    }
}
