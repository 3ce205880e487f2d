/*
 * Exercises the level's traps and props end to end: each test loads the trap level, builds traps
 * through Scene's builders, then drives the player with Touch, Step and Run and checks positions,
 * health, spawned clones and sounds by name. Trap areas are triggers that start their obstacles
 * after per-obstacle delays, and a ZoneResetter box re-arms a zone's traps when the player walks
 * into it. Health figures are traced from a start of 100 (asserted in the last test) minus each
 * trap's damage. Every test ends by asserting that the host logged no errors.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TrapTests
{
	/// <summary>
	/// Counts scene objects whose name matches exactly, so spawned copies must be looked up with
	/// their "(Clone)" suffix.
	/// </summary>
	static int Count(string name) { return Object.FindObjectsOfType<Transform>().Count(t => t.name == name); }

	[Fact]
	public void TrapAreaStartsItsObstaclesAfterTheirDelaysStopsTheReArmableOnExitAndTheZoneResetPutsThemBack()
	{
		Scene.LoadTrapLevel();
		var p = Scene.Active;
		// The area is a 6-wide trigger centred at x 5, so it spans x 2 to 8. The chandelier's
		// 3-wide collider at x 4 covers x 2.5 to 5.5.
		var area = Scene.TrapArea(2, 8);
		var chandelier = Scene.Obstacle<HangingObstacle>(area, "Chandeliers", new Vector3(4, 6, 1), 0.5f);
		chandelier.gameObject.AddComponent<BoxCollider>().size = new Vector3(3, 0.5f, 1);
		chandelier.m_DamageToPlayer = 10; chandelier.m_ActivateOnlyOnce = true;
		var shelf = Scene.Obstacle<ObjectFalling>(area, "Shelf", new Vector3(6, 1, -2), 0.3f);
		shelf.m_Time = 0.5f; shelf.m_ActivateOnlyOnce = true;
		var shutter = Scene.Obstacle<ShutterDoor>(area, "Shutter", new Vector3(6, 1.5f, -2), 0f);
		// The leaf sits at the shutter's origin, so it starts at world y 1.5. With a distance of 3
		// it rises to 4.5 when open.
		shutter.m_Doors.Add(new ShutterDoor.Door { m_Door = Scene.Obj("Leaf", shutter.transform).transform });
		shutter.m_Distance = 3; shutter.m_TimeToOpen = shutter.m_TimeToClose = 0.5f;
		var roller = Scene.Obstacle<RollingBarrel>(area, "BarrelRoller", new Vector3(0, 8, 1), 0f);
		roller.m_PrefabToRoll = Scene.BarrelPrefab(20); roller.m_Count = 1; roller.m_TimeDelayInSpawn = 0.5f; roller.m_Spped = -1; roller.m_LifeTime = 10;
		// The resetter spans x 11 to 17, past the trap area's far edge.
		Scene.Box("ZoneResetter", new Vector3(14, 1, 1), new Vector3(6, 2, 2)).AddComponent<TestZoneResetterTrigger>();
		Host.Step();
		Assert.Equal(1, Count("FallingIndication(Clone)"));		// the chandelier's mark on the floor

		Scene.Touch("MoveLeft", 0.6f);							// walk into the area
		// At this point the chandelier's 0.5 s delay has not run out, so it has no Rigidbody yet.
		Assert.InRange(p.transform.position.x, 2f, 3.5f);
		Assert.Null(chandelier.GetComponent<Rigidbody>());
		Assert.True(shutter.m_Doors[0].m_Door.position.y > 1.5f);	// the shutter opens at once
		// 0.6 s is past the chandelier's 0.5 s delay and longer than the shutter's 0.5 s opening
		// time, so the leaf is fully up at 1.5 + 3.
		Host.Run(0.6f);
		Assert.NotNull(chandelier.GetComponent<Rigidbody>());
		Assert.Equal(4.5f, shutter.m_Doors[0].m_Door.position.y, 3);
		Assert.Equal(1, Count("Barrel(Clone)"));
		Host.Run(1.5f);
		// After the 1.5 s run the shelf has finished its 0.5 s tip, and the chandelier has landed
		// on the player. Health is 100 - 10.
		Assert.Equal(90f, shelf.transform.eulerAngles.x, 1);
		Assert.Equal(2.25f, chandelier.transform.position.y, 2);	// fell on the player's head
		Assert.Equal(90f, p.GetHealth());
		Assert.True(Scene.Progress._HitByFallingObstacle);
		Assert.Equal(1, Count("AudioHangingChandelier"));
		Assert.Equal(0, Count("FallingIndication(Clone)"));

		p.m_Model.SendMessage("GetHitOnCompleted");				// the hit clip ends
		// 2.5 s of walking carries the player past x 8 into the resetter's x 11 to 17 range.
		Scene.Touch("MoveLeft", 2.5f);							// out of the area and into the zone resetter
		Host.Run(0.5f);
		Assert.InRange(p.transform.position.x, 11f, 17f);
		// The shutter was not set to activate only once, so leaving the area closes it and clears
		// its flag. The shelf, set to activate only once, stays fallen and activated.
		Assert.Equal(1.5f, shutter.m_Doors[0].m_Door.position.y, 3);	// the re-armable shutter closed again
		Assert.False(shutter.m_IsActivated);
		Assert.True(shelf.m_IsActivated);
		Assert.Equal(90f, shelf.transform.eulerAngles.x, 1);
		// The chandelier was also set to activate only once, yet the zone reset still restores its
		// position, removes its Rigidbody and clears its flag.
		Assert.Equal(new Vector3(4, 6, 1), chandelier.transform.position);	// put back by Zone.ResetZone
		Assert.Null(chandelier.GetComponent<Rigidbody>());
		Assert.False(chandelier.m_IsActivated);
		Assert.Equal(1, Count("FallingIndication(Clone)"));		// its mark is back

		p.transform.position = new Vector3(4, p.transform.position.y, 1);	// back under it (the fallen shelf blocks the walk): it falls and hurts again
		Host.Run(1.5f);
		// The second fall takes another 10, giving 90 - 10.
		Assert.Equal(80f, p.GetHealth());
		Assert.Equal(0, Count("FallingIndication(Clone)"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BarrelsRollOrFallOntoThePlayerAndExplodeWithACameraShake()
	{
		Scene.LoadTrapLevel();
		var p = Scene.Active;
		var cam = Camera.main.transform;
		var rest = cam.position;
		// The area spans x -1 to 1 around the player's start, so the roller fires on the first
		// frames.
		var roller = Scene.Obstacle<RollingBarrel>(Scene.TrapArea(-1, 1), "BarrelRoller", new Vector3(0, 8, 1), 0f);
		roller.m_PrefabToRoll = Scene.BarrelPrefab(20); roller.m_Count = 1; roller.m_TimeDelayInSpawn = 0.2f; roller.m_Spped = 1; roller.m_LifeTime = 10;
		Host.Run(0.5f);
		var barrel = GameObject.Find("Barrel(Clone)");
		Assert.True(barrel.transform.position.x < -5f);			// rolls in from the screen's edge
		Assert.Equal(1, Count("AudioBarrelRoll"));
		// Steps until the barrel is destroyed, with a 150-frame cap so a miss fails the asserts
		// below instead of hanging.
		for (int i = 0; i < 150 && barrel != null; i++) Host.Step();
		Assert.True(barrel == null);
		// One barrel of damage 20 leaves 100 - 20.
		Assert.Equal(80f, p.GetHealth());
		Assert.True((cam.position - rest).magnitude > 0f);		// shaking
		Assert.Equal(1, Count("Barrel_Explosion(Clone)"));
		Assert.Equal(1, Count("AudioBarrelFall"));
		p.m_Model.SendMessage("GetHitOnCompleted");
		Host.Run(0.2f);
		// The camera is back at its exact rest position once the hit clip has ended and 0.2 s have
		// passed.
		Assert.Equal(rest, cam.position);

		// the barrel rain drops one over the player
		var drop = (GameObject)Object.Instantiate(Scene.BarrelPrefab(15), p.transform.position + new Vector3(0, 6, 0), Quaternion.identity);
		drop.GetComponent<Barrel>().m_TypeOfBarrel = Barrel.BarrelType.eBT_FALLING;
		drop.GetComponent<Barrel>().m_LifeTime = 10;
		// The added Rigidbody lets the barrel drop from 6 units above the player onto him. Its 15
		// damage leaves 80 - 15.
		drop.AddComponent<Rigidbody>();
		Host.Run(1.5f);
		Assert.True(drop == null);
		Assert.Equal(65f, p.GetHealth());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LaserHurtsThePlayerAndMarksTheObjectiveAndAMovingPlatformCarriesHim()
	{
		Scene.LoadTrapLevel();
		var p = Scene.Active;
		// Passing true makes the beam a trigger the player walks through. The platform, passed
		// false, is a solid collider he can stand on.
		Scene.Laser("Laser", new Vector3(2, 1, 1), new Vector3(0.2f, 2, 2), true, Laser.LaserState.eLT_STATIC).m_DamageValue = 15;
		var platform = Scene.Laser("Platform", new Vector3(8, 0.1f, 1), new Vector3(4, 0.2f, 2), false, Laser.LaserState.eLT_MOVING);
		platform.m_Axis = Laser.Axis.X; platform.m_MovementDistance = 2; platform.m_MovementSpeed = 1;
		Host.Step();
		// The moving state gives the platform its tag by the first frame.
		Assert.Equal("MovingPlatform", platform.tag);

		Scene.Touch("MoveLeft", 0.5f);								// through the beam
		Assert.Equal(85f, p.GetHealth());
		Assert.True(Scene.Progress._HitByLaser);
		p.m_Model.SendMessage("GetHitOnCompleted");

		// Walks in 0.1 s taps, up to 60 of them, until the player's grandparent is set, which
		// shows he has been carried under the platform's transform.
		for (int i = 0; i < 60 && p.transform.parent.parent == null; i++) Scene.Touch("MoveLeft", 0.1f);	// onto the platform
		Assert.Equal(platform.transform, p.transform.parent.parent);
		Host.Run(0.5f);
		float px = p.transform.position.x, lx = platform.transform.position.x;
		Host.Run(1f);
		// Over the same second the player's x changes by the platform's x change, to two decimals.
		// The platform moves more than 0.5 at speed 1 over a distance of 2.
		Assert.Equal(platform.transform.position.x - lx, p.transform.position.x - px, 2);
		Assert.True(Mathf.Abs(platform.transform.position.x - lx) > 0.5f);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void MalfunctioningLaserFlickersThenStaysOffAndOnInTurn()
	{
		Scene.LoadTrapLevel();
		var laser = Scene.Laser("Laser", new Vector3(-6, 1, 1), new Vector3(0.2f, 2, 2), true, Laser.LaserState.eLT_MALFUNCTION);
		laser.m_MalFunctionTime = 1;
		// This laser keeps the name "Laser" but has no pivot. The only check on it is that its
		// renderer switches off at least once and that no errors are logged.
		var loose = Scene.Box("Laser", new Vector3(-9, 1, 1), new Vector3(0.2f, 2, 2));	// one with no pivot, at the scene's root
		loose.AddComponent<MeshRenderer>();
		loose.AddComponent<Laser>().m_LaserState = Laser.LaserState.eLT_MALFUNCTION;
		string frames = "", looseFrames = "";
		for (int i = 0; i < 150; i++)
		{
			Host.Step();
			bool on = laser.GetComponent<BoxCollider>().enabled;
			Assert.Equal(on, laser.GetComponent<MeshRenderer>().enabled);
			frames += on ? "1" : "0";
			looseFrames += loose.GetComponent<MeshRenderer>().enabled ? "1" : "0";
		}
		Assert.Contains("10", looseFrames);
		Assert.Empty(Host.Errors);
		// 29 zeros in a row mark the steady off spell. It must begin between frames 5 and 40, and
		// the frames before it must contain an off-to-on switch, which is the flicker.
		int off = frames.IndexOf(new string('0', 29));				// a second off after the flicker ...
		Assert.InRange(off, 5, 40);
		Assert.Contains("01", frames.Substring(0, off));
		Assert.Contains(new string('1', 29), frames.Substring(off + 29));	// ... then a second on
	}

	[Fact]
	public void SpikesGasFireRoadBarrierAndFlickeringLightCycle()
	{
		Scene.LoadTrapLevel();
		var p = Scene.Active;
		var spikes = Scene.Box("Spikes", p.transform.position + Vector3.up, new Vector3(1, 2, 2));
		spikes.AddComponent<DamageMaker>().m_Damage = 5;
		spikes.AddComponent<Spikes>().m_TimeDelay = 1;
		// A 5 s burst clip outlasts the test, so a second burst would show as a second
		// AudioFlameBurst object.
		LevelDynamicsAudioContainer.Instance.m_FlameBurst = Scene.Clip("FlameBurst", 5f);
		var gas = Scene.Obj("GasPipe", null, new Vector3(-6, 0, 1)).AddComponent<GasFireActivatorAndDeActivator>();
		gas.m_Time = 1;
		var flame = Scene.Box("Flame", Vector3.up, new Vector3(1, 2, 2), false, gas.transform);
		flame.AddComponent<DamageMaker>();
		var barrier = Scene.Obj("RoadBarrier", null, new Vector3(-10, 0, 1)).AddComponent<RoadBarrier>();
		barrier.m_StartDelay = 1; barrier.m_Time = 2;
		var handle = Scene.Obj("RoadBarrier_Handle", barrier.transform).transform;
		var light = Scene.Obj("Lamp", null, new Vector3(0, 5, 1), typeof(Light), typeof(FlickeringLight)).GetComponent<Light>();
		float t0 = Time.time, minAngle = 90, maxAngle = 0;
		int lit = 0, frames = 0;
		string seen = "";
		for (float t = 0; t < 3.5f; t = Time.time - t0)
		{
			Host.Step(); frames++;
			if (light.enabled) lit++;
			// The barrier's handle stays at 0 through its 1 s start delay, then swings between
			// about 0 and 90 over its 2 s time.
			if (t > 0.9f) { minAngle = Mathf.Min(minAngle, handle.localEulerAngles.x); maxAngle = Mathf.Max(maxAngle, handle.localEulerAngles.x); }
			else Assert.Equal(0f, handle.localEulerAngles.x);
			// in the middle of each second: spikes up (open, hurting) or turned down, flame on or off, health
			if (Mathf.Repeat(t, 1f) < 0.5f && Mathf.Repeat(t + Host.FrameTime, 1f) >= 0.5f)
				seen += (spikes.GetComponent<BoxCollider>().enabled ? "U" : "D") + Mathf.Round(spikes.transform.localEulerAngles.y) + (flame.activeSelf ? "F" : "-") + p.GetHealth() + " ";
		}
		// The spikes hurt once at 100 - 5 and again at 95 - 5 on the fourth sample. On the third
		// sample they are turned down to 40 degrees while the flame alternates.
		Assert.Equal("U0F95 U0-95 D40F95 U0-90 ", seen);
		Assert.Equal(1, Count("AudioFlameBurst"));				// the burst sounded the first time only
		Assert.InRange(minAngle, 0f, 5f);
		Assert.InRange(maxAngle, 85f, 90.01f);
		// The light is on in at least one frame and in no more than a quarter of them.
		Assert.InRange(lit, 1, frames / 4);						// about one frame in ten
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void NextFloorTeleportPrisonGlassBrokenByFivePunchesAndTheAquariumsFish()
	{
		Scene.LoadTrapLevel();
		var p = Scene.Active;
		var model = p.m_Model.gameObject;
		var stairs = Scene.Box("NextFloor", new Vector3(3, 1, 1), new Vector3(1, 2, 2));
		// The spawn point is local (27, 4, 0) under the stairs at (3, 1, 1), which gives world
		// (30, 5, 1). The upper floor's top face is also at y 5.
		Scene.Obj("PutThisPointWhereToSpawn", stairs.transform, new Vector3(27, 4, 0));
		stairs.AddComponent<SpawnNextFloorTrigger>();
		Scene.Box("UpperFloor", new Vector3(30, 4.5f, 1), new Vector3(20, 1, 10), true);
		Scene.Touch("MoveLeft", 1f);
		Assert.InRange(p.transform.position.x, 29.5f, 30f);			// on the next floor, turned back
		Assert.Equal(5f, p.transform.position.y, 3);
		Assert.Equal(270f, p.transform.eulerAngles.y, 1);
		float x = p.transform.position.x;
		// The player has not moved, because input is ignored for two seconds after the teleport.
		Scene.Touch("MoveLeft", 0.5f);								// input waits two seconds
		Assert.Equal(x, p.transform.position.x, 1);
		Host.Run(2f);
		Scene.PrisonGlass(new Vector3(32.5f, 6, 1));
		Scene.Touch("MoveLeft", 1f);								// up to the pane
		// The solid pane spans x 32.4 to 32.6, so the player stops at about 31.9 inside the glass
		// trigger, which puts him in the prison state.
		Assert.Equal(31.9f, p.transform.position.x, 1);
		Assert.True(p.GetIsPrison());
		for (int punch = 1; punch <= 5; punch++)
		{
			Assert.NotNull(GameObject.Find("PrisonGlass"));
			Scene.Touch("Attack");
			// These stand in for the punch animation's events, which open and close the right
			// hand's hit collider around one frame.
			model.SendMessage("EnableAttackCollider", "R_Hand");	// the punch clip's events
			Host.Step();
			model.SendMessage("DisableAttackCollider", "R_Hand");
		}
		Host.Step();
		Assert.Null(GameObject.Find("PrisonGlass"));
		// Each of the five punches leaves one glass effect, and the fifth removes the glass.
		Assert.Equal(5, Count("GlassPFX(Clone)"));
		Assert.False(p.GetIsPrison());
		Host.Run(0.5f);
		Scene.Touch("MoveLeft", 1f);
		Assert.True(p.transform.position.x > 34f);

		// the fish swim to and fro, the left ones turning at 4 s
		var aquarium = Scene.Aquarium();
		Host.Step();
		Transform left = aquarium.m_FishLeft[0].transform, right = aquarium.m_FishRight[0].transform;
		float l0 = left.position.x, r0 = right.position.x;
		Host.Step(10);
		// Over 10 frames the left fish moves +0.1 and the right fish moves -0.2. After 4 s the
		// left fish turns back and moves -0.1 per 10 frames.
		Assert.Equal(0.1f, left.position.x - l0, 3);
		Assert.Equal(-0.2f, right.position.x - r0, 3);
		Host.Run(4f);
		l0 = left.position.x;
		Host.Step(10);
		Assert.Equal(-0.1f, left.position.x - l0, 3);
		Assert.NotEqual(Quaternion.identity, aquarium.m_Shark.transform.rotation);
		Assert.Empty(Host.Errors);
	}

	// what misses the player hurts no one: a crate landing on the floor (its mark goes, its sound plays once), rolling
	// barrels running out of life (they burst without shaking the camera); a roller sends its count only, so walking
	// out of the area and back starts no more
	[Fact]
	public void TrapsThatMissThePlayerHurtNoOneAndARollerSendsItsCountOnly()
	{
		Scene.LoadTrapLevel();
		var p = Scene.Active;
		var cam = Camera.main.transform;
		var area = Scene.TrapArea(-1, 1);
		var crate = Scene.Obstacle<HangingObstacle>(area, "Crate", new Vector3(-6, 6, 1), 0f);
		crate.gameObject.AddComponent<BoxCollider>();
		crate.m_DamageToPlayer = 10;
		var roller = Scene.Obstacle<RollingBarrel>(area, "BarrelRoller", new Vector3(0, 8, 1), 0f);
		roller.m_PrefabToRoll = Scene.BarrelPrefab(20); roller.m_Count = 2; roller.m_TimeDelayInSpawn = 0.2f; roller.m_Spped = -1; roller.m_LifeTime = 1;
		Host.Step();
		var rest = cam.position;
		float shake = 0;
		for (int i = 0; i < 60; i++) { Host.Step(); shake = Mathf.Max(shake, (cam.position - rest).magnitude); }
		// The crate at x -6 misses the player and rests with its unit collider half a unit above
		// the floor.
		Assert.Equal(0.5f, crate.transform.position.y, 2);			// on the floor
		Assert.Equal(0, Count("FallingIndication(Clone)"));
		Assert.Equal(1, Count("AudioHangingCrate"));
		Assert.Equal(2, Count("Barrel_Explosion(Clone)"));
		Assert.Equal(0, Count("Barrel(Clone)"));
		// Both barrels burst when their 1 s life runs out. The camera never leaves its rest
		// position.
		Assert.Equal(0f, shake);
		Assert.Equal(100f, p.GetHealth());
		Assert.False(Scene.Progress._HitByFallingObstacle);

		Scene.Touch("MoveLeft", 0.5f);								// out of the area and back in
		Scene.Touch("MoveRight", 0.5f);
		Host.Run(1f);
		// Leaving the area and coming back starts no more barrels, so the explosion count stays at
		// the roller's count of 2.
		Assert.InRange(p.transform.position.x, -1f, 1f);
		Assert.Equal(2, Count("Barrel_Explosion(Clone)"));
		Assert.Equal(0, Count("Barrel(Clone)"));

		// the zone reset re-arms the roller: nothing rolls until the player comes back, then its count again
		Scene.Box("ZoneResetter", new Vector3(-5, 1, 1), new Vector3(2, 2, 2)).AddComponent<TestZoneResetterTrigger>();
		// MoveRight lowers x here. Walking until x is at most -4.5 puts the player inside the
		// resetter's x -6 to -4 span.
		for (int i = 0; i < 100 && p.transform.position.x > -4.5f; i++) Scene.Touch("MoveRight", 0.1f);
		Host.Run(1.5f);
		Assert.Equal(2, Count("Barrel_Explosion(Clone)"));
		Assert.Equal(0, Count("Barrel(Clone)"));
		for (int i = 0; i < 100 && p.transform.position.x < -0.5f; i++) Scene.Touch("MoveLeft", 0.1f);
		Host.Run(2f);
		// After the reset, re-entering the -1 to 1 area rolls the count of 2 again, giving 4
		// explosions in all.
		Assert.Equal(4, Count("Barrel_Explosion(Clone)"));
		Assert.Empty(Host.Errors);
	}
}
