/*
 * Scene tests for the energy levels: the light string and spectrum slider, the level managers and
 * tutorial lessons, the switch shared by two robots, and the spectrum greyed by the battery. Lab
 * builds the measurement level with a light corner, optional custom levels and an optional second
 * robot. Lesson adds the tutorial scenery, a lure enemy and optional signs on top of Lab, and
 * returns the object to which each test adds the manager under test. Tests then move robots with
 * WalkTo, press keys, and read state through short accessors that look objects up by name on every
 * call. Lesson progress is mostly checked by the prefix of the tutorial text.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class EnergyTests : SceneTest {
	/// <summary>
	/// Four level energies in eV, also the set that EnergyLevels1_TutManager is expected to
	/// install.
	/// </summary>
	static readonly float[] EL1 = { .5f, 2.2f, 4.3f, 7.7f };

	static BoxCollider2D Box(GameObject go, float w, float h, bool trigger = false) {
		var b = go.AddComponent<BoxCollider2D>();
		b.size = new Vector2(w, h);
		b.isTrigger = trigger;
		return b;
	}

	/// The measurement level (robot at x -4.5, lever at -2) with the light corner: string at -3.5, spectrum over
	/// "Side Platform1" from x 1 to 5 (800 to 350 nm), slider at 3. Two robots: switch plate at 0, Robot2 (A/D/S) at 1.5.
	static void Lab(float[] levels = null, bool two = false) {
		MeasurementLevel.Build().tag = "Player";
		// The custom levels go onto the EnergyLevels found by name after the level is built.
		if (levels != null) { Levels.customizeLevels = true; Levels.custom_levels = levels; }
		var tex = new Texture2D(400, 4);
		// Red rises as x/400 and blue falls as 1 - x/400 across the columns. At 100 pixels per
		// unit the 400-pixel sprite centred at 3 spans x 1 to 5, so world x maps to column 100·(x
		// - 1): for example x 1.6 gives column 60 and red 0.15.
		for (int x = 0; x < 400; x++) for (int y = 0; y < 4; y++) tex.SetPixel(x, y, new Color(x / 400f, .5f, 1 - x / 400f));
		var spectrum = Add<SpriteRenderer>("Spectrum", x: 3, y: -1);
		spectrum.sprite = Sprite.Create(tex, new Rect(0, 0, 400, 4), new Vector2(.5f, .5f));
		spectrum.gameObject.AddComponent<Spectrum>();
		Box(Make("Side Platform1", x: 3, y: -2.55f), 4, .1f);
		Add<SpriteRenderer>("Slider", x: 3, y: -1).gameObject.AddComponent<Slider>();
		Add<SpriteRenderer>("Light");
		Add<SpriteRenderer>("ShineButton", y: 4).gameObject.AddComponent<ShineButton>();
		Add<TextMesh>("LightEnergyText");
		Add<TextMesh>("E =");
		var str = Add<Animator>("LightString", x: -3.5f, y: -2.2f).gameObject;
		Box(str, .3f, .6f, true);
		str.AddComponent<LightString>();
		Add<Animator>("Excitation", x: 4.5f).gameObject.AddComponent<SpriteRenderer>().sprite = MeasurementLevel.Blank(20, 50);
		if (!two) return;
		var sw = Add<Animator>("SpectrumSwitch", y: -2.55f).gameObject;
		Box(sw, .6f, .1f);
		sw.AddComponent<SpectrumSwitch>();
		MeasurementLevel.Robot("Robot2", 1.5f, 2, 1).tag = "Player";
	}

	/// Lab plus bubble, texts, lamps, labels, signs, and the lure enemy at x 3.5 on a platform over the whole well at y 1
	/// (every measurement lands on it). The robot has no detector (nothing is caught). Returns "TutorialManager".
	static GameObject Lesson(string platform, bool two = false, bool signs = false) {
		Lab(two: two);
		Find("Robot").GetComponent<RoboController>().roboType = 1;
		Add<SpriteRenderer>("Speech_bubble", y: 3).sprite = MeasurementLevel.Blank(200, 100);
		Add<Text>("TutTextBox");
		Add<Text>("PressSpace");
		var line = Add<LineRenderer>(platform, y: 1, tag: "Platform");
		line.SetPosition(0, new Vector3(-3.8f, 1));
		line.SetPosition(1, new Vector3(4.1f, 1));
		Box(line.gameObject, 10.5f, .1f).offset = new Vector2(.25f, 0);
		line.gameObject.AddComponent<PlatformScript>();
		var lure = Add<SpriteRenderer>("EnemyBotLure").gameObject;
		// The bottom's 0.4-high box centred at 1.25 has its lower edge at 1.05. That is the top
		// edge of the 0.1-high platform box at 1, so the lure starts resting on it.
		var bottom = Add<Rigidbody2D>("EnemySideBottomCollider", lure, 3.5f, 1.25f).gameObject;
		bottom.AddComponent<SpriteRenderer>();
		Box(bottom, .5f, .4f);
		foreach (string n in new[] { "Armor", "EnemySideTop", "EnemyHealthMeter", "EnemyStunObject", "EnemyShockObject", "DizzyStars" })
			Add<SpriteRenderer>(n, lure, 3.5f, 1.8f).gameObject.AddComponent<Animator>();
		Add<TextMesh>("Armor Value", lure);
		lure.AddComponent<EnemyBotLure>();
		foreach (string n in new[] { "Lamp Post", "Lamp Post Single", "Lamp Post Single Player", "Lamp Post2", "Lamp", "EnergyDiff", "Door", "ArrowGap" })
			Add<SpriteRenderer>(n, x: -3.5f, y: -1);
		Add<Text>("Lamp Label", tag: "Label");
		var area = Add<MeshFilter>("ShadedArea2").gameObject;
		area.AddComponent<MeshRenderer>();
		area.AddComponent<MeshTest>();
		// Signs sit at y -2.2 with 0.2 by 0.6 trigger boxes, spread from -4.6 to 2 along the
		// robot's path.
		if (signs)
			foreach (var (n, x) in new[] { ("Sign 0", -4.6f), ("Sign 1", -3f), ("Sign 1a", -1f), ("Sign 2", 1f), ("Sign 3", 2f) }) {
				var sign = Add<SpriteRenderer>(n, x: x, y: -2.2f, tag: "Sign").gameObject;
				Box(sign, .2f, .6f, true);
				sign.AddComponent<FadeObjectInOut>();
				Add<Animator>("Speech_bubble", sign);
				sign.AddComponent<SignScript>();
			}
		return Add<FadeObjectInOut>("TutorialManager").gameObject;
	}

	/// <summary>
	/// Each accessor finds its object by name on every call, so it also sees objects that a manager
	/// creates or replaces later.
	/// </summary>
	static Transform Bottom(string robot = "Robot") => Find(robot).transform.Find("RoboBottom");
	static EnergyLevels Levels => Find("EnergyLevelsObj").GetComponent<EnergyLevels>();
	static Slider Sl => Find("Slider").GetComponent<Slider>();
	static EnemyBotLure Enemy => Find("EnemyBotLure").GetComponent<EnemyBotLure>();
	static string Tut => Find("TutTextBox").GetComponent<Text>().text;
	static float Alpha(string name) => Find(name).GetComponent<SpriteRenderer>().color.a;
	static SignScript Sign(string name) => Find(name).GetComponent<SignScript>();
	/// <summary>
	/// Reads the y of the first 105 points of the ProbDenseObj line. Comparing two such arrays
	/// shows whether the drawn curve changed.
	/// </summary>
	static float[] Density() => Enumerable.Range(0, 105).Select(i => Find("ProbDenseObj").GetComponent<LineRenderer>().GetPosition(i).y).ToArray();

	/// <summary>
	/// Compares the five enemy settings as one tuple, so a failure prints all of them together.
	/// </summary>
	static void EnemyIs(int health, float range, float speed, float armour, float stun) =>
		Assert.Equal((health, range, speed, armour, stun), (Enemy.health, Enemy.range, Enemy.speed, Enemy.armorEnergy, Enemy.stunPeriod));

	/// <summary>
	/// Replaces the sign's enter event with one that holds only the given action.
	/// </summary>
	static void OnEnter(string sign, UnityAction action) {
		Sign(sign).triggerEventsEnter = new UnityEvent();
		Sign(sign).triggerEventsEnter.AddListener(action);
	}

	/// Walks the robot (with the extra keys held) until its bottom reaches x.
	static void WalkTo(float x, string robot = "Robot", params KeyCode[] also) {
		// The direction is fixed at the start. The loop ends once the bottom crosses x, when the
		// comparison flips, or after 400 frames, without asserting that x was reached. Robot uses
		// the arrow keys, and any other robot uses A and D.
		bool right = Bottom(robot).position.x < x;
		KeyCode[] keys = also.Append(robot == "Robot" ? (right ? KeyCode.RightArrow : KeyCode.LeftArrow) : (right ? KeyCode.D : KeyCode.A)).ToArray();
		Host.Hold(keys);
		for (int i = 0; i < 400 && Bottom(robot).position.x < x == right; i++) Host.Step();
		Host.Release(keys);
	}

	static void Press(KeyCode key, int frames = 5) { Host.Press(key); Host.Step(frames); }
	/// <summary>
	/// Presses Space the given number of times, stepping 2 frames after each press.
	/// </summary>
	static void Space(int times = 1) { for (int i = 0; i < times; i++) Press(KeyCode.Space, 2); }

	[Fact]
	public void J18_SliderFollowsTheRobotAndOnlyTheGapEnergyRaisesTheLevel() {
		Lab(EL1);
		Host.Step();
		float[] ground = Density();
		// Walking to -3.6 brings the bottom to the light string at -3.5.
		WalkTo(-3.6f);
		Press(KeyCode.DownArrow, 50);
		Assert.True(Find("LightString").GetComponent<Animator>().GetBool("pull"));
		// At 2.2 eV the pull changes nothing. The only gap up from level 0 (0.5) within reach is
		// 1.7 to 2.2, so E and the curve stay put.
		Assert.Equal((0, 2.2f), (Levels.E, Sl.energy));
		Assert.Equal(ground, Density());
		WalkTo(1.1f);
		// Holding Down while walking from 1.1 to 1.6 drags the slider along with the bottom.
		WalkTo(1.6f, "Robot", KeyCode.DownArrow);
		float x = Bottom().position.x;
		Assert.Equal(x, Sl.transform.position.x, 3);
		// The wavelength falls 112.5 nm per unit from 800 at x 1 to 350 at x 5, 450 nm over 4
		// units. For example, x 1.6 gives 732.5.
		Assert.Equal(800 - 112.5f * (x - 1), Sl.lambda, .01);
		Assert.Equal((1.7f, "1.7 eV"), (Sl.energy, Find("LightEnergyText").GetComponent<TextMesh>().text));
		Assert.Equal(Mathf.FloorToInt(100 * (x - 1)) / 400f, Find("Light").GetComponent<SpriteRenderer>().color.r, 3);
		Assert.Equal(Find("Light").GetComponent<SpriteRenderer>().color, Find("ShineButton").GetComponent<SpriteRenderer>().color);

		// Now 1.7 eV matches the gap from 0.5 to 2.2, so E rises to 1. Excitation moves to the
		// midpoint of the two levels, 1.35, and level 1's line turns blue.
		WalkTo(-3.6f);
		Press(KeyCode.DownArrow, 50);
		Assert.Equal(1, Levels.E);
		Assert.NotEqual(ground, Density());
		Assert.Equal(Color.blue, Find("EnergyLevel 1").GetComponent<LineRenderer>().startColor);
		Assert.Equal((2.2f + .5f) / 2, Find("Excitation").transform.position.y, 3);
		NoErrors();
	}

	[Fact]
	public void J26_EnergyIntro_SignsFollowTheMeasurementAndTheLight() {
		var tm = Lesson("Platform2", signs: true).AddComponent<EnergyIntro_Tut>();
		// The signs' enter events call the manager's methods directly.
		OnEnter("Sign 1", tm.ShowSecondSign);
		OnEnter("Sign 1a", tm.LampShow);
		Host.Step(5);
		EnemyIs(2, 0f, 1.3f, 3f, 300f);
		foreach (string n in new[] { "Sign 1", "Sign 1a", "Sign 2", "Sign 3", "Lamp Post Single" }) Assert.Equal(0f, Alpha(n));
		// Walking to -2.4 and pressing Down measures at the lever, which brings Sign 1 up at full
		// alpha.
		WalkTo(-2.4f);
		Press(KeyCode.DownArrow, 30);
		Assert.True(!Sign("Sign 1").signDisabled && Alpha("Sign 1") == 1);
		WalkTo(-2.9f);
		Assert.False(Sign("Sign 1a").signDisabled);
		WalkTo(-1.3f);
		Host.Step(100);
		Assert.Equal((false, 1f, "Lamp"), (Sign("Sign 2").signDisabled, Alpha("Lamp Post Single"), Find("Lamp Label").GetComponent<Text>().text));
		// Pulling the light string ends the early signs: all three are disabled and faded, and the
		// lamp label is emptied.
		WalkTo(-3.6f);
		Press(KeyCode.DownArrow, 60);
		Assert.True(!Sign("Sign 3").signDisabled && Alpha("Sign 3") == 1);
		foreach (string n in new[] { "Sign 1", "Sign 1a", "Sign 2" }) Assert.True(Sign(n).signDisabled && Alpha(n) == 0);
		Assert.Equal("", Find("Lamp Label").GetComponent<Text>().text);
		NoErrors();
	}

	[Fact]
	public void J26_EnergyIntro2_SpectrumComesWithTheLightAndThreeEvEndsIt() {
		var tm = Lesson("Platform2", two: true, signs: true).AddComponent<EnergyIntro2>();
		OnEnter("Sign 0", tm.ColorIntro2);
		Host.Step(60);
		Assert.Equal(4f, Enemy.armorEnergy);
		foreach (string n in new[] { "Sign 0", "Sign 3", "Spectrum", "Slider", "ArrowGap" }) Assert.Equal(0f, Alpha(n));
		WalkTo(-3.6f);
		Press(KeyCode.DownArrow);
		Assert.False(Sign("Sign 0").signDisabled);
		WalkTo(-4.3f);
		Host.Step(60);
		// Walking to the far left makes the spectrum fade in and readies the switch.
		Assert.True(Alpha("Spectrum") == 1 && !Find("SpectrumSwitch").GetComponent<SpectrumSwitch>().notReady);
		// Stopping at -0.05 puts the first robot on the 0.6-wide switch plate at 0. Robot2 then
		// drags the slider to x 4.4, which must read 3 eV.
		WalkTo(-.05f);
		WalkTo(4.4f, "Robot2");
		Assert.Equal(3f, Sl.energy);
		WalkTo(-3.6f);
		Press(KeyCode.DownArrow, 30);
		Assert.False(Sign("Sign 3").signDisabled);
		Assert.True(Sign("Sign 0").signDisabled && Sign("Sign 2").signDisabled);
		Assert.Equal(0f, Alpha("ArrowGap"));
		NoErrors();
	}

	[Fact]
	public void J27_LessonRunsToTheLampStepAndWaitsThere() {
		Lesson("Platform2").AddComponent<EnergyLevels1_TutManager>();
		Host.Step();
		EnemyIs(2, 3f, 1.4f, 2f, 6f);
		Assert.Equal(EL1, Levels.energy_set);
		Assert.Equal(0f, Alpha("Lamp Post Single Player"));
		Space(3);
		Assert.StartsWith("Let's see", Tut);
		WalkTo(-2.4f);
		// The lure's armour of 2 eV is above level 0's 0.5, so the measurement fails to shock it
		// and the text moves on to "It seems".
		Press(KeyCode.DownArrow);
		Assert.True(Enemy.shockFail);
		Assert.Equal(2, Enemy.health);
		Assert.StartsWith("It seems", Tut);
		Space(3);
		Host.Step(50);
		Assert.Equal(1f, Alpha("Lamp Post Single Player"));
		Assert.StartsWith("This lamp", Tut);
		// LampEntry2 waits for RoboController.holdingSlider, which nothing sets: string, spectrum and Space leave it.
		WalkTo(-3.6f);
		Press(KeyCode.DownArrow);
		// Dragging the slider with Down held still leaves the lesson at the lamp step, as the
		// comment above explains.
		WalkTo(2, "Robot", KeyCode.DownArrow);
		Space(2);
		Assert.StartsWith("This lamp", Tut);
		NoErrors();
	}

	[Fact]
	public void J28_OneRobotOnTheSwitchTheOtherTunesAndTheElectronRises() {
		Lesson("Platform3", two: true).AddComponent<EnergyLevels_Mult1_TutManager>();
		Host.Step();
		EnemyIs(2, 3f, 1.4f, 3f, 1.2f);
		Assert.Equal(new[] { 1f, 3 }, Levels.energy_set);
		Assert.Null(Find("Door"));
		Assert.Equal(0f, Alpha("Lamp Post2"));
		WalkTo(-2.4f);
		Press(KeyCode.DownArrow);
		Assert.StartsWith("Oh, it looks", Tut);
		Space(6);
		Assert.StartsWith("To activate", Tut);
		WalkTo(-.05f);
		// The first robot on the switch presses the slider, with Robot2's bottom as its contact.
		Assert.True(Sl.pressed && Sl.contactRoboBottom == Bottom("Robot2").gameObject);
		Assert.StartsWith("Now the other", Tut);
		Space(3);
		Assert.StartsWith("Nope", Tut);
		WalkTo(2.6f, "Robot2");
		// The slider follows Robot2 to its x and reads 2 eV there.
		Assert.Equal((Bottom("Robot2").position.x, 2f), (Sl.transform.position.x, Sl.energy));
		Space(2);
		Assert.StartsWith("Keep the slider", Tut);
		WalkTo(-3.6f);
		// Leaving the switch releases the slider but keeps its energy. The pull at 2 eV, the gap
		// from 1 to 3, lifts E to 1.
		Assert.False(Sl.pressed);
		Press(KeyCode.DownArrow, 55);
		Assert.Equal((1, "Fantastic! The electron now has 3 eV!"), (Levels.E, Tut));
		Space(2);
		Assert.NotNull(Find("Door"));
		Assert.Equal("", Tut);
		NoErrors();
	}

	[Fact]
	public void J28_MultiVarLessonWaitsForSupportAtTheSliderStep() {
		Lesson("Platform3", two: true).AddComponent<EnergyLevelsMultiVar_Tut>();
		Host.Step();
		Assert.Equal(new[] { 1f, 2.7f }, Levels.energy_set);
		// Level 0's line starts hidden and appears at the second Space after the first
		// measurement.
		Assert.False(Find("EnergyLevel 0").GetComponent<LineRenderer>().enabled);
		WalkTo(-2.4f);
		Press(KeyCode.DownArrow);
		Assert.StartsWith("Uh-oh", Tut);
		Space(2);
		Assert.True(Find("EnergyLevel 0").GetComponent<LineRenderer>().enabled);
		Space(5);
		WalkTo(-3.6f);
		Press(KeyCode.DownArrow, 55);
		Assert.StartsWith("Great job!", Tut);
		Space(5);
		Assert.StartsWith("To reach", Tut);
		// Slider waits for RoboController.support, which nothing sets: the switch and Space leave it.
		WalkTo(-.05f);
		Space();
		Assert.StartsWith("To reach", Tut);
		NoErrors();
	}

	/// Each manager's level: its enemy and levels; light within the spectrum lifts the electron to the armour.
	[Theory]
	[InlineData(typeof(EnergyLevels2_Manager), false, 2, 7f, 1.4f, 4f, 6f, new[] { 1, 3.2f, 4.9f, 7.5f }, new[] { 2.2f, 1.7f })]
	[InlineData(typeof(EnergyLevels3_Manager), false, 3, 6f, 1.5f, 4f, 6f, new[] { .5f, 1.1f, 3.1f, 5 }, new[] { 2.6f, 1.9f })]
	[InlineData(typeof(EnergyLevels4_Manager), false, 4, 7f, 1.6f, 5f, 6f, new[] { .3f, 3.5f, 4.2f, 5.3f }, new[] { 3.2f, 1.8f })]
	[InlineData(typeof(EnergyLevels2_Mult_Manager), true, 2, 6f, 1.4f, 6f, 1.5f, new[] { 2, 3.7f, 6 }, new[] { 1.7f, 2.3f })]
	[InlineData(typeof(EnergyLevels3_Mult_Manager), true, 3, 4f, 1.5f, 4.9f, 1.5f, new[] { .5f, 1.1f, 3.1f, 5 }, new[] { 2.6f, 1.9f })]
	[InlineData(typeof(EnergyLevels4_Mult_Manager), true, 4, 4f, 1.6f, 5f, 2f, new[] { .3f, 3.5f, 4.2f, 5.3f }, new[] { 3.2f, 1.8f })]
	public void Managers_SetTheLevelAndLightReachesTheArmour(Type manager, bool two, int health, float range, float speed, float armour, float stun, float[] levels, float[] photons) {
		// AddComponent is called by reflection with the manager type from the data, on the object
		// Lesson returns.
		typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(manager).Invoke(Lesson("Platform2", two), null);
		Host.Step(2);
		EnemyIs(health, range, speed, armour, stun);
		Assert.Equal(levels, Levels.energy_set);
		Assert.Equal(levels.Length, Levels.num_elevel);
		// The armour text is the armour value followed by " eV", for example "4.9 eV".
		Assert.Equal(armour + " eV", Find("Armor Value").GetComponent<TextMesh>().text);
		Assert.True(Find("Robot").GetComponent<RoboController>().shiftEnemyOnDeath);
		WalkTo(-3.6f);
		// Each photon is set on the slider and the string pulled. For levels 1, 3.2, 4.9, 7.5,
		// photons 2.2 then 1.7 climb from 1 to 3.2 to 4.9.
		foreach (float p in photons) { Sl.energy = p; Press(KeyCode.DownArrow, 50); }
		// Expects E at the first level at or above the armour. In that example, armour 4 gives
		// index 2, so the next measurement at the lever shocks the lure.
		Assert.Equal(Array.FindIndex(levels, l => l >= armour), Levels.E);
		WalkTo(-2.4f);
		Press(KeyCode.DownArrow);
		Assert.Equal(health - 1, Enemy.health);
		NoErrors();
	}

	[Theory]
	[InlineData(new[] { .5f, 2.2f, 4.3f, 7.7f }, 0, 1.7f, 1)]
	[InlineData(new[] { .5f, 2.2f, 4.3f, 7.7f }, 0, 3.8f, 2)]
	[InlineData(new[] { .5f, 2.2f, 4.3f, 7.7f }, 1, 2.1f, 2)]
	[InlineData(new[] { .5f, 2.2f, 4.3f, 7.7f }, 1, 1.7f, 1)]
	[InlineData(new[] { 2f, 3.7f, 6f }, 0, 2.3f, 0)]
	public void CheckDifference_FirstLevelUpWithinATenth(float[] levels, int from, float photon, int to) {
		Lab(levels);
		Host.Step();
		Levels.E = from;
		Sl.energy = photon;
		Assert.Equal(to, Sl.checkDifference());
		Assert.Equal(to != from, Sl.excite);
	}

	[Theory]
	[InlineData(3f, 4.437f, 1f)]
	[InlineData(5f, 5f, 1f)]
	[InlineData(1f, 1f, .5f)]
	public void SpectrumLimiter_GreysWhatTheBatteryCannotPay(float filled, float limitX, float alpha) {
		Lab();
		var battery = Add<SpriteRenderer>("Battery").gameObject;
		Add<LineRenderer>("BatteryFill", battery).gameObject.AddComponent<BatteryFill>().filled = filled;
		var limiter = Add<MeshFilter>("SpectrumLimiter");
		limiter.gameObject.AddComponent<SpectrumLimiter>();
		Host.Step();
		Mesh mesh = limiter.mesh;
		Host.Step();
		// The mesh read after one step must be the same object a step later, so the limiter has to
		// reuse its mesh.
		Assert.Same(mesh, limiter.mesh);
		Assert.Equal(limitX, Sl.limitX, 2);
		// Vertex x values rounded to 3 places: two at the limit and two at x 5 bound the greyed
		// strip.
		Assert.Equal(new[] { limitX, limitX, 5, 5 }, limiter.mesh.vertices.Select(v => (float)Math.Round(v.x, 3)));
		Assert.All(new[] { "LightEnergyText", "E =" }, n => Assert.Equal(alpha, Find(n).GetComponent<TextMesh>().color.a));
		if (alpha < 1) {
			Assert.Equal(1f, Sl.transform.position.x);
			Assert.Equal("1.55 eV", Find("LightEnergyText").GetComponent<TextMesh>().text);
		}
		NoErrors();
	}
}
