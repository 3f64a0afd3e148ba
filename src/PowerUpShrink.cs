/*
 * On the first collision with an object tagged "Robot", this power-up flags the probability
 * density object as done and moves the two detector end objects 0.1 units toward each other. It
 * then rescales the middle detector to fit the new gap and destroys itself. The move and rescale
 * are skipped once the left end is already right of the right end, but the flag and the destroy
 * still happen.
 */
using UnityEngine;

public class PowerUpShrink : MonoBehaviour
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

            float stretchVal = 0.1f;

            GameObject.Find("ProbDenseObj").GetComponent<ProbDense>().pDone = true;
            if (detectorLeft.transform.position.x <= detectorRight.transform.position.x)
            {
                detectorLeft.transform.position = new Vector3(detectorLeft.transform.position.x + stretchVal, detectorLeft.transform.position.y);
                detectorRight.transform.position = new Vector3(detectorRight.transform.position.x - stretchVal, detectorRight.transform.position.y);

                // Bounds are read after the move, so the gap reflects the new end positions.
                float leftMax = detectorLeft.GetComponent<SpriteRenderer>().bounds.max.x;
                float rightMin = detectorRight.GetComponent<SpriteRenderer>().bounds.min.x;
                float dist = rightMin - leftMax;
                float middleMin = detectorMiddle.GetComponent<SpriteRenderer>().bounds.size.x;
                // The middle sprite's new world width becomes 2 * dist; for a gap of 1.0 and a
                // current width of 0.5, scaleX is 4 and the new width is 2.0.
                float scaleX = (2 * dist) / middleMin;


                // The two-argument Vector3 sets the z scale to 0.
                detectorMiddle.transform.localScale = new Vector3(detectorMiddle.transform.localScale.x * scaleX, detectorMiddle.transform.localScale.y);
            }
            Destroy(this.gameObject);
        }

    }
}
