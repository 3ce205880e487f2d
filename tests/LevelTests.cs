using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Area C: a level plays (player characters, their state machine, HUD, progress, score card).</summary>
public class LevelTests
{
	[Fact]
	public void LevelStartShowsObjectivesRunsTheTimerAndTheOwnedPortraits()
	{
		Scene.LoadLevel("Bank02", false, new[] { PlayerID.BOMAN, PlayerID.VIVAN });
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

	[Fact]
	public void HudButtonsRunLeftAndRightAndJump()
	{
		Scene.LoadLevel();
		var p = Scene.Active;
		float x0 = p.transform.position.x;

		Scene.Touch("MoveLeft", 1f);
		float x1 = p.transform.position.x;
		Assert.InRange(x1 - x0, 3f, 5f);			// about a second at SELLERO's 4.5
		Assert.Equal(Player_SELLERO_States.Idle, p.GetCurrentState());
		Host.Run(0.5f);
		Assert.InRange(p.transform.position.x - x1, 0f, 0.5f);

		Scene.Touch("MoveRight", 1f);
		Assert.True(p.transform.position.x < x1 - 2f);

		Scene.Touch("Jump");
		Assert.Equal(Player_SELLERO_States.Jump, p.GetCurrentState());
		Assert.True(Scene.Anim(p).GetBool("Jump"));
		p.m_Model.SendMessage("JumpTranslationStart");		// the jump clip's event
		Host.Run(0.2f);
		Assert.True(p.transform.position.y > 0.5f);
		Host.Run(1f);
		Assert.Equal(0f, p.transform.position.y, 1);
		Assert.Equal(Player_SELLERO_States.Idle, p.GetCurrentState());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void MeleeAttackSwitchesTheLimbHitboxesByTheClipsEvents()
	{
		Scene.LoadLevel();
		var p = Scene.Active;
		var model = p.m_Model.gameObject;
		Scene.Touch("Attack");
		Assert.Equal(Player_SELLERO_States.Attack, p.GetCurrentState());
		Assert.True(Scene.Anim(p).GetBool("Attack"));

		Scene.Anim(p).Play("AttackSubSM.Attack3");		// the clip and its events
		model.SendMessage("EnableAttackCollider", "R_Hand");
		var hand = model.transform.Find("R_HandCollider");
		Host.Step();
		Assert.True(hand.gameObject.activeSelf);
		Assert.Equal(AttackPart.STOMACH, hand.GetComponent<AttackTriggerScript>().GetAttackPart());
		model.SendMessage("DisableAttackCollider", "R_Hand");
		Assert.False(hand.gameObject.activeSelf);

		model.SendMessage("EnableAttackCollider", "L_Leg");
		Host.Run(0.5f);								// no further attack input: back to idle, hitboxes off
		Assert.Equal(Player_SELLERO_States.Idle, p.GetCurrentState());
		Assert.False(model.transform.Find("L_LegCollider").gameObject.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void HoldingTheLockSymbolForTheCharactersTimeOpensTheDoor()
	{
		Scene.LoadLevel();
		var door = Scene.Door(4f);
		var p = Scene.Active;
		Scene.Touch("MoveLeft", 1.5f);					// walks into the area and stops at the door
		Assert.True(p.GetIsDoorCloser());
		Assert.Equal(2.8f, p.transform.position.x, 1);

		Scene.Touch("Symbol1", 1.5f);					// SELLERO picks a lock in 2 s
		Assert.True(Scene.Anim(p).GetBool("LockPick"));
		Host.Run(0.5f);
		Assert.Equal(DoorOpening.DoorStatus.eDS_CANOPEN, door.m_DoorStatus);

		Scene.Touch("Symbol1", 2.1f);
		Host.Run(1f);
		Assert.Equal(DoorOpening.DoorStatus.eDS_OPEN, door.m_DoorStatus);
		Assert.False(door.GetComponent<BoxCollider>().enabled);
		Assert.False(Scene.Anim(p).GetBool("LockPick"));
		Scene.Touch("MoveLeft", 1f);
		Assert.True(p.transform.position.x > 4.5f);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TaserShotSpendsAChargeAndFiresFromIdle()
	{
		Scene.LoadLevel(saved: ("TaserGun", 2));
		var p = Scene.Active;
		var model = p.m_Model.gameObject;
		Assert.Equal("2", Scene.Text("TeaserShotsCount"));

		Scene.Touch("TeaserShots");
		Assert.Equal(Player_SELLERO_States.Teaser, p.GetCurrentState());
		Assert.True(Scene.Anim(p).GetBool("TeaserShoot"));
		Assert.Equal(1, PlayerPrefs.GetInt("TaserGun"));
		Assert.Equal("1", Scene.Text("TeaserShotsCount"));

		model.SendMessage("AttachTeaserGun");					// the shot clip's events
		model.SendMessage("ActivateTeaserShot");
		var laser = model.GetComponent<GS.Player_SELLERO_Model>()._teaserGun.Find("TaserGunLaser");
		Assert.True(laser.gameObject.activeInHierarchy);
		model.SendMessage("DeactivateTeaserShot");
		model.SendMessage("TeaserShootCompleted");
		Assert.False(laser.gameObject.activeInHierarchy);
		Assert.Equal(Player_SELLERO_States.Idle, p.GetCurrentState());
		Assert.Empty(Host.Errors);
	}
}
