using System.Collections.Generic;
using UnityEngine;
using Enemy;
using Xunit;

/// <summary>Area D: enemies and security (patrol, sight, chase, combat, death, CCTV, alarm, waves).</summary>
public class EnemyTests
{
	static void NoErrors() { Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors)); }
	static PlayerLastSighting Sighting { get { return SingleTon<PlayerLastSighting>.Instance; } }
	static void StepUntil(System.Func<bool> done, float seconds) { for (int i = 0; i < seconds / Host.FrameTime && !done(); i++) Host.Step(); }
	static void WaitForSpawns(List<EnemyAI> seen, int count) { StepUntil(() => { Scene.NewEnemies(seen); return seen.Count == count; }, 4f); Assert.Equal(count, seen.Count); }

	[Fact]
	public void GuardPatrolsBetweenWaypointsAndSpotsThePlayerInItsSightCone()
	{
		Scene.LoadLevel();
		Scene.Security();
		var guard = Scene.Guard("Guard", EnemyTypes.eET_WATCHMEN, -12f, 90f, -16f, -8f);
		var sight = Scene.Sight(guard);
		Host.Run(3f);										// to P1, away from the player, and waits there
		Assert.Equal(-15.5f, guard.transform.position.x, 1);
		Assert.Equal(EnemyStates.eS_LocoMotion, guard.CurrentState);
		Assert.False(sight.m_IsPlayerInSight);
		Assert.Equal(Sighting.m_ResetPos, Sighting.m_Position);

		StepUntil(() => sight.m_IsPlayerInSight, 6f);		// turns back to P2 and faces the player 10 away
		Assert.True(sight.m_IsPlayerInSight);
		Assert.InRange(guard.transform.position.x, -11f, -9.5f);
		Assert.True(guard.transform.forward.x > 0.8f);
		Assert.Equal(Scene.Active.transform.position, Sighting.m_Position);
		Host.Step();
		Assert.Equal(EnemyStates.eS_Chase, guard.CurrentState);
		NoErrors();
	}

	[Fact]
	public void GuardChasesAndGivesUpAfterLosingThePlayer()
	{
		Scene.LoadLevel();
		Scene.Security();
		var guard = Scene.Guard("Guard", EnemyTypes.eET_WATCHMEN, -9f, 90f, -12f, -10f);
		var sight = Scene.Sight(guard);
		var p = Scene.Active;
		Host.Step(3);
		Assert.Equal(EnemyStates.eS_Chase, guard.CurrentState);

		Scene.Touch("MoveLeft", 8f);						// the player outruns the guard
		float lost = sight.m_PersonalLastSightingPos.x;		// where the guard last saw him
		Assert.False(sight.m_IsPlayerInSight);
		Assert.True(p.transform.position.x - lost > 15f);
		Assert.Equal(lost - 2f, guard.transform.position.x, 1);	// waits there, 1.5 short of the spot
		Assert.Equal(EnemyStates.eS_Chase, guard.CurrentState);
		Assert.NotEqual(Sighting.m_ResetPos, Sighting.m_Position);

		Host.Run(5f);										// gives up and walks back to its beat
		Assert.Equal(EnemyStates.eS_LocoMotion, guard.CurrentState);
		Assert.Equal(Sighting.m_ResetPos, Sighting.m_Position);
		Assert.Equal(Sighting.m_ResetPos, sight.m_PersonalLastSightingPos);
		float x = guard.transform.position.x;
		Host.Run(1f);
		Assert.Equal(x - 2f, guard.transform.position.x, 1);
		NoErrors();
	}

	[Fact]
	public void GuardInCombatPunchesThePlayerWhoComesInReach()
	{
		Scene.LoadLevel();
		Scene.Security();
		var guard = Scene.Guard("Guard", EnemyTypes.eET_WATCHMEN, -7f);
		var anim = Scene.Anim(guard);
		var p = Scene.Active;
		Host.Run(1f);										// spots, runs up and squares off 4 away
		Assert.Equal(EnemyStates.eS_Combat, guard.CurrentState);
		Assert.Contains(guard, SingleTon<EnemyManager>.Instance.m_EnemiesInAttackState);
		Assert.True(anim.GetBool("IsInCombatState"));
		Scene.Touch("MoveRight", 0.7f);						// the player walks up to it
		Assert.InRange(guard.transform.position.x - p.transform.position.x, -1.7f, -0.5f);
		Assert.True(anim.IsTriggerSet("PunchTrigger"));

		anim.Play("CombatStateMachine.Combo 1");			// the punch clip and its events
		anim.SendMessage("EnableDamageTrigger", 1);
		Host.Step();
		anim.SendMessage("EnableDamageTrigger", 0);
		Assert.Equal(90f, p.GetHealth());					// a watchman hits SELLERO for 10
		Assert.Equal(Player_SELLERO_States.GetHit, p.GetCurrentState());
		NoErrors();
	}

	[Fact]
	public void PoliceShootsBulletsThatHitEachCharacterForItsDamage()
	{
		Scene.LoadLevel(owned: new[] { PlayerID.BOMAN });
		Scene.Security();
		var cop = Scene.Guard("Cop", EnemyTypes.eET_POLICE, -7f);
		var anim = Scene.Anim(cop);
		var flash = cop.transform.Find("Model/MozzleFlash").gameObject;
		Host.Run(1f);
		Assert.Equal(EnemyStates.eS_Combat, cop.CurrentState);
		foreach (var (who, damage) in new[] { ("SELLERO", 10f), ("BOMAN", 6f) })
		{
			var p = Scene.Active;
			StepUntil(() => anim.IsTriggerSet("ShootTrigger"), 3f);
			anim.Play("CombatStateMachine.Shoot");			// the shot clip and its event
			anim.SendMessage("ShowMozzleFlash");
			Assert.True(flash.activeSelf);
			Assert.Single(Object.FindObjectsOfType<Bullet>());
			Host.Run(0.3f);
			Assert.False(flash.activeSelf);
			Assert.Empty(Object.FindObjectsOfType<Bullet>());
			Assert.Equal(100f - damage, p.GetHealth());
			if (who == "SELLERO") { Scene.Touch("PlayerSelect"); Scene.Touch("PlayerSelect_BGB"); }
		}
		Assert.Equal("Player_Boman", Scene.Group.m_ActivePlayer.name);
		NoErrors();
	}

	[Fact]
	public void GuardTakesPunchesDiesAndTheKillIsCounted()
	{
		Scene.LoadLevel();
		Scene.Security();
		var guard = Scene.Guard("Guard", EnemyTypes.eET_WATCHMEN, -7f);
		var anim = Scene.Anim(guard);
		var p = Scene.Active;
		var model = p.m_Model.gameObject;
		Host.Run(1f);
		Scene.Touch("MoveRight", 0.7f);						// up to the guard, facing it
		void Punch()
		{
			Scene.Touch("Attack");
			Scene.Anim(p).Play("AttackSubSM.Attack3");		// the player's clip and its events
			model.SendMessage("EnableAttackCollider", "R_Hand");
			Host.Step();
			model.SendMessage("DisableAttackCollider", "R_Hand");
		}

		Punch();
		Assert.Equal(50, guard.Health);						// SELLERO hits a watchman for 50
		Assert.Equal(EnemyStates.eS_GetHit, guard.CurrentState);
		Assert.Equal(4f, anim.GetFloat("HitReaction"));		// a stomach blow
		Assert.Equal("GetHit", guard.GetComponent<AudioSource>().clip.name);
		anim.Play("AIAnimStates.GetHit");
		Host.Run(0.5f);
		Punch();											// no damage while reeling
		Assert.Equal(50, guard.Health);
		anim.Play("CombatStateMachine.CombatMovement");		// the hit clip ends
		Host.Run(0.5f);
		Assert.Equal(EnemyStates.eS_Combat, guard.CurrentState);

		Punch();
		Assert.True(guard.IsDead());
		Host.Step();
		Assert.True(anim.GetBool("Dead"));
		Assert.Equal("Death", guard.GetComponent<AudioSource>().clip.name);
		anim.Play("AIAnimStates.Death");
		anim.SendMessage("AfterDeath");						// the death clip's last event
		Host.Step();
		Assert.Null(GameObject.Find("Guard"));
		Assert.Empty(SingleTon<EnemyManager>.Instance.m_TotalAIs);
		Assert.Equal(1, Scene.Progress._TotalKills);
		Assert.Equal(1, Scene.Progress.m_SELLEROKills);
		NoErrors();
	}

	[Fact]
	public void CctvSpotsThePlayerRaisesTheAlarmAndSendsWavesUntilCleared()
	{
		Scene.LoadLevel();
		Scene.Security();
		var cctv = Scene.Cctv(8f, new[] { (EnemyTypes.eET_WATCHMEN, 2) }, new[] { (EnemyTypes.eET_POLICE, 1) });
		var cone = cctv.transform.Find("Pivot/CamerCone01").GetComponent<Renderer>();
		var alarm = SingleTon<AlarmManager>.Instance;
		var siren = GameObject.Find("AlarmSystems").GetComponent<AudioSource>();
		var camera = Camera.main.GetComponent<CameraManager>();
		Host.Step();
		float z = cctv.transform.eulerAngles.z;
		Host.Run(1f);
		Assert.NotEqual(z, cctv.transform.eulerAngles.z);	// sweeping

		Scene.Touch("MoveLeft", 1.6f);						// walks under it
		Assert.True(alarm.AlarmOn);
		Assert.Same(cctv.GetComponent<EnemySpawner>(), alarm.m_AISpawner);
		Assert.Equal(CCTVCamera.CameraState.eCS_STATIC, cctv.m_CameraState);
		Assert.StartsWith("CCTV_Detected", cone.material.name);
		Assert.NotNull(GameObject.Find("AudioCCTVAlert"));
		Assert.Equal(1f, siren.volume);
		Assert.Equal(Scene.Active.transform.position, Sighting.m_Position);
		Assert.True(Scene.Progress._CameraDetected);

		Scene.Touch("MoveLeft", 2f);						// and on out of the cone
		Assert.Equal(CCTVCamera.CameraState.eCS_MOVING, cctv.m_CameraState);
		Assert.StartsWith("CCTV_Normal", cone.material.name);

		var seen = new List<EnemyAI>();						// reinforcements from the screen's edges
		WaitForSpawns(seen, 2);
		Assert.All(seen, ai => Assert.Equal(EnemyTypes.eET_WATCHMEN, ai.m_EnemyType));
		Assert.True(camera.SetCombatModeForcefully);
		Host.Run(0.5f);
		Assert.All(seen, ai => Assert.NotEqual(EnemyStates.eS_LocoMotion, ai.CurrentState));	// after the player
		Scene.Defeat(seen[0]);								// one left: the next wave comes
		WaitForSpawns(seen, 3);
		Assert.Equal(EnemyTypes.eET_POLICE, seen[2].m_EnemyType);
		Scene.Defeat(seen[1]);
		Scene.Defeat(seen[2]);
		Host.Step(3);
		Assert.False(camera.SetCombatModeForcefully);		// all waves cleared
		Assert.Equal(3, Scene.Progress._TotalKills);

		Host.Run(10f);										// the alarm rings 10 s
		Assert.False(alarm.AlarmOn);
		Assert.Equal(0f, siren.volume);
		Assert.Equal(Sighting.m_ResetPos, Sighting.m_Position);
		NoErrors();
	}

	[Fact]
	public void VivanHacksTheCameraAndWalksPastUnseen()
	{
		Scene.LoadLevel(owned: new[] { PlayerID.VIVAN });
		Scene.Security();
		var cctv = Scene.Cctv(10f, new[] { (EnemyTypes.eET_WATCHMEN, 1) });
		var cone = cctv.transform.Find("Pivot/CamerCone01");
		Scene.HackArea(4f, cctv.gameObject);
		Scene.Touch("PlayerSelect");
		Scene.Touch("PlayerSelect_BGV");
		var p = Scene.Active;
		Assert.Equal("Player_Vivan", p.name);

		Scene.Touch("MoveLeft", 1f);						// into the hack area
		Assert.True(p.GetIsInHackArea());
		Scene.Touch("HackSymbol", 1.2f);					// Vivan hacks in 1 s
		Host.Run(0.5f);										// the camera flickers and goes dark
		Assert.Equal(CCTVCamera.CameraState.eCS_STATIC, cctv.m_CameraState);
		Assert.False(cone.GetComponent<Renderer>().enabled);
		Assert.False(cone.GetComponent<Collider>().enabled);
		Assert.True(Scene.Progress._VivaanHack);

		Scene.Touch("MoveLeft", 2f);						// under it and past
		Assert.True(p.transform.position.x > 12f);
		Assert.False(SingleTon<AlarmManager>.Instance.AlarmOn);
		Assert.False(Scene.Progress._CameraDetected);
		NoErrors();
	}

	[Fact]
	public void CombatZoneHoldsTheCameraUntilItsWavesAreCleared()
	{
		Scene.LoadLevel();
		Scene.Security();
		var zone = Scene.CombatZone(5f, new[] { (EnemyTypes.eET_WATCHMEN, 2) }, new[] { (EnemyTypes.eET_POLICE, 1) });
		var camera = Camera.main.GetComponent<CameraManager>();
		var seen = new List<EnemyAI>();
		Host.Run(2f);
		Assert.Empty(SingleTon<EnemyManager>.Instance.m_TotalAIs);	// nothing before the player comes

		Scene.Touch("MoveLeft", 1.3f);						// into the zone
		Assert.True(camera.SetCombatModeForcefully);
		Assert.Equal(Vector3.zero, camera.m_CombatCamOffset);
		WaitForSpawns(seen, 2);
		Assert.False(SingleTon<AlarmManager>.Instance.AlarmOn);	// no alarm needed
		Scene.Defeat(seen[0]);
		WaitForSpawns(seen, 3);
		Assert.Equal(EnemyTypes.eET_POLICE, seen[2].m_EnemyType);
		Assert.True(zone.gameObject.activeSelf);
		Scene.Defeat(seen[1]);
		Scene.Defeat(seen[2]);
		Host.Step(3);
		Assert.False(camera.SetCombatModeForcefully);
		Assert.False(zone.gameObject.activeSelf);			// done for good
		NoErrors();
	}

	// the damage tables: a character hits a listed enemy type for its value, a quarter more once his upgrade is
	// bought, 10 an unlisted type; a guard hits the character it fights for its listed value, 5 one not listed
	[Fact]
	public void DamageTablesGiveListedValuesTheUpgradeBonusAndDefaults()
	{
		Scene.LoadLevel(owned: new[] { PlayerID.VIVAN });
		Host.LoadLevel("Bank01");								// a new run with SELLERO's upgrade bought
		SingleTon<SaveManager>.Instance.SetString("CharlieChampion", "CCBought");
		Host.Step(); Scene.DismissObjectives();
		Scene.Security();
		var guard = Scene.Guard("Guard", EnemyTypes.eET_WATCHMEN, -30f);
		Host.Step();
		var hits = Scene.Active.GetComponent<PlayerDamageValues>();
		Assert.Equal(62, hits.GetRespectedDamageValue(EnemyTypes.eET_WATCHMEN));
		Assert.Equal(10, hits.GetRespectedDamageValue(EnemyTypes.eET_BOUNCER));
		var dealt = guard.GetComponent<AIDamageValues>();
		Assert.Equal(10, dealt.GetRespectedDamageValue());
		Scene.Touch("PlayerSelect"); Scene.Touch("PlayerSelect_BGV");
		guard.DistanceToPlayer();								// takes the active character, as chase and combat do each frame
		Assert.Equal(5, dealt.GetRespectedDamageValue());
		NoErrors();
	}

	// the pause screen freezes the guard on its beat (its animation too) and the camera's sweep; resuming frees both
	[Fact]
	public void PauseFreezesGuardsAndCamerasUntilResumed()
	{
		Scene.LoadLevel();
		Scene.Security();
		var guard = Scene.Guard("Guard", EnemyTypes.eET_WATCHMEN, -12f, 270f, -16f, -8f);
		var cctv = Scene.Cctv(12f, new[] { (EnemyTypes.eET_WATCHMEN, 1) });
		Host.Run(0.5f);
		Scene.Touch("Pause");
		float x = guard.transform.position.x, z = cctv.transform.eulerAngles.z;
		Host.Run(1f);
		Assert.Equal(x, guard.transform.position.x);
		Assert.Equal(z, cctv.transform.eulerAngles.z);
		Assert.Equal(0f, Scene.Anim(guard).speed);
		Scene.Touch("ResumeBtn");
		Host.Run(0.5f);
		Assert.True(guard.transform.position.x < x - 0.5f);
		Assert.NotEqual(z, cctv.transform.eulerAngles.z);
		Assert.Equal(1f, Scene.Anim(guard).speed);
		NoErrors();
	}

	// a camera sees only while it is on and nothing stands between: switched off in its malfunction cycle, or
	// with a shelf in its line of sight, it lets the player stand in its cone; the shelf gone, the alarm rings
	[Fact]
	public void CctvSeesThePlayerOnlyWhenOnAndNothingBlocksItsView()
	{
		Scene.LoadLevel();
		Scene.Security();
		var cctv = Scene.Cctv(8f, new[] { (EnemyTypes.eET_WATCHMEN, 1) });
		cctv.m_CameraState = CCTVCamera.CameraState.eCS_MALFUNCTIONING;
		cctv.m_CamMalFuncTime = 3f;
		var cone = cctv.transform.Find("Pivot/CamerCone01").GetComponent<Renderer>();
		var alarm = SingleTon<AlarmManager>.Instance;
		Scene.Touch("MoveLeft", 1.6f);						// under it as it flickers and goes off
		Assert.False(cone.enabled);
		Assert.False(alarm.AlarmOn);
		var shelf = Scene.Box("Shelf", new Vector3(8, 3.5f, 1), new Vector3(4, 0.2f, 2), true);
		StepUntil(() => cone.enabled, 3f);
		Host.Run(1f);										// on again, the shelf in the way
		Assert.True(cone.enabled);
		Assert.False(alarm.AlarmOn);
		Assert.False(Scene.Progress._CameraDetected);		// not counted as seen either
		Object.Destroy(shelf);
		Host.Step(2);
		Assert.True(alarm.AlarmOn);
		Assert.True(Scene.Progress._CameraDetected);
		NoErrors();
	}

	// a combat zone entered while the barrel rain holds the combat camera stays unarmed: no guards come
	[Fact]
	public void CombatZoneEnteredDuringTheBarrelRainSendsNoWaves()
	{
		Scene.LoadLevel();
		Scene.Security();
		Scene.BarrelRain(2f, 2);
		var zone = Scene.CombatZone(4f, new[] { (EnemyTypes.eET_WATCHMEN, 1) });
		Scene.Touch("MoveLeft", 1.2f);
		Host.Run(2f);
		Assert.Empty(SingleTon<EnemyManager>.Instance.m_TotalAIs);
		Assert.False(zone.GetComponent<EnemySpawner>().m_ForceSpawnAIs);
		NoErrors();
	}
}
