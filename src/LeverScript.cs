using UnityEngine;


/************************************************************************************************************************************
 * 
 *  This script handles the measurement lever.
 * 
 * 
 ***********************************************************************************************************************************/
public class LeverScript : MonoBehaviour
{
    public int measureNumber;       //Track the number of measurements taken
    public int limit;               //Limit of measurements              
    private Measurements m;         //Reference to Measurements file
    private Animator leverAnim;     //Lever animation container
    public bool touchingBot;        //Check to see if the robot is interacting with the lever

    public bool enabled;

    void Start()
    {
        // Needs a scene object named Measurements carrying the Measurements script.
        m = GameObject.Find("Measurements").GetComponent<Measurements>();     //Find Measurement script
        leverAnim = GetComponent<Animator>();

        measureNumber = 0;                                  //I nitialize measure number to 0

        // A limit of zero, the inspector default, means effectively unlimited, so zero
        // measurements cannot be configured.
        if (limit == 0)                                     //Default limit set to 100000
        {
            limit = 100000;                                 //This is sufficiently largenumber
        }
        touchingBot = false;
    }


    void Update()
    {
        
        
    }
    /************************************************************************************************************
     * Input: 
     * This function takes a measurement only if the measurement number is less than the limit, turning on the
     * lever animation and turning on the Measurement action
     ***********************************************************************************************************/
    public void TakeMeasurement()
    {
        // Only accepted pulls count; at the limit further calls do nothing, and Reset does not
        // lower the count.
        if(measureNumber < limit){
            leverAnim.SetBool("measure", true);                 //Turn lever animation on
            // Measurements.Update sees this on its next frame and spawns the electron.
            m.measureOn = true;                                 //Turn the Measurement action to true    
            measureNumber++;
        }
    }
    /************************************************************************************************************
     * Input: 
     * This function turns off Measurement, allowing for cloud to reappear
     ***********************************************************************************************************/
    public void Reset()
    {
        leverAnim.SetBool("measure", false);                //Turn off lever animation 
        m.measureOn = false;                                //Turn off measure function
        // Measurements then clears the uncaught electron, and restores the cloud and lowers
        // showCloud again once the robot holds no electron.
        m.showCloud = true;                                 //Allow for cloud to show when electron is taken away
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        // The object must be named RoboBottom with RoboController on a parent; touchingBot keeps
        // enter and exit paired.
        if(coll.gameObject.name == "RoboBottom" && !touchingBot){
            touchingBot = true;                                                         //Assume the robot
            coll.gameObject.GetComponentInParent<RoboController>().readyToMeasure = true;   //is ready to measure
        }
    }
    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject.name == "RoboBottom" && touchingBot)
        {
            touchingBot = false;
            coll.gameObject.GetComponentInParent<RoboController>().readyToMeasure = false;
        }
    }
}
