/*
 * Looks up the object named Robot and its RoboController once in Start, and resets the isColliding
 * flag to false on every frame in Update.
 */
using UnityEngine;

public class EnemyTriggerBox : MonoBehaviour
{
    private GameObject robot;
    private RoboController robotC;
    private bool isColliding = false;

    void Start()
    {
        
        robot = GameObject.Find("Robot");                       // Find the robot
        robotC = robot.GetComponent<RoboController>();          // Find the robot's controller
        
    }
    void Update()
    {
        isColliding = false;
    }



    void OnTriggerEnter2D(Collider2D coll)
    {
    }

}
