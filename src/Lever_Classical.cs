/*
 * Toggles the Animator's leverOn flag: PullLever sets it true and Reset sets it false, both
 * relying on Start having cached the Animator.
 */
using UnityEngine;

public class Lever_Classical : MonoBehaviour
{
    private Animator leverAnim;

    void Start()
    {
        leverAnim = GetComponent<Animator>();
    }


    void Update()
    {
        
    }

    public void PullLever()
    {
        leverAnim.SetBool("leverOn", true);
    }
    public void Reset()
    {
        leverAnim.SetBool("leverOn", false);
    }
}
