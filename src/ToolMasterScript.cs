/*
 * Base for clickable tool sprites. Start caches the battery and the original sprite, and adds a 2D
 * box collider so Unity sends mouse events to the object. Hovering shows selectSprite. A press
 * while enable is set drains the battery by cost and then calls the virtual Clicked, which
 * subclasses override to apply their effect.
 */
using UnityEngine;

public class ToolMasterScript : MonoBehaviour {
    public Sprite selectSprite;
    public float cost;
    public bool enable;
    public bool unlock;
    private SpriteRenderer sr;
    private Sprite normalSprite;
    private BatteryFill battery;
    // Use this for initialization
    void Start () {
        unlock = true;
        battery = GameObject.Find("BatteryFill").GetComponent<BatteryFill>();
        sr = GetComponent<SpriteRenderer>();
        normalSprite = sr.sprite;
        // The collider is added at runtime because without one the OnMouse callbacks are not sent.
        gameObject.AddComponent<BoxCollider2D>();
	}
	
	// Update is called once per frame
	void Update () {
	}
    void OnMouseEnter()
    {
        enable = true;
        if (enable)
        {
            sr.sprite = selectSprite;
        }
    }
    void OnMouseOver()
    {
        
    }
    void OnMouseExit()
    {
        if (enable)
        {
            // Restores the sprite cached in Start.
            sr.sprite = normalSprite;
        }
    }
    void OnMouseDown()
    {
        if (enable)
        {
            // Cost is deducted before Clicked runs, so a subclass that raises cost inside Clicked
            // only changes the charge for the next press.
            battery.changeBatteryFill(-1.0f * cost);
            Clicked();
        }
    }
    void OnMouseUp()
    {
        
    }
    public virtual void Clicked()
    {
        
    }
}
