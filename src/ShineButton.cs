/*
 * Gives a sprite hover feedback by swapping in selectSprite and restoring the saved sprite on
 * exit. Each frame it tints the sprite with the colour under the Slider, forced opaque. shineNow
 * is true only between a mouse press and release on it.
 */
using UnityEngine;



public class ShineButton : MonoBehaviour {

	SpriteRenderer sr;
	Sprite normalSprite;
	Slider sl;


	public bool shineNow;
	public bool enable;
	public Sprite selectSprite;



	Color c;
	// Use this for initialization
	void Start () {
		shineNow=false;
        sr = GetComponent<SpriteRenderer>();
		sl=GameObject.Find("Slider").GetComponent<Slider>();
		// Kept so OnMouseExit can restore the sprite shown before hovering.
		normalSprite=sr.sprite;
		c=GetComponent<SpriteRenderer>().color;

		// The OnMouse callbacks below only fire on objects with a collider, hence this added box.
		gameObject.AddComponent<BoxCollider2D>();
		enable=true;
		
	}
	
	// Update is called once per frame
	void Update () {
		// Uses only the RGB of the sampled pixel; alpha is fixed at 1.
		sr.color=new Color(sl.getPixelColor().r,sl.getPixelColor().g,sl.getPixelColor().b,1f);
	}

	void OnMouseEnter()
     {
		sr.sprite=selectSprite;
		
     }


	 void OnMouseDown()
	 {
		 	shineNow=true;
		 
	 }

	 		void OnMouseUp()
	 {
		 	shineNow=false;
		 
	 }

	 void OnMouseOver()
	{
		
	}

	 	 void OnMouseExit()
     {
		 	sr.sprite=normalSprite;
     }




}
