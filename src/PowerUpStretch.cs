/*
 * Works like the shrink power-up, but on touching the robot it moves the detector ends 0.2 units
 * apart with no ordering check. It then refits the middle detector, flags the density object as
 * done and destroys itself.
 */
using UnityEngine;

public class PowerUpStretch : MonoBehaviour
{

    private MeshTest area;
    private GameObject detectorLeft;
    private GameObject detectorRight;
    private GameObject detectorMiddle;

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Robot")
        {
            area = GameObject.Find("ShadedArea").GetComponent<MeshTest>();
            detectorLeft = GameObject.Find("DetectorLeftEnd");
            detectorRight = GameObject.Find("DetectorRightEnd");
            detectorMiddle = GameObject.Find("DetectorMiddle");

            float stretchVal = 0.2f;

            GameObject.Find("ProbDenseObj").GetComponent<ProbDense>().pDone = true;
            detectorLeft.transform.position = new Vector3(detectorLeft.transform.position.x - stretchVal, detectorLeft.transform.position.y);
            detectorRight.transform.position = new Vector3(detectorRight.transform.position.x + stretchVal, detectorRight.transform.position.y);

            float leftMax = detectorLeft.GetComponent<SpriteRenderer>().bounds.max.x;
            float rightMin = detectorRight.GetComponent<SpriteRenderer>().bounds.min.x;
            float dist = rightMin - leftMax;
            float middleMin = detectorMiddle.GetComponent<SpriteRenderer>().bounds.size.x;
            // The middle width becomes twice the widened gap: gap 1.5 with current width 1.0 gives
            // scaleX 3 and a new width of 3.0.
            float scaleX = (2 * dist) / middleMin;


            // The two-argument Vector3 leaves the z scale at 0.
            detectorMiddle.transform.localScale = new Vector3(detectorMiddle.transform.localScale.x * scaleX, detectorMiddle.transform.localScale.y);
            Destroy(this.gameObject);
        }

    }
}
