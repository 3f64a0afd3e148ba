/*
 * Each click moves the left and right detector ends 0.1 toward each other, as long as the left
 * end's x is not greater than the right end's. It then rescales the middle piece from the gap
 * between the ends' inner sprite edges. Every click also sets ProbDense's pDone flag, even when
 * the ends do not move.
 */
using UnityEngine;

public class ToolShrinkScript : ToolMasterScript {
    MeshTest area;
    GameObject detectorLeft, detectorRight, detectorMiddle;

    public override void Clicked()
    {
        area = GameObject.Find("ShadedArea").GetComponent<MeshTest>();
        detectorLeft = GameObject.Find("DetectorLeftEnd");
        detectorRight = GameObject.Find("DetectorRightEnd");
        detectorMiddle = GameObject.Find("DetectorMiddle");
        float add = 0.1f;
        GameObject.Find("ProbDenseObj").GetComponent<ProbDense>().pDone = true;

        // The comparison uses the ends' positions from before this click's move.
        if (detectorLeft.transform.position.x <= detectorRight.transform.position.x)
        {
            // The two-argument Vector3 sets z to 0.
            detectorLeft.transform.position = new Vector3(detectorLeft.transform.position.x + add, detectorLeft.transform.position.y);
            detectorRight.transform.position = new Vector3(detectorRight.transform.position.x - add, detectorRight.transform.position.y);
            // Bounds are read after the move, so the gap is measured between the new inner edges:
            // the left end's right edge and the right end's left edge.
            var temp = detectorLeft.GetComponent<SpriteRenderer>().bounds.max.x;
            var temp1 = detectorRight.GetComponent<SpriteRenderer>().bounds.min.x;
            var dist = temp1 - temp;
            var size = detectorMiddle.GetComponent<SpriteRenderer>().bounds.size.x;
            // For example, a gap of 1.8 and a middle width of 2.0 give a factor of 1.8, so a
            // localScale.x of 1 becomes 1.8. The factor multiplies the current scale, so the
            // effect builds up over clicks.
            var factor = 2 * dist / size;
            detectorMiddle.transform.localScale = new Vector3(detectorMiddle.transform.localScale.x * factor, detectorMiddle.transform.localScale.y);
        }
        
    }
}
