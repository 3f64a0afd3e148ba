/*
 * The first time RoboBottom enters this trigger, it runs TutorialManager_IP2's current step and
 * advances the index. It then removes itself so it fires only once.
 */
using UnityEngine;

public class TriggerSafeBox : MonoBehaviour
{
    TutorialManager_IP2 tmip2;
    // Use this for initialization
    void Start ()
    {
        tmip2 = GameObject.Find("TutorialManager").GetComponent<TutorialManager_IP2>();
    }
	
	// Update is called once per frame
	void Update ()
    {

	}

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.name.Equals("RoboBottom"))
        {
            tmip2.s[tmip2.sCounter]();
            tmip2.sCounter++;
            Destroy(GetComponent<TriggerSafeBox>());
        }
    }
}
