using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

/// J23-J25, J29: the platform levels, the two-player intro levels and the potential-profile level, played.
public class PlatformTests : SceneTest {
	static GameObject Sprite(string name, GameObject parent = null, float x = 0, float y = 0, bool on = true) {
		var go = Make(name, parent, x, y);
		var sr = go.AddComponent<SpriteRenderer>();
		sr.sprite = MeasurementLevel.Blank(50, 40);
		sr.enabled = on;
		return go;
	}

	static T Box<T>(GameObject go, float w, float h, bool trigger = false) where T : Component, new() {
		var box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(w, h);
		box.isTrigger = trigger;
		return go.AddComponent<T>();
	}

	// The lure enemy (J11's objects) at x on the floor, health 1 from the scene: a bottom body, a top with its
	// armour and a head to stomp.
	static void Lure(float x) {
		GameObject root = Sprite("EnemyBotLure");
		GameObject bottom = Sprite("EnemySideBottomCollider", root, x, -2.3f);
		bottom.AddComponent<Rigidbody2D>();
		Box<EnemySideBottomLure>(bottom, 0.5f, 0.4f);
		GameObject top = Sprite("EnemySideTop", root, x, -1.8f);
		Sprite("Armor", top);
		Make("EnemyHeadCollider", top, 0, 0.3f).AddComponent<BoxCollider2D>().size = new Vector2(0.9f, 0.1f);
		Sprite("EnemyHealthMeter", root);
		Make("Armor Value", root).AddComponent<TextMesh>();
		Sprite("EnemyStunObject", root, on: false);
		Sprite("EnemyShockObject", root, on: false);
		Sprite("DizzyStars", root, on: false).AddComponent<Animator>();
		root.AddComponent<EnemyBotLure>().health = 1;
	}

	// A platform flush with the floor over [a, b]: its line, its script, a trigger box what stands there touches.
	static void Platform(GameObject parent, float a, float b) {
		GameObject p = Make("Platform", parent, (a + b) / 2, -2.525f, "Platform");
		var line = p.AddComponent<LineRenderer>();
		line.positionCount = 2;
		line.SetPosition(0, new Vector3(a, -2.5f));
		line.SetPosition(1, new Vector3(b, -2.5f));
		Box<PlatformScript>(p, b - a, 0.15f, true);
	}

	/// The measurement level (Psi, tagged Player, bottom at psiX), the lever at leverX, Delta (player 2) at deltaX
	/// if given, the enemy at x 4.6, platforms over [-1, 1.3] and [1.5, 3.9], the door by the right wall, the shaded
	/// areas, labels, the bubble; the manager T is made last, on "TutorialManager" with its fade handler.
	static T Level<T>(float leverX = -2, float? deltaX = null, float psiX = -4.5f) where T : MonoBehaviour, new() {
		RoboController rc = MeasurementLevel.Build();
		rc.tag = "Player";
		Bottom().position = new Vector3(psiX, -2.3f);
		Find("Lever").transform.position = new Vector3(leverX, -2.2f);
		if (deltaX != null) MeasurementLevel.Robot("Robot2", deltaX.Value, 2, 1).tag = "Player";
		Lure(4.6f);
		GameObject platforms = Make("Platforms");
		Platform(platforms, -1, 1.3f);
		Platform(platforms, 1.5f, 3.9f);
		Box<DoorScript>(Sprite("Door", null, 5.3f, -2), 0.6f, 1, true);
		foreach (string name in new[] { "ShadedArea2", "ShadedArea3", "ShadedAreaTut1", "ShadedAreaTut2", "ShadedAreaTut3", "ShadedAreaTut4" }) {
			GameObject area = Make(name);
			area.AddComponent<MeshFilter>();
			area.AddComponent<MeshRenderer>();
			area.AddComponent<MeshTest>().rangeEnds = new[] { -1f, 1.3f };
		}
		Make("Trail");
		foreach (string name in new[] { "Electron Label", "Wire Label" }) Make(name, tag: "Label").AddComponent<Text>().text = name;
		Sprite("Speech_bubble", null, 0, 3);
		Make("TutTextBox").AddComponent<Text>();
		Make("PressSpace").AddComponent<Text>();
		GameObject manager = Make("TutorialManager");
		manager.AddComponent<FadeObjectInOut>();
		return manager.AddComponent<T>();
	}

	static string Said => Find("TutTextBox").GetComponent<Text>().text;
	static Transform Bottom(string robot = "Robot") => Find(robot).transform.Find("RoboBottom");
	static RoboController Rc(string robot = "Robot") => Find(robot).GetComponent<RoboController>();
	static EnemyBotLure Enemy => Find("EnemyBotLure").GetComponent<EnemyBotLure>();
	static float EnemyX => Find("EnemySideBottomCollider").transform.position.x;
	static float Alpha(string name) => Find(name).GetComponentInChildren<LineRenderer>().startColor.a;

	static void Space(int times = 1) {
		for (int i = 0; i < times; i++) Press(KeyCode.Space);
	}

	static void Press(KeyCode key) { Host.Press(key); Host.Step(); }

	/// Holds the robot's key toward x until its bottom passes x or until `until` holds (at most 10 s).
	static void Walk(string robot, float x, Func<bool> until = null, KeyCode left = KeyCode.LeftArrow, KeyCode right = KeyCode.RightArrow) {
		Transform b = Bottom(robot);
		KeyCode key = x > b.position.x ? right : left;
		Host.Hold(key);
		for (int i = 0; i < 500 && (key == right ? b.position.x < x : b.position.x > x) && until?.Invoke() != true; i++) Host.Step();
		Host.Release(key);
	}

	/// Jumps straight up from beside the enemy, then steers right to land on its head.
	static void Stomp(KeyCode up = KeyCode.UpArrow, KeyCode right = KeyCode.RightArrow) {
		Press(up);
		Host.Step(25);
		Host.Hold(right);
		for (int i = 0; i < 60 && !Enemy.stun; i++) Host.Step();
		Host.Release(right);
	}

	/// Pulls the lever once a measurement is over, until a charged platform shocks the enemy (at most 40 pulls).
	static void MeasureUntilShocked(KeyCode down = KeyCode.DownArrow) {
		for (int i = 0; i < 40 && !Enemy.shocked; i++) {
			Press(down);
			for (int f = 0; f < 45 && !Enemy.shocked; f++) Host.Step();
		}
	}

	// The end: the door opens for the robot walking in (the enemy, at health 0, fades out).
	static void WalkOutOfTheDoor(string robot, KeyCode right) {
		int loaded = -1;
		Host.SceneLoaded = i => loaded = i;
		Host.Step(110);
		Assert.Null(Find("EnemySideBottomCollider"));
		Walk(robot, 5.2f, () => loaded >= 0, right: right);
		Assert.Equal(1, loaded);
	}

	[Fact]
	public void J23_Platforms1LessonMeasuresThenLuresStunsAndShocksTheEnemy() {
		Level<Platforms1_TutManager>();
		Host.Step();
		Assert.Equal(0, Alpha("Platforms"));
		Space(3);
		Assert.EndsWith("Walk over to the lever on the left.", Said);
		Walk("Robot", -2.2f);
		Host.Step();
		Assert.Equal("Now, press down to take a measurement.", Said);
		Press(KeyCode.DownArrow);
		Host.Step(20);
		Assert.NotNull(Find("electron"));
		Space(6);
		Assert.True(Alpha("Platforms") > 0);
		Assert.Equal(5, Enemy.range);
		Walk("Robot", 0.5f);
		Walk("Robot", -2, () => Enemy.range == 0);
		Assert.InRange(EnemyX, 1.5f, 3.9f);
		Space();
		Walk("Robot", 2.9f);
		Stomp();
		Assert.True(Enemy.stun);
		Walk("Robot", -2.2f);
		Host.Step();
		Assert.StartsWith("Now press the down arrow", Said);
		MeasureUntilShocked();
		Host.Step();
		Assert.Equal("Fantastic! Now go to the door to get to the next level.", Said);
		WalkOutOfTheDoor("Robot", KeyCode.RightArrow);
		NoErrors();
	}

	[Fact]
	public void J24_Platforms1MultLessonTakesBothPlayers() {
		// Delta holds the lever left of pd.xmin + 0.4, Psi stands behind: Delta walks onto the platforms, Psi takes the lever.
		Level<Platforms1_Mult_Tut>(leverX: -4, deltaX: -4, psiX: -4.7f);
		Host.Step();
		Space(4);
		Assert.StartsWith("Delta, you are already next to the lever", Said);
		Press(KeyCode.S);
		Host.Step(20);
		Assert.NotNull(Find("electron"));
		Space(8);
		Assert.StartsWith("To do this, one of you first has to get onto the platforms.", Said);
		Walk("Robot2", 0, left: KeyCode.A, right: KeyCode.D);
		Assert.StartsWith("Great, now the other has to grab the lever again.", Said);
		Walk("Robot", -4.1f);
		Host.Step();
		Assert.StartsWith("If you get close to enemy", Said);
		Walk("Robot2", -2, () => Enemy.range == 0, KeyCode.A, KeyCode.D);
		Walk("Robot2", 2.9f, left: KeyCode.A, right: KeyCode.D);
		Stomp(KeyCode.W, KeyCode.D);
		Assert.True(Enemy.stun);
		Walk("Robot2", -2, left: KeyCode.A, right: KeyCode.D);
		MeasureUntilShocked();
		Host.Step();
		Assert.Equal("Fantastic! Now go to the door to get to the next level.", Said);
		WalkOutOfTheDoor("Robot2", KeyCode.D);
		NoErrors();
	}

	[Fact]
	public void J25_IntroMulti2ElectronBobsAtTheSignThenBecomesACloud() {
		var tut = Level<IntroMulti2_Tut>(deltaX: 3);
		Transform electron = Sprite("MainElectron").transform;
		var sign = Box<SignScript>(Sprite("Sign 0", null, -3, -2), 0.6f, 1, true);
		sign.gameObject.AddComponent<FadeObjectInOut>();
		Sprite("Speech_bubble", sign.gameObject).AddComponent<Animator>();
		(sign.triggerEventsEnter = new UnityEvent()).AddListener(tut.MainElectron);
		(sign.triggerEventsExit = new UnityEvent()).AddListener(tut.MainElectronExit);
		Host.Step(10);
		Assert.Equal(0, electron.GetComponent<SpriteRenderer>().color.a);
		Assert.Equal("", Find("Wire Label").GetComponent<Text>().text);
		Walk("Robot", -3.2f);
		Assert.Equal("Electron", Find("Electron Label").GetComponent<Text>().text);
		float[] ys = Enumerable.Range(0, 100).Select(_ => { Host.Step(); return electron.position.y; }).ToArray();
		Assert.InRange(ys.Min(), -0.1f, -0.09f);
		Assert.InRange(ys.Max(), 0.09f, 0.1f);
		Walk("Robot", -2);
		Host.Step(50);
		Assert.Equal(-2.5f, electron.position.y, 3);
		Assert.Equal("Superposition", Find("Wire Label").GetComponent<Text>().text);
		Assert.False(Find("Cloud").GetComponent<Animator>().GetBool("measure"));
		Assert.True(Find("Cloud").GetComponent<SpriteRenderer>().color.a > 0.5f);
		Assert.True(sign.signDisabled);
		Host.Step(50);
		Assert.Equal(-2.5f, electron.position.y, 3);
		NoErrors();
	}

	[Fact]
	public void J25_IntroMulti3SignEventFadesInAHiddenSign() {
		var tut = Level<IntroMulti3_Tut>(deltaX: 3);
		SpriteRenderer hidden = Sprite("Sign 1", null, 2, -2).GetComponent<SpriteRenderer>();
		hidden.color = new Color(1, 1, 1, 0);
		var sign = Box<SignScript>(Sprite("Sign 0", null, -3, -2), 0.6f, 1, true);
		sign.gameObject.AddComponent<FadeObjectInOut>();
		Sprite("Speech_bubble", sign.gameObject).AddComponent<Animator>();
		(sign.triggerEventsEnter = new UnityEvent()).AddListener(tut.ShowSign);
		Host.Step();
		Walk("Robot", -3.2f);
		Host.Step(30);
		Assert.Equal(1f, hidden.color.a);
		NoErrors();
	}

	[Fact]
	public void J29_PotProfileLevelShowsTheProfileAndGivesFourLives() {
		Level<PotProfileTutManager1>(deltaX: -4.6f, psiX: -3);
		Host.Step();
		Assert.Equal(104, Find("PotentialProfileObj").GetComponent<LineRenderer>().positionCount);
		Assert.Equal((4, 4), (Rc().lives, Rc("Robot2").lives));
		Walk("Robot", 4, () => Rc().shocked);
		Host.Step(60);
		Assert.Equal(3, Rc().lives);
		Assert.Equal(-3, Bottom().position.x, 1);
		Assert.Equal("2", Bottom().Find("RoboHealthMeter").GetComponent<SpriteRenderer>().sprite.name);
		NoErrors();
	}

	// Platforms3 (one robot) and its two-robot twin: the trace steps measure fast for 5 s, then ProbDense follows
	// on its own (Space is ignored meanwhile); the areas come and go; Exit hands the robots back.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void J23_J24_Platforms3LessonRunsItsTimedStep(bool two) {
		if (two) Level<Platforms3_Mult_TutManager>(leverX: -4, deltaX: -4, psiX: -4.7f);
		else Level<Platforms3_TutManager>(leverX: -4.3f);
		Host.Step();
		Space(2);
		Host.Step(200);
		Assert.Equal("Let's go faster...", Said);
		Assert.True(Find("Trail").transform.childCount > 20);
		Space();
		Assert.Equal("Let's go faster...", Said);
		Host.Step(50);
		Assert.StartsWith("In general, it will follow this pattern.", Said);
		Space();
		Host.Step();
		Assert.True(Find("ShadedAreaTut1").GetComponent<MeshRenderer>().enabled);
		Space();
		Host.Step();
		Assert.Null(Find("Trail"));
		Assert.False(Find("ShadedAreaTut1").GetComponent<MeshRenderer>().enabled);
		Space();
		string robot = two ? "Robot2" : "Robot";
		Walk(robot, -3, left: KeyCode.A, right: two ? KeyCode.D : KeyCode.RightArrow);
		Assert.True(Bottom(robot).position.x >= -3);
		NoErrors();
	}

	// The levels without lesson steps: Start sets the enemy, respawn and shift-on-death, and hides the density.
	[Theory]
	[InlineData(typeof(Platforms2_TutManager), false, 2, 5, 1.5f, 6, true, true)]
	[InlineData(typeof(Platforms2_Manager), false, 3, 5, 1.5f, 6, true, false)]
	[InlineData(typeof(Platforms4_Manager), false, 3, 8, 1.7f, 6, true, false)]
	[InlineData(typeof(Platforms5_Manager), false, 3, 8, 1.6f, 6, true, false)]
	[InlineData(typeof(Platforms2_Mult_Manager), true, 2, 6, 1.3f, 1.5f, true, true)]
	[InlineData(typeof(Platforms4_Mult_Manager), true, 3, 6, 1.7f, 3, true, false)]
	[InlineData(typeof(Platforms5_Mult_Manager), true, 3, 6, 1.6f, 1.5f, true, false)]
	[InlineData(typeof(IntroMulti1_Tut), true, 1, 4, 0.5f, 300, true, true)]
	[InlineData(typeof(IntroMulti3_Tut), true, 2, 0, 1.3f, 300, false, true)]
	[InlineData(typeof(IntroMulti4_Tut), true, 2, 5, 1.3f, 8, true, true)]
	public void J23_J24_J25_LevelStartSetsEnemyRobotsAndHiddenPieces(Type manager, bool two, int health, float range, float speed, float stun, bool shift, bool hidesDensity) {
		typeof(PlatformTests).GetMethod(nameof(Level), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
			.MakeGenericMethod(manager).Invoke(null, new object[] { -2f, two ? -3f : null, -4.5f });
		Host.Step();
		EnemyBotLure e = Enemy;
		Assert.Equal((health, range, speed, stun, 0f), (e.health, e.range, e.speed, e.stunPeriod, e.armorEnergy));
		foreach (string robot in two ? new[] { "Robot", "Robot2" } : new[] { "Robot" })
			Assert.Equal((true, shift), (Rc(robot).respawn, Rc(robot).shiftEnemyOnDeath));
		Assert.Equal(hidesDensity, Alpha("ProbDenseObj") == 0);
		NoErrors();
	}
}
