/*
 * Tests menu, scene-key, title, pause, part-selection, tank and networked-robot components by
 * loading scenes on the simulated host and checking the active build index after a given number of
 * steps. Open loads a scene and steps once, Menu builds a hidden animated panel together with a
 * LevelManager, and Label makes a text element. LevelManager.currentLevel and the private static
 * multi flag keep their values between tests, so the tests that depend on them set them first.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest {
	/// <summary>
	/// Static, so it is read and written with a null target.
	/// </summary>
	static readonly FieldInfo Multi = typeof(LevelManager).GetField("multi", BindingFlags.NonPublic | BindingFlags.Static);
	static int Scene => SceneManager.GetActiveScene().buildIndex;

	static void Open(int index) { SceneManager.LoadScene(index); Host.Step(); }

	static void Press(KeyCode key) { Host.Press(key); Host.Step(); }

	static LevelManager Menu() {
		// The panel renderer starts disabled; J1 expects the fade-in to enable it.
		Add<SpriteRenderer>("Panel").enabled = false;
		Find("Panel").AddComponent<Animator>();
		return Add<LevelManager>("LevelManager");
	}

	static Text Label(string name, string text, GameObject parent = null) { Text t = Add<Text>(name, parent); t.text = text; return t; }

	// J1: the menu fades in with the level; a choice fades out and loads a second later.
	[Fact]
	public void J1_MenuChoiceLoadsNextSceneASecondLater() {
		// currentLevel 3 should appear as "Level 3".
		LevelManager.currentLevel = 3;
		Open(2);
		LevelManager menu = Menu();
		Text level = Label("LevelNumber", "");
		Host.Step();
		Animator panel = Find("Panel").GetComponent<Animator>();
		Assert.True(panel.GetComponent<SpriteRenderer>().enabled && panel.GetBool("fadeIn"));
		Assert.Equal("Level 3", level.text);
		menu.StartSinglePlayer();
		Assert.True(panel.GetBool("fadeOut"));
		// After 45 frames the scene has not changed; by 55 frames it has.
		Host.Step(45);
		Assert.Equal(2, Scene);
		Host.Step(10);
		Assert.Equal(3, Scene);
		NoErrors();
	}

	// levelSelect counts from here in single player, from the "end" scene (else 0) in multi; the start buttons set the mode.
	[Theory]
	[InlineData(false, true, 5), InlineData(true, true, 12), InlineData(true, false, 2)]
	public void J1_LevelSelectCountsFromHereOrFromEnd(bool multiPlayer, bool endScene, int expected) {
		// Twenty scenes named Level0 to Level19, except that index 10 is named "end" when endScene
		// is set.
		Host.Scenes = Enumerable.Range(0, 20).Select(i => i == 10 && endScene ? "end" : "Level" + i).ToArray();
		// Each load gets a fresh menu, so the LevelManager is looked up again after every scene
		// change.
		Host.SceneLoaded = i => Menu();
		// The flag is set to the opposite of the wanted mode, so the start button itself must set
		// it.
		Multi.SetValue(null, !multiPlayer);
		Open(2);
		Host.Step();
		LevelManager menu = Find("LevelManager").GetComponent<LevelManager>();
		if (multiPlayer) menu.StartMultiPlayer(); else menu.StartSinglePlayer();
		Host.Step(55);
		Assert.Equal(3, Scene);
		// The button text "2" selects level 2. Single player counts from scene 3 and gives 5;
		// multi counts from "end" at 10 and gives 12, or from 0 and gives 2.
		Find("LevelManager").GetComponent<LevelManager>().levelSelect(Label("ButtonText", "2"));
		Host.Step(55);
		Assert.Equal(expected, Scene);
		Assert.Equal(2, LevelManager.currentLevel);
		NoErrors();
	}

	[Theory]
	[InlineData("Home", 0), InlineData("Back", 4), InlineData("Exit", 5)]
	public void J1_HomeBackAndExit(string handler, int expected) {
		Open(5);
		LevelManager menu = Menu();
		Host.Step();
		// The handler is invoked by name from scene 5: Home gives 0, Back gives 4, and Exit stays
		// at 5 and quits.
		typeof(LevelManager).GetMethod(handler).Invoke(menu, null);
		Host.Step(55);
		Assert.Equal(expected, Scene);
		Assert.Equal(handler == "Exit", Host.QuitCalled);
	}

	// Fixed keys, and = / - stepping one scene; = never goes past 22.
	[Theory]
	[InlineData(KeyCode.BackQuote, 5, 0), InlineData(KeyCode.Alpha1, 5, 1), InlineData(KeyCode.Alpha2, 5, 3)]
	[InlineData(KeyCode.Alpha3, 5, 6), InlineData(KeyCode.Alpha4, 5, 11), InlineData(KeyCode.Alpha5, 5, 13)]
	[InlineData(KeyCode.Alpha6, 5, 16), InlineData(KeyCode.Alpha7, 5, 20), InlineData(KeyCode.Alpha8, 5, 21)]
	[InlineData(KeyCode.Equals, 21, 22), InlineData(KeyCode.Equals, 22, 22), InlineData(KeyCode.Minus, 1, 0)]
	public void J1_SceneKeys(KeyCode key, int from, int expected) {
		Open(from);
		Add<SceneController>("SceneController");
		Host.Step();
		Press(key);
		Assert.Equal(expected, Scene);
	}

	// Title: the overlay clears, comes back, the next scene loads; an OverlayManager clears itself.
	[Fact]
	public void J1_TitleFadesThenLoadsNext() {
		Add<FadeObjectInOut>("FadeHandler");
		SpriteRenderer overlay = Add<SpriteRenderer>("Overlay");
		SpriteRenderer memory = Add<SpriteRenderer>("Memory", tag: "Memory");
		SpriteRenderer curtain = Add<SpriteRenderer>("Curtain");
		curtain.gameObject.AddComponent<OverlayManager>();
		Add<PartManager>("PartManager");
		// At 30 frames the curtain is clear, at 100 the overlay and memory are clear, at 170 the
		// overlay is back with scene 0 still active, and at 180 scene 1 is loaded.
		Host.Step(30);
		Assert.Equal(0f, curtain.color.a);
		Host.Step(70);
		Assert.Equal((0f, 0f), (overlay.color.a, memory.color.a));
		Host.Step(70);
		Assert.True(overlay.color.a > 0.9f);
		Assert.Equal(0, Scene);
		Host.Step(10);
		Assert.Equal(1, Scene);
		NoErrors();
	}

	// J2: Escape opens and closes the menu, Help shows the help screen, J hides the buttons.
	[Fact]
	public void J2_EscapeTogglesPauseMenu() {
		SpriteRenderer helpScreen = Add<SpriteRenderer>("Help Screen");
		helpScreen.enabled = false;
		GameObject canvas = Make("Canvas");
		string[] menu = { "Help", "Level Select", "Home", "Exit" };
		// Pause and the four menu buttons are each tagged Button, with an Image and a ButtonText
		// label.
		foreach (string name in menu.Prepend("Pause")) {
			Make(name, canvas, tag: "Button").AddComponent<Image>();
			Label("ButtonText", name, Find(name));
		}
		UIButtonsScript ui = canvas.AddComponent<UIButtonsScript>();
		Image pause = Find("Pause").GetComponent<Image>();
		Text pauseLabel = pause.transform.Find("ButtonText").GetComponent<Text>();
		// Checks only the four menu buttons; Pause stays visible.
		bool Shown(bool on) => menu.All(n => canvas.transform.Find(n).gameObject.activeSelf == on);
		Host.Step();
		Assert.True(Shown(false));

		Press(KeyCode.Escape);
		Assert.True(Shown(true));
		// While the menu is open, the pause button shows the play sprite and label; closing it
		// restores them.
		Assert.Equal(("play", "Play"), (pause.sprite.name, pauseLabel.text));
		Press(KeyCode.Escape);
		Assert.True(Shown(false));
		Assert.Equal(("pause", "Pause"), (pause.sprite.name, pauseLabel.text));

		ui.Help();
		Assert.Equal((true, "Help Screen 0"), (helpScreen.enabled, helpScreen.sprite.name));
		ui.Help();
		Assert.False(helpScreen.enabled);

		Press(KeyCode.Escape);
		Press(KeyCode.J);
		Assert.True(Shown(false));
		NoErrors();
	}

	// J3: the bottom part cycles both ways with wrap; Return loads scene 2, keeping the choice.
	[Fact]
	public void J3_BottomTogglesWrapAndReturnLoadsScene2() {
		foreach (string name in new[] { "RoboTopSide", "RoboBottomSide", "RoboArmsSide", "TopDisplay", "BottomDisplay", "ArmsDisplay" })
			Add<SpriteRenderer>(name);
		RoboParts parts = Add<RoboParts>("RoboParts");
		SpriteRenderer side = Find("RoboBottomSide").GetComponent<SpriteRenderer>();
		SpriteRenderer front = Find("BottomDisplay").GetComponent<SpriteRenderer>();
		Host.Step();
		Assert.Equal(("0", "0", "0"), (side.sprite.name, front.sprite.name, parts.RoboBottomSideMemory?.name));
		// Left from part 0 wraps to 2; two presses to the right go from 2 to 0 and then to 1.
		parts.BottomToggleLeft();
		Assert.Equal(("2", "2"), (side.sprite.name, front.sprite.name));
		parts.BottomToggleRight();
		parts.BottomToggleRight();
		Assert.Equal(("1", "1", "1"), (side.sprite.name, front.sprite.name, parts.RoboBottomSideMemory.name));

		Press(KeyCode.Return);
		Assert.Equal(2, Scene);
		// RoboParts outlives the scene load, so the chosen part is kept.
		Assert.True(Find("RoboParts") != null);
		NoErrors();
	}

	// Tank outline 1 × 2 at x 0.5–1.5 on the floor, robot at x -2.
	static (TankFill, RoboController) TankScene(float capacity) {
		Open(8);
		Add<FadeObjectInOut>("FadeHandler");
		// A 20-wide floor at y -3 that the robot walks on.
		Add<BoxCollider2D>("Floor", y: -3, tag: "Floor").size = new Vector2(20, 1);
		foreach (string name in new[] { "EnergyLevelsObj", "ProbDenseObj", "ShadedArea" }) Make(name);
		Add<TextMesh>("TankFilledText");
		Add<TextMesh>("TankCapacityText");
		GameObject tank = Make("Tank", x: 1, y: -1.5f);
		tank.AddComponent<SpriteRenderer>().sprite = MeasurementLevel.Blank(100, 200);
		tank.AddComponent<BoxCollider2D>();
		tank.AddComponent<TankScript>();
		Add<LineRenderer>("TankFill", tank).positionCount = 2;
		TankFill fill = Find("TankFill").AddComponent<TankFill>();
		fill.capacity = capacity;
		RoboController robot = MeasurementLevel.Robot(x: -2);
		Host.Step();
		return (fill, robot);
	}

	// J17: each walk into the tank pours the robot's fill in; filling it loads the next scene.
	[Fact]
	public void J17_RobotPoursFillUntilTankLoadsNextScene() {
		var (tank, robot) = TankScene(2);
		LineRenderer line = tank.GetComponent<LineRenderer>();
		// One unit poured into capacity 2 gives a line height of 0.9173, with no scene change.
		robot.changeRoboFillToValue(1);
		Play(80, KeyCode.RightArrow);
		Assert.Equal((1f, 0f), (tank.filled, robot.roboFill));
		Assert.Equal("1eV", Find("TankFilledText").GetComponent<TextMesh>().text);
		Assert.Equal(0.9173f, line.GetPosition(1).y, 3);
		Assert.Equal(8, Scene);

		// Walking back, refilling and walking in again brings the tank to 2, its capacity, which
		// loads scene 9.
		Play(30, KeyCode.LeftArrow);
		robot.changeRoboFillToValue(1);
		Play(80, KeyCode.RightArrow);
		Assert.Equal((2f, 9), (tank.filled, Scene));
		NoErrors();
	}

	// Overfill clamps to capacity, which counts as full.
	[Fact]
	public void J17_OverfillClampsToCapacityAndCompletes() {
		var (tank, robot) = TankScene(0.5f);
		// Pouring 1 into capacity 0.5 clamps at 0.5.
		robot.changeRoboFillToValue(1);
		Play(80, KeyCode.RightArrow);
		Assert.Equal((0.5f, 9), (tank.filled, Scene));
	}

	// J20: only the local player's robot turns and slides with the arrows.
	[Theory]
	[InlineData(true), InlineData(false)]
	public void J20_LocalPlayerTurnsAndMoves(bool local) {
		GameObject bot = Make("NetRobot");
		// Starts red; only a local player is turned white.
		bot.AddComponent<SpriteRenderer>().color = Color.red;
		RoboControllerMulti player = bot.AddComponent<RoboControllerMulti>();
		if (local) Host.MakeLocalPlayer(player);
		Host.Step();
		Assert.Equal(local ? Color.white : Color.red, bot.GetComponent<SpriteRenderer>().color);
		Play(30, KeyCode.RightArrow);
		float right = bot.transform.position.x;
		Play(60, KeyCode.LeftArrow);
		// A local robot faces 180 after walking left and ends more than 1 left of where it stopped
		// walking right; a non-local robot stays at x 0.
		Assert.Equal(local ? 180 : 0, bot.transform.eulerAngles.y, 1);
		Assert.Equal(local, right > 1 && bot.transform.position.x < right - 1);
		Assert.True(local || right == 0 && bot.transform.position.x == 0);
		NoErrors();
	}
}
