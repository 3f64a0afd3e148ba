/*
 * Close button for the memory panel. It shows buttonHighlight while the pointer is over it,
 * restores the sprite cached in Start on exit, and on press sets the MemoryUnit animator's
 * CallMemory flag to false.
 */
using UnityEngine;

public class ToolMemoryCloseButton : MonoBehaviour
{
    public Sprite buttonHighlight;
    private Sprite buttonNormal;
	// Use this for initialization
	void Start ()
    {
        buttonNormal = GetComponent<SpriteRenderer>().sprite;
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
    void OnMouseOver()
    {
        GetComponent<SpriteRenderer>().sprite = buttonHighlight;
    }
    void OnMouseDown()
    {
        GameObject.Find("MemoryUnit").GetComponent<Animator>()
            .SetBool("CallMemory", false);
    }
    void OnMouseExit()
    {
        GetComponent<SpriteRenderer>().sprite = buttonNormal;
    }
}
