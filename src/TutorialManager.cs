/*
 * Drives a tutorial as an ordered list of step actions, s, with an index, sCounter. Start caches
 * scene objects, hides level pieces, sets the memory page and runs the first step itself. While
 * not paused, Update passes s and sCounter to ActionManager and stores the index it returns. The
 * Enemy step sets pause; after that the next step runs only once the EnemyBotLure reports shocked.
 * The steps move the speech bubble, set its text, fade or highlight objects and turn robot control
 * on or off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialManager : TutorialUtilities {
    /// <summary>
    /// s holds the steps in the order they run. sCounter is the index of the next step to run.
    /// </summary>
    Action[] s;
    int sCounter;
    FadeObjectInOut fadeHandler;

    GameObject robot;
    GameObject lever;
    GameObject speechBubble;
    GameObject cloud, cloudText, measurementText;
    GameObject allyBot, enemyBot;
    ProbDense pd;
    float sbWidth, sbHeight;
    Text tutText, continueText;
    MemoryBox memBox;
    Vector3 sbStartingPos;

    List<GameObject> Arrows;

    /// <summary>
    /// Set only by Enemy. While it is true, ActionManager is not called and Update waits for the
    /// enemy's shocked flag.
    /// </summary>
    bool pause;

    GameObject arrow1, arrow2;

    // Use this for initialization
    void Start () {
        pd = GameObject.Find("ProbDenseObj").GetComponent<ProbDense>();
        fadeHandler = GetComponent<FadeObjectInOut>();
        robot = GameObject.Find("Robot");
        lever = GameObject.Find("Lever");
        cloud = GameObject.Find("Cloud");
        allyBot = GameObject.Find("AllyBot");
        enemyBot = GameObject.Find("EnemyBotLure");

        speechBubble = GameObject.Find("Speech_bubble");
        // Extents are half-sizes, used to place the bubble beside a target. In PsiEntry, a robot
        // at (0,0) with extents (1.5,0.8) puts the bubble's centre at (2.0,1.3), leaving a 0.5
        // margin on each axis.
        sbWidth = speechBubble.GetComponent<SpriteRenderer>().bounds.extents.x;
        sbHeight = speechBubble.GetComponent<SpriteRenderer>().bounds.extents.y;
        tutText = GameObject.Find("TutTextBox").GetComponent<Text>();
        memBox = GameObject.Find("MemTextBox").GetComponent<MemoryBox>();
        continueText = GameObject.Find("PressSpace").GetComponent<Text>();
        sbStartingPos = speechBubble.transform.position;
        
        Arrows = new List<GameObject>();

        // The order of the Add calls is the run order. Enemy is ninth and Door tenth, which the
        // paused branch of Update relies on.
        List<Action> act = new List<Action>();
        sCounter = 0;
        act.Add(() => { PsiEntry(); });
        act.Add(() => { IntroDelta(); });
        act.Add(() => { Cloud(); });
        act.Add(() => { Cloud2(); });
        act.Add(() => { Measurement1();});
        act.Add(() => { Reset(); });
        act.Add(() => { Measurement2(); });
        act.Add(() => { Protection(); });
        act.Add(() => { Enemy(); });
        act.Add(() => { Door(); });
        s = act.ToArray();

        // These objects start hidden so later steps can bring them in: PsiEntry fades in the
        // robot, IntroDelta the ally, Enemy the enemy bot and Door the door.
        fadeHandler.Hide(GameObject.Find("ShadedArea"));
        fadeHandler.Hide(GameObject.Find("ProbDenseObj"));
        fadeHandler.Hide(GameObject.Find("Door"));
        fadeHandler.Hide(GameObject.Find("Platforms"));
        fadeHandler.Hide(robot);
        fadeHandler.Hide(allyBot);
        fadeHandler.Hide(enemyBot);

        memBox.setActivePage("Measure");
        memBox.setActiveLines(0);
        // Runs PsiEntry directly, and the post-increment leaves sCounter at 1 before the first
        // Update.
        s[sCounter++]();
        pause = false;
    }
	
	// Update is called once per frame
	void Update ()
    {
		if (!pause)
        {
            sCounter = ActionManager(s, sCounter);
        }
		else if (enemyBot.GetComponent<EnemyBotLure>().shocked)
        {
            s[sCounter++]();
            pause = false;
        }
	}

    void PsiEntry()
    {
        // Puts the bubble above and to the right of the robot.
        Move(speechBubble, new Vector3(robot.transform.position.x + sbWidth + 0.5f, robot.transform.position.y + sbHeight + 0.5f, 1.66f), 0.5f);
        fadeHandler.FadeIn(robot, 2.0f);
        
        tutText.text = "Welcome, Agent Psi, to the Quantum World. We will now continue the training.";
        continueText.text = "(Press Space to Continue)";
        // Control stays off during the introduction until IntroDelta turns it back on.
        robot.GetComponent<RoboController>().enable = false;
    }

    void IntroDelta()
    {
        // Uses 0.85 of the bubble's half-width, so the bubble sits a little closer to the ally
        // than it does to the robot.
        Move(speechBubble, new Vector3(allyBot.transform.position.x + sbWidth * 0.85f, allyBot.transform.position.y + sbHeight + 0.5f, 1.66f));
        tutText.text = "This is agent Delta. It will assist you by taking measurements in the quantum world.";
        continueText.text = "(Press space to continue)";
        fadeHandler.FadeIn(allyBot);
        robot.GetComponent<RoboController>().enable = true;
    }

    void Cloud()
    {
        // Centres the bubble horizontally over the ProbDense range. For example, xmin -3 and xmax
        // 5 give x = 1.
        Move(speechBubble, new Vector3((pd.xmax + pd.xmin) / 2.0f, -0.3f, 1.66f));
        tutText.text = "To understand what a measurement is, you need to first understand what that blue cloud is.";
        cloudText = CreateText(new Vector3((pd.xmax + pd.xmin) / 2.0f, cloud.transform.position.y + 0.4f), "Electron Cloud");
        cloudText.transform.parent = GameObject.Find("TutorialManager").transform;
        cloudText.GetComponentInChildren<Text>().fontSize = 140;
        fadeHandler.Highlight(GameObject.Find("Cloud"));
    }

    void Cloud2()
    {
        tutText.text = "This is an electron is in a state of superposition. That means it exists in multiple places at the same time!";
        // One arrow is placed against the cloud with CreateArrowG, and two more with rotation 180
        // are placed 2 units to its left and right at the same height. All three go into Arrows so
        // Measurement1 can remove them.
        arrow1 = CreateArrowG(cloud, "up");
        Arrows.Add(arrow1);
        Arrows.Add(CreateArrow(new Vector3(arrow1.transform.position.x - 2.0f, arrow1.transform.position.y), 180));
        Arrows.Add(CreateArrow(new Vector3(arrow1.transform.position.x + 2.0f, arrow1.transform.position.y), 180));
    }

    void Measurement1()
    {
        allyBot.GetComponent<AllyScript>().MeasureOn();
        // Clears the cloud label and arrows from the previous two steps before the measurement is
        // shown.
        Destroy(cloudText);
        foreach (GameObject arr in Arrows)
        {
            Destroy(arr);
        }
        tutText.text = "Now, when agent Delta operates that switch, the cloud collapses to a small blue dot. That's a measurement.";
        continueText.text = "(Press space to continue)";
        fadeHandler.Highlight(GameObject.Find("Lever"), GameObject.Find("AllyBot"));
        // The coroutine is started by name so that Reset can stop it with StopCoroutine using the
        // same string.
        StartCoroutine("Measurement1Coroutine");
    }

    IEnumerator Measurement1Coroutine()
    {
        yield return new WaitForSeconds(0.2f);
        // The electron is looked up only after the wait.
        arrow2 = CreateArrowG(GameObject.Find("electron"), "up");
        measurementText = CreateText(new Vector3(GameObject.Find("electron").transform.position.x, cloud.transform.position.y - 1.4f), "Measurement");
        measurementText.transform.parent = GameObject.Find("TutorialManager").transform;
        measurementText.GetComponentInChildren<Text>().fontSize = 140;
        yield return null;
    }

    void Reset()
    {
        // Stops the arrow and label of Measurement1 if its 0.2 s have not passed yet.
        StopCoroutine("Measurement1Coroutine");
        tutText.text = "Upon resetting the system, the dot dissapears and the cloud returns.";
        // Removes the label and arrow that Measurement1Coroutine created.
        Destroy(measurementText);
        Destroy(arrow2);
        continueText.text = "(Press space to continue)";
        allyBot.GetComponent<AllyScript>().MeasureOff();
        // Called twice. Cloud and Measurement1 each called Highlight once before this step.
        fadeHandler.RestoreFromHighlight();
        fadeHandler.RestoreFromHighlight();
    }

    void Measurement2()
    {
        // Stays on until Door turns it off.
        allyBot.GetComponent<AllyScript>().periodicMeasure = true;
        tutText.text = "We can never predict where the electron will be measured beforehand.";
        continueText.text = "(Press space to continue)";
    }

    void Protection()
    {
        Move(speechBubble, new Vector3(robot.transform.position.x + sbWidth + 0.5f, robot.transform.position.y + sbHeight + 0.5f, 1.66f), 0.5f);
        tutText.text = "Now, this measured electron cannot harm you because of your protective coating.";
        continueText.text = "(Press Space to Continue)";
        GameObject.Find("Measurements").GetComponent<Measurements>().trace = false;
    }

    void Enemy()
    {
        Move(speechBubble, new Vector3(GameObject.Find("EnemyBotLure").transform.position.x - sbWidth - 0.5f, GameObject.Find("EnemyBotLure").transform.position.y + sbHeight + 0.5f, 1.66f), 0.5f);
        fadeHandler.FadeIn(GameObject.Find("EnemyBotLure"));
        tutText.text = "Your task is to get close to this enemy bot and lure it into being hit by the measured electron. Use arrow keys to move and up to jump.";
        continueText.text = "(Use arrow keys to move)";
        robot.GetComponent<RoboController>().enable = true;
        // Stops ActionManager from advancing. Update now waits for EnemyBotLure.shocked before
        // running the next step.
        pause = true;
    }

    void Door()
    {
        // Returns the bubble to the position cached in Start.
        Move(speechBubble, sbStartingPos);
        fadeHandler.FadeIn(GameObject.Find("Door"));
        allyBot.GetComponent<AllyScript>().periodicMeasure = false;
        GameObject.Find("Door").GetComponent<DoorScript>().enable = true;
        tutText.text = "Fantastic Agent Psi! Go to the door to get to the next level.";
        GameObject.Find("PressSpace").GetComponent<Text>().text = "(Use Arrow Keys to Move";
    }
}
