/*
 * Runs a four-step tutorial from s and sCounter. Both are public so TriggerEnemyBox and
 * TriggerSafeBox can run and advance steps from collisions. While not paused, Update passes them
 * to ActionManager. While paused, an arrow key dismisses the grab-the-detector bubble and Space
 * dismisses the shoot prompt. Separately, the first frame the robot reports gotANewElectron, the
 * shoot prompt is shown. Unlike TutorialManager, Start runs no step itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialManager_IP2 : TutorialUtilities
{
    /// <summary>
    /// The trigger boxes call s[sCounter]() and increment sCounter directly, sharing this index
    /// with ActionManager.
    /// </summary>
    public Action[] s;
    public int sCounter;
    FadeObjectInOut fadeHandler;

    GameObject robot;
    GameObject lever;
    GameObject speechBubble;
    GameObject cloud, cloudText;
    ProbDense pd;
    float sbWidth, sbHeight;
    Text tutText, memText, continueText;
    Vector3 sbStartingPos;

    /// <summary>
    /// moved is armed by TimeToGrabDetector and cleared by the first arrow press while paused.
    /// shoot is armed by ShootInstruction and cleared by Space. electronFlag makes the shoot prompt
    /// appear only once.
    /// </summary>
    bool pause, moved, electronFlag, shoot;
    MemoryBox memBox;

    List<GameObject> Arrows;

    // Use this for initialization
    void Start ()
    {
        pd = GameObject.Find("ProbDenseObj").GetComponent<ProbDense>();
        fadeHandler = GetComponent<FadeObjectInOut>();
        robot = GameObject.Find("Robot");
        lever = GameObject.Find("Lever");
        cloud = GameObject.Find("Cloud");

        speechBubble = GameObject.Find("Speech_bubble");
        sbWidth = speechBubble.GetComponent<SpriteRenderer>().bounds.extents.x;
        sbHeight = speechBubble.GetComponent<SpriteRenderer>().bounds.extents.y;
        tutText = GameObject.Find("TutTextBox").GetComponent<Text>();
        continueText = GameObject.Find("PressSpace").GetComponent<Text>();
        memBox = GameObject.Find("MemTextBox").GetComponent<MemoryBox>();
        sbStartingPos = speechBubble.transform.position;

        Arrows = new List<GameObject>();

        List<Action> act = new List<Action>();
        sCounter = 0;
        // This order is shared by ActionManager and the trigger boxes, so reordering changes which
        // step a collision triggers.
        act.Add(() => { Enemy(); });
        act.Add(() => { LeverExplain(); });
        act.Add(() => { Measure2(); });
        act.Add(() => { TimeToGrabDetector(); });
        s = act.ToArray();

        fadeHandler.Hide(GameObject.Find("ShadedArea"));
        fadeHandler.Hide(GameObject.Find("ProbDenseObj"));

        pause = false;
        moved = false;
        shoot = false;
        electronFlag = false;
        
        memBox.setActivePage("Measure");
        // Measure2 later raises this to 2.
        memBox.setActiveLines(1);
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (!pause)
        {
            sCounter = ActionManager(s, sCounter);
        }
        // This is a separate if rather than an else. A step run by ActionManager that sets pause,
        // such as TimeToGrabDetector, is handled in the same frame.
        if (pause)
        {
            if ((Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.LeftArrow)))
            {
                if (moved)
                {
                    fadeHandler.FadeOut(speechBubble);
                    tutText.text = string.Empty;
                    continueText.text = string.Empty;
                    // Undoes a highlight once, on the first arrow press after TimeToGrabDetector.
                    fadeHandler.RestoreFromHighlight();
                    moved = false;
                }
            }
            // The shoot prompt is only dismissed while paused.
            if (shoot)
            {
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    fadeHandler.FadeOut(speechBubble);
                    tutText.text = string.Empty;
                    continueText.text = string.Empty;
                    shoot = false;
                }
            }
        }
        // Checked every frame whether paused or not. electronFlag limits this to the first time.
        if (robot.GetComponent<RoboController>().gotANewElectron && !electronFlag)
        {
            ShootInstruction();
            electronFlag = true;
        }
    }

    void Enemy()
    {
        Move(speechBubble, new Vector3(GameObject.Find("EnemyBot").transform.position.x - sbWidth - 0.5f, GameObject.Find("EnemyBot").transform.position.y + sbHeight + 0.5f, 1.66f), 0.5f);
        tutText.text = "Uh-oh! We're not alone. The enemy sent their guards down here.";
        continueText.text = "(Press Space to continue)";
        // Sets the guard's measuring rhythm. TimeToGrabDetector later changes gapTime to 0.7 and
        // displayTime to 0.5.
        GameObject.Find("EnemyBot").GetComponent<EnemyScript>().periodicMeasure = true;
        GameObject.Find("EnemyBot").GetComponent<EnemyScript>().gapTime = 0.5f;
        GameObject.Find("EnemyBot").GetComponent<EnemyScript>().displayTime = 1.5f;
        // The robot stays frozen until TimeToGrabDetector turns control back on.
        robot.GetComponent<RoboController>().enable = false;
    }

    void LeverExplain()
    {
        Move(speechBubble, new Vector3(GameObject.Find("Lever").transform.position.x - sbWidth - 0.1f, GameObject.Find("Lever").transform.position.y + sbHeight + 0.3f, 1.66f));
        tutText.text = "It seems that this lever triggers an electron measurement and then resets the system.";
        // Paired with the RestoreFromHighlight in Update's arrow-key branch.
        fadeHandler.Highlight(GameObject.Find("Measurements"));
    }

    void Measure2()
    {
        Move(speechBubble, new Vector3((pd.xmax + pd.xmin) / 2.0f, -0.3f, 1.66f));
        tutText.text = "When you make a measurement, the electron cloud collapses down to just one unpredictable position. That's when it can shock you!";
        memBox.setActiveLines(2);
        pause = false;
    }

    void TimeToGrabDetector()
    {
        GameObject det = GameObject.Find("Detector");
        fadeHandler.Highlight(det);
        Move(speechBubble, new Vector3(det.transform.position.x + sbWidth + 0.5f, det.transform.position.y + sbHeight + 0.5f, 1.66f));
        tutText.text = "Luckily, I've equipped you with a detector that can absorb the electron and then shoot it at the guard! Go catch it Psi!";
        continueText.text = "(Use Arrow Keys to Move)";
        GameObject.Find("EnemyBot").GetComponent<EnemyScript>().gapTime = 0.7f;
        GameObject.Find("EnemyBot").GetComponent<EnemyScript>().displayTime = 0.5f;
        robot.GetComponent<RoboController>().enable = true;
        // Pausing stops ActionManager, and moved arms the arrow-key dismissal in Update.
        pause = true;
        moved = true;
    }

    void ShootInstruction()
    {
        // Places the bubble centred above RoboTop.
        Move(speechBubble, new Vector3(GameObject.Find("RoboTop").transform.position.x, GameObject.Find("RoboTop").transform.position.y + sbHeight + 0.5f, 1.66f));
        // Fades the bubble in because the arrow-key dismissal earlier faded it out.
        fadeHandler.FadeIn(speechBubble);
        tutText.text = "PRESS SPACE TO SHOOT!";
        // Arms the Space dismissal, which Update acts on only while pause is true.
        shoot = true;
    }
}
