/*
 * Opens a speech bubble when the collider named RoboBottom enters this trigger and closes it when
 * that collider leaves, firing the enter and exit UnityEvents alongside. triggerEntered blocks a
 * second opening until an exit resets it. SignDisable fades the sign out and sets signDisabled,
 * which both trigger handlers check first.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Events;


public class SignScript : MonoBehaviour {

	Animator speechBubbleAnim;
	SpriteRenderer speechBubbleSR;




    string signText;
	Text tutText;
	Text pressSpace;
	GameObject speechBubble;
	FadeObjectInOut fadeHandler;

	public bool signDisabled;

	public UnityEvent triggerEventsEnter;
	private bool triggerEntered;
	public UnityEvent triggerEventsExit;
	
	// Use this for initialization
	Animator sbAnimator;
	void Start () {

		fadeHandler=GetComponent<FadeObjectInOut>();
		speechBubble=transform.FindDeepChild("Speech_bubble").gameObject;
		
		speechBubbleSR = speechBubble.GetComponent<SpriteRenderer>();
		// The trigger handlers drive the bubble only through this animator's "open" flag.
		sbAnimator=speechBubble.GetComponent<Animator>();
		triggerEntered=false;

	}

	
	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter2D(Collider2D coll)
		
    {
		if((!triggerEntered)&&(!signDisabled)&&(coll.name=="RoboBottom"))
        {

			// Centres the bubble horizontally over the sign while keeping the bubble's own height.
			speechBubble.transform.position=new Vector2(transform.position.x,speechBubble.transform.position.y);
			sbAnimator.SetBool("open",true);
			triggerEntered=true;
			if (triggerEventsEnter!=null)
			{
				triggerEventsEnter.Invoke();
			}
        }
    }



	void OnTriggerStay2D(Collider2D coll)
	{

	}

	void OnTriggerExit2D(Collider2D coll)
	{
		// Exit does not check triggerEntered, so it closes the bubble and fires the exit events on
		// any RoboBottom exit.
		if((coll.name=="RoboBottom")&&(!signDisabled))
        {
			sbAnimator.SetBool("open",false);
			triggerEntered=false;

			if (triggerEventsExit!=null)
			{
				triggerEventsExit.Invoke();
			}
        }
	}

	public void SignDisable()
	{
		fadeHandler.FadeOut(this.gameObject,.5f);
		// Once set, neither trigger handler responds, so the bubble closed on the next line stays
		// closed.
		gameObject.GetComponent<SignScript>().signDisabled = true;
		gameObject.GetComponentInChildren<Animator>().SetBool("open",false);
	}

}
