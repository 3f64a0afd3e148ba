/*
 * Runs a seven-step tutorial about estimating where the electron will be measured. Start runs
 * Entry directly and leaves pause clear, so ActionManager in Update moves through the remaining
 * steps. In order, the ally bot measures repeatedly while leaving a trace, the measuring speeds
 * up, the probability density graph is shown and labelled, and then the labels are removed and the
 * player is freed to lure the enemy. Pattern2 sets pause and hands the next step to a five-second
 * coroutine, and ProbDense clears pause again. Separately, the door is enabled and faded in once
 * the lure enemy's health reaches zero.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class TutorialManager_IP3new : TutorialUtilities
{
    /// <summary>
    /// Ordered steps; sCounter is the index of the next step to run.
    /// </summary>
    System.Action[] s;
    int sCounter;

    FadeObjectInOut fadeHandler;

    GameObject robot;
    GameObject lever;
    GameObject speechBubble;
    GameObject cloud;
    GameObject cloudText;
    GameObject measurementText;
    GameObject allyBot;
    GameObject enemyBot;

    ProbDense pd;

    float sbWidth;
    float sbHeight;

    Text tutText;
    Text continueText;

    MemoryBox memBox;

    Vector3 sbStartingPos;

    List<GameObject> Arrows;

    bool pause;
    /// <summary>
    /// Arrow created in ProbDense and kept so that Lure can destroy it.
    /// </summary>
    GameObject pdIdentifier;

    private void Start()
    {
        pd = GameObject.Find("ProbDenseObj").GetComponent<ProbDense>();
        fadeHandler = gameObject.GetComponent<FadeObjectInOut>();
        robot = GameObject.Find("Robot");
        lever = GameObject.Find("Lever");
        cloud = GameObject.Find("Cloud");
        allyBot = GameObject.Find("AllyBot");
        enemyBot = GameObject.Find("EnemyBotLure");

        speechBubble = GameObject.Find("Speech_bubble");
        sbWidth = speechBubble.GetComponent<SpriteRenderer>().bounds.extents.x;
        sbHeight = speechBubble.GetComponent<SpriteRenderer>().bounds.extents.y;

        tutText = GameObject.Find("TutTextBox").GetComponent<Text>();
        memBox = GameObject.Find("MemTextBox").GetComponent<MemoryBox>();

        continueText = GameObject.Find("PressSpace").GetComponent<Text>();

        sbStartingPos = speechBubble.transform.position;

        Arrows = new List<GameObject>();
        //Critical Actions
        List<System.Action> temp = new List<System.Action>();

        sCounter = 0;

        temp.Add(() => Entry());
        temp.Add(() => Pattern());
        temp.Add(() => Pattern2());
        temp.Add(() => ProbDense());
        temp.Add(() => ProbDense2());
        temp.Add(() => Lure());
        temp.Add(() => Exit());



        s = temp.ToArray();
        fadeHandler.Hide(GameObject.Find("ShadedArea"));
        fadeHandler.Hide(GameObject.Find("ProbDenseObj"));
        fadeHandler.Hide(GameObject.Find("Memory"));
        fadeHandler.Hide(GameObject.Find("Detector"));
        fadeHandler.Hide(GameObject.Find("Door"));

        memBox.setActivePage("Measure");
        memBox.setActiveLines(0);
        
        // Entry runs immediately, so the list continues with sCounter at 1.
        s[sCounter]();
        sCounter++;

        pause = false;
    }

    private void Update()
    {
        if (!pause)
        {
            // Skipped while pause is set, which is how Pattern2's timed wait keeps ActionManager
            // from running.
            sCounter = ActionManager(s, sCounter);
        }
        
        // Runs every frame, so after the enemy dies the door is enabled and faded in on each
        // frame.
        if (enemyBot.GetComponent<EnemyBotLure>().health <= 0) {
            Debug.Log("Dead");
            GameObject.Find("Door").GetComponent<DoorScript>().enable = true;
            fadeHandler.FadeIn(GameObject.Find("Door"));
        }
    }

    //First in tutorial. Brief explanation of how measurements work. No real input.
    private void Entry()
    {

        Move(speechBubble, new Vector3(robot.transform.position.x + sbWidth + 0.5f, robot.transform.position.y + sbHeight + 0.5f, 1.66f), 0.5f);
        tutText.text = "So far so good. Now, although we can't predict where the electron will be measured, we can estimate its chances.";
        continueText.text = "(Press space to continue)";
        // Movement stays off until Lure enables it again.
        robot.GetComponent<RoboController>().enable = false;
    }

    //Second in tutorial. Tells the player to track the electrons measurements. 
    //Pattern(): Has the ally bot periodically measure, and leaves a trail. Player only pressses space to continue.
    private void Pattern()
    {

        // Horizontal midpoint of the density graph: for xmin -4 and xmax 6, the bubble goes to x =
        // 1. This Move call passes no third argument, unlike the calls relative to the robot.
        Move(speechBubble, new Vector3((pd.xmax + pd.xmin) / 2, -0.3f, 1.66f));
        tutText.text = "Let's leave a trace for each measurement to see if any pattern emerges.";
        continueText.text = "(Press space to continue)";

        GameObject.Find("Measurements").GetComponent<Measurements>().trace = true;
        allyBot.GetComponent<AllyScript>().periodicMeasure = true;
    }

    //Second in tutorial. Tells the player to speed up the measuremnets.
    //Pattern2: Player must wait for 5 seconds before proceeding.
    private void Pattern2()
    {
        Move(speechBubble, new Vector3((pd.xmax + pd.xmin) / 2, -0.3f, 1.66f));
        tutText.text = "Let's go faster...";
        continueText.text = "(Do not press space)";

        // Short gap and display times make the ally measure rapidly so the trace fills in;
        // ProbDense sets both back to 0.8.
        allyBot.GetComponent<AllyScript>().gapTime = 0.01f;
        allyBot.GetComponent<AllyScript>().displayTime = 0.02f;
        // Pause keeps ActionManager from advancing while measureWait counts down.
        pause = true;
        GameObject.Find("Measurements").GetComponent<Measurements>().trace = true;
        StartCoroutine(measureWait());


    }

    /// <summary>
    /// Waits five seconds, then runs the step at sCounter and advances it. ProbDense, listed after
    /// Pattern2, clears pause so ActionManager resumes.
    /// </summary>
    IEnumerator measureWait()
    {
        
        yield return new WaitForSeconds(5);
        s[sCounter]();
        sCounter++;
        yield return null;
    }

    //Third in tutorial. Explains what the prob density function is. Player has to press space to progress.
    //ProbDense2(): Put's arrows explaining PDF.
    private void ProbDense()
    {
        
        // Clears the pause set by Pattern2 so Update calls ActionManager again.
        pause = false;
        fadeHandler.Highlight(GameObject.Find("Trail"));
        
        fadeHandler.Hide(GameObject.Find("Cloud"));

        Move(speechBubble, new Vector3((pd.xmax + pd.xmin) / 2, 1.9f, 1.66f));
        tutText.text = "In general, it will follow this pattern. This is called the Probability Density Function (PDF).";
        continueText.text = "(Press Space to Continue)";

        // Restores the slower measuring rate after Pattern2's speed-up.
        allyBot.GetComponent<AllyScript>().gapTime = 0.8f;
        allyBot.GetComponent<AllyScript>().displayTime = 0.8f;

        fadeHandler.FadeIn(GameObject.Find("ProbDenseObj"));
        // This label is stored in pdIdentifier rather than in Arrows, and Lure destroys it through
        // that field.
        pdIdentifier = CreateTextArrow(GameObject.Find("ProbDenseObj"), new Vector3(0.4f, 0.2f), "Probability Density Function", "down");

    }

    //Third in tutorial. Explains that the PDF shows gives the chance the electron is at a given point.
    //Player has to press space to continue.
    private void ProbDense2()
    {

        Move(speechBubble, new Vector3((pd.xmax + pd.xmin) / 2, 1.9f, 1.66f));
        tutText.text = "The electron is more likely to be measured near the peak, and less at the ends.";
        continueText.text = "(Press Space to Continue)";

        allyBot.GetComponent<AllyScript>().gapTime = 0.8f;
        allyBot.GetComponent<AllyScript>().displayTime = 0.8f;

        GameObject arrow1 = CreateTextArrow(cloud, "More Likely", "up");
        Arrows.Add(arrow1);
        // The side labels sit 3 units either side of the first arrow and 0.7 higher. With arrow1
        // at (2, 1), they land at (5, 1.7) and (-1, 1.7).
        Arrows.Add(CreateTextArrow(new Vector3(arrow1.transform.position.x + 3, arrow1.transform.position.y + 0.7f), "Less Likely", "up"));
        Arrows.Add(CreateTextArrow(new Vector3(arrow1.transform.position.x - 3, arrow1.transform.position.y + 0.7f), "Less Likely", "up"));
    }

    //Fourth in tutorial. Explains that the player should use this knowledge to lure the enemy at that spot.
    private void Lure()
    {
        // Removes the trail, the PDF label and the likelihood arrows before giving control back to
        // the player.
        Destroy(GameObject.Find("Trail"));
        Destroy(pdIdentifier);

        fadeHandler.RestoreFromHighlight();
        allyBot.GetComponent<AllyScript>().periodicMeasure = true;

        Move(speechBubble, new Vector3(robot.transform.position.x + sbWidth + 0.5f, robot.transform.position.y + sbHeight + 0.5f, 1.66f), 0.5f);

        foreach (GameObject x in Arrows)
        {
            Destroy(x);
        }

        tutText.text = "Now, see if you can use this information to lure the enemy.";
        continueText.text = "(Press Space to Continue)";

        robot.GetComponent<RoboController>().enable = true;
        // The trace, on since Pattern, is switched off before the player moves freely.
        GameObject.Find("Measurements").GetComponent<Measurements>().trace = false;
    }

    //Player can now use this information. Player must get past to the doors.
    private void Exit()
    {
        
        // Last step: it leaves pause as it was and only hides the bubble and clears the texts.
        robot.GetComponent<RoboController>().enable = true;
        fadeHandler.FadeOut(speechBubble);
        tutText.text = "";
        continueText.text = "";
    }
}
