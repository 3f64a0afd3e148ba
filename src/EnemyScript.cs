/*
 * Runs an enemy that, when measurer is set, reacts to RoboController's gotANewElectron by sending
 * an electronCall object leftwards and then clearing the flag, and otherwise, with
 * periodicMeasure, keeps pulling the Lever and animating its arm to take measurements. An
 * electron-tagged collision destroys the electron and runs ShockPeriod, which lowers health and
 * the shared battery bar and slows later measurements. The isElectronBeingIntroduced and
 * isElectronBeingMeasured flags stop Update from restarting a coroutine every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyScript : MonoBehaviour
{
    BatteryFill healthBar;
    public float health;
    public float damageValue;
    FadeObjectInOut fadeHandler;
    GameObject robot, roboTop, measurerEnemy;
    RoboController robotC;
    public Sprite MainSprite,SideSprite,EnemyShock,EnemyCall;
    public bool measurer, firstTime;
    bool isElectronBeingIntroduced, isElectronBeingMeasured, shocked;
    Measurements measurements;
    public float gapTime, displayTime, electronIntroductionTime;
    public bool onceMeasure, periodicMeasure;
    float t;

    // Start is called before the first frame update
    void Start()
    {
        healthBar = GameObject.Find("BatteryFill").GetComponent<BatteryFill>();
        fadeHandler = GameObject.Find("FadeHandler").GetComponent<FadeObjectInOut>();
        measurements = GameObject.Find("Measurements").GetComponent<Measurements>();
        // The battery bar's capacity is sized to this enemy's health.
        healthBar.capacity = health;
        robot = GameObject.Find("Robot");
        roboTop = GameObject.Find("RoboTop");
        robotC = robot.GetComponent<RoboController>();
        MainSprite = GetComponent<SpriteRenderer>().sprite;
        isElectronBeingIntroduced = false;
        isElectronBeingMeasured = false;
        shocked = false;
        t = 0f;
        // displayTime is always forced to 0.8 here; a zero gapTime or electronIntroductionTime
        // falls back to 0.8 or 2.5.
        displayTime = 0.8f;
        if(electronIntroductionTime == 0) electronIntroductionTime = 2.5f;
        if(gapTime == 0) gapTime = 0.8f;
    }

    // Update is called once per frame
    void Update()
    {
        if(measurer)
        {
            // An introduction starts once per new electron: the flag stays set until
            // electronIntroduce clears both it and gotANewElectron.
            if(health != 0 && !isElectronBeingIntroduced && !firstTime && robotC.gotANewElectron)
            {
                isElectronBeingIntroduced = true;
                StartCoroutine("electronIntroduce");
            }
            // Periodic measurement waits while a new electron is pending or being introduced.
            if(health != 0 && !isElectronBeingMeasured && !isElectronBeingIntroduced && periodicMeasure && !robotC.gotANewElectron)
            {
                StartCoroutine("electronMeasure");
            }
        }
    }

    public void healthChange(float value)
    {
    }

    private void OnCollisionEnter2D(Collision2D coll) {
        if(coll.gameObject.tag == "electron")
        {
            Destroy(coll.gameObject);
            StartCoroutine("ShockPeriod");
        }
    }

    IEnumerator electronMeasure()
    {
        Animator measuringArm = transform.gameObject.transform.Find("EnemySideTop").Find("EnemySideArmObj").Find("EnemySideArm").gameObject.GetComponent<Animator>();
        LeverScript lever = GameObject.Find("Lever").GetComponent<LeverScript>();
        // While shocked the routine only resets the arm and lever and never sets the flag, so
        // Update starts it again the next frame.
        if(!shocked)
        {
            isElectronBeingMeasured = true;
            lever.TakeMeasurement();
            measuringArm.SetBool("measure", true);
            yield return new WaitForSeconds(displayTime);
            lever.Reset();
            measuringArm.SetBool("measure", false);
            yield return new WaitForSeconds(gapTime);
            isElectronBeingMeasured = false;
        }
        else
        {
            measuringArm.SetBool("measure", false);
            lever.Reset();
        }
        
    }

    IEnumerator ShockPeriod()
    {
        shocked = true;
        damageValue = 1;
        health = health - damageValue;
        // Each hit slows measuring: gapTime goes 0.8, 1.1, 1.4, then caps at 1.5, while
        // displayTime drops 0.2 per hit and is set to 0.2 once it reaches zero or below.
        gapTime += 0.3f;
        displayTime -= 0.2f;
        if(gapTime >= 1.5f) gapTime = 1.5f;
        if(displayTime <= 0) displayTime = 0.2f;
        healthBar.changeBatteryFill(damageValue);
        GetComponent<SpriteRenderer>().sprite = EnemyShock;
        GetComponent<SpriteRenderer>().enabled = true;
        // At zero health FadeOut is started on EnemyBot and the collider is turned off; health at
        // zero also stops Update from starting either coroutine.
        if(health <= 0){
            health = 0;
            fadeHandler.FadeOut(GameObject.Find("EnemyBot"), 2f);
            GetComponent<BoxCollider2D>().enabled = false;
        }
        else
        {
            yield return new WaitForSeconds(1.5f);
            GetComponent<SpriteRenderer>().sprite = MainSprite;
            GetComponent<SpriteRenderer>().enabled = false;
            

            shocked = false;
        }
    }

    IEnumerator electronIntroduce()
    {
        // Each introduction is 0.5 seconds shorter, down to 0.3; speed -1/time moves the call one
        // unit left over that time, so 2.5 becomes 2.0 and speed -0.5.
        electronIntroductionTime -= 0.5f;
        if(electronIntroductionTime <= 0.3f) electronIntroductionTime = 0.3f;
        GameObject eCall = Instantiate(Resources.Load("electronCall")) as GameObject;
        GetComponent<SpriteRenderer>().sprite = EnemyCall;
        GetComponent<SpriteRenderer>().enabled = true;
        eCall.GetComponent<SpriteRenderer>().enabled = true;
        float electronIntroductionSpeed = -1/electronIntroductionTime;
        eCall.GetComponent<Rigidbody2D>().velocity = new Vector2(electronIntroductionSpeed,0);
        yield return new WaitForSeconds(electronIntroductionTime);
        GetComponent<SpriteRenderer>().sprite = MainSprite;
        GetComponent<SpriteRenderer>().enabled = false;
        fadeHandler.FadeOut(eCall, 0.1f);
        // Waits 0.31 seconds after starting the 0.1 FadeOut before destroying the call.
        yield return new WaitForSeconds(0.31f);
        Destroy(eCall);
        // Clearing gotANewElectron ends the pending electron; the last 0.9 seconds keep a new
        // introduction from starting at once.
        measurements.reIntroduced = true;
        robotC.gotANewElectron = false;
        yield return new WaitForSeconds(0.9f);
        isElectronBeingIntroduced = false;
    }
}
