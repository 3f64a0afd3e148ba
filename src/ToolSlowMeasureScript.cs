/*
 * Each click adds 1 to this tool's cost, raising the charge for the next press, and looks up
 * ProbDense.
 */
using UnityEngine;

public class ToolSlowMeasureScript : ToolMasterScript {
    private ProbDense pd;

    public override void Clicked()
    {
        pd = GameObject.Find("ProbDenseObj").GetComponent<ProbDense>();
        cost += 1;
    }
}
