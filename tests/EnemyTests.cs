using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Enemy;
using Xunit;

/// <summary>Area D: enemies and security (patrol, sight, chase, combat, death, CCTV, alarm, waves).</summary>
public class EnemyTests
{
	static void NoErrors() { Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors)); }
	static PlayerLastSighting Sighting { get { return SingleTon<PlayerLastSighting>.Instance; } }
	static void StepUntil(System.Func<bool> done, float seconds) { for (int i = 0; i < seconds / Host.FrameTime && !done(); i++) Host.Step(); }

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
}
