/*
 * Calls Damage on the object named EnemyBotLure for each physics step that a collider tagged
 * electron or ball stays inside this trigger.
 */
using UnityEngine;

public class EnemySideBottomLure : MonoBehaviour
{
    private EnemyBotLure enem;      

    void Start()
    {

    }


    void Update()
    {
        
    }

    private void OnTriggerStay2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "electron" || coll.gameObject.tag == "ball")
        {
            enem = GameObject.Find("EnemyBotLure").GetComponent<EnemyBotLure>();
            enem.Damage();
        }
    }
}
