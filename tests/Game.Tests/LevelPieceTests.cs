/*
 * Tests level components by assembling scenes from named game objects, stepping the simulated host
 * or holding arrow keys, then asserting on positions, fills, text and object names. The helpers
 * build pieces in the shape that components look up by child name: detectors from two end sprites
 * and a middle one, a battery outline with a label and a two-point fill line, an ally with an
 * animated arm, platforms drawn as lines with colliders, and a lure enemy with all its parts.
 * Lever and Density find their objects by name on each read, so they are used only after
 * MeasurementLevel.Build.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// Level pieces: the shaded area and catch (J9), the battery and tools (J14), detector pick-ups (J16, J22), the door,
/// the platforms and the ally at the lever.
public class LevelPieceTests : SceneTest {
	/// <summary>
	/// Creates a named object at (x, y), under parent if one is given, with a 10×10 blank sprite so
	/// that it has renderer bounds.
	/// </summary>
	static GameObject Sprite(string name, GameObject parent = null, float x = 0, float y = 0) {
		var go = Make(name, parent, x, y);
		go.AddComponent<SpriteRenderer>().sprite = MeasurementLevel.Blank(10, 10);
		return go;
	}

	/// <summary>
	/// The collider is sized and flagged before T is added, so T's own setup already finds it.
	/// </summary>
	static T Box<T>(GameObject go, float w, float h, bool trigger) where T : Component, new() {
		var box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(w, h);
		box.isTrigger = trigger;
		return go.AddComponent<T>();
	}

	// Makes d a detector of width 3: its two ends and the middle piece (those it lacks).
	static DetectorScript Detector(GameObject d) {
		// The ends sit at ±1.5, which gives Width 3, and parts that already exist are kept, so a
		// detector from a built level keeps its own pieces.
		foreach (var (part, px) in new[] { ("DetectorLeftEnd", -1.5f), ("DetectorRightEnd", 1.5f), ("DetectorMiddle", 0f) })
			if (d.transform.Find(part) == null) Sprite(part, d, px);
		return d.AddComponent<DetectorScript>();
	}

	/// <summary>
	/// World distance between the end pieces; for ends at -1.5 and 1.5 the result is 3.
	/// </summary>
	static float Width(GameObject d) =>
		d.transform.Find("DetectorRightEnd").position.x - d.transform.Find("DetectorLeftEnd").position.x;

	static AllyScript Ally() {
		GameObject ally = Make("AllyBot");
		Make("RoboArmTest", ally).AddComponent<Animator>();
		return ally.AddComponent<AllyScript>();
	}

	/// <summary>
	/// Battery outline at (5, 3) with a 40×200 sprite, a text label and a two-point fill line
	/// beneath it.
	/// </summary>
	static BatteryFill Battery(float capacity, float filled) {
		GameObject outline = Make("Battery", null, 5, 3);
		outline.AddComponent<SpriteRenderer>().sprite = MeasurementLevel.Blank(40, 200);
		Make("BatteryText", outline).AddComponent<TextMesh>();
		GameObject fill = Make("BatteryFill", outline);
		fill.AddComponent<LineRenderer>().positionCount = 2;
		var b = fill.AddComponent<BatteryFill>();
		b.capacity = capacity;
		b.filled = filled;
		return b;
	}

	static LeverScript Lever => Find("Lever").GetComponent<LeverScript>();
	static ProbDense Density => Find("ProbDenseObj").GetComponent<ProbDense>();

	[Fact]
	public void J9_MeasurementInsideTheDetectorFillsItAndOneOutsideDoesNot() {
		Host.Seed(6);	// pulls: miss, catch, four misses, catch, catch (overcharge), miss
		RoboController rc = MeasurementLevel.Build();
		rc.roboCapacity = 2;
		Play(110, KeyCode.RightArrow);
		// Periodic measuring starts only after the robot has walked right for 110 frames.
		Ally().periodicMeasure = true;
		Transform d = Find("Detector").transform;
		GameObject dot = null;
		// Waits for the ally's next pull: it shows a fresh dot at the new measured x; true when that is inside the
		// detector and caught, which adds one to the gauge or, into a full one, overcharges it.
		bool Pull() {
			// Fill and count are read before waiting, so the catch rule can be checked against the
			// values from before this pull.
			float fill = rc.roboFill;
			int count = Lever.measureNumber;
			while (Lever.measureNumber == count) Host.Step();
			// Once the counter moves, 8 more frames let the new dot appear.
			Host.Step(8);
			float x = Density.measuredX;
			GameObject shown = Find("electron") ?? Find("electronCaught!");
			Assert.NotSame(dot, shown);
			Assert.Equal(x, shown.transform.position.x);
			dot = shown;
			bool caught = x >= d.Find("DetectorLeftEnd").position.x && x <= d.Find("DetectorRightEnd").position.x;
			Assert.Equal(caught, shown.name == "electronCaught!");
			// Expected fill after a catch: 0 becomes 1, 1 becomes 2, and 2 (the capacity)
			// overcharges to 0; after a miss it is unchanged.
			Assert.Equal(caught ? (fill < 2 ? fill + 1 : 0) : fill, rc.roboFill);
			return caught;
		}
		int misses = 0;
		// The first loop runs up to the first catch; the second counts misses up to the next
		// catch, which with seed 6 is four.
		while (!Pull()) { }
		while (!Pull()) misses++;
		Assert.True(misses > 0);
		Assert.Equal("2/2", Find("DetectorCapacity").GetComponent<TextMesh>().text);

		// A third catch overcharges: the gauge empties, a life goes, and the next miss is cleared with the cloud back.
		while (!Pull()) { }
		Assert.Equal((0f, 2), (rc.roboFill, rc.lives));
		Assert.False(Pull());
		Host.Step(40);
		Assert.Null(Find("electron"));
		Assert.Equal(1f, Find("Cloud").GetComponent<SpriteRenderer>().color.a);

		// Every vertex of the enabled shaded area must lie within rangeEnds, and there must be
		// more than ten.
		MeshTest area = Find("ShadedArea").GetComponent<MeshTest>();
		area.enable = true;
		Host.Step();
		Vector3[] v = area.GetComponent<MeshFilter>().mesh.vertices;
		Assert.True(v.Length > 10 && v.All(p => p.x >= area.rangeEnds[0] && p.x <= area.rangeEnds[1]));
		NoErrors();
	}

	[Fact]
	public void J14_ToolClickSpendsItsCostFromTheBatteryDownToZero() {
		// Capacity 10, filled 3, and the tool costs 2, so the first click leaves 1 and the second
		// leaves 0 instead of -1.
		BatteryFill battery = Battery(10, 3);
		MeasurementLevel.Build().transform.position = new Vector3(-1, -2);
		Sprite("ToolCharge", null, 2, 3).AddComponent<ToolChargeScript>().cost = 2;
		Host.Step();
		Click(new Vector2(2, 3));
		Assert.Equal(1f, battery.filled);
		GameObject charge = Find("ChargePlus(Clone)");
		Assert.NotNull(charge.GetComponent<Charge>());
		// The spawned charge is placed at the level's x and 0.24 below its y.
		Assert.Equal(new Vector3(-1, -2.24f), charge.transform.position);
		Click(new Vector2(2, 3));
		Assert.Equal(0f, battery.filled);
		Assert.Equal(0f, battery.GetComponent<LineRenderer>().GetPosition(1).y);
		NoErrors();
	}

	[Theory]
	[InlineData(2f, 4f, 5f)]
	[InlineData(2f, -3f, 0f)]
	[InlineData(2f, 0.26f, 2.3f)]
	public void BatteryFillAddsClampsAndRounds(float start, float delta, float expected) {
		BatteryFill battery = Battery(5, start);
		Host.Step();
		battery.changeBatteryFill(delta);
		Assert.Equal(expected, battery.filled, 4);
		// The fill line's end height is 2 × 0.9173 × filled / capacity; for a full battery, 5 / 5,
		// it is 1.8346.
		Assert.Equal(2 * 0.9173f * expected / 5, battery.GetComponent<LineRenderer>().GetPosition(1).y, 4);
		Assert.Equal(expected + "eV", Find("BatteryText").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void J16_WalkingIntoPowerUpsShrinksThenStretchesTheDetector() {
		RoboController rc = MeasurementLevel.Build();
		// The pick-ups are reached by the robot's bottom part, which is given the Robot tag here.
		rc.transform.Find("RoboBottom").tag = "Robot";
		Box<PowerUpShrink>(Sprite("Shrink", null, -3.8f, -2.3f), 0.2f, 0.2f, false);
		Box<PowerUpStretch>(Sprite("Stretch", null, -3f, -2.3f), 0.2f, 0.2f, false);
		GameObject d = Find("Detector");
		// Each pick-up is destroyed when reached, and the detector's width is checked after each
		// one: 2.8, then 3.2.
		Play(25, KeyCode.RightArrow);
		Assert.Null(Find("Shrink"));
		Assert.Equal(2.8f, Width(d), 3);
		Play(25, KeyCode.RightArrow);
		Assert.Null(Find("Stretch"));
		Assert.Equal(3.2f, Width(d), 3);
		NoErrors();
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void J22_Prob3AndEL2ResizeTheDetectorsInStart(bool prob3) {
		// Three detectors of width 3 at x 0, 5 and 10; the enemy is disabled and given health 6.
		GameObject d = Detector(Make("Detector")).gameObject;
		GameObject biggest = Detector(Make("DetectorBiggest", null, 5)).gameObject;
		Detector(Make("DetectorBigger", null, 10));
		Make("EnemyBot2").AddComponent<EnemyScript2>().enabled = false;
		Find("EnemyBot2").GetComponent<EnemyScript2>().health = 6;
		GameObject manager = Make("TutorialManager");
		manager.AddComponent<FadeObjectInOut>();
		if (prob3) manager.AddComponent<TutorialManager_Prob3>(); else manager.AddComponent<TutorialManager_EL2>();
		Host.Step();
		// In Prob3 the detectors become 2.75 and 3.35 and the biggest is hidden; in EL2 they
		// become 3.15 and 3 and it stays shown.
		Assert.Equal(prob3 ? 2.75f : 3.15f, Width(d), 4);
		Assert.Equal(prob3 ? 3.35f : 3f, Width(biggest), 4);
		Assert.Equal(!prob3, biggest.activeSelf);
		// The middle piece spans twice the gap between the ends, as the stretch tool leaves it.
		float gap = Width(d) - 0.1f;
		Assert.Equal(2 * gap, d.transform.Find("DetectorMiddle").GetComponent<SpriteRenderer>().bounds.size.x, 3);
		NoErrors();
	}

	[Fact]
	public void J22_Prob2MovesOnWhenTheRobotTakesTheSmallDetector() {
		MeasurementLevel.Build();
		Detector(Find("Detector"));
		Ally();
		Sprite("Speech_bubble", null, 0, 3);
		Make("TutTextBox").AddComponent<Text>();
		Make("PressSpace").AddComponent<Text>();
		Make("MemTextBox").AddComponent<MemoryBox>();
		Make("EnemyBot2");
		Make("DetectorBigger");
		Box<DoorScript>(Sprite("Door", null, 5, -2), 0.6f, 1, true);
		// The small detector is given a trigger collider on the robot's path at x -3.5, so walking
		// right picks it up.
		GameObject small = Detector(Make("DetectorSmall", null, -3.5f, -2.3f)).gameObject;
		small.AddComponent<BoxCollider2D>().isTrigger = true;
		GameObject manager = Make("TutorialManager");
		manager.AddComponent<FadeObjectInOut>();
		var prob2 = manager.AddComponent<TutorialManager_Prob2>();
		Host.Step();
		Assert.Equal(2.68f, Width(small), 4);
		Host.Press(KeyCode.Space);
		Host.Step();
		// One Space press moves the step counter to 2; picking up the small detector moves it to 3
		// and leaves the level's detector 2.68 wide.
		Assert.Equal(2, prob2.sCounter);
		Play(40, KeyCode.RightArrow);
		Assert.Null(Find("DetectorSmall"));
		Assert.Equal(3, prob2.sCounter);
		Assert.Equal(2.68f, Width(Find("Detector")), 4);

		// Through the reading steps to the catch; after it, Space brings the enemy in 2 s, and Space meanwhile waits.
		for (int i = 0; i < 5; i++) { Host.Press(KeyCode.Space); Host.Step(); }
		Play(60, KeyCode.RightArrow);
		// Waits up to 600 frames for the catch to move the counter from 8 to 9.
		for (int i = 0; i < 600 && prob2.sCounter == 8; i++) Host.Step();
		Assert.Equal(9, prob2.sCounter);
		Host.Press(KeyCode.Space);
		Host.Step(20);
		Host.Press(KeyCode.Space);
		// The counter ends at 10, one step past 9, so the second press, made 20 frames into the
		// wait, does not advance it again.
		Host.Step(100);
		Assert.Equal(10, prob2.sCounter);
		Assert.StartsWith("Great! Now let's shoot", Find("TutTextBox").GetComponent<Text>().text);
		NoErrors();
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void DoorLoadsTheNextSceneOnlyWhenEnabled(bool enable) {
		MeasurementLevel.Build();
		Host.Scenes = new[] { "a", "b", "c" };
		int loaded = -1;
		// Records the index of the loaded scene; -1 means nothing was loaded.
		Host.SceneLoaded = i => loaded = i;
		// The door stands at x -3.5 on the robot's path, so 40 frames of walking reach it.
		Box<DoorScript>(Sprite("Door", null, -3.5f, -2), 0.6f, 1, true).enable = enable;
		Play(40, KeyCode.RightArrow);
		Assert.Equal(enable ? 1 : -1, loaded);
		NoErrors();
	}

	/// <summary>
	/// The object is centred between a and b at y -2.55, with a line from a to b at y -2.5 and a
	/// collider b - a wide; for (-4.8, 4.2) the centre is -0.3 and the width 9.
	/// </summary>
	static PlatformScript Platform(string name, float a, float b) {
		GameObject p = Make(name, null, (a + b) / 2, -2.55f, "Platform");
		var line = p.AddComponent<LineRenderer>();
		line.positionCount = 2;
		line.SetPosition(0, new Vector3(a, -2.5f));
		line.SetPosition(1, new Vector3(b, -2.5f));
		return Box<PlatformScript>(p, b - a, 0.1f, false);
	}

	// The lure enemy, unarmoured, standing still at x.
	static EnemyBotLure Lure(float x) {
		GameObject root = Sprite("EnemyBotLure");
		GameObject bottom = Sprite("EnemySideBottomCollider", root, x, -2.3f);
		bottom.AddComponent<Rigidbody2D>();
		Box<EnemySideBottomLure>(bottom, 0.5f, 0.4f, false);
		Sprite("Armor", Sprite("EnemySideTop", root, x, -1.8f));
		foreach (string s in new[] { "EnemyHealthMeter", "EnemyStunObject", "EnemyShockObject", "DizzyStars" }) Sprite(s, root);
		Find("DizzyStars").AddComponent<Animator>();
		Make("Armor Value", root).AddComponent<TextMesh>();
		var e = root.AddComponent<EnemyBotLure>();
		e.health = 3;
		return e;
	}

	[Fact]
	public void MeasurementUnderAPlatformShocksWhatStandsOnIt() {
		RoboController rc = MeasurementLevel.Build();
		rc.tag = "Player";
		EnemyBotLure enemy = Lure(2);
		PlatformScript p = Platform("Platform1", -4.8f, 4.2f);
		AllyScript ally = Ally();
		Host.Step(3);
		Assert.False(p.measured);
		// Measuring while the robot and the enemy stand on the platform takes the enemy's health
		// from 3 to 2 and leaves the robot with 2 lives.
		ally.MeasureOn();
		Host.Step(2);
		Assert.True(p.measured);
		Assert.Equal(2, enemy.health);
		Assert.Equal(2, rc.lives);
		ally.MeasureOff();
		Host.Step(2);
		Assert.False(p.measured);
		NoErrors();
	}

	[Fact]
	public void PlatformProbabilitiesAreTheDensityShareOverThem() {
		MeasurementLevel.Build();
		// Left and Right split the floor around x 0.15 with a 0.02 gap, so together they hold
		// almost all of the density, about half each; Edge covers only 3 to 4.2.
		PlatformScript left = Platform("Left", -4f, 0.14f), right = Platform("Right", 0.16f, 4.2f), edge = Platform("Edge", 3f, 4.2f);
		Host.Step(3);
		Assert.Equal(1f, left.probability + right.probability, 3);
		Assert.InRange(left.probability, 0.49f, 0.52f);
		Assert.InRange(edge.probability, 0.001f, 0.05f);
		NoErrors();
	}

	[Fact]
	public void AllyMeasuresPeriodicallyAtTheLever() {
		MeasurementLevel.Build();
		Ally().periodicMeasure = true;
		// 400 frames of periodic measuring should give between 4 and 6 lever pulls.
		Host.Step(400);
		Assert.InRange(Lever.measureNumber, 4, 6);
		NoErrors();
	}
}
