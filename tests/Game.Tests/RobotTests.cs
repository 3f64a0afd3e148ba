/*
 * Drives the example measurement level frame by frame through Host and checks what the player
 * would see. Each test builds the level, sets the robot field, presses or holds keys with Play,
 * then reads the robot's RoboBottom child, the lever's count, the detector's capacity text or
 * ProbDense's draws. Hazard puts one of four hazards at the robot's height just right of its
 * start, so WalkRightUntilShocked runs into it. WideDetector widens the detector so a measurement
 * is always caught. Tests that call Level or Build directly must do so before any property here
 * reads robot.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>J7 measuring, J8 walking and jumping, J10 hazards and lives, played in the example's measurement level.</summary>
public class RobotTests : SceneTest
{
	/// <summary>
	/// Set by Level, or by a test calling MeasurementLevel.Build itself; Bottom, X, Y and Meter all
	/// go through it.
	/// </summary>
	RoboController robot;
	Transform Bottom => robot.transform.Find("RoboBottom");
	float X => Bottom.position.x;
	float Y => Bottom.position.y;
	/// <summary>
	/// The meter sprite's name tracks lives minus one: at 3 lives it reads "2", and after one shock
	/// (2 lives) it reads "1". It is null when the meter has no sprite.
	/// </summary>
	string Meter => Bottom.Find("RoboHealthMeter").GetComponent<SpriteRenderer>().sprite?.name;
	static LeverScript Lever => Find("Lever").GetComponent<LeverScript>();
	static ProbDense Density => Find("ProbDenseObj").GetComponent<ProbDense>();

	/// The level; the lever's limit and the robot's capacity as the scene sets them, then its first frame.
	void Level(int limit = 0, float capacity = 1)
	{
		robot = MeasurementLevel.Build();
		// Both values are set before the first Step, so the first frame already runs with them.
		Lever.limit = limit;
		robot.roboCapacity = capacity;
		Host.Step();
	}

	/// Walks right onto the lever, then pulls it with the key and waits out the 0.8 s display.
	void Measure(KeyCode key = KeyCode.DownArrow, int presses = 1)
	{
		// From the start, 60 frames of right arrow bring the robot onto the lever, so the walk is
		// skipped once it is already there.
		if (!robot.readyToMeasure) Play(60, KeyCode.RightArrow);
		for (int i = 0; i < presses; i++) { Play(1, key); Host.Step(50); }
	}

	/// A detector wide enough that every measured electron lands in it.
	static void WideDetector()
	{
		Find("DetectorLeftEnd").transform.localPosition = new Vector3(-9, 0);
		Find("DetectorRightEnd").transform.localPosition = new Vector3(9, 0);
	}

	void WalkRightUntilShocked()
	{
		for (int i = 0; i < 80 && !robot.shocked; i++) Play(1, KeyCode.RightArrow);
		Assert.True(robot.shocked);
	}

	static GameObject Hazard(string name, float x = -3.5f)
	{
		// Instantiate names the copy with a "(Clone)" suffix, so the name is set again for lookups
		// by name. The other hazards are bare objects.
		GameObject h = name == "Bullet" ? (GameObject)Object.Instantiate(Resources.Load("Bullet")) : Make(name);
		h.name = name;
		h.transform.position = new Vector3(x, -2.3f);
		// Only the enemy collider is solid; the rest are triggers. The bullet keeps its prefab's
		// colliders.
		if (name != "Bullet") h.AddComponent<BoxCollider2D>().isTrigger = name != "EnemySideBottomCollider";
		return h;
	}

	[Fact]
	public void J7_LeverMeasuresTheElectronAndSpaceFiresTheCaughtOne()
	{
		Level();
		SpriteRenderer cloud = Find("Cloud").GetComponent<SpriteRenderer>();
		Play(60, KeyCode.RightArrow);
		Assert.True(robot.readyToMeasure);
		int n = 0;
		// Each pull waits 6 frames and checks that the dot is at measuredX and the cloud is
		// hidden. It is named "electron", or "electronCaught!" once caught. After 45 more frames,
		// a missed electron is gone and the cloud is back at alpha 1. The loop is capped at 20
		// pulls.
		while (robot.roboFill == 0 && n < 20) {
			Play(1, KeyCode.DownArrow);
			n++;
			Host.Step(6);
			GameObject dot = Find("electron") ?? Find("electronCaught!");
			Assert.Equal(Density.measuredX, dot.transform.position.x, 3);
			Assert.Equal(0, cloud.color.a);
			Host.Step(45);
			if (robot.roboFill == 0) {
				Assert.Null(Find("electron"));
				Assert.Equal(1, cloud.color.a);
			}
		}
		// With Host.Seed(1) from SceneTest, the first measurement misses the detector, so more
		// than one pull is needed.
		Assert.True(n > 1);
		Assert.Equal(n, Lever.measureNumber);
		Assert.Equal("1/1", Find("DetectorCapacity").GetComponent<TextMesh>().text);

		Host.Step(50);
		Play(1, KeyCode.Space);
		Host.Step(40);
		GameObject shot = GameObject.FindGameObjectsWithTag("electron").Single();
		Assert.Equal("BaseScene", shot.transform.parent.name);
		Vector3 launched = shot.transform.position;
		Host.Step(20);
		Vector3 rising = shot.transform.position;
		// The shot moves up and right after launch, then falls more than a unit below that point:
		// a thrown arc.
		Assert.True(rising.x > launched.x && rising.y > launched.y);
		Host.Step(100);
		Assert.True(shot.transform.position.y < rising.y - 1);
		Assert.Equal("0/1", Find("DetectorCapacity").GetComponent<TextMesh>().text);
		Assert.Equal(1, cloud.color.a);
		NoErrors();
	}

	// A press on a rendered frame in which no physics step falls still measures, and still fires.
	[Fact]
	public void J7_KeysPressedBetweenPhysicsStepsMeasureAndFire()
	{
		Level();
		WideDetector();
		Play(60, KeyCode.RightArrow);
		Host.Press(KeyCode.DownArrow);
		// The key goes down on a frame with no physics step, and the test expects the press to
		// still count.
		Host.Step(1, physics: false);
		Host.Step(50);
		Assert.Equal((1, 1f), (Lever.measureNumber, robot.roboFill));
		Host.Step(50);
		Host.Press(KeyCode.Space);
		Host.Step(1, physics: false);
		Host.Step(50);
		Assert.Single(GameObject.FindGameObjectsWithTag("electron"));
		Assert.Equal(0, robot.roboFill);
		NoErrors();
	}

	// Start lets the scene go without a "Lever": a measurement the robot catches then leaves no lever to reset.
	[Fact]
	public void J9_CatchInASceneWithoutALeverObject()
	{
		robot = MeasurementLevel.Build();
		// Renaming hides the lever from every lookup by the name "Lever".
		Find("Lever").name = "Lever (1)";
		WideDetector();
		Host.Step();
		// Measurements are switched on directly, because there is no lever to pull.
		Find("Measurements").GetComponent<Measurements>().measureOn = true;
		Host.Step(10);
		Assert.Equal(1, robot.roboFill);
		NoErrors();
	}

	[Fact]
	public void J8_ArrowsWalkAndTurnTheRobotUpJumpsAndWallsStopIt()
	{
		Level();
		SpriteRenderer top = robot.transform.Find("RoboTop").GetComponent<SpriteRenderer>();
		Transform detector = Find("Detector").transform;
		Play(20, KeyCode.RightArrow);
		// 20 frames of right arrow take the robot from -4.5 to -3.7, that is 0.8 units.
		Assert.Equal(-3.7f, X, 2);
		Assert.False(top.flipX);
		// The detector's local x moves from -0.21 to -1.03 when the robot turns to face left.
		Assert.Equal(-0.21f, detector.localPosition.x, 3);
		Play(60, KeyCode.LeftArrow);
		Assert.Equal(-4.75f, X, 2);             // WallLeft's face at -5, half the robot's width
		Assert.True(top.flipX);
		Assert.Equal(-1.03f, detector.localPosition.x, 3);

		Play(1, KeyCode.UpArrow);
		Host.Step(25);
		// 25 frames after the jump the robot is above -0.5; by 75 frames it is back on the floor
		// at -2.3.
		Assert.True(Y > -0.5f);
		Host.Step(50);
		Assert.Equal(-2.3f, Y, 2);
		Play(300, KeyCode.RightArrow);
		Assert.Equal(5.25f, X, 2);              // WallRight's face at 5.5
		NoErrors();
	}

	[Theory]
	[InlineData("Ray")]
	[InlineData("Wire")]
	[InlineData("EnemySideBottomCollider")]
	[InlineData("Bullet")]
	public void J10_HazardCostsALifeTheRobotFadesAndComesBackAtItsStart(string hazard)
	{
		Level();
		TextMesh label = Make("RoboLivesText").AddComponent<TextMesh>();
		label.gameObject.AddComponent<RoboLivesText>();
		GameObject h = Hazard(hazard);
		SpriteRenderer body = Bottom.GetComponent<SpriteRenderer>();
		Assert.Equal("2", Meter);
		WalkRightUntilShocked();
		Host.Step();
		Assert.Equal(2, robot.lives);
		Assert.Equal("1", Meter);
		Assert.Equal("x 2", label.text);
		Assert.True(Bottom.Find("RoboShockObject").GetComponent<SpriteRenderer>().enabled);
		// On a shock, the shock sprite shows and the body hides. The body then fades back in, with
		// alpha between 0.1 and 0.9 at 25 frames, and after 55 frames it is back at its start.
		Assert.False(body.enabled);
		Host.Step(25);
		Assert.InRange(body.color.a, 0.1f, 0.9f);
		Host.Step(30);
		Assert.False(robot.shocked);
		Assert.True(body.enabled && robot.enable);
		Assert.Equal(new Vector2(-4.5f, -2.3f), (Vector2)Bottom.position);
		Host.Step(30);
		Assert.Equal(1, body.color.a);
		// Of the four hazards, only the bullet is destroyed by the hit.
		Assert.Equal(hazard == "Bullet", h == null);
		NoErrors();
	}

	[Fact]
	public void MeasuredXIsDrawnFromPsiSquare()
	{
		Level();
		// 4000 draws; at bins 26, 52 and 78, the share of draws below that bin's edge must be
		// within 0.03 of cumprob[k]. For cumprob 0.5, that means 1880 to 2120 draws.
		float[] xs = Enumerable.Range(0, 4000).Select(_ => { Density.Measure(); return Density.measuredX; }).ToArray();
		foreach (int k in new[] { 26, 52, 78 })
			Assert.InRange(xs.Count(x => x < Density.xmin + (k + 0.5f) * Density.dx) / 4000f - Density.cumprob[k], -0.03f, 0.03f);
	}

	[Theory]
	[InlineData(2, 2)]
	[InlineData(0, 3)]                          // 0: no limit
	public void LeverTakesMeasurementsUpToItsLimit(int limit, int taken)
	{
		Level(limit, capacity: 0);
		Measure(presses: 2);
		// This third pull counts only when the lever has no limit (0). With limit 2 it is refused,
		// and no electron appears.
		Play(1, KeyCode.DownArrow);
		Host.Step(6);
		Assert.Equal(taken, Lever.measureNumber);
		Assert.Equal(taken == 3, Find("electron") != null);
	}

	[Fact]
	public void DeathAtTheLastLifeReloadsTheScene()
	{
		Level();
		int loaded = -1;
		Host.SceneLoaded = i => loaded = i;
		Hazard("Ray");
		// Lives go 2, 1, 0. After each shock, nothing is reloaded for 48 frames. After the third
		// shock, scene 0 loads within 5 more frames and Robot is gone.
		for (int death = 1; death <= 3; death++) {
			WalkRightUntilShocked();
			Assert.Equal(3 - death, robot.lives);
			Host.Step(48);
			Assert.Equal(-1, loaded);
			Host.Step(5);
		}
		Assert.Equal(0, loaded);
		Assert.Null(Find("Robot"));
	}

	[Fact]
	public void CatchingIntoAFullDetectorKillsTheRobot()
	{
		Level();
		WideDetector();
		// With capacity 1, the first catch fills the detector, and the second costs a life.
		Measure(presses: 2);
		Assert.Equal(2, robot.lives);
		Assert.Equal("0/1", Find("DetectorCapacity").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void Player2WalksWithADJumpsWithWAndMeasuresWithS()
	{
		Level();
		RoboController p2 = MeasurementLevel.Robot("Robot2", 3, player: 2, roboType: 1);
		Transform b2 = p2.transform.Find("RoboBottom");
		Host.Step();
		// D moves only player 2: 20 frames take it from 3 to 3.8, while Psi stays at -4.5.
		Play(20, KeyCode.D);
		Assert.Equal(3.8f, b2.position.x, 2);
		Assert.Equal(-4.5f, X, 2);
		Play(1, KeyCode.W);
		Host.Step(20);
		Assert.True(b2.position.y > -1);
		Host.Step(50);
		// Arrow keys leave player 2's robot where it is.
		Play(20, KeyCode.UpArrow, KeyCode.RightArrow);
		Assert.Equal(-2.3f, b2.position.y, 2);
		Assert.Equal(3.8f, b2.position.x, 2);
		Play(150, KeyCode.A);
		Assert.True(p2.readyToMeasure);
		// Down arrow is Psi's key, so player 2 at the lever measures only with S.
		Play(1, KeyCode.DownArrow);
		Assert.Equal(0, Lever.measureNumber);
		Play(1, KeyCode.S);
		Assert.Equal(1, Lever.measureNumber);
		Assert.Equal(-2.3f, b2.position.x, 2);
		NoErrors();
	}
}
