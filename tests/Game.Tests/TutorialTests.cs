/*
 * Checks the tutorial building blocks in hand-built scenes that hold the named objects the scripts
 * look up. The blocks are the J21 lesson, the IP2 memory panel, ActionManager's one-step-per-Space
 * stepping, Move's sliding, and FadeObjectInOut's fades and highlights. Steps reduces a tutorial
 * to an action array so ActionManager and Move can be driven alone. BubbleAndMemory builds the
 * bubble, the paged memory panel and its three clickable buttons shared by the J21 and J15 scenes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialTests : SceneTest {
	// A tutorial reduced to its steps, to drive ActionManager and Move on their own.
	class Steps : TutorialUtilities {
		/// <summary>
		/// It starts empty, so frames that run before a test assigns steps have nothing to run.
		/// </summary>
		public Action[] s = new Action[0];
		public int n;
		void Update() { n = ActionManager(s, n); }
		public void Slide(GameObject o, Vector3 to, float t) => Move(o, to, t);
	}

	static Text Text(string name, GameObject parent) => Add<Text>(name, parent);
	static float Alpha(GameObject o) => o.GetComponent<SpriteRenderer>().color.a;
	/// <summary>
	/// GameObject.Find returns only active objects, so this also tells whether an object is hidden.
	/// </summary>
	static bool Shown(string name) => Find(name) != null;

	// The bubble with its two texts, and the memory panel: pages "Intro" and "Measure" of MemTextBox.
	static void BubbleAndMemory() {
		var bubble = Make("Speech_bubble", x: 6, y: 3);
		bubble.AddComponent<SpriteRenderer>().sprite = MeasurementLevel.Blank(200, 100);
		Text("TutTextBox", bubble);
		Text("PressSpace", bubble);
		var box = Make("MemTextBox");
		// Two pages under MemTextBox: "Intro" with 2 lines and "Measure" with 3.
		foreach (var (page, lines) in new[] { ("Intro", 2), ("Measure", 3) }) {
			var p = Make(page, box);
			for (int i = 0; i < lines; i++) Text(page + " line " + i, p);
		}
		box.AddComponent<MemoryBox>();
		Make("MemoryUnit").AddComponent<Animator>();
		Make("Notification");
		// Each button gets a sprite and collider at y 4, so Click at (8, 4), (9, 4) or (10, 4)
		// hits it.
		foreach (var (name, x) in new[] { ("MemoryButton", 8f), ("CloseButton", 9f), ("PreviousButton", 10f) }) {
			var b = Make(name, x: x, y: 4);
			b.AddComponent<SpriteRenderer>().sprite = MeasurementLevel.Blank(50, 50);
			b.AddComponent<BoxCollider2D>();
		}
		Find("MemoryButton").AddComponent<ToolMemoryNew>();
		Find("CloseButton").AddComponent<ToolMemoryCloseButton>();
		Find("PreviousButton").AddComponent<PreviousButtonScript>();
	}

	// J21 scene: the measurement level plus ally, lure, door, bubble, memory and the manager.
	static EnemyBotLure J21Scene() {
		MeasurementLevel.Build().gameObject.tag = "Player";
		var ally = Make("AllyBot", x: -3, y: -2);
		ally.AddComponent<SpriteRenderer>();
		Make("RoboArmTest", ally).AddComponent<Animator>();
		ally.AddComponent<AllyScript>();
		var lure = Make("EnemyBotLure");
		lure.AddComponent<SpriteRenderer>();
		var bottom = Make("EnemySideBottomCollider", lure, 4, -2.3f);
		bottom.AddComponent<SpriteRenderer>();
		bottom.AddComponent<Rigidbody2D>();
		bottom.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.4f);
		Add<SpriteRenderer>("EnemySideTop", lure, 4, -1.8f);
		Make("Armor", lure);
		Add<SpriteRenderer>("EnemyHealthMeter", lure);
		Add<TextMesh>("Armor Value", lure);
		Add<SpriteRenderer>("EnemyStunObject", lure);
		var enemy = lure.AddComponent<EnemyBotLure>();
		enemy.health = 1;
		Add<SpriteRenderer>("Door", x: 5, y: -2).gameObject.AddComponent<DoorScript>();
		BubbleAndMemory();
		var tm = Make("TutorialManager");
		tm.AddComponent<FadeObjectInOut>();
		tm.AddComponent<TutorialManager>();
		return enemy;
	}

	[Fact]
	public void J21_TutorialManagerStepsThroughOnSpace() {
		var enemy = J21Scene();
		Text tut = Find("TutTextBox").GetComponent<Text>();
		Transform bubble = Find("Speech_bubble").transform;
		GameObject robot = Find("Robot"), door = Find("Door");
		Host.Step();
		Assert.StartsWith("Welcome, Agent Psi", tut.text);
		Assert.Equal(0, Alpha(door));
		Assert.True(Shown("Measure line 0") && !Shown("Measure line 1") && !Shown("Intro line 0"));
		// By 100 frames the robot has faded fully in.
		Host.Step(100);
		Assert.Equal(1, robot.GetComponentInChildren<SpriteRenderer>().color.a);
		// Each Space, plus 30 frames, must show the next line. The bubble must move on "To
		// understand" and "Your task".
		string[] starts = { "This is agent Delta", "To understand", "This is an electron", "Now, when agent Delta",
			"Upon resetting", "We can never predict", "Now, this measured", "Your task" };
		foreach (string start in starts) {
			Vector3 before = bubble.position;
			Host.Press(KeyCode.Space);
			Host.Step(30);
			Assert.StartsWith(start, tut.text);
			if (start == "This is an electron") Assert.True(Find("Arrow").transform.position.y < Find("Cloud").transform.position.y);
			if (start == "Now, when agent Delta") Assert.Equal(Find("electron").transform.position.x, Find("TextLabel").transform.position.x);
			if (start == "To understand" || start == "Your task") Assert.NotEqual(before, bubble.position);
		}
		// Space on the last step does not advance; only the enemy's shock does.
		Host.Press(KeyCode.Space);
		Host.Step(5);
		Assert.StartsWith("Your task", tut.text);
		// Setting shocked directly brings on the ending without playing the shock.
		enemy.shocked = true;
		Host.Step(60);
		Assert.StartsWith("Fantastic", tut.text);
		Assert.Same(door, Find("Door"));
		Assert.True(door.GetComponent<DoorScript>().enable);
		Assert.Equal(1, Alpha(door));
		Host.Press(KeyCode.Space);
		Host.Step(5);
		Assert.StartsWith("Fantastic", tut.text);
		NoErrors();
	}

	[Fact]
	public void J15_MemoryPanelOpensClosesAndPagesBackWhileIP2RevealsLines() {
		MeasurementLevel.Build();
		BubbleAndMemory();
		Add<SpriteRenderer>("EnemyBot", x: 4, y: -2).gameObject.AddComponent<EnemyScript>();
		Add<SpriteRenderer>("Battery").sprite = MeasurementLevel.Blank(20, 100);
		Add<LineRenderer>("BatteryFill", Find("Battery")).gameObject.AddComponent<BatteryFill>();
		var tm = Make("TutorialManager");
		tm.AddComponent<FadeObjectInOut>();
		tm.AddComponent<TutorialManager_IP2>();
		Animator unit = Find("MemoryUnit").GetComponent<Animator>();
		Host.Step();
		// IP2 starts with two Measure lines; three Spaces reveal the third.
		Assert.True(Shown("Measure line 1") && !Shown("Measure line 2") && !Shown("Notification"));
		for (int i = 0; i < 3; i++) { Host.Press(KeyCode.Space); Host.Step(); }
		Assert.True(Shown("Measure line 2"));
		// The expected sequence is: M opens, M closes, the memory button opens, Escape closes,
		// then the memory button opens and the close button closes.
		var open = new bool[5];
		Host.Press(KeyCode.M); Host.Step(); open[0] = unit.GetBool("CallMemory");
		Host.Press(KeyCode.M); Host.Step(); open[1] = unit.GetBool("CallMemory");
		Click(new Vector2(8, 4)); open[2] = unit.GetBool("CallMemory");
		Host.Press(KeyCode.Escape); Host.Step(); open[3] = unit.GetBool("CallMemory");
		Click(new Vector2(8, 4)); Click(new Vector2(9, 4)); open[4] = unit.GetBool("CallMemory");
		Assert.Equal(new[] { true, false, true, false, false }, open);
		Click(new Vector2(10, 4));
		Assert.True(Shown("Intro line 0") && !Shown("Measure line 0"));
		// On the first page, Previous stays on Intro.
		Click(new Vector2(10, 4));
		Assert.True(Shown("Intro line 0"));
		NoErrors();
	}

	[Fact]
	public void ActionManagerRunsOneStepPerSpaceAndNonePastTheEnd() {
		var st = Add<Steps>("TutorialManager");
		int runs = 0;
		st.s = new Action[] { () => runs++, () => runs += 10 };
		// With no Space pressed, no step runs.
		Host.Step(3);
		Assert.Equal(0, st.n);
		for (int i = 0; i < 3; i++) { Host.Press(KeyCode.Space); Host.Step(2); }
		// Three Spaces with two steps: the index stops at 2 and runs is 1 + 10. The third Space
		// runs nothing.
		Assert.Equal((2, 11), (st.n, runs));
		NoErrors();
	}

	[Fact]
	public void MoveSlidesOverTimeIsReplacedByANewMoveAndStopsWithItsScript() {
		var st = Add<Steps>("TutorialManager");
		var o = Make("Bubble");
		Host.Step();
		st.Slide(o, new Vector3(10, 0), 2f);
		Host.Step(25);
		// A 10-unit slide over 2 s is between 2 and 3 after 25 frames.
		Assert.InRange(o.transform.position.x, 2, 3);
		// The new Move replaces the first one: 30 frames later the object sits exactly at (0, 10).
		st.Slide(o, new Vector3(0, 10), 0.5f);
		Host.Step(30);
		Assert.Equal(new Vector3(0, 10), o.transform.position);
		st.Slide(o, new Vector3(-10, 10), 1f);
		Host.Step(10);
		// Stopping the script's coroutines freezes the slide where it is.
		st.StopAllCoroutines();
		Vector3 at = o.transform.position;
		Host.Step(10);
		Assert.Equal(at, o.transform.position);
	}

	[Fact]
	public void FadesKeepObjectsFindableRestoreOwnAlphaAndReplaceTheRunningFade() {
		var fade = Add<FadeObjectInOut>("FadeHandler");
		var door = Make("Door");
		door.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.6f);
		Text("Label", door);
		Add<LineRenderer>("Line", door).startColor = new Color(1, 1, 1, 0.5f);
		// Hide zeroes every alpha, including the child text and line. FadeIn(null) must not raise
		// an error.
		fade.Hide(door);
		fade.FadeIn(null);
		Host.Step();
		Assert.Equal((0f, 0f, 0f), (Alpha(door), Find("Label").GetComponent<Text>().color.a, Find("Line").GetComponent<LineRenderer>().endColor.a));
		fade.FadeIn(door, 1);
		Host.Step(25);
		float half = Alpha(door);
		// Restarting a running fade must raise the alpha at once, without waiting a frame.
		fade.FadeIn(door, 1);
		Assert.True(Alpha(door) > half);
		Host.Step(40);
		// Each part fades back to its own alpha: sprite 0.6, text 1, line start 0.5, end 1.
		Assert.Equal((0.6f, 1f, 0.5f, 1f), (Alpha(door), Find("Label").GetComponent<Text>().color.a,
			Find("Line").GetComponent<LineRenderer>().startColor.a, Find("Line").GetComponent<LineRenderer>().endColor.a));
		fade.FadeOut(door, 2);
		Host.Step(10);
		// A fade in that interrupts a fade out still ends at the sprite's own 0.6.
		fade.FadeIn(door, 0.2f);
		Host.Step(20);
		Assert.Equal(0.6f, Alpha(door));
		fade.FadeOut(door, 0.5f);
		Host.Step(30);
		Assert.Equal(0, Alpha(door));
		// A faded-out object stays findable by name.
		Assert.Same(door, Find("Door"));
		NoErrors();
	}

	[Fact]
	public void HighlightTintsUntilOneRestoreUndoesEveryHighlight() {
		var fade = Add<FadeObjectInOut>("FadeHandler");
		var parts = new[] { Add<SpriteRenderer>("A"), Add<SpriteRenderer>("B"), Add<SpriteRenderer>("C") };
		// Restoring with nothing highlighted must not raise an error.
		fade.RestoreFromHighlight();
		fade.Highlight(parts[0].gameObject, parts[1].gameObject);
		fade.Highlight(parts[2].gameObject, null);
		fade.Hide(parts[0].gameObject);
		Assert.All(parts, p => Assert.NotEqual(Color.white.b, p.color.b));
		fade.RestoreFromHighlight();
		fade.RestoreFromHighlight();
		// One restore undoes every highlight yet keeps A's hidden alpha of 0; the second restore
		// changes nothing.
		Assert.Equal(new Color(1, 1, 1, 0), parts[0].color);
		Assert.Equal(Color.white, parts[2].color);
		fade.Highlight(parts[1].gameObject);
		Assert.NotEqual(Color.white, parts[1].color);
		NoErrors();
	}
}
