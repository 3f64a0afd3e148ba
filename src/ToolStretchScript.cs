/*
 * Each click moves the detector ends 0.2 apart, with no limit, and sets ProbDense's pDone flag. It
 * then rescales the middle piece by the new gap between the ends' inner edges.
 */
using UnityEngine;

public class ToolStretchScript : ToolMasterScript {
    MeshTest area;
    GameObject detectorLeft, detectorRight, detectorMiddle;

    public override void Clicked()
    {
        area = GameObject.Find("ShadedArea").GetComponent<MeshTest>();
        detectorLeft = GameObject.Find("DetectorLeftEnd");
        detectorRight = GameObject.Find("DetectorRightEnd");
        detectorMiddle = GameObject.Find("DetectorMiddle");
        float add = 0.2f;
        GameObject.Find("ProbDenseObj").GetComponent<ProbDense>().pDone = true;
        // The two-argument Vector3 sets z to 0 for both ends.
        detectorLeft.transform.position = new Vector3(detectorLeft.transform.position.x - add, detectorLeft.transform.position.y);
        detectorRight.transform.position = new Vector3(detectorRight.transform.position.x + add, detectorRight.transform.position.y);       
        var temp = detectorLeft.GetComponent<SpriteRenderer>().bounds.max.x;
        var temp1 = detectorRight.GetComponent<SpriteRenderer>().bounds.min.x;
        var dist = temp1 - temp;
        var size = detectorMiddle.GetComponent<SpriteRenderer>().bounds.size.x;
        // For example, a gap of 2.4 and a middle width of 2.0 give a factor of 2.4. Because the
        // factor multiplies the existing localScale.x, repeated clicks compound.
        var factor = 2 * dist / size;
        detectorMiddle.transform.localScale = new Vector3(detectorMiddle.transform.localScale.x * factor, detectorMiddle.transform.localScale.y);
    }
}
