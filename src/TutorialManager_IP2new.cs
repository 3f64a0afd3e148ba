/*
 * Runs a two-step tutorial. Start shows a jump tip beside the robot straight away, and the list
 * then waits for the player to press Up before it runs the closing step. s holds the steps in
 * order and sCounter points at the next one. pause and waitForJump decide whether Update hands
 * control to ActionManager or waits for the key. Apart from the steps, every frame checks the lure
 * enemy's health and opens the door once that health is zero or below.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class TutorialManager_IP2new : TutorialUtilities {
    /// <summary>
    /// Ordered tutorial steps; sCounter is the index of the next one to run.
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
    bool waitForJump;

    private void Start() {
        pd = GameObject.Find("ProbDenseObj").GetComponent<ProbDense>();
        fadeHandler = gameObject.GetComponent<FadeObjectInOut>();
        robot = GameObject.Find("Robot");
        lever = GameObject.Find("Lever");
        cloud = GameObject.Find("Cloud");
        allyBot = GameObject.Find("AllyBot");
        enemyBot = GameObject.Find("EnemyBotLure");

        speechBubble = GameObject.Find("Speech_bubble");
        // Extents are half the sprite's size, so an offset built from them puts the bubble's edge,
        // not its centre, beside a target.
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
        temp.Add(() => Tip());
        temp.Add(() => Exit());

        s = temp.ToArray();
        fadeHandler.Hide(GameObject.Find("ShadedArea"));
        fadeHandler.Hide(GameObject.Find("ProbDenseObj"));
        fadeHandler.Hide(GameObject.Find("Memory"));
        fadeHandler.Hide(GameObject.Find("Detector"));
        fadeHandler.Hide(GameObject.Find("Door"));


        memBox.setActivePage("Measure");
        memBox.setActiveLines(0);

        // The first step runs here rather than through Update, so sCounter starts at 1 and pause
        // holds the list until the jump.
        s[sCounter]();
        sCounter++;
        pause = true;

        waitForJump = true;
    }

    private void Update() {
        if (!pause) {
            // ActionManager's return value becomes the new step index.
            sCounter = ActionManager(s, sCounter);
        }


        if (pause) {
            if (waitForJump) {
                // Only the first Up press counts: waitForJump is cleared so later jumps run no
                // further steps. With sCounter at 1, this runs Exit.
                if (Input.GetKeyDown(KeyCode.UpArrow)) {
                    waitForJump = false;
                    s[sCounter]();
                    sCounter++;
                }
            }
        }

        // Checked every frame, so once health is zero or below the door is enabled and faded in
        // again on each frame.
        if(enemyBot.GetComponent<EnemyBotLure>().health <= 0) {
            Debug.Log("Dead");
            GameObject.Find("Door").GetComponent<DoorScript>().enable = true;
            fadeHandler.FadeIn(GameObject.Find("Door"));
        }
    }


    private void Tip() {

        // Example: with the robot at (0, 0) and bubble extents (2, 1), the bubble centre lands at
        // (2.5, 1.5), so its lower-left corner is 0.5 units above and to the right of the robot.
        Move(speechBubble, new Vector3(robot.transform.position.x + sbWidth + 0.5f, robot.transform.position.y + sbHeight + 0.5f, 1.66f), 0.5f);
        tutText.text = "Here's a small tip: you can jump on top of the enemy bots to stun them temporarily. Use up to jump.";
        continueText.text = ("(Use Up arrow to jump) ");
        robot.GetComponent<RoboController>().enable = true;
        allyBot.GetComponent<AllyScript>().periodicMeasure = true;
        waitForJump = true;
    }

    private void Exit() {
        // Clearing pause hands the list back to ActionManager in Update.
        pause = false;
        robot.GetComponent<RoboController>().enable = true;
        fadeHandler.FadeOut(speechBubble);
        tutText.text = "";
        continueText.text = "";
    }
}
