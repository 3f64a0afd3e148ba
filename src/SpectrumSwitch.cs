/*
 * Acts as a pressure switch. From collision enter to exit its animator shows pressed and
 * Slider.pressed is true. The Slider is told to follow the RoboBottom of the robot that did not
 * touch the switch. notReady blocks only the enter.
 */
using UnityEngine;

public class SpectrumSwitch : MonoBehaviour {

	private Slider sl;
	GameObject anim;

	public bool notReady;

	// Use this for initialization
	void Start () {
		sl=GameObject.Find("Slider").GetComponent<Slider>();

		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	

	
	void OnCollisionEnter2D(Collision2D coll){
		
		if(!notReady){
		
		GetComponent<Animator>().SetBool("pressed",true);
				
		sl.pressed=true;




		//get who is colliding

		if ((coll.transform.GetComponentInParent<RoboController>().Player==1))
		{
			 // Player 1 on the switch hands the slider to Robot2's bottom, and any other player
			 // hands it to Robot's, so one robot holds the switch while the other steers.
			 sl.contactRoboBottom= GameObject.Find("Robot2").transform.FindDeepChild("RoboBottom").gameObject;
		}
		else
		{
			sl.contactRoboBottom= GameObject.Find("Robot").transform.FindDeepChild("RoboBottom").gameObject;
		}
		}
	}



	  /// <summary>
	  /// Runs even when notReady is set, and any collider leaving releases the switch and clears
	  /// the slider's target.
	  /// </summary>
	  void OnCollisionExit2D(Collision2D coll){
		
		GetComponent<Animator>().SetBool("pressed",false);
		
		
		sl.pressed=false;

		sl.contactRoboBottom=null;
        
		
	}



}
