/*
 * Runs a two-step tutorial introducing the detector that can change size. With pause clear,
 * ActionManager in Update starts the list. DetectorLength places the bubble by the detector, locks
 * the robot and sets pause. While the list is paused, pressing Up or Down sets trigger, and in the
 * same frame Update runs Exit, which frees the robot. After that, the first Left or Right press
 * fades out the bubble and clears the texts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class TutorialManager_Prob1 : TutorialUtilities {
    public System.Action[] s;
    public int sCounter;

    FadeObjectInOut fadeHandler;

    GameObject robot;
    GameObject lever;
    GameObject speechBubble;
    GameObject cloud;
    GameObject cloudText;
    GameObject detectorFull;

    ProbDense pd;

    float sbWidth;
    float sbHeight;

    Text tutText;
    Text memText;
    Text continueText;

    Vector3 sbStartingPos;

    bool pause;
    /// <summary>
    /// Public. Update sets it on an Up or Down press while paused and clears it once the step it
    /// triggers has run.
    /// </summary>
    public bool trigger;

    MemoryBox memBox;

    List<GameObject> Arrows;

    private void Start() {
        pd = GameObject.Find("ProbDenseObj").GetComponent<ProbDense>();
        fadeHandler = gameObject.GetComponent<FadeObjectInOut>();
        robot = GameObject.Find("Robot");
        lever = GameObject.Find("Lever");
        cloud = GameObject.Find("Cloud");
        speechBubble = GameObject.Find("Speech_bubble");
        sbWidth = speechBubble.GetComponent<SpriteRenderer>().bounds.extents.x;
        sbHeight = speechBubble.GetComponent<SpriteRenderer>().bounds.extents.y;

        tutText = GameObject.Find("TutTextBox").GetComponent<Text>();
        continueText = GameObject.Find("PressSpace").GetComponent<Text>();
        detectorFull = GameObject.Find("DetectorFull");

        memBox = GameObject.Find("MemTextBox").GetComponent<MemoryBox>();



        sbStartingPos = speechBubble.transform.position;

        Arrows = new List<GameObject>();
        //Critical Actions
        List<System.Action> temp = new List<System.Action>();

        sCounter = 0;

        temp.Add(() => DetectorLength());
        temp.Add(() => Exit());

        s = temp.ToArray();

        fadeHandler.Hide(GameObject.Find("ShadedArea"));
        fadeHandler.Hide(GameObject.Find("ProbDenseObj"));

        pause = false;
    }

    private void Update() {
        if (!pause) {
            sCounter = ActionManager(s, sCounter);
        }

        if (pause) {
            // trigger is set before the check below, so the step runs in the same frame as the key
            // press.
            if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.DownArrow)) {
                trigger = true;
            }
        }

        if (pause && trigger) {
            s[sCounter]();
            sCounter++;
            trigger = false;
        }

        // After Exit enables the robot again, a Left or Right press dismisses the tutorial text.
        // This runs on every such press while the robot is enabled.
        if (robot.GetComponent<RoboController>().enable) {
            if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.LeftArrow)) {
                fadeHandler.FadeOut(speechBubble);
                tutText.text = "";
                continueText.text = "";
            }
        }



    }

    private void DetectorLength() {
        // The position is assigned directly. Because sbWidth and sbHeight are half-sizes, the
        // bubble's lower-left corner ends 0.5 units above and to the right of the detector.
        speechBubble.transform.position = new Vector3(GameObject.Find("Detector").transform.position.x + sbWidth + 0.5f, GameObject.Find("Detector").transform.position.y + sbHeight + 0.5f, 1.66f);
        tutText.text = "I've equipped your detector with the ability to change size! Use the Up and Down arrow keys to try it out! ";
        continueText.text = ("(Use Up/Down Arrow keys)");
        // The robot stays locked until Exit enables it again.
        robot.GetComponent<RoboController>().enable = false;
        pause = true;

    }


    private void Exit() {
        tutText.text = "See how you can best use this ability! Good Luck!";
        continueText.text = ("(Use Arrow Keys to Move)");
        // Clearing pause hands the list back to ActionManager, and Update no longer treats Up or
        // Down as step triggers.
        pause = false;
        robot.GetComponent<RoboController>().enable = true;
    }
}
