/*
 * Sets up a level that runs no tutorial steps. Start clears the tutorial texts, hides the shaded
 * area, the speech bubble and the door, and selects the Measure page of the memory box. Update
 * only watches the lure enemy. Once that enemy's health is zero or below, Update enables the door
 * and fades it in on every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class TutorialManager_IP4 : TutorialUtilities
{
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
        // Both texts are emptied here because no step in this level writes to them.
        tutText.text = "";

        continueText = GameObject.Find("PressSpace").GetComponent<Text>();
        continueText.text = "";

        sbStartingPos = speechBubble.transform.position;

        Arrows = new List<GameObject>();
        //Critical Actions
        List<System.Action> temp = new List<System.Action>();

        sCounter = 0;
        fadeHandler.Hide(GameObject.Find("ShadedArea"));
        // The speech bubble is hidden here because no step in this level moves it or shows it.
        fadeHandler.Hide(speechBubble);
        fadeHandler.Hide(GameObject.Find("Door"));
        memBox.setActivePage("Measure");
        memBox.setActiveLines(0);


        pause = false;
    }

    private void Update()
    {

        // This is the only per-frame check in this level; Update has no step list or pause
        // handling.
        if (enemyBot.GetComponent<EnemyBotLure>().health <= 0)
        {
            GameObject.Find("Door").GetComponent<DoorScript>().enable = true;
            fadeHandler.FadeIn(GameObject.Find("Door"));
        }
    }

   
}
