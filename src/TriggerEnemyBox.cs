/*
 * When RoboBottom enters this trigger, it runs TutorialManager_IP2's current step and advances the
 * index. It then moves itself to x = -4.5 and replaces itself with a TriggerSafeBox, which
 * advances the next step.
 */
using UnityEngine;

public class TriggerEnemyBox : MonoBehaviour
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
            // The step index is shared with the manager's own ActionManager loop, so this runs
            // whatever step is next in that list.
            tmip2.s[tmip2.sCounter]();
            tmip2.sCounter++;
            transform.position = new Vector3(-4.5f, transform.position.y);
            gameObject.AddComponent<TriggerSafeBox>();
            Destroy(GetComponent<TriggerEnemyBox>());
        }
    }
}
