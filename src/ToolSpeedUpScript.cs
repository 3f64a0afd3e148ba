/*
 * Each click adds 0.015 to the robot's speed and 1 to this tool's cost for the next press.
 */
using UnityEngine;

public class ToolSpeedUpScript : ToolMasterScript
{
    RoboController robot;

    public override void Clicked()
    {
        robot = GameObject.Find("Robot").GetComponent<RoboController>();
        robot.speed += 0.015f;
        cost += 1.0f;
    }
}
