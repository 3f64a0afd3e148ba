/*
 * Drives a two-step tutorial about the detector holding only one electron. Start hides the
 * overlays and leaves pause clear, so ActionManager in Update starts the list from the first step.
 * CapacityWarning then sets pause. After that the list only advances when the public trigger flag
 * is true, and Update then runs OnYourOwn and clears the flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class TutorialManager_IP3 : TutorialUtilities {
    /// <summary>
    /// Public step list and index; sCounter is the index of the next step to run.
    /// </summary>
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
    /// Nothing in this class sets trigger to true; Update only reads it and clears it.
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

        temp.Add(() => CapacityWarning());
        temp.Add(() => OnYourOwn());

        s = temp.ToArray();

        fadeHandler.Hide(GameObject.Find("ShadedArea"));
        fadeHandler.Hide(GameObject.Find("ProbDenseObj"));

        pause = false;

        memBox.setActivePage("Measure");
        // Selects the Measure page and passes 1 to setActiveLines, where the other managers here
        // pass 0.
        memBox.setActiveLines(1);
    }

    private void Update() {
        if (!pause) {
            sCounter = ActionManager(s, sCounter);
        }

        // Runs one step for each true trigger and clears the flag, so one setting advances the
        // list exactly once.
        if (pause) {
            if (trigger) {
                s[sCounter]();
                sCounter++;
                trigger = false;
            }
        }
        

    }


    private void CapacityWarning() {
        // The bubble's lower-left corner ends about 0.5 units above and to the right of the
        // detector, because sbWidth and sbHeight are half-sizes.
        Move(speechBubble, new Vector3(GameObject.Find("Detector").transform.position.x + sbWidth + 0.5f, GameObject.Find("Detector").transform.position.y + sbHeight + 0.5f, 1.66f), 0.5f);
        tutText.text = "Alright Psi, your detector can only hold one electron at a time. Any more and it will overcharge and shock you!";
        continueText.text = ("(Use Arrow Keys to Move)");
        robot.GetComponent<RoboController>().enable = true;


        // From here Update stops calling ActionManager and waits for trigger.
        pause = true;
    }


    private void OnYourOwn() {
        tutText.text = "";
        continueText.text = "";

        fadeHandler.FadeOut(speechBubble);
    }
}
