/*
 * Handles the robot's lower body. Rays, wires, enemy side colliders and bullets start the death
 * coroutine. Landing on the enemy head stuns the lure enemy and, when Robot2 exists, pushes this
 * body sideways. While it rests on a floor, a platform or the top part, the top collider's offset
 * is lowered, and it is raised for a jump.
 */
using UnityEngine;

public class RoboBottomScript : MonoBehaviour
{
    private RoboController robotC;
    private EnemyBotLure enem;
    public float jumpForce;
    private GameObject roboTop;

    // Use this for initialization
    void Start()
    {
        robotC = GetComponentInParent<RoboController>();
        roboTop = transform.parent.FindDeepChild("RoboTop").gameObject;  //finds child of parent gameObject //RoboTop - Player/Robot1/Robot2

        // An unset inspector value of zero falls back to 65.
        if (jumpForce == 0)
        {
            jumpForce = 65.0f;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if ((coll.gameObject.name == "Ray" || coll.gameObject.name == "Wire"))
        {
            StartCoroutine(robotC.Death());
        }
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.name == "EnemyHeadCollider")
        {
            enem = GameObject.Find("EnemyBotLure").GetComponent<EnemyBotLure>();

            if (GameObject.Find("Robot2") != null)
            {
                // The knockback is ten times jumpForce in the facing direction and half of it
                // upward: with 65 that is (650, 32.5) facing right, or (-650, 32.5) facing left.
                if (robotC.dirFacing > 0)
                {
                    gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(jumpForce*10, jumpForce/2), ForceMode2D.Force);
                }
                else
                {
                    gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(-jumpForce*10, jumpForce/2), ForceMode2D.Force);
                }
            }
            // The stun starts on every head hit, whether or not Robot2 exists.
            StartCoroutine(enem.StunPeriod());
        }

        if (coll.gameObject.name == "EnemySideBottomCollider" || coll.gameObject.name == "Bullet")
        {
            StartCoroutine(robotC.Death());
            if (coll.gameObject.name == "Bullet")
            {
                // The bullet is removed after the death coroutine starts, so a bullet only
                // registers once.
                Destroy(coll.gameObject);
            }
                
        }
    }

    void OnCollisionStay2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Floor" || coll.gameObject.tag == "Platform" || coll.gameObject.name == "RoboTop")
        {
            // This runs every physics step in contact, so the offset is reset to -0.4 each time
            // unless a jump raises it.
            roboTop.GetComponent<Collider2D>().offset = new Vector2(roboTop.GetComponent<Collider2D>().offset.x, -0.4f);  

            //enable jump
            if ((robotC.Player == 1 && Input.GetKey(KeyCode.UpArrow)) || (robotC.Player == 2 && Input.GetKey(KeyCode.W)))
            {
                // Holding the slider blocks both the offset change and the jump force.
                if (!robotC.holdingSlider)
                {
                    roboTop.GetComponent<Collider2D>().offset = new Vector2(roboTop.GetComponent<Collider2D>().offset.x, 0.8f);  
                    gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.up * jumpForce);
                }
            }
        }
    }
}
