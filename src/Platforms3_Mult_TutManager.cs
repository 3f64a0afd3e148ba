/*
 * Runs a scripted tutorial for two robots as a fixed list of steps stored as delegates in s. Start
 * sets up the lure enemy and both robots, hides the shaded areas and the density curve, runs the
 * first step at once and turns off robot control. Each frame Update passes the list and the
 * counter to ActionManager and stores the counter it returns, unless pause is set. Pattern2 sets
 * pause and starts a coroutine that runs the next step after a delay, and ProbDense clears pause
 * again. All steps share the speech bubble, the two text boxes and pd's x range, which sets the
 * bubble's position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Platforms3_Mult_TutManager : TutorialUtilities 
{
    /// <summary>
    /// Steps in the order they run, with sCounter as the index of the next one; whoever runs a step
    /// increments sCounter right after it.
    /// </summary>
    System.Action[] s;
    int sCounter;

    FadeObjectInOut fadeHandler;


    GameObject robot1;
    GameObject robot2;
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
    /// While true, Update does not call ActionManager, so only the measureWait coroutine can start
    /// the next step.
    /// </summary>
    bool pause;
    bool waitForJump;

    RoboController rc1;
    RoboController rc2;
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

        robot1 = GameObject.Find("Robot");
        robot2 = GameObject.Find("Robot2");
        rc1 = robot1.GetComponent<RoboController>();
        rc2 = robot2.GetComponent<RoboController>();
        

        
        // Enemy settings for this scene: one point of health and a 1.5 stun period. Both robots
        // are set to respawn and to shift the enemy when they die.
        enem.health = 1;
        enem.range = 6.0f;
        enem.speed = 1.5f;
        enem.dirFacing = -1f;
        enem.armorEnergy = 0;
        enem.stunPeriod = 1.5f;
        rc1.respawn = true;
        rc1.shiftEnemyOnDeath= true;
        rc2.respawn = true;
        rc2.shiftEnemyOnDeath = true;

        //Setting up the tutorial
        pd = GameObject.Find("ProbDenseObj").GetComponent<ProbDense>();
        fadeHandler = GetComponent<FadeObjectInOut>();
        enemyBot = GameObject.Find("EnemyBotLure");
        speechBubble = GameObject.Find("Speech_bubble");
        // Bounds extents are half the sprite's size, so sbWidth and sbHeight are half the bubble's
        // width and height.
        sbWidth = speechBubble.GetComponent<SpriteRenderer>().bounds.extents.x;
        sbHeight = speechBubble.GetComponent<SpriteRenderer>().bounds.extents.y;
        lever = GameObject.Find("Lever");
        cloud = GameObject.Find("Cloud");

        tutText = GameObject.Find("TutTextBox").GetComponent<Text>();
        continueText = GameObject.Find("PressSpace").GetComponent<Text>();
        sbStartingPos = speechBubble.transform.position;
 
        Arrows = new List<GameObject>();

        // Index 0 (Entry) is run directly at the end of Start, so sCounter is already 1 by the
        // time Update first calls ActionManager.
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
        fadeHandler.Hide(GameObject.Find("ShadedArea"));
        fadeHandler.Hide(GameObject.Find("ShadedArea2"));
        fadeHandler.Hide(GameObject.Find("ShadedArea3"));
        fadeHandler.Hide(GameObject.Find("ProbDenseObj"));
        

        s[sCounter]();
        sCounter++;

        pause = false;

        // Robot control stays off for the whole tutorial until Exit turns it on for both robots.
        rc1.enable = false;
        rc2.enable = false;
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
        // Centres the bubble between pd.xmin and pd.xmax and places it sbHeight + 0.9 above
        // robot2. Every bubble position in this class uses z = 1.66.
        speechBubble.transform.position = new Vector3((pd.xmin + pd.xmax)/2, robot2.transform.position.y + sbHeight + 0.9f, 1.66f);
        tutText.text = "So far so good. Now, although we can't predict where the electron will be measured, we can estimate its chances.";
        continueText.text = "(Press space to continue)";


        rc1.enable = false;
        rc2.enable = false;
    }

    void Pattern()
    {
        Move(speechBubble, new Vector3((pd.xmax + pd.xmin)/2,-0.3f, 1.66f));

        tutText.text = "Let's leave a trace for each measurement to see if any pattern emerges.";
        continueText.text = "(Press space to continue)";

        // Turning on trace and periodic measurement for robot2 makes each measurement leave a
        // mark, and these marks build up the pattern.
        GameObject.Find("Measurements").GetComponent<Measurements>().trace = true;
        rc2.periodicMeasure = true;
    }
    void Pattern2()
    {
        Move(speechBubble, new Vector3((pd.xmax + pd.xmin)/2,-0.3f, 1.66f));
        tutText.text = "Let's go faster...";
        continueText.text = string.Empty;
        // With a 0.01 gap and 0.02 display time, measurements come much faster and the trace fills
        // in during the 5-second wait. ProbDense sets both values back to 0.8.
        rc2.gapTime = 0.01f;
        rc2.displayTime = 0.02f; 
        // Set before the coroutine starts, so Update cannot move to the next step while the wait
        // is running.
        pause = true;
        StartCoroutine(measureWait());

    }

    /// <summary>
    /// After 5 seconds it runs s[sCounter], which is ProbDense because Pattern2 is index 2 and the
    /// counter has already moved to 3. It then increments the counter itself.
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
        // Lets Update call ActionManager again for the remaining steps.
        pause = false;

        tutText.text = "In general, it will follow this pattern. This is called the Probability Density Curve.";
        continueText.text = "(Press Space to Continue)";

        fadeHandler.Highlight(GameObject.Find("Trail"));
        fadeHandler.Hide(GameObject.Find("Cloud"));

        Move(speechBubble, new Vector3((pd.xmax + pd.xmin)/2,2.6f, 1.66f));

        rc2.gapTime = 0.8f;
        rc2.displayTime = 0.8f;
        fadeHandler.FadeIn(GameObject.Find("ProbDenseObj"));
        // The label's handle is kept so that Lure can destroy it.
        pdIdentifier = CreateText(new Vector3(0.45f, 0.55f),"Probability Density Function");

    }

    void Areas()
    {
        // Puts the bubble near the left edge of the curve. For example, with a bubble half-width
        // of 2, its centre is at pd.xmin + 1.
        Move(speechBubble, new Vector3(pd.xmin + sbWidth/2,-0.2f,1.66f));

        tutText.text = "The electron is more likely to be measured under those platforms for which there is a larger area under the curve.";
        continueText.text = "(Press Space to Continue)";

        fadeHandler.Highlight(new GameObject[] {GameObject.Find("Platforms"), GameObject.Find("Trail")});

        rc2.gapTime = 0.8f;
        rc2.displayTime = 0.8f;

        // Turns on MeshTest for four tutorial shaded areas. Lure turns them off again before
        // fading them out.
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

        // Called twice, to match the two Highlight calls made in ProbDense and Areas.
        fadeHandler.RestoreFromHighlight();
        fadeHandler.RestoreFromHighlight();

        // Moves the bubble back above robot1 at the same height offset that Entry used, passing
        // 0.5 as Move's third argument.
        Move(speechBubble, new Vector3((pd.xmin + pd.xmax)/2, robot1.transform.position.y + sbHeight + 0.9f, 1.66f), 0.5f);
        tutText.text = "Now, see if you can use this information to defeat the enemy.";
        continueText.text = "(Press Space to Continue)";

        GameObject.Find("Measurements").GetComponent<Measurements>().trace = false;
        



        // Reveals the three areas hidden in Start and the cloud hidden in ProbDense, ready for the
        // play phase.
        fadeHandler.FadeIn(GameObject.Find("ShadedArea3"));
        fadeHandler.FadeIn(GameObject.Find("ShadedArea2"));
        fadeHandler.FadeIn(GameObject.Find("ShadedArea"));
        fadeHandler.FadeIn(GameObject.Find("Cloud"));

    // Stops the automatic measurements that Pattern started.
    rc2.periodicMeasure = false;

    }

    void Exit()
    {
        // Gives control back to both robots and clears the tutorial text.
        rc1.enable = true;
        rc2.enable = true;
        fadeHandler.FadeOut(speechBubble);
        tutText.text = string.Empty;
        continueText.text = string.Empty;
    } 
}
