/*
 * Sets up a light-and-colour tutorial step and then drives it by polling. Start looks up the scene
 * objects, tunes the robots and the lure enemy, and hides four signs, the spectrum controls, the
 * slider and the gap arrow. Update watches the light object through two one-shot flags. The first
 * time the light runs, Sign 0 appears. The first time it runs while the slider reads exactly 3,
 * Signs 0–2 close and Sign 3 opens. ColorIntro2 is the public middle step that reveals Signs 1 and
 * 2, the gap arrow and the spectrum controls; nothing in this class calls it.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class EnergyIntro2 : TutorialUtilities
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
    /// <summary>
    /// Start sets waitForLight and waitForLight2 to true, and each is cleared as soon as its Update
    /// branch fires, so ColorIntro1 and Done each run at most once per scene load.
    /// </summary>
    private bool waitForLight;
    private bool waitForLight2;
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
    private Slider slider;
    private int measureCounter;

    // Use this for initialization
    void Start()
    {
        // Every lookup here goes by exact object name through GameObject.Find, which returns null
        // for a missing or inactive object, so a renamed object makes the chained GetComponent or
        // field access throw.
        el = GameObject.Find("EnergyLevelsObj").GetComponent<EnergyLevels>();
        pd = GameObject.Find("ProbDenseObj").GetComponent<ProbDense>();
        pp = GameObject.Find("PotentialProfileObj").GetComponent<PotentialProfile>();
        robot1 = GameObject.Find("Robot");
        robot2 = GameObject.Find("Robot2");
        rc1 = robot1.GetComponent<RoboController>();
        // Here both robots respawn with shiftEnemyOnDeath off, whereas IntroMulti1 and IntroMulti4
        // switch it on.
        rc1.respawn = true;
        rc1.shiftEnemyOnDeath = false;
        // With no Robot2 in the scene, rc2 stays null and only the first robot is configured.
        if (GameObject.Find("Robot2") != null)
        {
            rc2 = robot2.GetComponent<RoboController>();
            rc2.respawn = true;
            rc2.shiftEnemyOnDeath = false;
        }
        signs = GameObject.FindGameObjectsWithTag("Sign");
        cloud = GameObject.Find("Cloud");
        enem = GameObject.Find("EnemyBotLure").GetComponent<EnemyBotLure>();
        lever = GameObject.Find("Lever");

        // The lure gets health 2, range 0, speed 1.3 and a stun period of 300, the same as in
        // EnergyIntro_Tut; only its armor differs.
        enem.health = 2;
        enem.range = 0f;
        enem.speed = 1.3f;
        enem.dirFacing = -1f;
        // Armor energy 4 here, against 3 in the first energy level: the 3 eV light that Done waits
        // for lifts the electron 3 eV above its level, as 2 eV light lifts 1 to 3 against armor 3
        // in the first two-player energy lesson.
        enem.armorEnergy = 4f;
        enem.stunPeriod = 300f;

        fadeHandler = GetComponent<FadeObjectInOut>();

        slider = GameObject.Find("Slider").GetComponent<Slider>();

        // Each sign is faded out and has signDisabled set together, and every later step flips
        // both again for any sign it shows or hides, so a sign's visibility and its enabled state
        // stay in step.
        fadeHandler.FadeOut(GameObject.Find("Sign 0"), 0.05f);
        GameObject.Find("Sign 0").GetComponent<SignScript>().signDisabled = true;
        fadeHandler.FadeOut(GameObject.Find("Sign 1"), 0.05f);
        GameObject.Find("Sign 1").GetComponent<SignScript>().signDisabled = true;
        fadeHandler.FadeOut(GameObject.Find("Sign 2"), 0.05f);
        GameObject.Find("Sign 2").GetComponent<SignScript>().signDisabled = true;
        fadeHandler.FadeOut(GameObject.Find("Sign 3"), 0.05f);
        GameObject.Find("Sign 3").GetComponent<SignScript>().signDisabled = true;

        // Blanks every Label-tagged Text at load. Every object with that tag must carry a Text
        // component, or this loop throws.
        labels = GameObject.FindGameObjectsWithTag("Label");
        for (int i = 0; i < labels.Length; i++)
        {
            labels[i].GetComponent<Text>().text = string.Empty;
        }

        waitForLight = true;
        waitForLight2 = true;
        measureCounter = 0;

        ls = GameObject.Find("LightString").GetComponent<LightString>();

        Debug.Log(GameObject.Find("Robot2"));
        // The spectrum switch stays notReady while hidden; only ColorIntro2 fades it in and clears
        // the flag.
        fadeHandler.FadeOut(GameObject.Find("SpectrumSwitch"));
        GameObject.Find("SpectrumSwitch").GetComponent<SpectrumSwitch>().notReady = true;
        fadeHandler.FadeOut(GameObject.Find("Spectrum"));
        fadeHandler.FadeOut(GameObject.Find("Slider"));
        fadeHandler.FadeOut(GameObject.Find("ArrowGap"), 0.05f);
    }

    // Update is called once per frame
    void Update()
    {
        if (waitForLight && ls.running)
        {
            waitForLight = false;
            ColorIntro1();
        }

        // The energy test uses exact float equality: 3.0 passes and 2.99 does not. If the slider
        // already reads 3 on the first lit frame, both branches fire in the same frame, with
        // ColorIntro1 first and Done right after it.
        if (waitForLight2 && ls.running && slider.energy == 3f)
        {
            waitForLight2 = false;
            Done();
        }
    }

    /// <summary>
    /// Opens Sign 0 with both a fade-in and signDisabled cleared. It is reached from Update on the
    /// first lit frame.
    /// </summary>
    public void ColorIntro1()
    {
        fadeHandler.FadeIn(GameObject.Find("Sign 0"), 0.5f);
        GameObject.Find("Sign 0").GetComponent<SignScript>().signDisabled = false;
    }

    /// <summary>
    /// Reveals the spectrum tools that feed slider.energy, which Update's second branch compares
    /// against 3.
    /// </summary>
    public void ColorIntro2()
    {
        fadeHandler.FadeIn(GameObject.Find("Sign 1"), 0.5f);
        GameObject.Find("Sign 1").GetComponent<SignScript>().signDisabled = false;
        fadeHandler.FadeIn(GameObject.Find("Sign 2"), 0.5f);
        GameObject.Find("Sign 2").GetComponent<SignScript>().signDisabled = false;
        fadeHandler.FadeIn(GameObject.Find("ArrowGap"), 0.5f);
       
        fadeHandler.FadeIn(GameObject.Find("SpectrumSwitch"));
        GameObject.Find("SpectrumSwitch").GetComponent<SpectrumSwitch>().notReady = false;
        fadeHandler.FadeIn(GameObject.Find("Spectrum"));
        fadeHandler.FadeIn(GameObject.Find("Slider"));
    }
    /// <summary>
    /// Each closed sign also has its child Animator's "open" bool reset. A sign left open would
    /// otherwise keep that state while it fades.
    /// </summary>
    public void Done()
    {
        fadeHandler.FadeOut(GameObject.Find("Sign 0"), 0.5f);
        GameObject.Find("Sign 0").GetComponent<SignScript>().signDisabled = true;
        GameObject.Find("Sign 0").GetComponentInChildren<Animator>().SetBool("open", false);

        fadeHandler.FadeOut(GameObject.Find("Sign 1"), 0.5f);
        GameObject.Find("Sign 1").GetComponent<SignScript>().signDisabled = true;
        GameObject.Find("Sign 1").GetComponentInChildren<Animator>().SetBool("open", false);

        fadeHandler.FadeOut(GameObject.Find("Sign 2"), 0.5f);
        GameObject.Find("Sign 2").GetComponent<SignScript>().signDisabled = true;
        GameObject.Find("Sign 2").GetComponentInChildren<Animator>().SetBool("open", false);

        fadeHandler.FadeIn(GameObject.Find("Sign 3"), 0.5f);
        GameObject.Find("Sign 3").GetComponent<SignScript>().signDisabled = false;
        fadeHandler.FadeOut(GameObject.Find("ArrowGap"), 0.5f);
    }
}
