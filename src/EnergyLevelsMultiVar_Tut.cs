/*
 * Runs a scripted tutorial that walks two player robots through raising the electron's energy to
 * beat an armored enemy. Start looks up scene objects, tunes the enemy, robots and energy levels,
 * and packs twenty step methods into the array s, running the first at once. Update drives the
 * rest: with pause false it hands s and sCounter to the inherited ActionManager, and with pause
 * true it polls wait flags, each of which clears itself and runs s[sCounter] once its game
 * condition holds. A step sets the text and speech bubble, then either clears pause or sets pause
 * plus one wait flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class EnergyLevelsMultiVar_Tut : TutorialUtilities
{
    /// <summary>
    /// Steps in play order; a step's index in s is its position in actionList as built in Start, so
    /// reordering the Add calls reorders the tutorial.
    /// </summary>
    private Action[] s;
    /// <summary>
    /// Index of the next step to run, not the one on screen; every place that runs a step calls
    /// s[sCounter]() and then increments it, so after Start it is 1.
    /// </summary>
    private int sCounter;
    private FadeObjectInOut fadeHandler;
    private GameObject robot1;
    private GameObject robot2;
    private GameObject lever;
    private GameObject speechBubble;
    private GameObject cloud;
    private GameObject cloudText;
    private GameObject cloudText2;
    private GameObject measurementText;
    private GameObject enemyBot;
    private GameObject lampPost;
    private float sbWidth;
    private float sbHeight;
    private Text tutText;
    private Text continueText;
    private Vector3 sbStartingPos;
    private List<GameObject> Arrows;
    private Slider slider;
    private LightString ls;
    /// <summary>
    /// While true, Update skips ActionManager and only polls the wait flags; steps that expect a
    /// player action set it, and ShockFail, RightEnergy1, RightEnergy2 and EnergyChange clear it
    /// again.
    /// </summary>
    private bool pause;
    /// <summary>
    /// Each wait flag guards one condition polled in Update and is cleared before its step runs, so
    /// that step runs only once.
    /// </summary>
    private bool waitToShock;
    private bool waitToShineLight;
    private bool waitForSupport;
    private bool waitToAdjust;
    private bool waitToShineLight2;
    private EnemyBotLure enem;
    private EnergyLevels el;
    private ProbDense pd;
    private PotentialProfile pp;
    private RoboController rc1;
    private RoboController rc2;

    // Use this for initialization
    void Start()
    {
        enem = GameObject.Find("EnemyBotLure").GetComponent<EnemyBotLure>();
        el = GameObject.Find("EnergyLevelsObj").GetComponent<EnergyLevels>();
        pd = GameObject.Find("ProbDenseObj").GetComponent<ProbDense>();
        pp = GameObject.Find("PotentialProfileObj").GetComponent<PotentialProfile>();

        robot1 = GameObject.Find("Robot");
        robot2 = GameObject.Find("Robot2");

        rc1 = robot1.GetComponent<RoboController>();
        rc2 = robot2.GetComponent<RoboController>();

        // Enemy tuning for this level, written before any step runs so the first shock attempt in
        // ShockAttempt already meets these values.
        enem.health = 2;
        enem.range = 3.0f;
        enem.speed = 1.4f;
        enem.dirFacing = -1.0f;
        enem.armorEnergy = 2.0f;
		enem.stunPeriod = 1.2f;

        rc1.respawn = true;
        rc1.shiftEnemyOnDeath = true;

        rc2.respawn = true;
        rc2.shiftEnemyOnDeath = true;

        // Two custom levels replace the defaults; their gap, 2.7 - 1.0 = 1.7, is the same 1.7 that
        // Update waits for on the slider.
        el.customizeLevels = true;
        el.num_elevel = 2;
        el.custom_levels = new float[] {1.0f, 2.7f};

        fadeHandler = GetComponent<FadeObjectInOut>();

        //Set first level items
        lever = GameObject.Find("Lever");
        cloud = GameObject.Find("Cloud");
        slider = GameObject.Find("Slider").GetComponent<Slider>();
        ls = GameObject.Find("LightString").GetComponent<LightString>();
        enemyBot = GameObject.Find("EnemyBotLure");

        speechBubble = GameObject.Find("Speech_bubble");
        // Half-width and half-height of the bubble sprite, used by the steps to offset the bubble
        // beside its target; read once here, so a later change to the sprite's size is not picked
        // up.
        sbWidth = speechBubble.GetComponent<SpriteRenderer>().bounds.extents.x;
        sbHeight = speechBubble.GetComponent<SpriteRenderer>().bounds.extents.y;

        tutText = GameObject.Find("TutTextBox").GetComponent<Text>();
        continueText = GameObject.Find("PressSpace").GetComponent<Text>();
        // Recorded before any step moves the bubble; LampShine and Slider move the bubble back to
        // this spot.
        sbStartingPos = speechBubble.transform.position;

        Arrows = new List<GameObject>();

        /****Start of instructions to run******/
        List<Action> actionList = new List<Action>();
        //Begin Tutorial 1
        sCounter = 0;

        //1st Action : Shock attempt
        actionList.Add(() =>
        {
            ShockAttempt();
        });
        //2nd Action : Shock Attempt Failed
        actionList.Add(() =>
        {
            ShockFail();
        });
        //3rd Action : Need more energy
        actionList.Add(() =>
        {
            NeedMoreEnergy();
        });

        // EnergyLevels1 shows the levels that EnergyLevels2 then points at.
        actionList.Add(() =>
        {
            EnergyLevels1();
        });
        actionList.Add(() =>
        {
            EnergyLevels2();
        });
        actionList.Add(() =>
        {
            StrongEnemy1();
        });
        actionList.Add(() =>
        {
            StrongEnemy2();
        });
        actionList.Add(() =>
        {
            LampEntry1();
        });
        actionList.Add(() =>
        {
            LampShine();
        });
        actionList.Add(() =>
        {
            RightEnergy1();
        });
        actionList.Add(() =>
        {
            RightEnergy2();
        });
        actionList.Add(() =>
        {
            RightEnergy3();
        });
        actionList.Add(() =>
        {
            RightEnergy4();
        });
        actionList.Add(() =>
        {
            Spectrum();
        });
        actionList.Add(() =>
        {
            Slider();
        });
        actionList.Add(() =>
        {
            Slider2();
        });
        actionList.Add(() =>
        {
            ShineLightAgain();
        });
        actionList.Add(() =>
        {
            EnergyChange();
        });
        actionList.Add(() =>
        {
            ProbChange();
        });
        actionList.Add(() =>
        {
            Exit();
        });

        s = actionList.ToArray();
        lampPost = GameObject.Find("Lamp Post2");
        // The lamp starts hidden; LampEntry1 fades it back in when the player is told about it.
        fadeHandler.Hide(lampPost);
        // The first step runs here rather than through Update; it sets waitToShock so the tutorial
        // starts blocked on the shock.
        s[sCounter]();
        sCounter++;

        // These flags are set after the first step has run, and waitToShock is left out, so the
        // value ShockAttempt just gave it survives; adding a flag here that the first step sets
        // would cancel that wait.
        pause = true;
        waitForSupport = false;
        waitToAdjust = false;
        waitToShineLight = false;
        waitToShineLight2 = false;
        // Energy levels stay hidden until EnergyLevels1 turns them on.
        el.showEnergyLevels = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (!pause)
        {
            // ActionManager's return replaces sCounter, so in this branch the counter moves only
            // as that method decides.
            sCounter = ActionManager(s, sCounter);
        }
        else
        {
            // Set by ShockAttempt; once the enemy reports the failed shock, ShockFail runs and
            // clears pause, returning control to ActionManager.
            if(waitToShock && enem.shockFail)
            {
                waitToShock = false;
                s[sCounter]();
                sCounter++;
            }
            // The flag is cleared before the coroutine starts, so a light that keeps running
            // across frames starts WaitForLight only once; pause stays true during its one-second
            // delay.
            if(waitToShineLight && ls.running)
            {
                waitToShineLight = false;
                StartCoroutine(WaitForLight());
            }
            if(waitForSupport)
            {
                // Either robot reporting support satisfies this, so it does not matter which one
                // is on top.
                if(robot1.GetComponent<RoboController>().support || robot2.GetComponent<RoboController>().support)
                {
                    waitForSupport = false;
                    s[sCounter]();
                    sCounter++;
                }
            }
            // Exact float comparison: only a slider energy equal to 1.7f moves on to
            // ShineLightAgain.
            if(waitToAdjust && slider.energy == 1.7f)
            {
                waitToAdjust = false;
                s[sCounter]();
                sCounter++;
            }
            // Both conditions must hold in the same frame, so pulling the string after the slider
            // has moved off 1.7f does not advance; when both hold, WaitForLight runs EnergyChange
            // a second later.
            if(waitToShineLight2 && ls.running && slider.energy == 1.7f)
            {
                waitToShineLight2 = false;
                StartCoroutine(WaitForLight());
            }

        }


    }

    /// <summary>
    /// Asks for a shock and blocks until Update sees enem.shockFail; the empty continue text shows
    /// that no key press advances this step.
    /// </summary>
    void ShockAttempt()
    {
        tutText.text = "Shock the enemy! It's already on a platform!";
        continueText.text = string.Empty;
        pause = true;
        waitToShock = true;
    }

    /// <summary>
    /// Unblocks the tutorial, so from here ActionManager steps through the following explanations
    /// until LampShine pauses again.
    /// </summary>
    void ShockFail()
    {
        Move(speechBubble, new Vector3(enemyBot.transform.position.x + sbWidth,
            enemyBot.transform.position.y + sbHeight, 1.66f), 0.5f);
        tutText.text = "Uh-oh. It looks like its got some sort of protective field around it.";
        continueText.text = "(Press Space to Continue)";
        pause = false;
    }

    /// <summary>
    /// Turns off both robots' controls while the energy is explained; LampShine turns them back on.
    /// </summary>
    void NeedMoreEnergy()
    {
        tutText.text = "We need to increase the energy of the electron.";
        continueText.text = "(Press Space to Continue)";
        Move(speechBubble, new Vector3((pd.xmin + pd.xmax) / 2, pd.yfloor - 0.5f,1.66f), 0.5f);
        robot1.GetComponent<RoboController>().enable = false;
        robot2.GetComponent<RoboController>().enable = false;
    }

    void EnergyLevels1()
    {
        // Turns on the level display that Start hid.
        el.showEnergyLevels = true;
        Move(speechBubble, new Vector3((pd.xmin + pd.xmax) / 2, enemyBot.transform.position.y + sbHeight + 3.1f,1.66f), 0.5f);
        tutText.text = "The electron, unlike our daily experiences can only have a few fixed energies inside a quantum well.";
        continueText.text = "(Press Space to Continue)";
    }
    void EnergyLevels2()
    {
        // Highlights are cleared by the RestoreFromHighlight calls in LampShine, RightEnergy2 and
        // Spectrum.
        fadeHandler.Highlight(GameObject.Find("EnergyLevel 0"));
        Move(speechBubble, new Vector3(pd.xmax, robot1.transform.position.y + sbHeight + 1.5f,1.66f), 0.5f);
        tutText.text = "The electron's current energy level is colored in blue. So right now," +
            " the electron's energy is exactly 0.5 eV";
        continueText.text = "(Press Space to Continue)";
    }
    void StrongEnemy1()
    {
        fadeHandler.Highlight(enemyBot);
        Move(speechBubble, new Vector3(enemyBot.transform.position.x - sbWidth - 0.5f, 
            enemyBot.transform.position.y + sbHeight + 0.2f,1.66f), 0.5f);
        tutText.text = "However, that's not enough to shock this enemy bot. It has some protection on.";
        continueText.text = "(Press Space to Continue)";
    }
    void StrongEnemy2()
    {
        tutText.text = "The value next to it shows the minimum amount of energy the electron needs" +
            " to have to break its protection.";
        continueText.text = "(Press Space to Continue)";
    }
    void LampEntry1()
    {
        fadeHandler.FadeIn(lampPost);
        Move(speechBubble, new Vector3(lampPost.transform.position.x + sbWidth, 
            lampPost.transform.position.y + sbHeight + 0.3f,1.66f), 0.5f);
        tutText.text = "To increase the electron's energy we need to shine light. To help you with your mission," +
            " we have sent down a special lamp.";
        continueText.text = "(Press Space to Continue)";
    }
    /// <summary>
    /// Gives control back to both robots and blocks on waitToShineLight until Update sees
    /// ls.running.
    /// </summary>
    void LampShine()
    {
        fadeHandler.RestoreFromHighlight();
        Move(speechBubble, new Vector3(ls.transform.position.x + sbWidth + 0.2f, sbStartingPos.y,1.66f), 0.5f);
        tutText.text = "To shine light, go up to the lamp's string and press the 'Down' arrow or 'S' key";
        continueText.text = "(Use keys to move)";
        robot1.GetComponent<RoboController>().enable = true;
        robot2.GetComponent<RoboController>().enable = true;
        pause = true;
        waitToShineLight = true;
    }

    /// <summary>
    /// Started from Update once the light runs; after one second it runs the next step and advances
    /// sCounter, which is RightEnergy1 after LampShine and EnergyChange after ShineLightAgain.
    /// </summary>
    System.Collections.IEnumerator WaitForLight()
    {
        yield return new WaitForSeconds(1.0f);

        s[sCounter]();
        sCounter++;
    }

    /// <summary>
    /// Reached from WaitForLight; clearing pause hands the following steps back to ActionManager.
    /// </summary>
    void RightEnergy1()
    {
        Move(speechBubble, new Vector3(pd.xmax, robot1.transform.position.y + sbHeight + 1.5f,1.66f), 0.5f);
        tutText.text = "Great job! But if you look up here,the electron's energy did not change";
        continueText.text = "(Press Space to Continue)";
        robot1.GetComponent<RoboController>().enable = false;
        robot2.GetComponent<RoboController>().enable = false;
        pause = false;
    }
    void RightEnergy2()
    {
        fadeHandler.RestoreFromHighlight();
        tutText.text = "That's because you need to give it exactly enough energy to jump between any two levels";
        continueText.text = "(Press Space to Continue)";
        robot1.GetComponent<RoboController>().enable = false;
        robot2.GetComponent<RoboController>().enable = false;
        pause = false;
    }
    void RightEnergy3()
    {
        // Highlights the two levels whose gap the text describes; RightEnergy4 then moves the
        // highlight to the next pair.
        fadeHandler.Highlight(new[]{ GameObject.Find("EnergyLevel 1"),
            GameObject.Find("EnergyLevel 0")});
        Move(speechBubble, new Vector3(pd.xmax, robot1.transform.position.y + sbHeight + 1.5f,1.66f), 0.5f);
        tutText.text = "In this case, to get from 0.5 eV to 2.2 eV level you need 2.2 - 0.5 = 1.7 eV. ";
        continueText.text = "(Press Space to Continue)";
    }
    void RightEnergy4()
    {
        Move(speechBubble, new Vector3(pd.xmax, robot1.transform.position.y + sbHeight + 2.3f,1.66f), 0.5f);
        fadeHandler.Highlight(new[] { GameObject.Find("EnergyLevel 2"),
            GameObject.Find("EnergyLevel 1") });
        tutText.text = "To get from 0.5 eV to 4.3 eV, you need 4.3 - 0.5 = 3.8 eV, and so on." +
            " You can jump between any 2 levels, but you need the exact energy difference.";
        continueText.text = "(Press Space to Continue)";
    }

    void Spectrum()
    {
        fadeHandler.RestoreFromHighlight();
        Move(speechBubble, new Vector3(GameObject.Find("Spectrum").transform.position.x + sbWidth,
            GameObject.Find("Spectrum").transform.position.y + sbHeight + 0.5f,1.66f), 0.5f);
        tutText.text = "Different colors of light have different energies." +
            " Right now the slider is on yellow light which has 1.9 eV";
        continueText.text = "(Press Space to Continue)";
    }
    /// <summary>
    /// Blocks on waitForSupport; when either robot reports support, Slider2 runs with pause still
    /// true.
    /// </summary>
    void Slider()
    {
        Move(speechBubble, new Vector3(sbStartingPos.x, sbStartingPos.y,1.66f), 0.5f);
        tutText.text = "To reach the slider, one of you has to first jump on the other. ";
        continueText.text = "(Use keys to move)";
        robot1.GetComponent<RoboController>().enable = true;
        robot2.GetComponent<RoboController>().enable = true;
        pause = true;
        waitForSupport = true;
    }
    /// <summary>
    /// Leaves pause true and arms waitToAdjust, so the next step runs only once the slider is at
    /// 1.7f.
    /// </summary>
    void Slider2()
    {
        tutText.text = "The bottom robot has to move both bots. The top one holds the slider using the 's' or 'down' key." +
            " Get the slider to 1.7 eV";
        continueText.text = "(Use keys to move)";
        waitToAdjust = true;
    }
    /// <summary>
    /// Still paused; waitToShineLight2 rechecks the slider value too, so it must remain at 1.7f
    /// when the string is pulled.
    /// </summary>
    void ShineLightAgain()
    {
        tutText.text = "Great! The top bot can jump off now. Go and pull the light string!";
        continueText.text = "(Use keys to move)";
        waitToShineLight2 = true;
    }
    /// <summary>
    /// Reached from WaitForLight; freezes both robots and clears pause so ProbChange and Exit run
    /// through ActionManager.
    /// </summary>
    void EnergyChange()
    {
        Move(speechBubble, new Vector3(pd.xmax, robot1.transform.position.y + sbHeight + 1.7f, 1.66f), 0.5f);
        tutText.text = "Fantastic! As you can see the electron now has 2.2 eV since you gave it enough energy to make the jump!";
        continueText.text = "(Press Space to Continue)";
        robot1.GetComponent<RoboController>().enable = false;
        robot2.GetComponent<RoboController>().enable = false;
        pause = false;
    }
    void ProbChange()
    {
        Move(speechBubble, new Vector3((pd.xmin + pd.xmax) / 2, enemyBot.transform.position.y + sbHeight + 1.5f, 1.66f), 0.5f);
        tutText.text = "The probability curve also changed its shape. Good luck!";
        continueText.text = "(Press Space to Continue)";
    }
    void Exit()
    {
        // As the last entry of s, this re-enables both robots and fades the bubble out, leaving
        // pause false.
        robot1.GetComponent<RoboController>().enable = true;
        robot2.GetComponent<RoboController>().enable = true;
        fadeHandler.FadeOut(speechBubble);
        tutText.text = string.Empty;
        continueText.text = string.Empty;
    }

}
