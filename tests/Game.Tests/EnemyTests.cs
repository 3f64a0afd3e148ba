/*
 * Scene tests for the three enemy kinds and for the sign. Each test builds the measurement level
 * and then adds enemies put together by hand from plain objects, boxes and sprites, using the
 * child names the tests later find them by. It then steps the host frame by frame with held or
 * pressed keys and checks positions, health, sprites, battery fill and messages. Until repeats
 * steps until a condition holds or a frame cap runs out, and then asserts the condition. Catch
 * gets the robot to hold an electron, so Space fires it, while Zap places a fired electron
 * directly at a point. Every test ends with NoErrors.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class EnemyTests : SceneTest
{
	/// <summary>
	/// Adds a box of the given size, solid unless trigger is set. In the physics stub a size set
	/// this way replaces the sprite size that the box would otherwise take.
	/// </summary>
	static BoxCollider2D Box(GameObject go, float w, float h, bool trigger = false)
	{
		var b = go.AddComponent<BoxCollider2D>();
		b.size = new Vector2(w, h);
		b.isTrigger = trigger;
		return b;
	}

	// The measurement level with its robot tagged Player, as the lure finds its targets.
	static RoboController Level()
	{
		RoboController rc = MeasurementLevel.Build();
		rc.gameObject.tag = "Player";
		return rc;
	}

	/// <summary>
	/// Builds a platform at height y whose line points mark x0 and x1. Its solid box is 1.2 wider
	/// than the span: for 1.5 to 3.5 the box is centred at 2.5 and 3.2 wide, so it reaches from 0.9
	/// to 4.1.
	/// </summary>
	static GameObject Platform(string name, float x0, float x1, float y)
	{
		GameObject p = Make(name, null, (x0 + x1) / 2, y, "Platform");
		var line = p.AddComponent<LineRenderer>();
		line.SetPosition(0, new Vector3(x0, y));
		line.SetPosition(1, new Vector3(x1, y));
		Box(p, x1 - x0 + 1.2f, 0.2f);
		p.AddComponent<PlatformScript>();
		return p;
	}

	// The lure: the walking bottom (its first collider the trigger the shock turns off, then the solid box), the top
	// with the head to stomp on, meters and effects.
	static EnemyBotLure Lure(float x, float y, int health = 2, float range = 0, bool stuck = false)
	{
		GameObject root = Make("EnemyBotLure");
		root.AddComponent<SpriteRenderer>();
		GameObject bottom = Make("EnemySideBottomCollider", root, x, y);
		bottom.AddComponent<SpriteRenderer>();
		bottom.AddComponent<Rigidbody2D>();
		// The trigger box is added before the solid one. Its 0.3 offset and 1.2 height make it
		// reach from 0.3 below the bottom's y to 0.9 above it, enclosing the 0.5 by 0.4 solid box.
		Box(bottom, 0.7f, 1.2f, true).offset = new Vector2(0, 0.3f);
		Box(bottom, 0.5f, 0.4f);
		bottom.AddComponent<EnemySideBottomLure>();
		GameObject top = Make("EnemySideTop", root, x, y + 0.5f);
		top.AddComponent<SpriteRenderer>();
		Box(Make("EnemyHeadCollider", top, 0, 0.35f), 0.4f, 0.1f);
		foreach (string n in new[] { "Armor", "EnemyHealthMeter", "EnemyStunObject", "EnemyShockObject", "DizzyStars" })
			Make(n, top).AddComponent<SpriteRenderer>();
		// The stars get the animator whose stun flag the stomp test reads.
		Find("DizzyStars").AddComponent<Animator>();
		Make("Armor Value", top).AddComponent<TextMesh>();
		var lure = root.AddComponent<EnemyBotLure>();
		// dirFacing starts at -1, the value the patrol test waits for again before it fires.
		lure.health = health; lure.range = range; lure.speed = 1.3f; lure.platformStuck = stuck; lure.dirFacing = -1;
		return lure;
	}

	/// <summary>
	/// The tests read the fill's filled count after a hit to see that the battery gained a unit.
	/// </summary>
	static BatteryFill Battery()
	{
		GameObject outline = Make("Battery", null, 5, 3);
		outline.AddComponent<SpriteRenderer>().sprite = MeasurementLevel.Blank(40, 200);
		GameObject fill = Make("BatteryFill", outline);
		fill.AddComponent<LineRenderer>();
		return fill.AddComponent<BatteryFill>();
	}

	/// <summary>
	/// The call and shock sprites are distinct blanks, so the tests can tell by reference which one
	/// the bot shows.
	/// </summary>
	static EnemyScript Bot(float x, float y, float health)
	{
		GameObject bot = Make("EnemyBot", null, x, y);
		bot.AddComponent<SpriteRenderer>().sprite = MeasurementLevel.Blank(100, 100);
		bot.AddComponent<BoxCollider2D>();
		Make("EnemySideArm", Make("EnemySideArmObj", Make("EnemySideTop", bot))).AddComponent<Animator>();
		var es = bot.AddComponent<EnemyScript>();
		es.health = health; es.measurer = true; es.periodicMeasure = true;
		es.EnemyCall = MeasurementLevel.Blank(1, 1); es.EnemyShock = MeasurementLevel.Blank(2, 2);
		return es;
	}

	// Flies level, its ray reaching down to the floor.
	static EnemyScript2 Bot2(float x, float y, float health)
	{
		GameObject bot = Make("EnemyBot2", null, x, y);
		bot.AddComponent<SpriteRenderer>().sprite = MeasurementLevel.Blank(100, 100);
		// With gravity scale 0 the physics step adds no gravity to this body, so the bot keeps its
		// height.
		bot.AddComponent<Rigidbody2D>().gravityScale = 0;
		bot.AddComponent<BoxCollider2D>();
		Make("EnemySideBottom", bot).AddComponent<SpriteRenderer>();
		Make("EnemySideTop", bot).AddComponent<SpriteRenderer>();
		GameObject ray = Make("Ray", bot, 0, -1f);
		ray.AddComponent<SpriteRenderer>().sprite = MeasurementLevel.Blank(40, 300);
		// The polygon collider has no size of its own in the stub, so it takes the 40 by 300 ray
		// sprite's size. As a trigger it is never pushed out and only raises trigger messages.
		ray.AddComponent<PolygonCollider2D>().isTrigger = true;
		var es = bot.AddComponent<EnemyScript2>();
		es.health = health; es.movementAllowed = true;
		return es;
	}

	/// <summary>
	/// Steps at most frames times (1500 by default) and stops early once done holds. The final
	/// assert makes a timeout fail the test.
	/// </summary>
	static void Until(Func<bool> done, int frames = 1500)
	{
		for (int i = 0; i < frames && !done(); i++) Host.Step();
		Assert.True(done());
	}

	static float X(string name) => Find(name).transform.position.x;

	// Walks the robot to the lever and pulls it until the detector catches the electron.
	static void Catch(RoboController rc)
	{
		Host.Hold(KeyCode.RightArrow);
		Until(() => rc.readyToMeasure);
		Host.Release(KeyCode.RightArrow);
		// Presses Down with 60 frames after each press, up to 20 tries, and stops once roboFill
		// leaves 0. The assert then demands exactly 1.
		for (int i = 0; i < 20 && rc.roboFill == 0; i++) { Host.Press(KeyCode.DownArrow); Host.Step(60); }
		Assert.Equal(1, rc.roboFill);
	}

	// An electron shot straight into an enemy.
	static void Zap(float x, float y) =>
		UnityEngine.Object.Instantiate(Resources.Load<GameObject>("electronFire"), new Vector3(x, y), Quaternion.identity);

	[Fact]
	public void J11_LurePatrolsShootsLevelAndAFiredElectronShocksIt()
	{
		// Platform2's centre at -4 is where the shocked lure is expected to land at the end.
		var rc = Level();
		Platform("Platform1", 1.5f, 3.5f, 0);
		Platform("Platform2", -4.5f, -3.5f, 0);
		var lure = Lure(2.5f, 0.3f, stuck: true);
		float min = 9;
		// min tracks the furthest left the bottom gets before the first bullet appears. That turn
		// must lie near 1, and the lure must then have walked back right by more than 0.5.
		Until(() => { min = Math.Min(min, X("EnemySideBottomCollider")); return Find("Bullet") != null; });
		Assert.InRange(min, 0.95f, 1.05f);
		Assert.True(X("EnemySideBottomCollider") > min + 0.5f);
		Transform bullet = Find("Bullet").transform;
		Vector3 shot = bullet.position;
		// Over 10 frames the bullet must keep its height and move 0.5 in the facing direction,
		// which is 0.05 a frame.
		Host.Step(10);
		Assert.Equal(shot.y, bullet.position.y);
		Assert.Equal(lure.dirFacing * 0.5f, bullet.position.x - shot.x, 3);

		Catch(rc);
		// Fires only once the lure is walking left again and is left of 1.8.
		Until(() => lure.dirFacing == -1 && X("EnemySideBottomCollider") < 1.8f);
		Sprite pips = Find("EnemyHealthMeter").GetComponent<SpriteRenderer>().sprite;
		Host.Press(KeyCode.Space);
		Until(() => lure.shocked, 60);
		Assert.Equal(1, lure.health);
		// The meter sprite is compared by reference, so any replacement sprite counts as an
		// update.
		Assert.NotSame(pips, Find("EnemyHealthMeter").GetComponent<SpriteRenderer>().sprite);
		// The bottom must come to rest exactly at -4, the centre of Platform2, within 150 frames.
		Until(() => X("EnemySideBottomCollider") == -4f, 150);
		NoErrors();
	}

	// The levels and an armour of EnergyLevels1_TutManager.
	[Theory]
	[InlineData(2f, 0, false)]
	[InlineData(2f, 1, true)]
	[InlineData(0.5f, 0, true)]
	public void Lure_ShockedOnlyWhenArmourAtOrBelowTheLevelEnergy(float armour, int level, bool shocked)
	{
		// With the custom levels, level 0 is 0.5 eV and level 1 is 2.2 eV. So armour 2 holds at
		// level 0 and falls at level 1, and armour 0.5 equals level 0's energy and falls.
		Level();
		var el = Find("EnergyLevelsObj").GetComponent<EnergyLevels>();
		el.customizeLevels = true;
		el.custom_levels = new[] { 0.5f, 2.2f, 4.3f, 7.7f };
		el.E = level;
		var lure = Lure(0, -2.3f);
		lure.armorEnergy = armour;
		Host.Step(2);
		// The electron appears 0.3 above the bottom at -2.3, inside its trigger box, which spans
		// -2.6 to -1.4.
		Zap(0, -2f);
		Host.Step(3);
		Assert.Equal(shocked ? 1 : 2, lure.health);
		Assert.Equal(shocked, lure.shocked);
		Assert.Equal(!shocked, lure.shockFail);
		// A shock clears the armour text, while a failed shock swaps the top to the protected
		// sprite, checked by name.
		if (shocked) Assert.Equal("", Find("Armor Value").GetComponent<TextMesh>().text);
		else Assert.Equal("EnemyTopProtected", Find("EnemySideTop").GetComponent<SpriteRenderer>().sprite.name);
		NoErrors();
	}

	[Fact]
	public void Lure_ChasesARobotInRangeAndKillsItOnTouch()
	{
		var rc = Level();
		Lure(-1.5f, -2.3f, range: 2);
		// For 20 frames the lure must stay put, since the robot is not yet in range. Holding right
		// brings the robot in, and the kill, lives going from 3 to 2, must come with the lure
		// moved left of -2.
		Host.Step(20);
		Assert.Equal(-1.5f, X("EnemySideBottomCollider"), 3);
		Host.Hold(KeyCode.RightArrow);
		Until(() => rc.lives == 2, 200);
		Assert.True(X("EnemySideBottomCollider") < -2f);
		NoErrors();
	}

	[Fact]
	public void Lure_StompOnItsHeadStunsItForItsStunPeriod()
	{
		var rc = Level();
		var lure = Lure(-2.8f, -2.3f);
		Host.Step(2);
		// Ten frames right, eight frames jumping, then 24 frames right carry the robot onto the
		// head.
		Play(10, KeyCode.RightArrow);
		Play(8, KeyCode.RightArrow, KeyCode.UpArrow);
		Play(24, KeyCode.RightArrow);
		Until(() => lure.stun, 60);
		Assert.True(Find("DizzyStars").GetComponent<Animator>().GetBool("stun"));
		// Range 5 would set an awake lure chasing. An unchanged x over 50 frames and three
		// remaining lives therefore show that the stun holds it still.
		lure.range = 5;
		float x = X("EnemySideBottomCollider");
		Host.Step(50);
		Assert.Equal(x, X("EnemySideBottomCollider"));
		Assert.Equal(3, rc.lives);
		Until(() => !lure.stun, 30);
		Host.Step();
		// One frame after the stun ends, the bottom walks at its full speed of 1.3 again, in
		// either direction.
		Assert.Equal(1.3f, Math.Abs(Find("EnemySideBottomCollider").GetComponent<Rigidbody2D>().velocity.x), 3);
		Assert.False(Find("DizzyStars").GetComponent<SpriteRenderer>().enabled);
		NoErrors();
	}

	[Fact]
	public void J12_EnemyBotCallsBackTheCaughtElectronAndIsShockedByIt()
	{
		var rc = Level();
		var bat = Battery();
		var bot = Bot(3, 0.5f, 2);
		Host.Hold(KeyCode.RightArrow);
		Until(() => X("RoboBottom") >= 0);
		Host.Release(KeyCode.RightArrow);
		Until(() => rc.roboFill == 1);
		Assert.Same(bot.EnemyCall, bot.GetComponent<SpriteRenderer>().sprite);
		// The called electron's x must drop over 5 frames, moving left from the bot at 3.
		float call = X("electronCall(Clone)");
		Host.Step(5);
		Assert.True(X("electronCall(Clone)") < call);

		// One fired electron takes health from 2 to 1, adds one battery unit and shows the shock
		// sprite. The fired electron is already gone, and the called one must vanish within 150
		// frames.
		Host.Press(KeyCode.Space);
		Until(() => bot.health == 1, 60);
		Assert.Equal(1, bat.filled);
		Assert.Same(bot.EnemyShock, bot.GetComponent<SpriteRenderer>().sprite);
		Assert.Null(Find("electronFire(Clone)"));
		Until(() => Find("electronCall(Clone)") == null, 150);
		NoErrors();
	}

	[Fact]
	public void J13_EnemyBot2FiresItsRayAndAHitTurnsItOff()
	{
		var rc = Level();
		var bat = Battery();
		var bot = Bot2(3, 0, 2);
		var ray = Find("Ray").GetComponent<SpriteRenderer>();
		Catch(rc);
		Until(() => ray.enabled);
		Host.Press(KeyCode.Space);
		Until(() => bot.health == 1, 60);
		Assert.Equal(1, bat.filled);
		var body = bot.GetComponent<Rigidbody2D>();
		// After the hit the ray must stay off and the body still on every one of 70 frames.
		for (int i = 0; i < 70; i++) { Host.Step(); Assert.False(ray.enabled); Assert.Equal(Vector2.zero, body.velocity); }
		NoErrors();
	}

	[Theory]
	[InlineData(1, false)]
	[InlineData(2, true)]
	public void EnemyBot2_ShieldLetsOnlyHighEnoughLevelsHurt(int level, bool hurt)
	{
		Level();
		Battery();
		var bot = Bot2(0, 0, 2);
		// Shield value 2 lets level 1 do nothing, so the fired electron stays in the scene. Level
		// 2 hurts the bot and removes the electron.
		bot.energyShield = true;
		bot.energyShieldValue = 2;
		Host.Step();
		Find("EnergyLevelsObj").GetComponent<EnergyLevels>().E = level;
		Zap(0, 0);
		Host.Step(2);
		Assert.Equal(hurt ? 1 : 2, bot.health);
		Assert.Equal(hurt, Find("electronFire(Clone)") == null);
		NoErrors();
	}

	[Theory]
	[InlineData("EnemyBotLure")]
	[InlineData("EnemyBot")]
	[InlineData("EnemyBot2")]
	public void Enemies_FadeOutAtZeroHealth(string name)
	{
		Level();
		Battery();
		// Every enemy starts at one health, so one zap kills it. It must still be active 3 frames
		// later and faded to alpha 0 after 120 more. Only EnemyBot then stays active, and its
		// collider must be off.
		GameObject enemy = name == "EnemyBotLure" ? Lure(0, -2.3f, health: 1).gameObject
			: name == "EnemyBot" ? Bot(0, 0, 1).gameObject : Bot2(0, 0, 1).gameObject;
		Host.Step(2);
		Zap(0, name == "EnemyBotLure" ? -2f : 0);
		Host.Step(3);
		Assert.True(enemy.activeSelf);
		Host.Step(120);
		Assert.Equal(0, enemy.GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(name == "EnemyBot", enemy.activeSelf);
		Assert.False(enemy.activeSelf && enemy.GetComponent<Collider2D>().enabled);
		NoErrors();
	}

	[Fact]
	public void J19_SignOpensItsBubbleAndFiresItsEventsWhileTheRobotIsIn()
	{
		Level();
		GameObject sign = Make("Sign 0", null, -3.5f, -2f);
		sign.AddComponent<SpriteRenderer>().sprite = MeasurementLevel.Blank(100, 200);
		// A 1 by 2 trigger that the robot walks through while right is held. Enter and exit each
		// fire once, and the bubble's open flag goes on and then off.
		Box(sign, 1, 2, true);
		sign.AddComponent<FadeObjectInOut>();
		GameObject bubble = Make("Speech_bubble", sign, 0.7f, 1.5f);
		bubble.AddComponent<SpriteRenderer>();
		var open = bubble.AddComponent<Animator>();
		var ss = sign.AddComponent<SignScript>();
		int enters = 0, exits = 0;
		ss.triggerEventsEnter = new UnityEvent();
		ss.triggerEventsEnter.AddListener(() => enters++);
		ss.triggerEventsExit = new UnityEvent();
		ss.triggerEventsExit.AddListener(() => exits++);

		Host.Hold(KeyCode.RightArrow);
		Until(() => open.GetBool("open"), 60);
		Assert.Equal((1, 0), (enters, exits));
		Assert.Equal(-3.5f, bubble.transform.position.x);
		Until(() => !open.GetBool("open"), 60);
		Assert.Equal((1, 1), (enters, exits));

		// After SignDisable, walking back through the sign fires no events and leaves the bubble
		// closed and the sign at alpha 0.
		ss.SignDisable();
		Host.Release(KeyCode.RightArrow);
		Host.Hold(KeyCode.LeftArrow);
		Host.Step(60);
		Assert.Equal((1, 1, false), (enters, exits, open.GetBool("open")));
		Assert.Equal(0, sign.GetComponent<SpriteRenderer>().color.a);
		NoErrors();
	}
}
