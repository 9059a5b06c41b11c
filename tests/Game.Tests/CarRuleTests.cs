/*
 * Pins down the car rules by playing the game: crash damage, reverse and gears under a held stick,
 * and how many cops and traffic cars spawn and where. Crash damage comes from a hand-built
 * Collision passed straight to OnCollisionEnter. Driving and spawning are run frame by frame, and
 * private state is read by reflection. Each test starts with ToPlay or ToMenu from GameTest, then
 * moves simulated time with Do("wait …") or PlayerLoop.Frame. The helpers share the MapControl
 * singleton's main car and cop manager, so a cop made by NearCop stays in listCop for later checks
 * in the same test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The rules of the cars: crash damage, reverse and gears, and how cops and traffic spawn.</summary>
public class CarRuleTests : GameTest
{
	/// <summary>
	/// This is read again on every use, so it always follows the MapControl singleton of the scene
	/// now loaded.
	/// </summary>
	static CopManager Cops => SingletonMono<MapControl>.Instance.copManager;

	/// <summary>A contact as the engine hands it to the hit car: other's pre-hit velocity, the relative velocity and the impulse.</summary>
	static void Hit(CarUserControl car, CarUserControl other, Vector3 otherVelocity, Vector3 relative, float impulse = 3000f)
	{
		// The other car's pre-hit velocity goes in through its AI's self_last_vel.
		// OnCollisionEnter is then called directly, so the damage lands at once without any
		// physics step. The impulse points along +z, and the single contact sits at the hit car's
		// own position.
		other.AIControl.self_last_vel = otherVelocity;
		car.AIControl.OnCollisionEnter(new Collision
		{
			impulse = Vector3.forward * impulse,
			relativeVelocity = relative,
			rigidbody = other.rigidBody,
			transform = other.transform,
			gameObject = other.gameObject,
			contacts = new[] { new ContactPoint { point = car.transform.position } }
		});
	}

	/// <summary>A cop spawned by the game, then parked ahead of the main car, x to the side.</summary>
	static CarUserControl NearCop(float x)
	{
		// The count is checked before and after the spawn, so Last() is surely the new cop and not
		// one left from earlier.
		int count = Cops.listCop.Count;
		Cops.SpawnCop();
		Assert.Equal(count + 1, Cops.listCop.Count);
		CarUserControl cop = Cops.listCop.Last();
		// Placed 30 ahead in z and x to the side; different x values keep the cops made in one
		// test apart.
		cop.transform.position = MainCar.transform.position + new Vector3(x, 0f, 30f);
		return cop;
	}

	float Lost(Action hit)
	{
		// The result is the HP the main car loses across the action; zero means the hit did
		// nothing.
		float hp = MainCar.AIControl.HpCur;
		hit();
		return hp - MainCar.AIControl.HpCur;
	}

	[Fact]
	public void Damage_PlayerHitIsClampedBetween75AndAThirdOfMaxHp()
	{
		ToPlay();
		// Each hit uses its own cop, so the rule that a second contact with the same car within a
		// second deals nothing cannot hide a result.
		CarUserControl a = NearCop(4f), b = NearCop(-4f), c = NearCop(12f), d = NearCop(-12f);
		float third = MainCar.AIControl.HpMax / 3f;
		// A slow hit, with speeds of 1, is raised to the floor of exactly 75.
		Assert.Equal(75f, Lost(() => Hit(MainCar, a, Vector3.right, Vector3.right)));
		// This is the unclamped damage: the other car's speed times the relative speed times its
		// mass times 0.0005. For example, a mass of 400 gives 20 × 30 × 400 × 0.0005 = 120. The
		// InRange check requires the real value to lie strictly between the floor and the ceiling.
		float mid = 20f * 30f * b.rigidBody.mass * 0.0005f;
		Assert.InRange(mid, 76f, third - 1f);
		Assert.Equal(mid, Lost(() => Hit(MainCar, b, Vector3.right * 20f, Vector3.right * 30f)), 3);
		// Speeds of 40 and 60 give four times mid, which is past the ceiling, so the loss is
		// capped at a third of HpMax.
		Assert.Equal(third, Lost(() => Hit(MainCar, c, Vector3.right * 40f, Vector3.right * 60f)), 3);
		// These are the same speeds with an impulse of 400 instead of 3000; the test expects no
		// loss at all, not even the floor.
		Assert.Equal(0f, Lost(() => Hit(MainCar, d, Vector3.right * 40f, Vector3.right * 60f, 400f)));
	}

	[Fact]
	public void Damage_SecondContactWithTheSameCarWithinTheSecondDealsNothing()
	{
		ToPlay();
		CarUserControl a = NearCop(6f), b = NearCop(-6f);
		Assert.Equal(75f, Lost(() => Hit(MainCar, a, Vector3.right, Vector3.right)));
		// The pause stays on for the rest of this test, so the one-second guard runs on time that
		// passes while paused. After 0.9 s the same car still deals nothing; after 0.1 s more, 1.0
		// s in all, it deals 75 again.
		Do("tap btn_pause", "wait 0.9");
		Assert.Equal(0f, Lost(() => Hit(MainCar, a, Vector3.right, Vector3.right)));
		// A different car in the same window still deals the full floor, so the guard is kept for
		// each other car separately.
		Assert.Equal(75f, Lost(() => Hit(MainCar, b, Vector3.right, Vector3.right)));
		Do("wait 0.1");
		Assert.Equal(75f, Lost(() => Hit(MainCar, a, Vector3.right, Vector3.right)));
	}

	[Fact]
	public void Damage_NpcHitsDealNoneAndDeadCarsTakeNone()
	{
		ToPlay();
		CarUserControl npc = SingletonMono<MapControl>.Instance.npcManager.listNPCCar[0];
		// With a traffic car as the other, even speeds that cap a cop's hit deal nothing.
		Assert.Equal(0f, Lost(() => Hit(MainCar, npc, Vector3.right * 40f, Vector3.right * 60f)));

		CarUserControl cop = NearCop(-6f);
		cop.GetDamage(cop.AIControl.HpMax);
		Assert.True(cop.IsDie());
		// Killing the cop at multiplier 1 scores 15 and counts one police kill.
		Assert.Equal(15f, LogicGame.totalScore);
		float hp = cop.AIControl.HpCur;
		cop.GetDamage(50f);
		Hit(cop, MainCar, Vector3.right * 40f, Vector3.right * 60f);
		// A dead cop takes neither direct nor crash damage, and hitting it again neither scores
		// nor counts.
		Assert.Equal(hp, cop.AIControl.HpCur);
		Assert.Equal(15f, LogicGame.totalScore);
		Assert.Equal(1, LogicGame.count_police);
		// A dead cop also deals no crash damage to the player.
		Assert.Equal(0f, Lost(() => Hit(MainCar, cop, Vector3.right * 40f, Vector3.right * 60f)));
	}

	[Fact]
	public void Damage_SmokeRisesBelow55PercentHp()
	{
		ToPlay();
		CarBaseControl rule = MainCar.AIControl;
		// Smoke means a ParticleFollow that follows the main car's controller transform and whose
		// ParticleSystem is playing.
		Func<bool> smoking = () => UnityEngine.Object.FindObjectsOfType<ParticleFollow>()
			.Any(p => p.targetFollow == MainCar.carController.transform && p.GetComponent<ParticleSystem>().isPlaying);
		// Starting from full HP, losing 0.44 of HpMax leaves 56% with no smoke; 0.02 more leaves
		// 54% and smoke starts.
		MainCar.GetDamage(rule.HpMax * 0.44f);
		Assert.False(smoking());
		MainCar.GetDamage(rule.HpMax * 0.02f);
		Assert.True(smoking());
		// The heal lifts HP back above 55%, and the smoke stops.
		MainCar.Plus25PercentHp();
		Assert.False(smoking());
	}

	/// <summary>Holds the stick so that the heading it asks for is deg (the player's stick is turned 45 degrees).</summary>
	static void Stick(float deg)
	{
		// The heading is shifted by the player's 45° turn before converting. For deg 90, a is 135°
		// and the axis becomes (sin, cos) = (0.7071, -0.7071). Invariant formatting keeps a dot as
		// the decimal separator under any culture.
		float a = (deg + 45f) * Mathf.Deg2Rad;
		Do(FormattableString.Invariant($"axis {Mathf.Sin(a):0.0000} {Mathf.Cos(a):0.0000}"));
	}

	/// <summary>Faces the car to heading moving at speed along its nose, holds the stick at heading + off, and returns the speed along the nose 0.1 s later.</summary>
	static float Drive(float speed, float off, float heading = 180f)
	{
		// The stick is centred first, so no earlier input carries into the pose set below.
		Do("axis 0 0");
		MainCar.transform.rotation = Quaternion.Euler(0f, heading, 0f);
		MainCar.rigidBody.velocity = MainCar.transform.forward * speed;
		MainCar.rigidBody.angularVelocity = Vector3.zero;
		Stick(heading + off);
		Do("wait 0.1");
		// A positive result means moving nose first; a negative one means reversing.
		return Vector3.Dot(MainCar.rigidBody.velocity, MainCar.transform.forward);
	}

	[Fact]
	public void Controller_ReverseFromStandstillPast150DegreesUntilWithin120()
	{
		ToPlay();
		// From standstill, a stick 140° off still drives forward.
		Assert.True(Drive(0f, 140f) > 0f);
		// Already moving forward, even a stick 170° off keeps speeding up forward instead of
		// reversing.
		Assert.True(Drive(3f, 170f) > 3f);
		// From standstill, a stick -160° off (past 150°) reverses.
		Assert.True(Drive(0f, -160f) < 0f);
		// Once reversing, 130° off keeps reversing faster, while 110° (within 120°) slows the
		// reverse.
		Assert.True(Drive(-3f, 130f) < -3f);
		Assert.True(Drive(-3f, 110f) > -3f);
		// Across north: a heading of 350 and a stick at 10 are 20 degrees apart.
		Assert.True(Drive(0f, -160f, 350f) < 0f);
		// A heading of 350 with an offset of 20 asks for 10, which is only 20° away, so the
		// reverse is slowed.
		Assert.True(Drive(-3f, 20f, 350f) > -3f);
	}

	[Fact]
	public void Controller_ACarKnockedBackwardPastTopSpeedIsSlowedByTheForwardStick()
	{
		ToPlay();
		// At -40 the car is going backward past top speed; a forward stick must cut that by more
		// than 2 within 0.1 s.
		Assert.True(Drive(-40f, 0f) > -38f);
	}

	[Fact]
	public void Controller_GearsShiftUpWithSpeed()
	{
		ToPlay();
		CarController car = MainCar.carController;
		// m_GearNum is private, so it is read by reflection on every frame.
		FieldInfo gear = typeof(CarController).GetField("m_GearNum", BindingFlags.NonPublic | BindingFlags.Instance);
		MainCar.transform.position = new Vector3(-180f, 0f, 100f);
		// The car is placed at (-180, 0, 100) facing +x, and the stick asks for that same heading,
		// so the car accelerates straight.
		MainCar.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		Stick(90f);
		var seen = new List<(float share, int gear)>();
		for (int i = 0; i < 240; i++)
		{
			PlayerLoop.Frame();
			seen.Add((car.CurrentSpeed / car.MaxSpeed, (int)gear.GetValue(car)));
		}
		Assert.Contains(seen, s => s.share > 0.25f);
		// The gear must be 0 below 19% of top speed and 1 above 21%; the 2% gap leaves room for
		// the frame where the shift happens.
		Assert.All(seen.Where(s => s.share < 0.19f), s => Assert.Equal(0, s.gear));
		Assert.All(seen.Where(s => s.share > 0.21f), s => Assert.Equal(1, s.gear));
		Do("axis 0 0");
		// A forward velocity of 50 set directly gives gear 2 after 0.1 s, and a stop drops
		// straight back to 0.
		MainCar.rigidBody.velocity = MainCar.transform.forward * 50f;
		Do("wait 0.1");
		Assert.Equal(2, (int)gear.GetValue(car));
		MainCar.rigidBody.velocity = Vector3.zero;
		Do("wait 0.1");
		Assert.Equal(0, (int)gear.GetValue(car));
	}

	[Fact]
	public void Cops_AtMostFiveLiveOnesSpawnJustOffScreen()
	{
		ToPlay();
		var known = new HashSet<CarBaseControl>();
		CarBaseControl dead = null;
		bool replaced = false;
		for (int i = 0; i < 900; i++)
		{
			PlayerLoop.Frame();
			int alive = Cops.listCop.Count(c => !c.IsDie());
			Assert.True(alive <= 5);
			// known.Add returns true only the first time a cop's AI is seen, so only newly spawned
			// cops are checked for placement.
			foreach (CarUserControl cop in Cops.listCop.Where(c => known.Add(c.AIControl)))
			{
				Vector3 p = cop.transform.position, m = MainCar.transform.position;
				// A new cop must fail CheckInScreen with a margin of -0.01 and pass it with 0.41,
				// which places it just past the screen's edge.
				Assert.False(MyUtils.CheckInScreen(p, m, -0.01f));
				Assert.True(MyUtils.CheckInScreen(p, m, 0.41f));
			}
			// This becomes true once five cops are alive again while the killed one is still in
			// listCop, so a replacement came in without the wreck being removed first.
			replaced |= dead != null && alive == 5 && Cops.listCop.Any(c => c.AIControl == dead);
			// The first cop is killed the first time five are alive, and only once.
			if (dead == null && alive == 5)
			{
				dead = Cops.listCop[0].AIControl;
				Cops.listCop[0].GetDamage(100000f);
			}
		}
		Assert.True(replaced);
	}

	[Fact]
	public void Cops_GrowStrongerAsTheMultiplierGrows()
	{
		ToPlay();
		var bodies = new HashSet<int>();
		foreach (float multiply in new[] { 1f, 6f, 12f })
		{
			LogicGame.multiplyFactor = multiply;
			for (int i = 0; i < 8; i++)
			{
				CarUserControl cop = NearCop(0f);
				int body = int.Parse(cop.carController.name.Substring("Cop_".Length));
				// The body index is never above multiply / 2.5 rounded down, capped at 4: that is
				// 0 at 1, 2 at 6 and 4 at 12.
				Assert.InRange(body, 0, Math.Min(4, (int)(multiply / 2.5f)));
				// For example, at multiply 12 with body 4: 240 + 120 + 200 = 560.
				Assert.Equal(240f + 10f * multiply + 50f * body, cop.AIControl.HpMax);
				bodies.Add(body);
				// Each cop is removed before the next spawn, so at most one of these is alive at a
				// time.
				Cops.RemoveCop(cop);
			}
		}
		// At least three different bodies across 24 spawns shows the body is picked across the
		// range rather than fixed.
		Assert.True(bodies.Count >= 3);
	}

	[Fact]
	public void Traffic_AtMost13CarsSpawnJustOffScreen()
	{
		ToMenu();
		CarNPCManager traffic = SingletonMono<MapControl>.Instance.npcManager;
		// Cars present at the start are marked as known, so only cars spawned later have their
		// placement checked.
		var known = new HashSet<CarBaseControl>(traffic.listNPCCar.Select(c => c.AIControl));
		int most = 0;
		for (int i = 0; i < 600; i++)
		{
			if (i == 300)
			{
				// Halfway through, the main car jumps 80 along x, so traffic must keep spawning
				// around the new spot.
				MainCar.transform.position += new Vector3(80f, 0f, 0f);
			}
			PlayerLoop.Frame();
			Assert.True(traffic.listNPCCar.Count <= 13);
			most = Math.Max(most, traffic.listNPCCar.Count);
			foreach (CarUserControl car in traffic.listNPCCar.Where(c => known.Add(c.AIControl)))
			{
				Vector3 p = car.transform.position, m = MainCar.transform.position;
				Assert.False(MyUtils.CheckInScreen(p, m, -0.01f));
				// Traffic appears farther out than cops: it must pass with a margin of 1.01 rather
				// than 0.41.
				Assert.True(MyUtils.CheckInScreen(p, m, 1.01f));
			}
		}
		// The cap of 13 is never passed but is reached, and more than 20 different cars over the
		// run shows cars are replaced.
		Assert.Equal(13, most);
		Assert.True(known.Count > 20);
	}
}
