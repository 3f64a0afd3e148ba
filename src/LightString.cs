using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/************************************************************************************************************************************
 * 
 *  This script handles the input of the lightstring, albeit the code places a lot of it's power in the robot's hands. Its kind of
 *  a hub between the slider and the robot. It doesn't really do that much, but its important.
 * 
 * 
 ***********************************************************************************************************************************/
public class LightString : MonoBehaviour
{
    private Animator stringAnim;                //String Animation Container
    /// <summary>
    /// This is the project's Slider script with excite and checkDifference, not the UI slider.
    /// </summary>
    private Slider sl;                          //Slider script
    private EnergyLevels el;                    //Energy Levels script
    private GameObject excitation;              //Excitation Mouth

    public bool running;                        //Animation in progress?
    public bool enable;                         //Start tug-of-war process
    
    private float exciteHeight;

    void Start()
    {
        
        stringAnim = GetComponent<Animator>();
        sl = GameObject.Find("Slider").GetComponent<Slider>();
        el = GameObject.Find("EnergyLevelsObj").GetComponent<EnergyLevels>();
        running = false;                                //Make sure the animation is not running
        enable = true;                                  //Enable the tug-of-war
        excitation = GameObject.Find("Excitation");

        // The same check guards the scaling in LightOn, so exciteHeight is not used at the top
        // level.
        if (el.E < el.num_elevel - 1 && excitation != null)  //This condition is for the case of an end level and no excitation
        {
            exciteHeight = excitation.GetComponent<SpriteRenderer>().bounds.size.y;
                                                                    //Calculate excitation height
        }
    }


    void Update()
    {
        
    }
    
    void OnTriggerStay2D(Collider2D coll)
    {
        if(coll.gameObject.name == "RoboBottom")           //Collide with robot's bottom, note the collider size
        {
            if ((((coll.gameObject.GetComponentInParent<RoboController>().Player == 1f) && (Input.GetKeyDown(KeyCode.DownArrow)))
                || ((coll.gameObject.GetComponentInParent<RoboController>().Player == 2f) && (Input.GetKeyDown(KeyCode.S)))))
            {                                              //For multiplayer purpose, player one uses down arrow, player two uses "s"
                if (!running)                                               //Ensure the player can't repeatedly push the light string
                {
                    // Puts the robot 0.3 units left of the string's x, keeping its height.
                    coll.gameObject.transform.position =
               new Vector3(transform.position.x - .3f,
               coll.gameObject.transform.position.y);                                        //Push the robot rightward away

                    // The robot's root needs a descendant named RoboArmTest whose Animator has a
                    // pullString trigger.
                    TransformDeepChildExtension.FindDeepChild(coll.gameObject.transform.parent, "RoboArmTest").gameObject.GetComponent<Animator>().SetTrigger("pullString");
                                                                //Find the robot arm GameObject and run the animation for pulling the string
                    LightOn();                                  //Subsequently, increase the energy level

                }
            }
            else         //If the player has not pressed the right input
            {
                // Any stay step without a fresh press clears running, so the guard holds only
                // briefly.
                running = false;    //Simply don't run anything
            }
        }
    }
    /// <summary>
    /// The sequence takes 0.7 + 0.2 + 0.1 = 1.0 s; nothing is plotted unless sl.excite was true.
    /// </summary>
    IEnumerator DelayEnergyPlot()
    {
        if (sl.excite)                                      //Make sure we follow the slider rules: only one excitation at a time
        {
            sl.excite = false;                              //Don't let additional excitations occur
            yield return new WaitForSeconds(.7f);           //Wait for light string to respond first
            GameObject.Find("Excitation").GetComponent<Animator>().SetTrigger("excite");    //Then run excite animation
            yield return new WaitForSeconds(.2f);           //Then wait for mouth to open
            el.energyPlot();                                //Then plot on graph the level transition; not the energy level itself
            yield return new WaitForSeconds(.1f);           //After that, wait for a bit more
            GameObject.Find("Excitation").GetComponent<Animator>().ResetTrigger("excite");  //Just in case excitation animation breaks, reset it
            yield return null;
        }
    }
    public void LightOn()
    {
        
        if (enable)                             //If enabled, then run the lightstring/tug of war computation
        {
            stringAnim.SetTrigger("pull");      //Start animation
            running = true;
            int newE = el.E + 1;                //We assume that the new energy level is +1 away from the current one
            // Picks the first level whose energyDifference from the current one reaches 1.6; if
            // none does, newE stays E + 1.
            for(int i = el.E; i < el.num_elevel; i++){
                if(el.energyDifference(el.E, i) >= 1.6f){
                    newE = i;                   //However, we check for the closet energy level that is 1.6f away
                    break;                      
                }
            }
            // At the top level this skips the geometry; otherwise newE is at most num_elevel - 1.
            if (el.E < el.num_elevel - 1&&excitation != null)   //Another safe check
            {
                // Gap between the two level heights plus 0.3 padding: levels 2 and 5 at scale 1
                // give 3.3.
                float heightDiff = el.energy_set[newE] * el.energyPositionScale
                    - el.energy_set[ el.E] * el.energyPositionScale + .3f;  //Calculate scale height difference for excitation
                // exciteHeight is the world height at Start, so with a starting y scale of 1 the
                // sprite ends heightDiff tall.
                float newScaleY = heightDiff/exciteHeight;      //Obviously we don't want to use absolute numbers

                excitation.transform.localScale = 
                    new Vector3(excitation.transform.localScale.x,newScaleY);   //Then plop the new height difference to the scale

                // Midpoint of the old and new level heights; with yref 0, heights 2 and 5 give
                // 3.5.
                float positionY = (el.energy_set[newE] * el.energyPositionScale + el.yref
                    + (el.energy_set[el.E] * el.energyPositionScale + el.yref))/2;  //Calculate the new y position

                excitation.transform.position =
                    new Vector3(excitation.transform.position.x,
                    positionY);                                 //Then plop it into position
            }
            // Must follow the geometry, which still reads the old E; the slider's answer may
            // differ from newE.
            el.E = sl.checkDifference();            //Request new energy level from slider
            StartCoroutine(DelayEnergyPlot());      //Start energy plotting 
        }

        
        
    }
}
