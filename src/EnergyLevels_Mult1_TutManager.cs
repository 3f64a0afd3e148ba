/*
 * Runs a scripted tutorial in which two robots raise an electron from 1 eV to 3 eV so they can
 * shock an armored enemy. Start sets up the enemy, the robots and custom energy levels, fills s
 * with sixteen step actions, runs the first one and pauses. While unpaused, Update hands stepping
 * to the inherited ActionManager. While paused, Update watches the wait flags for a game event
 * (platform measured, switch pressed, correct slider energy, light shining) and then runs the next
 * step itself. Steps share sCounter as the index of the next action, and they set pause and the
 * wait flags to choose which mode comes next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class EnergyLevels_Mult1_TutManager : TutorialUtilities {


	/// <summary>
	/// Ordered tutorial steps. sCounter is the index of the next one to run, so every manual
	/// advance below is s[sCounter]() followed by sCounter++.
	/// </summary>
	System.Action[] s;
	int sCounter;
	int spaceCounter;
	FadeObjectInOut fadeHandler;
	GameObject robot1;
	GameObject robot2;
	GameObject lever;
	GameObject speechBubble;
	GameObject cloud;
	GameObject cloudText;
	GameObject cloudText2;
	GameObject measurementText;
	GameObject enemyBot;
	GameObject lampPost;
	GameObject switchStuff;
	GameObject door;

	/// <summary>
	/// Half-width and half-height of the speech bubble sprite (Bounds.extents), used as offsets so
	/// the bubble sits beside its target instead of centred on it.
	/// </summary>
	float sbWidth, sbHeight;

	Text tutText;
	Text continueText;
	Vector3 sbStartingPos;

	List<GameObject> Arrows;

	Slider slider;
	LightString ls;


	/// <summary>
	/// While true, Update skips ActionManager and advances only when an armed wait flag's condition
	/// is met. Steps that need a game event set it, and steps that only show text clear it.
	/// </summary>
	bool pause;
	bool waitForShock;
	bool waitToShineLight;
	bool waitToMoveSlider;
	bool waitForSupport;
	bool waitToAdjust;
	bool waitToShineLight2;

	EnemyBotLure enem;
	EnergyLevels el;
	ProbDense pd;
	PotentialProfile pp;
	RoboController rc1;
	RoboController rc2;

	void Start () {
		enem = GameObject.Find ("EnemyBotLure").GetComponent<EnemyBotLure>();
		el = GameObject.Find ("EnergyLevelsObj").GetComponent<EnergyLevels> ();
		pd = GameObject.Find ("ProbDenseObj").GetComponent<ProbDense> ();
		pp = GameObject.Find ("PotentialProfileObj").GetComponent<PotentialProfile> ();

		robot1 = GameObject.Find ("Robot");
		robot2 = GameObject.Find ("Robot2");
		rc1 = robot1.GetComponent<RoboController> ();
		rc2 = robot2.GetComponent<RoboController> ();
		// armorEnergy 3 is the value the ProtectionValue text quotes as the 3 eV needed to shock,
		// so changing one means changing the other.
		enem.health = 2;
		enem.range = 3;
		enem.speed = 1.4f;
		enem.dirFacing = -1;
		enem.armorEnergy = 3;
		enem.stunPeriod = 1.2f;
		rc1.respawn = true;
		rc1.shiftEnemyOnDeath = true;
		rc2.respawn = true;
		rc2.shiftEnemyOnDeath = true;

		// Levels 1 and 3 eV are the ones the ElectronEnergy texts name, and the slider check in
		// Update depends on them: 3 - 1 = 2 eV.
		el.customizeLevels = true;
		el.custom_levels = new float[]{ 1, 3};
		fadeHandler = this.GetComponent<FadeObjectInOut> ();

		lever = GameObject.Find ("Lever");
		cloud = GameObject.Find ("Cloud");

		slider = GameObject.Find ("Slider").GetComponent<Slider> ();
		ls = GameObject.Find ("LightString").GetComponent<LightString> ();

		enemyBot = GameObject.Find ("EnemyBotLure");

		speechBubble = GameObject.Find ("Speech_bubble");
		sbWidth = speechBubble.GetComponent<SpriteRenderer> ().bounds.extents.x;
		sbHeight = speechBubble.GetComponent<SpriteRenderer> ().bounds.extents.y;
		tutText = GameObject.Find ("TutTextBox").GetComponent<Text> ();
		continueText = GameObject.Find ("PressSpace").GetComponent<Text> ();
		sbStartingPos = speechBubble.transform.position;

		Arrows = new List<GameObject> ();

		// List order is tutorial order. The wait checks in Update assume, for example, that
		// Slider2 follows Slider and RightEnergy follows GuessEnergy, so inserting or removing an
		// entry changes which step each event triggers.
		var a = new List<System.Action> ();

		sCounter = 0;

		a.Add (() => {
			Entry ();
		}); 
		a.Add (() => {
			FailToShock ();
		}); 
		a.Add (() => {
			ProtectionValue ();
		});
		a.Add (() => {
			ElectronEnergy ();
		});
		a.Add (() => {
			ElectronEnergy2 ();
		});
		a.Add (() => {
			LampEntry1 ();
		});
		a.Add (() => {
			Spectrum1 ();
		});
		a.Add (() => {
			Slider();
		});
		a.Add (() => {
			Slider2();
		});
		a.Add (() => {
			Slider3();
		});
		a.Add (() => {
			GuessEnergy ();
		});
		a.Add (() => {
			RightEnergy ();
		});
		a.Add (() => {
			LampShine ();
		});
		a.Add (() => {
			EnergyChange ();
		});
		a.Add (() => {
			ProbChange ();
		});
		a.Add (() => {
			Exit ();
		});

		s = a.ToArray ();


		// The lamp post and the energy difference display start hidden and are faded in later by
		// LampEntry1 and RightEnergy. The door stays inactive until Exit.
		lampPost = GameObject.Find("Lamp Post2");
		door = GameObject.Find ("Door");
		door.SetActive (false);
		fadeHandler.Hide(lampPost);
		fadeHandler.Hide(GameObject.Find("EnergyDiff"));

		// Runs Entry (index 0) at once so the first prompt appears without input. Afterwards
		// sCounter points at FailToShock.
		s [sCounter] ();
		sCounter++;
		pause = true;

		// Only the shock wait starts armed. Each later flag is set by the step that needs it.
		waitForShock = true;
		waitForSupport = false;
		waitToMoveSlider = false;
		waitToAdjust = false;
		waitToShineLight = false;
		waitToShineLight2 = false;

	}

	void Update () {
		if (!pause) {
			// ActionManager comes from TutorialUtilities, and its return value becomes the new
			// step index.
			sCounter = ActionManager (s, sCounter);

		} else {
			// The tutorial moves on to FailToShock when Platform3 reports measured, not on a key
			// press. FailToShock then clears pause itself.
			if(GameObject.Find ("Platform3").GetComponent<PlatformScript> ().measured && waitForShock){
				waitForShock = false;
				s [sCounter] ();
				sCounter++;
				pause = false;
			}

			if(waitToShineLight && ls.running){
				waitToShineLight = false;
				StartCoroutine (WaitForLight ());
			}

			// Armed by Slider. Once the spectrum switch is pressed, this runs Slider2, which is
			// the step that unpauses.
			if(waitForSupport && slider.pressed){
				waitForSupport = false;
				s [sCounter] ();
				sCounter++;
			}

			if(waitToAdjust){
				if (Input.GetKeyDown (KeyCode.Space)) {
					// Only 2 eV (3 - 1) is accepted. Pressing Space at any other value keeps the
					// wait armed and shows a hint, so the player can move the slider and try
					// again.
					if(slider.energy == 2){
						waitToAdjust = false;
						s [sCounter] ();
						sCounter++;
					} else {
						tutText.text = "Nope, wrong energy amount. How much more energy does the electron need to go from 1 eV to 3 eV?"; 
					}
				} 
				// Moving the slider restores the prompt, replacing any wrong-answer message.
				if(Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.RightArrow)){
					tutText.text = "How much more energy does the electron need to go from 1 eV to 3 eV? Press Space at the right energy."; 
				}
			}

			if(waitToMoveSlider){
			}

			// The light counts only while the slider still reads 2 eV. The flag is cleared first
			// so the one-second coroutine starts only once.
			if(waitToShineLight2 && ls.running && slider.energy == 2){
				waitToShineLight2 = false;
				StartCoroutine (WaitForLight ());
			}

		}
	}

	/// <summary>
	/// Step 0. Sets the state the shock check in Update needs; Start sets the same values again
	/// after calling it.
	/// </summary>
	void Entry(){
		waitForShock = true;
		pause = true;
		tutText.text = "Quick, the enemy robot is already on the platform. Delta, pull the lever to shock it!";
		continueText.text = "(Pull the lever)";
	}

	/// <summary>
	/// Step 1, run from Update after the platform is measured. It unpauses so the following text
	/// steps advance through ActionManager, and it turns off both RoboControllers' enable flag
	/// during the explanation.
	/// </summary>
	void FailToShock(){
		// Puts the bubble up and to the left of the enemy: x minus half the bubble width, y plus
		// half its height plus 1.5.
		Move (speechBubble, new Vector3 (enemyBot.transform.position.x - sbWidth, enemyBot.transform.position.y + sbHeight + 1.5f, 1.66f), .5f);
		tutText.text = "Oh, it looks like it has some protective field around it that insulates it from shocks. ";
		continueText.text = "(Press Space to Continue)";
		pause = false;
		robot1.GetComponent<RoboController> ().enable = false;
		robot2.GetComponent<RoboController> ().enable = false;
	}

	void ProtectionValue(){
		Move (speechBubble, new Vector3 (enemyBot.transform.position.x + sbWidth, enemyBot.transform.position.y + sbHeight, 1.66f), .5f);
		fadeHandler.Highlight (GameObject.Find ("Armor Value"));
		tutText.text = "This number tells us that you need at least 3 eV of energy to shock the enemy now. ";
		continueText.text = "(Press Space to Continue)";
	}

	void ElectronEnergy(){
		// pd.xmax places the bubble at the right edge of the probability density plot.
		// ElectronEnergy2 raises it by one more unit to follow the higher level.
		Move (speechBubble, new Vector3 (pd.xmax, robot1.transform.position.y + sbHeight + 2f, 1.66f), .5f);
		fadeHandler.Highlight (GameObject.Find ("EnergyLevel 0"));
		tutText.text = "The electron has 1 eV of energy right now.";
		continueText.text = "(Press Space to Continue)";
	}


	void ElectronEnergy2(){
		Move (speechBubble, new Vector3 (pd.xmax, robot1.transform.position.y + sbHeight + 3f, 1.66f), .5f);
		fadeHandler.Highlight (GameObject.Find ("EnergyLevel 1"));
		tutText.text = "But you need to get it to 3 eV so that it can shock the enemy.";
		continueText.text = "(Press Space to Continue)";
	}

	void LampEntry1(){
		fadeHandler.FadeIn (lampPost);
		fadeHandler.Highlight (lampPost);
		Move (speechBubble, new Vector3 (lampPost.transform.position.x - .6f, lampPost.transform.position.y + sbHeight + .3f, 1.66f), .5f);
		tutText.text = "To increase the electron's energy we can shine light on it. To help you with your mission, we have sent down a special lamp.";
		continueText.text = "(Press Space to Continue)";
	}

	/// <summary>
	/// Points the bubble at the lamp and its pull string with a hint that pulling the string shines
	/// light.
	/// </summary>
	void LightString(){
		Move (speechBubble, new Vector3 (lampPost.transform.position.x - .9f, lampPost.transform.position.y + sbHeight + .7f, 1.66f), .5f);
		fadeHandler.Highlight (new GameObject[]{GameObject.Find("Lamp"), GameObject.Find("LightString")});
		tutText.text = "This string can be pulled to shine light.";
		continueText.text = "(Press Space to Continue)";
	}

	void Spectrum1(){
		Move (speechBubble, new Vector3 (GameObject.Find ("Spectrum").transform.position.x + .5f, GameObject.Find ("Spectrum").transform.position.y - sbHeight - .3f, 1.66f), .5f);
		fadeHandler.Highlight (GameObject.Find ("Spectrum"));
		tutText.text = "This spectrum can change the color of the light. ";
		continueText.text = "(Press Space to Continue)";
	}

	/// <summary>
	/// Step 7. Gives control back to both robots and pauses until the spectrum switch is pressed,
	/// after which Update runs Slider2.
	/// </summary>
	void Slider(){
		Move (speechBubble, new Vector3 (GameObject.Find ("Spectrum").transform.position.x + .2f, GameObject.Find ("Spectrum").transform.position.y - sbHeight - .3f, 1.66f), .5f);
		fadeHandler.Highlight (new GameObject[]{ GameObject.Find ("SpectrumSwitch"), GameObject.Find("Robot"), GameObject.Find("Robot2")});
		tutText.text = "To activate the spectrum, one of you has to first stand on this switch. ";
		continueText.text = "(Use keys to move)";
		robot1.GetComponent<RoboController> ().enable = true;
		robot2.GetComponent<RoboController> ().enable = true;
		pause = true;
		waitForSupport = true;
	}

	/// <summary>
	/// Clears the earlier highlight and unpauses so the next text steps advance through
	/// ActionManager.
	/// </summary>
	void Slider2(){
		fadeHandler.RestoreFromHighlight();
		Move (speechBubble, new Vector3 (GameObject.Find ("Spectrum").transform.position.x + .5f, GameObject.Find ("Spectrum").transform.position.y - sbHeight - .5f, 1.66f), .5f);
		tutText.text = "Now the other robot can move the slider by moving on the spectrum";
		continueText.text = "(Press Space to Continue)";
		pause = false;
	}

	void Slider3(){
		fadeHandler.Highlight (new GameObject[]{GameObject.Find ("Slider"), GameObject.Find ("Spectrum")});
		tutText.text = "You see, different colors have different energies.";
		continueText.text = "(Press Space to Continue)";
		pause = false;
	}

	/// <summary>
	/// Step 10. The robots are still enabled from Slider, so the player can move the slider while
	/// Update waits for Space at the right energy.
	/// </summary>
	void GuessEnergy(){
		fadeHandler.RestoreFromHighlight ();
		Move (speechBubble, new Vector3 (pd.xmin, robot1.transform.position.y + sbHeight +3.1f, 1.66f), .5f);
		tutText.text = "Remember, we want to get the electron to 3 eV. How much more energy does it need to go from its current state to 3 eV?";
		continueText.text = "(Press Space at the right energy)";
		pause = true;
		waitToAdjust = true;
	}

	/// <summary>
	/// Reached only from the 2 eV check in Update. Turns off both robots, unpauses, and fades in
	/// the EnergyDiff display that Start hid.
	/// </summary>
	void RightEnergy(){
		Move (speechBubble, new Vector3 (pd.xmin, robot1.transform.position.y + sbHeight + 3.1f, 1.66f), .5f);
		tutText.text = "Correct! We need the energy difference between these two energy levels. \n3 - 1  = 2 eV. ";
		continueText.text = "(Press Space to Continue)";
		robot1.GetComponent<RoboController>().enable = false;
		robot2.GetComponent<RoboController>().enable = false;
		pause = false;
		fadeHandler.FadeIn (GameObject.Find ("EnergyDiff"));
	}

	/// <summary>
	/// Step 12. Gives control back to the robots and pauses until Update sees the light running
	/// with the slider at 2 eV.
	/// </summary>
	void LampShine(){
		Move (speechBubble, new Vector3 (lampPost.transform.position.x - 1, lampPost.transform.position.y + sbHeight + 1.1f, 1.66f), .5f);
		tutText.text = "Keep the slider at 2 eV. Find a way up to the lamp's string and press the 'Down' or 'S' key to shine light.";
		continueText.text = "(Use keys to move)";
		robot1.GetComponent<RoboController> ().enable = true;
		robot2.GetComponent<RoboController> ().enable = true;
		pause = true;
		waitToShineLight2 = true;
	}

	/// <summary>
	/// Waits one second after the light starts, then runs the next step (EnergyChange). During the
	/// delay pause stays true and waitToShineLight2 is already false, so Update neither advances
	/// nor restarts this coroutine.
	/// </summary>
	IEnumerator WaitForLight(){
		yield return new WaitForSeconds (1);
		s [sCounter] ();
		sCounter++;
	}

	/// <summary>
	/// Unpauses, so from here the remaining steps advance through ActionManager.
	/// </summary>
	void EnergyChange(){
		Move (speechBubble, new Vector3 (pd.xmax, robot1.transform.position.y + sbHeight + 3.2f, 1.66f), .5f);
		tutText.text = "Fantastic! The electron now has 3 eV!";
		continueText.text = "(Press Space to Continue)";
		robot1.GetComponent<RoboController> ().enable = false;
		robot2.GetComponent<RoboController> ().enable = false;
		pause = false;
	}

	void ProbChange(){
		Move (speechBubble, new Vector3 ((pd.xmin + pd.xmax) / 2, enemyBot.transform.position.y + sbHeight + 1.5f, 1.66f), .5f);
		tutText.text = "The probability curve also changed its shape. Now shock the enemy bot!";
		continueText.text = "(Press Space to Continue)";
	}

	/// <summary>
	/// Last step. Returns control to both robots, fades out the bubble, empties both texts, and
	/// activates the door that Start deactivated.
	/// </summary>
	void Exit(){
		robot1.GetComponent<RoboController> ().enable = true;
		robot2.GetComponent<RoboController> ().enable = true;
		fadeHandler.FadeOut (speechBubble);
		tutText.text = string.Empty;
		continueText.text = string.Empty;

		door.SetActive (true);

	}


}
