/*
 * Builds the measurement level, prints its energy levels, then replays keyboard input read from
 * standard input. Main resets Host, has MeasurementLevel.Build create the scene objects and the
 * robot, steps once and prints EnergyLevels.energy_set to three decimals. Each later line names
 * KeyCode values and may end in a frame count. Those keys are held through Host, stepped for that
 * count and released. A status line then reports the RoboBottom position, the lever's
 * measureNumber, the measured x, the detector text and lives.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the engine's part for the measurement level: makes the objects its scene holds, with the names, tags,
/// children and components the game's scripts look them up by. The scripts do all the rest.
/// </summary>
public static class MeasurementLevel
{
	/// <summary>
	/// x and y go to localPosition, so they are relative to parent when one is given and world
	/// coordinates otherwise; z is always 0.
	/// </summary>
	public static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, string tag = null)
	{
		var go = new GameObject(name);
		if (tag != null) go.tag = tag;
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y);
		return go;
	}

	public static Sprite Blank(int width, int height) =>
		Sprite.Create(new Texture2D(width, height), new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));

	/// <summary>
	/// Only a BoxCollider2D gets the w by h size; any other collider type keeps its default shape
	/// and w and h are ignored.
	/// </summary>
	static T Box<T>(GameObject go, float w, float h, bool trigger = false) where T : Collider2D, new()
	{
		var box = go.AddComponent<T>();
		if (box is BoxCollider2D b) b.size = new Vector2(w, h);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>The robot: a RoboController with the children it drives, holding the detector tagged "Owned".</summary>
	public static RoboController Robot(string name = "Robot", float x = -4.5f, int player = 1, int roboType = 2)
	{
		GameObject robot = Make(name, null, 0, 0);
		GameObject bottom = Make("RoboBottom", robot, x, -2.3f);
		bottom.AddComponent<SpriteRenderer>();
		var body = bottom.AddComponent<Rigidbody2D>();
		body.mass = 0.2f;
		Box<BoxCollider2D>(bottom, 0.5f, 0.4f);
		bottom.AddComponent<RoboBottomScript>();
		GameObject top = Make("RoboTop", robot, x, -1.8f);
		top.AddComponent<SpriteRenderer>();
		top.AddComponent<Animator>();
		Box<BoxCollider2D>(top, 0.5f, 0.5f);
		GameObject arm = Make("RoboArmObj", robot, x, -1.8f);
		Make("RoboArm", arm).AddComponent<SpriteRenderer>();
		GameObject armTest = Make("RoboArmTest", top);
		armTest.AddComponent<Animator>();
		armTest.AddComponent<SpriteRenderer>();
		Make("RoboHealthMeter", bottom, 0, 1.2f).AddComponent<SpriteRenderer>();
		Make("RoboShockObject", bottom).AddComponent<SpriteRenderer>().enabled = false;
		// Only a robot type above 1 gets the detector, the capacity objects and a roboCapacity of
		// 1. These extra display objects sit at the scene root, not under the robot. Main looks up
		// DetectorCapacity by name, so it depends on the default type 2.
		if (roboType > 1) {
			// The Owned tag marks this as the robot's own detector, the one DetectorScript resizes
			// when a pick-up is touched; its ends sit at -1.5 and 1.5, 3 units apart.
			GameObject detector = Make("Detector", bottom, -0.21f, 0.1f, "Owned");
			foreach (var (part, px) in new[] { ("DetectorLeftEnd", -1.5f), ("DetectorRightEnd", 1.5f), ("DetectorMiddle", 0f), ("DetectorBase", 0f), ("DetectorHandle", 0.3f) })
				Make(part, detector, px).AddComponent<SpriteRenderer>().sprite = Blank(10, 10);
			detector.AddComponent<DetectorScript>();
			Make("DetectorCapacity").AddComponent<TextMesh>();
			Make("RoboCapacityText").AddComponent<TextMesh>();
			Make("RobotFill").AddComponent<LineRenderer>();
			Make("RoboStorage").AddComponent<SpriteRenderer>().sprite = Blank(40, 200);
		}
		var rc = robot.AddComponent<RoboController>();
		rc.Player = player;
		rc.roboType = roboType;
		rc.speed = 2;
		rc.enable = true;
		rc.roboCapacity = roboType > 1 ? 1 : 0;
		return rc;
	}

	/// <summary>The well, the lever, the cloud, the floor and walls, and the robot.</summary>
	public static RoboController Build()
	{
		Make("FadeHandler").AddComponent<FadeObjectInOut>();
		Make("BaseScene");
		// The floor is 1 unit tall centred at y -3, so its top is at -2.5, the same height given
		// to PotentialProfile.yfloor below.
		GameObject floor = Make("Floor", null, 0, -3, "Floor");
		Box<BoxCollider2D>(floor, 20, 1);
		Box<BoxCollider2D>(Make("WallLeft", null, -5.5f, 0, "wall"), 1, 10);
		Box<BoxCollider2D>(Make("WallRight", null, 6, 0, "wall"), 1, 10);

		GameObject profile = Make("PotentialProfileObj");
		profile.AddComponent<LineRenderer>();
		profile.AddComponent<PotentialProfile>().yfloor = -2.5f;
		Make("EnergyLevelsObj").AddComponent<EnergyLevels>();
		GameObject density = Make("ProbDenseObj");
		density.AddComponent<LineRenderer>();
		density.AddComponent<ProbDense>();
		Make("SolverObj").AddComponent<Solver>();
		GameObject area = Make("ShadedArea");
		area.AddComponent<MeshFilter>();
		area.AddComponent<MeshRenderer>();
		area.AddComponent<MeshTest>();
		GameObject cloud = Make("Cloud", null, 0, -1);
		cloud.AddComponent<SpriteRenderer>();
		cloud.AddComponent<Animator>();
		Make("Measurements").AddComponent<Measurements>();
		GameObject lever = Make("Lever", null, -2, -2.2f);
		lever.AddComponent<Animator>();
		Box<BoxCollider2D>(lever, 0.6f, 0.6f, true);
		lever.AddComponent<LeverScript>();
		return Robot();
	}
}

public static class Program
{
	public static void Main()
	{
		Host.Reset();
		RoboController robot = MeasurementLevel.Build();
		Host.Step();
		EnergyLevels levels = GameObject.Find("EnergyLevelsObj").GetComponent<EnergyLevels>();
		Console.WriteLine("Energy levels (eV): " + string.Join(", ", levels.energy_set.Select(e => e.ToString("0.000", CultureInfo.InvariantCulture))));
		LeverScript lever = GameObject.Find("Lever").GetComponent<LeverScript>();
		ProbDense density = GameObject.Find("ProbDenseObj").GetComponent<ProbDense>();
		Transform bottom = robot.transform.Find("RoboBottom");

		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			// A numeric last word is the frame count and is dropped from the key names: "Space 30"
			// holds Space for 30 steps, "Space" for 1, and a bare "30" steps 30 times with no key
			// held.
			bool counted = int.TryParse(words[^1], out int frames);
			string[] names = counted ? words[..^1] : words;
			if (!counted) frames = 1;
			// Enum.TryParse also accepts numeric strings, so integers are rejected separately: in
			// "LeftArrow 5 10" the count is 10 and "5" is reported as unknown.
			string unknown = names.FirstOrDefault(n => !Enum.TryParse(n, out KeyCode _) || int.TryParse(n, out _));
			if (unknown != null) {
				Console.WriteLine("Unknown key: " + unknown);
				continue;
			}
			KeyCode[] keys = names.Select(Enum.Parse<KeyCode>).ToArray();
			Host.Hold(keys);
			Host.Step(frames);
			Host.Release(keys);
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
				"robot x={0:0.00} y={1:0.00} | measurements={2} measuredX={3:0.00} | detector {4} | lives {5}",
				bottom.position.x, bottom.position.y, lever.measureNumber, density.measuredX,
				GameObject.Find("DetectorCapacity").GetComponent<TextMesh>().text, robot.lives));
		}
	}
}
