/*
 * Runs a scripted tutorial for one robot as a fixed list of steps stored as delegates in s. Start
 * sets up the lure enemy and the robot, hides two shaded areas and the density curve, runs the
 * first step at once and turns off robot control. Each frame Update hands the list and the counter
 * to ActionManager and stores the counter it returns, unless pause is set. Pattern2 pauses this
 * and starts a coroutine that runs the next step after 5 seconds, and ProbDense clears pause. All
 * steps share the speech bubble, the text boxes and pd's x range, which places the bubble.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Platforms3_TutManager : TutorialUtilities 
{
    /// <summary>
    /// Steps in the order they run, with sCounter as the index of the next one; the counter is
    /// incremented after each step runs.
    /// </summary>
    System.Action[] s;
    int sCounter;

    FadeObjectInOut fadeHandler;


    GameObject robot;
    GameObject lever;
    GameObject speechBubble;
    GameObject cloud;
    GameObject cloudText;
    GameObject cloudText2;
    GameObject measurementText;
    GameObject allyBot;
    GameObject enemyBot;
    float sbWidth;
    float sbHeight;

    Text tutText;
    Text continueText;
    Vector3 sbStartingPos;

    List<GameObject> Arrows;

    /// <summary>
    /// While true, Update does not call ActionManager and measureWait starts the next step instead.
    /// </summary>
    bool pause;
    bool waitForJump;

    RoboController rc;
    EnemyBotLure enem;
    EnergyLevels el;
    ProbDense pd;
    PotentialProfile pp;


    GameObject pdIdentifier;

    void Start()
    {
        //Setting up Bots
        enem = GameObject.Find("EnemyBotLure").GetComponent<EnemyBotLure>();
        el = GameObject.Find("EnergyLevelsObj").GetComponent<EnergyLevels>();
        pd = GameObject.Find("ProbDenseObj").GetComponent<ProbDense>();
        pp = GameObject.Find("PotentialProfileObj").GetComponent<PotentialProfile>();

        robot = GameObject.Find("Robot");
        rc = robot.GetComponent<RoboController>();
        

        
        // Enemy settings for this scene: two points of health and a stun period of 5. The robot
        // respawns and shifts the enemy when it dies.
        enem.health = 2;
        enem.range = 6.0f;
        enem.speed = 1.5f;
        enem.dirFacing = -1f;
        enem.armorEnergy = 0;
        enem.stunPeriod = 5f;
        rc.respawn = true;
        rc.shiftEnemyOnDeath= true;

        //Setting up the tutorial
        pd = GameObject.Find("ProbDenseObj").GetComponent<ProbDense>();
        fadeHandler = GetComponent<FadeObjectInOut>();
        robot = GameObject.Find("Robot");
        lever = GameObject.Find("Lever");
        cloud = GameObject.Find("Cloud");
        rc = robot.GetComponent<RoboController>();
        enemyBot = GameObject.Find("EnemyBotLure");
        speechBubble = GameObject.Find("Speech_bubble");
        // Extents are half-sizes, so these are the bubble's half-width and half-height.
        sbWidth = speechBubble.GetComponent<SpriteRenderer>().bounds.extents.x;
        sbHeight = speechBubble.GetComponent<SpriteRenderer>().bounds.extents.y;

        tutText = GameObject.Find("TutTextBox").GetComponent<Text>();
        continueText = GameObject.Find("PressSpace").GetComponent<Text>();
        sbStartingPos = speechBubble.transform.position;
 
        Arrows = new List<GameObject>();

        // Entry is index 0 and runs directly at the end of Start, leaving sCounter at 1 for
        // ActionManager.
        List<System.Action> actions = new List<System.Action>();
        sCounter = 0;
        actions.Add(() => Entry());
        actions.Add(() => Pattern());
        actions.Add(() => Pattern2());
        actions.Add(() => ProbDense());
        actions.Add(() => Areas());
        actions.Add(() => Lure());
        actions.Add(() => Exit());


        s = actions.ToArray();

        //Hide every element such that it can be faded in when needed
        fadeHandler.Hide(GameObject.Find("ShadedArea2"));
        fadeHandler.Hide(GameObject.Find("ShadedArea"));
        fadeHandler.Hide(GameObject.Find("ProbDenseObj"));
        

        s[sCounter]();
        sCounter++;

        pause = false;

        // The robot stays disabled until Exit turns it on.
        rc.enable = false;
    }

   
    void Update()
    {
        if(!pause)
        {
            sCounter = ActionManager(s, sCounter);
        }
    }

    void Entry()
    {
        // Puts the bubble to the right of the robot and above it. For example, with the robot at x
        // = 0 and a half-width of 2, the bubble's centre x is 2.5.
        Move(speechBubble, new Vector3((robot.transform.position.x + sbWidth + 0.5f), robot.transform.position.y + sbHeight + 0.5f, 1.66f), 0.5f);

        tutText.text = "So far so good. Now, although we can't predict where the electron will be measured, we can estimate its chances.";
        continueText.text = "(Press space to continue)";


        rc.enable = false;
    }

    void Pattern()
    {
        Move(speechBubble, new Vector3((pd.xmax + pd.xmin)/2,-0.3f, 1.66f));

        tutText.text = "Let's leave a trace for each measurement to see if any pattern emerges.";
        continueText.text = "(Press space to continue)";

        // Trace together with periodic measurement leaves a mark for each measurement, and these
        // marks form the pattern.
        GameObject.Find("Measurements").GetComponent<Measurements>().trace = true;
        rc.periodicMeasure = true;
    }
    void Pattern2()
    {
        Move(speechBubble, new Vector3((pd.xmax + pd.xmin)/2,-0.3f, 1.66f));
        tutText.text = "Let's go faster...";
        continueText.text = string.Empty;
        // Very short timings speed up measuring during the 5-second wait. ProbDense sets them back
        // to 0.8.
        rc.gapTime = 0.01f;
        rc.displayTime = 0.02f;
        // Blocks Update from moving to the next step while the coroutine waits.
        pause = true;
        StartCoroutine(measureWait());

    }

    /// <summary>
    /// After 5 seconds it runs s[sCounter], which is ProbDense at index 3, and then increments the
    /// counter.
    /// </summary>
    IEnumerator measureWait()
    {
        yield return new WaitForSeconds(5f);
        s[sCounter]();
        sCounter++;
        yield return null;
    }

    void ProbDense()
    {
        // Lets Update call ActionManager again for the later steps.
        pause = false;

        fadeHandler.Highlight(GameObject.Find("Trail"));
        fadeHandler.Hide(GameObject.Find("Cloud"));

        Move(speechBubble, new Vector3((pd.xmax + pd.xmin)/2,2.6f, 1.66f));
        tutText.text = "In general, it will follow this pattern. This is called the Probability Density Curve.";
        continueText.text = "(Press Space to Continue)";

        rc.gapTime = 0.8f;
        rc.displayTime = 0.8f;
        fadeHandler.FadeIn(GameObject.Find("ProbDenseObj"));
        // The label's handle is kept so that Lure can destroy it.
        pdIdentifier = CreateText(new Vector3(0.45f, 0.55f),"Probability Density Function");

    }

    void Areas()
    {
        // Moves the bubble toward the left edge of the curve by a quarter of its full width.
        Move(speechBubble, new Vector3(pd.xmin + sbWidth/2,-0.2f,1.66f));

        tutText.text = "The electron is more likely to be measured under those platforms for which there is a larger area under the curve.";
        continueText.text = "(Press Space to Continue)";

        fadeHandler.Highlight(new GameObject[] {GameObject.Find("Platforms"), GameObject.Find("Trail")});

        rc.gapTime = 0.8f;
        rc.displayTime = 0.8f;

        // Turns on MeshTest for four tutorial shaded areas. Lure turns them off before fading them
        // out.
        GameObject.Find("ShadedAreaTut1").GetComponent<MeshTest>().enable = true;
        GameObject.Find("ShadedAreaTut2").GetComponent<MeshTest>().enable = true;
        GameObject.Find("ShadedAreaTut3").GetComponent<MeshTest>().enable = true;
        GameObject.Find("ShadedAreaTut4").GetComponent<MeshTest>().enable = true;

    }

    void Lure()
    {
        GameObject.Find("ShadedAreaTut1").GetComponent<MeshTest>().enable = false;
        GameObject.Find("ShadedAreaTut2").GetComponent<MeshTest>().enable = false;
        GameObject.Find("ShadedAreaTut3").GetComponent<MeshTest>().enable = false;
        GameObject.Find("ShadedAreaTut4").GetComponent<MeshTest>().enable = false;

        fadeHandler.FadeOut(GameObject.Find("ShadedAreaTut1"));
        fadeHandler.FadeOut(GameObject.Find("ShadedAreaTut2"));
        fadeHandler.FadeOut(GameObject.Find("ShadedAreaTut3"));
        fadeHandler.FadeOut(GameObject.Find("ShadedAreaTut4"));
         

        Destroy(GameObject.Find("Trail"));
        Destroy(pdIdentifier);

        // Called twice, to match the Highlight calls in ProbDense and Areas.
        fadeHandler.RestoreFromHighlight();
        fadeHandler.RestoreFromHighlight();

        // Moves the bubble back to the spot beside the robot that Entry used.
        Move(speechBubble, new Vector3((robot.transform.position.x + sbWidth + 0.5f), robot.transform.position.y + sbHeight + 0.5f, 1.66f), 0.5f);
        
        tutText.text = "Now, see if you can use this information to defeat the enemy.";
        continueText.text = "(Press Space to Continue)";

        GameObject.Find("Measurements").GetComponent<Measurements>().trace = false;
        

        // Reveals the two areas hidden in Start and the cloud hidden in ProbDense, ready for play.
        fadeHandler.FadeIn(GameObject.Find("ShadedArea2"));
        fadeHandler.FadeIn(GameObject.Find("ShadedArea"));
        fadeHandler.FadeIn(GameObject.Find("Cloud"));

    // Stops the automatic measurements that Pattern started.
    rc.periodicMeasure = false;

    }

    void Exit()
    {
        // Gives control back to the robot and clears the tutorial text.
        robot.GetComponent<RoboController>().enable = true;
        fadeHandler.FadeOut(speechBubble);
        tutText.text = string.Empty;
        continueText.text = string.Empty;
    } 
}
