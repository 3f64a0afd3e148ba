/*
 * Each click raises the robot's capacity by one and shows the new value in RoboCapacityText.
 */
using UnityEngine;

public class ToolIncreaseCapacityScript : ToolMasterScript {
    private RoboController robot;

    public override void Clicked()
    {
        robot = GameObject.Find("Robot").GetComponent<RoboController>();
        robot.roboCapacity += 1;
        // The base class charges cost before calling Clicked, so this raise applies from the next
        // click on. For example, a cost of 3 charges 3 and then becomes 5.
        cost += 2.0f;
        GameObject.Find("RoboCapacityText").GetComponent<TextMesh>().text = "" + robot.roboCapacity;
    }
}
