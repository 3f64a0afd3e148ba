/*
 * On click, spawns a ChargePlus prefab from Resources just below the Robot and sets ProbDense's
 * pDone flag.
 */
using UnityEngine;

public class ToolChargeScript : ToolMasterScript
{
    public override void Clicked()
    {
        GameObject player = GameObject.Find("Robot");
        GameObject protonPrefab = (GameObject)Resources.Load("ChargePlus");

        float x = player.transform.position.x;
        // Places the charge 0.24 units below the robot's centre, at its x.
        float y = player.transform.position.y - 0.24f;
        Instantiate(protonPrefab, new Vector3(x, y), Quaternion.identity);
        GameObject.Find("ProbDenseObj").GetComponent<ProbDense>().pDone = true;
    }
}
