/*
 * Opens and closes the memory panel by writing the MemoryUnit animator's CallMemory flag. The M
 * key and a click on this sprite both toggle it, while Escape only closes it. isOpen records the
 * last value written, which is how the toggle decides which way to go. Opening also hides the
 * Notification object, and the sprite swaps to selectSprite while hovered.
 */
using UnityEngine;

public class ToolMemoryNew : MonoBehaviour
{
    public Sprite selectSprite;
    private SpriteRenderer sr;
    private Sprite normalSprite;
    private Animator memUnitAnim;
    private GameObject notif;
    /// <summary>
    /// Starts false, so the first M press or click opens the panel.
    /// </summary>
    private bool isOpen;

    // Use this for initialization
    void Start()
    {
        // The lookup runs before SetActive(false) because GameObject.Find does not return inactive
        // objects, and the reference is needed to hide the object again on later opens.
        notif = GameObject.Find("Notification");
        sr = GetComponent<SpriteRenderer>();
        normalSprite = sr.sprite;
        memUnitAnim = GameObject.Find("MemoryUnit").GetComponent<Animator>();
        isOpen = false;
        notif.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.M))
        {
            if (!isOpen)
            {
                memUnitAnim.SetBool("CallMemory", true);
                isOpen = true;
                notif.SetActive(false);
            }
            else
            {
                memUnitAnim.SetBool("CallMemory", false);
                isOpen = false;
            }
        }
        // Checked after the M toggle. If M and Escape are both pressed in one frame while the
        // panel is closed, M sets isOpen to true and Escape then closes the panel again in the
        // same frame.
        if (Input.GetKeyDown(KeyCode.Escape) && isOpen)
        {
            memUnitAnim.SetBool("CallMemory", false);
            isOpen = false;
        }
    }
    void OnMouseEnter()
    {
        sr.sprite = selectSprite;
    }
    void OnMouseOver()
    {

    }
    void OnMouseExit()
    {
        sr.sprite = normalSprite;
    }
    void OnMouseDown()
    {
        if (!isOpen)
        {
            memUnitAnim.SetBool("CallMemory", true);
            isOpen = true;
            notif.SetActive(false);
        }
        else
        {
            memUnitAnim.SetBool("CallMemory", false);
            isOpen = false;
        }
    }
}
