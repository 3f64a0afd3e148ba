using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/************************************************************************************************************************************
 * 
 *  This script is supposed to handle the measurement process; there has been changes but floaty clouds and solids should still exist
 * 
 * 
 ***********************************************************************************************************************************/

public class Measurements : MonoBehaviour
{
    public float displayTime;                           //This is how long the Measurement will hold
    public float gapTime;                               //This is the intervening time between each Cloud change
    float t;                                            //Used in the time accumulator

    public bool onceMeasure;                            //Used for a single measurement
    public bool periodicMeasure;                        //Not currently used; there was an attempted improvement for 2017-2018
    public bool reset;                                  //Resets Measurement Script; strongly used

    public bool measureOn;                              //Indicates if user action has initiated a measurement

    private PotentialProfile pp;                        //Used to find the PotentialProfile script
    private ProbDense pd;                               //Used to find the ProbDense script
    private MeshTest area;                              //Used to find the MeshTest script; this is the shaded area

    private RoboController robotC;                      //Used to find the current robot script
    private EnergyLevels el;                            //Used to find the EnergyLevels script

    private GameObject electron;                        //This thing's a prefab
    private GameObject robot;                           //Current Robot reference
    private GameObject cloud;                           //Electron cloud
    private GameObject lever;                           //Measurement lever
    private Animator leverAnim;                         //The lever has a measurement animation
    private FadeObjectInOut fadeHandler;                //Old script for fading objects in and out; considered nostalgic. 

    public bool isMeasuring;                            //Indicator for ongoing measurement
    public bool catchAction;                            //Checks if an electron is about the be captured by the robot
    public bool electronVisible;                        //Used to indicate if the electron is visible to player
    public bool inRoboHands;                            //If the electron is transferred to the robot

    public bool reIntroduced;                           //This is for multiplayer. The cloud is supposed disappear on the enemy robot's screen after collecting the electron
    public bool trace;                                  //This is OBSOLETE; used in the case of robot actually showing the electron for a hit

    private GameObject measurerEnemy;                   //Used in enemy types
    private EnemyScript MeasurerEnemyScript;            //Used in enemy types

    public Color cloudColor;                            //This is for multiplayer; the color of the cloud

    public bool showCloud;                              //Used to show and hide the cloud

    void Start()
    {
        // Start needs scene objects named FadeHandler, Cloud, PotentialProfileObj, ProbDenseObj,
        // ShadedArea, EnergyLevelsObj and Robot; only Lever is looked up conditionally.
        fadeHandler = GameObject.Find("FadeHandler").GetComponent<FadeObjectInOut>();
        // Loads the prefab named electron from a Resources folder; the result is null if there is
        // none.
        electron = Resources.Load("electron") as GameObject;                    //Find the prefab
        cloud = GameObject.Find("Cloud");
        pp = GameObject.Find("PotentialProfileObj").GetComponent<PotentialProfile>();
        pd = GameObject.Find("ProbDenseObj").GetComponent<ProbDense>();
        area = GameObject.Find("ShadedArea").GetComponent<MeshTest>();
        el = GameObject.Find("EnergyLevelsObj").GetComponent<EnergyLevels>();
        robot = GameObject.Find("Robot");                       // Find the robot; this is a hangover from the alpha version
        robotC = robot.GetComponent<RoboController>();          // Find the robot's controller
        lever = GameObject.Find("Lever");
        if (lever != null) {
            leverAnim = lever.GetComponent<Animator>();             // Find lever animation
        }
        // Overwrites any inspector value every time the scene starts.
        displayTime = 0.8f;                                     // Set initialized state
        t = 0;
        isMeasuring = false;                                    //Set the local isMeasuring switch
        catchAction = false;                                    //Cather action set to false
        reIntroduced = false;                                   //re introduced set to false
        electronVisible = false;                                //Electron visible set to false
        reset = false;                                          //Reset false
        // Captured once from the scene's starting colour; every later restore of the cloud uses
        // it.
        cloudColor = cloud.GetComponent<SpriteRenderer>().color;    //Set the color of the cloud
    }
    void Update()
    {

        //Did the cloud get collected by an enemy
        if (reIntroduced)
        {
            // Setting reIntroduced is a one-shot request; it is cleared after a single restore.
            cloud.GetComponent<SpriteRenderer>().color = cloudColor;
                                                    //If the cloud was "collected", this will reintroduce it
            reIntroduced = false;
        }
        if (measureOn)      //If the player inputs Measurement
        {
            // The spawned electron is named electron, so no second one starts while it exists; a
            // caught one is renamed and no longer blocks.
            if (!isMeasuring && GameObject.Find("electron") == null)
                                                    //Prevent repeated inputs
            {
                isMeasuring = true;                 //Local isMeasuring set to true
                StartCoroutine(electronAppear());   //Start the electron appear corotine
                cloud.GetComponent<Animator>().SetBool("measure", true);
                                                    //Run cloud animation (in my opinion nothing special)

            }
            // StartCoroutine ran electronAppear up to its first yield, so pd.Measure has already
            // set measuredX this frame, before the electron appears 0.1 s later. The catch needs
            // measuredX within rangeEnds[0] and rangeEnds[1] inclusive, and catchAction false so
            // it fires once.
            if (robotC.roboType > 1 && area.rangeEnds.Length != 0 && robotC.enable && pd.measuredX <= area.rangeEnds[1] && pd.measuredX >=
                area.rangeEnds[0] && robotC.roboCapacity != 0 && !catchAction && isMeasuring == true)
                                            //This is a mess. This is supposed to be a bunch of checks.
                                            //Essentially, if these things are run:
                                            //Robot is bot, shaded area bounds are discovered, and the robot is the right type
                                            //Also, the electron has appeared to catch electron
                                            //Also, the robot has room to capture the electron
                                            //Also, we aren't in an action
                                            //Also, we are measuring now
                                            //Then we do the transfer process and we
                                            //Set all the things to what they need to be
            {
                catchAction = true;         //Set catch action to true
                robotC.gotANewElectron = true;      //Indicate to the robot that we have the electron
                robotC.roboFillFunction(1);         //Set the robot capacity to full
                StartCoroutine(electronAbsorb());   //Run electron transfer code
                // Because gotANewElectron was just set, the reset block below leaves the cloud
                // hidden, and catchAction keeps the electron alive for electronAbsorb.
                measureOn = false;                  //Each no more measurements; this measurement got caught
                if (leverAnim != null) leverAnim.SetBool("measure", false);    //We don't need the lever animation anymore since its caught
            }
        }
        if (!measureOn)             //If all that code above doesn't run, then we need to set local variables back to wat they are
        {
            // Cleared every frame while off, so the next measureOn spawns a fresh electron.
            isMeasuring = false;    //Set back local variable
            // After a lever Reset the uncaught electron goes, whether or not the robot holds one;
            // one being caught is left to electronAbsorb, which renames and destroys it.
            if (showCloud && !catchAction)
            {
                Destroy(GameObject.Find("electron"));                       //Kill electron if there is one
                electronVisible = false;                                    //No longer visible
            }
            // showCloud makes this run once per lever Reset, restoring the cloud colour and
            // animation; while the robot holds an electron it waits until the robot fires.
            if (!robotC.gotANewElectron && showCloud)       //If we got the cloud, then don't do anything bad
            {
                cloud.GetComponent<SpriteRenderer>().color = cloudColor;    //Reset cloud color
                cloud.GetComponent<Animator>().SetBool("measure", false);   //If the robotc doesn't have an electron, don't show clouds
                showCloud = false;                                          //Hide theh cloud, don't run this again and again
            }
        }
    }
    void MakeTrail(float alpha)         //Obsolete function; at one point we wanted electron to appear in robot's hands
    {
        GameObject orgElectron = GameObject.Find("electron");           //Find electron
        GameObject trail = new GameObject();                            //Make a new object
        trail.AddComponent<SpriteRenderer>();                           //Make the new object a sprite renderer
        Color color = new Color(255, 255, 255, alpha);                  //Make it easy to change alpha on the trail
        trail.GetComponent<SpriteRenderer>().color = color;             //This is the specific alpha given
        trail.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("electron");   //Slap that sprite on there
        trail.GetComponent<SpriteRenderer>().sortingOrder = 10;         //This is trail layer; one layer
        trail.transform.position = new Vector2(orgElectron.transform.position.x, orgElectron.transform.position.y);    //Put it in the same spot as electron
        trail.transform.localScale = orgElectron.transform.localScale;  //Make it the same size as electron
        trail.transform.parent = GameObject.Find("Trail").transform;    //Make it an offspring of trail list
    }
    IEnumerator electronAppear()            //This is the code that does the appearance of the electron
    {
        pd.Measure();                       //Find an X, any X, that fits within the PD content
        yield return new WaitForSeconds(.1f);   //Wait for measure animation
        electronVisible = true;             //Makes it true
        // At the measured x, 0.04 units below the cloud's centre.
        GameObject showElectron = Instantiate(electron, new Vector3(pd.measuredX, cloud.transform.position.y - .04f), Quaternion.identity);
                                            //Make new electron gameObject from prefab at electron cloud, and measured X
        cloud.GetComponent<SpriteRenderer>().color = new Color(cloudColor.r, cloudColor.g, cloudColor.b, 0);
                                            //Don't show the cloud
        showElectron.GetComponent<SpriteRenderer>().sortingOrder = 2;   //Bring
        // The name must be exactly electron; Update and electronAbsorb find it by that name.
        showElectron.name = "electron";                                 //The
        // Parented to this object, so it moves with the Measurements object.
        showElectron.transform.parent = gameObject.transform;           //Electron
                                                                        //Back
        if(trace){                          //Obsolete
            MakeTrail(.5f);
        }
    }
    IEnumerator electronAbsorb()            //This code absorbs the enectron
    {
        // 0.11 s outlasts the 0.1 s wait in electronAppear, so the electron exists when found.
        yield return new WaitForSeconds(.11f);      //Wait for the electron to appear
        Animator electronAnim = GameObject.Find("electron").GetComponent<Animator>();   //Find the electron animation
        // After renaming, Update no longer sees it: a new measurement may start and the reset path
        // won't destroy it mid-animation.
        electronAnim.gameObject.name = "electronCaught!";       //Rename the electron object
        electronAnim.SetBool("catchAction",true);               //Run catchAction animation
        // The catch check requires robotC.enable, so no second catch happens during the 0.8 s.
        robotC.enable = false;                                  //Disable robot; prevent multiple negations
        yield return new WaitForSeconds(.8f);                   //Wait for sometime
        robotC.enable = true;                                   //Reenable robot
        // Destroyed 0.91 s after the catch: 0.11 plus 0.8.
        Destroy(electronAnim.gameObject);                       //Kill electron
        // Cleared last so the catch check stays closed until the electron is gone.
        catchAction = false;                                    //Reset local variable
    }
    IEnumerator electronRelease()           //This was for a player mistakenly losing the electron. Obsolete on so many levels
    {
        yield return null;
    }
}
