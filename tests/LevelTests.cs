using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Area C: a level plays (player characters, their state machine, HUD, progress, score card).</summary>
public class LevelTests
{
	[Fact]
	public void LevelStartShowsObjectivesRunsTheTimerAndTheOwnedPortraits()
	{
		Scene.LoadLevel("Bank02", false, PlayerID.BOMAN, PlayerID.VIVAN);
		Assert.Equal("OBJECTIVES", Scene.Text("Title"));
		Assert.Contains("Don't get hit by a laser", Scene.Text("TutorialTextMesh"));
		Assert.Equal("2. Don't get hit by a laser", Scene.Text("HUDObjective2"));
		Assert.True(HUD3D._isGamePaused);

		Host.Run(0.6f);
		Scene.Click("Tutorial_OK_Button", Scene.Hud.m_targetCamera);
		Host.Run(2f);
		Assert.False(HUD3D._isGamePaused);
		Assert.StartsWith("00:01:", Scene.Text("TimerText"));
		Assert.Equal(new[] { true, true, true, false, false, false }, Scene.Hud.m_Player_HUD.Select(p => p.activeSelf));
		Assert.Empty(Host.Errors);
	}
}
