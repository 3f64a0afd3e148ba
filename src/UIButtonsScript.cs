using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Pause menu and help buttons. Pausing only swaps the sprite, changes the label and shows the
/// menu, and nothing here stops game time.
/// </summary>
public class UIButtonsScript : MonoBehaviour 
{
	private bool paused, helping, delayStart;
	private GameObject[] buttons;
	private Sprite pauseSprite, playSprite;
	private GameObject pauseButton, help, levelSelect, exit, home;

	// Use this for initialization
	void Start () 
	{
		paused = false;
		helping = false;
		// Nothing in this class reads delayStart.
		delayStart = true;

		// Initializes sprites
		pauseSprite = Resources.Load<Sprite>("UI_Buttons/pause");
		playSprite = Resources.Load<Sprite>("UI_Buttons/play");

		// Gets the pause button
		pauseButton = transform.FindDeepChild("Pause").gameObject;

		// NOTE: Depending on how you're doing the hovering, you might 
		// want or not want this, idk
		pauseButton.transform.FindDeepChild("ButtonText").GetComponent<Text>().enabled = false;

		// Gets all the buttons
		buttons = GameObject.FindGameObjectsWithTag("Button");

		help = transform.FindDeepChild("Help").gameObject;
		levelSelect = transform.FindDeepChild("Level Select").gameObject;
		home = transform.FindDeepChild("Home").gameObject;
		exit = transform.FindDeepChild("Exit").gameObject;

		// Make sure initially, that all buttons are inactive
		ToggleButtons(false);
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// If the user presses the escape key
		// Should pause the game
		if(Input.GetKeyDown(KeyCode.Escape))
			Pause();

		// The "J" key hides the menu buttons
		if(Input.GetKeyDown(KeyCode.J))
			ToggleButtons(false);
	}
		

	public void Pause()
	{
		if(!paused)
		{
			paused = true;
			pauseButton.GetComponent<Image>().sprite = playSprite;
			// The button shows the action it will perform next, so it reads "Play" while paused.
			pauseButton.transform.FindDeepChild("ButtonText").GetComponent<Text>().text = "Play";
			ToggleButtons(true);
		}
		else
		{
			pauseButton.GetComponent<Image>().sprite = pauseSprite;
			pauseButton.transform.FindDeepChild("ButtonText").GetComponent<Text>().text = "Pause";
			paused = false;
			ToggleButtons(false);
		}
	}

	public void Exit()
	{
		Application.Quit();
	}

	public void LevelSelect()
	{
		// Loads build index 1 after the 1.5 second fade. Home loads index 0 with no fade.
		StartCoroutine(SceneFadeOut(1));
	}

	public void Help()
	{
		Sprite helpScreen = Resources.Load<Sprite>("Help Screen 0");
		// The "Help Screen" object must be active, or Find returns null.
		SpriteRenderer helpRender = GameObject.Find("Help Screen").GetComponent<SpriteRenderer>();

		if(!helping)
		{
			helpRender.enabled = true;
			helpRender.sprite = helpScreen;
			helping = true;
		}
		else 
		{
			helpRender.enabled = false;
			helping = false;
		}
	}

	public void Home()
	{
		SceneManager.LoadScene(0);
	}

	public void PointerPauseEnter(GameObject obj)
	{
		obj.GetComponent<Text>().enabled = true;

		if(!paused)
			obj.GetComponent<Text>().text = "Pause";
		else
			obj.GetComponent<Text>().text = "Play";
	}

	IEnumerator SceneFadeOut(int level)
	{
		GameObject.Find("Panel").GetComponent<Animator>().SetBool("fadeOut", true);
		yield return new WaitForSeconds(1.5f);

		SceneManager.LoadScene(level);
	}

	public void ToggleButtons(bool toggle)
	{
		help.SetActive(toggle);
		levelSelect.SetActive(toggle);
		home.SetActive(toggle);
		exit.SetActive(toggle);

		// Labels are hidden on every toggle, whether the menu is being shown or hidden.
		help.transform.FindDeepChild("ButtonText").GetComponent<Text>().enabled = false;
		levelSelect.transform.FindDeepChild("ButtonText").GetComponent<Text>().enabled = false;
		home.transform.FindDeepChild("ButtonText").GetComponent<Text>().enabled = false;
		exit.transform.FindDeepChild("ButtonText").GetComponent<Text>().enabled = false;
	}
}
