/*
 * Plays whole levels through the scene and host helpers and checks how the game answers: the HUD
 * buttons drive the active character's state machine and movement, symbol buttons must be held for
 * each character's time to open doors and walls, and damage, death, zone respawn and
 * rewarded-video revival hand control between the team's characters. The later tests cover the
 * in-game store, pause and restart, the score card that saves each objective and sells the next
 * level, the bonus level's teleport and the camera's follow, combat and shake offsets. Each test
 * starts with Scene.LoadLevel and drives time only through Host.Step and Host.Run, so every
 * position, timer and health value it checks follows from those simulated seconds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Area C: a level plays (player characters, their state machine, HUD, progress, score card).</summary>
public class LevelTests
{
	/// <summary>
	/// Fails the test when any logged error starts with "Exception" and prints the whole error log
	/// as the message; every test calls it last, so a step that threw but still met its asserts is
	/// caught.
	/// </summary>
	static void NoExceptions() { Assert.True(!Host.Errors.Any(e => e.StartsWith("Exception")), string.Join("\n", Host.Errors)); }

	[Fact]
	public void LevelStartShowsObjectivesRunsTheTimerAndTheOwnedPortraits()
	{
		// Owns BOMAN and VIVAN as well as the starting character, which is why three of the six
		// HUD portrait slots turn on below.
		Scene.LoadLevel("Bank02", false, new[] { PlayerID.BOMAN, PlayerID.VIVAN });
		Assert.Equal("OBJECTIVES", Scene.Text("Title"));
		Assert.Contains("Don't get hit by a laser", Scene.Text("TutorialTextMesh"));
		Assert.Equal("2. Don't get hit by a laser", Scene.Text("HUDObjective2"));
		// The objectives screen pauses the game until it is dismissed, so the timer does not run
		// while it is shown.
		Assert.True(HUD3D._isGamePaused);

		Scene.DismissObjectives();
		// One simulated second after dismissal puts the timer text at "00:01:" followed by the
		// fraction, which the StartsWith check allows for.
		Host.Run(1f);
		Assert.False(HUD3D._isGamePaused);
		Assert.StartsWith("00:01:", Scene.Text("TimerText"));
		// Only the first three slots, one for each character on the team, are active; the other
		// three stay hidden.
		Assert.Equal(new[] { true, true, true, false, false, false }, Scene.Hud.m_Player_HUD.Select(p => p.activeSelf));
		NoExceptions();
	}

	[Fact]
	public void HudButtonsRunLeftAndRightAndJump()
	{
		Scene.LoadLevel();
		var p = Scene.Active;
		float x0 = p.transform.position.x;

		// MoveLeft raises x, so a one-second hold moves about 4.5 units and the 3 to 5 range
		// absorbs frame timing.
		Scene.Touch("MoveLeft", 1f);
		float x1 = p.transform.position.x;
		Assert.InRange(x1 - x0, 3f, 5f);			// about a second at SELLERO's 4.5
		Assert.Equal(Player_SELLERO_States.Idle, p.GetCurrentState());
		Host.Run(0.5f);
		// After the button is let go the character may drift a little but stays within half a unit
		// of where it stopped.
		Assert.InRange(p.transform.position.x - x1, 0f, 0.5f);

		Scene.Touch("MoveRight", 1f);
		// MoveRight lowers x, and a full second of it carries the character more than two units
		// back past x1.
		Assert.True(p.transform.position.x < x1 - 2f);

		Scene.Touch("Jump");
		Assert.Equal(Player_SELLERO_States.Jump, p.GetCurrentState());
		Assert.True(Scene.Anim(p).GetBool("Jump"));
		// The jump only rises once the clip's event fires, so the test sends it by hand and then
		// checks the height above 0.5 after 0.2 s.
		p.m_Model.SendMessage("JumpTranslationStart");		// the jump clip's event
		Host.Run(0.2f);
		Assert.True(p.transform.position.y > 0.5f);
		Host.Run(1f);
		// Within a further second the jump has landed back at height 0 to one decimal place and
		// the state machine has returned to Idle.
		Assert.Equal(0f, p.transform.position.y, 1);
		Assert.Equal(Player_SELLERO_States.Idle, p.GetCurrentState());
		NoExceptions();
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

		// Playing the third attack clip selects which limb each hitbox event refers to; the right
		// hand here reports a STOMACH hit part.
		Scene.Anim(p).Play("AttackSubSM.Attack3");		// the clip and its events
		model.SendMessage("EnableAttackCollider", "R_Hand");
		var hand = model.transform.Find("R_HandCollider");
		// One frame is stepped before checking, so the collider's active flag is read only after
		// the event has run.
		Host.Step();
		Assert.True(hand.gameObject.activeSelf);
		Assert.Equal(AttackPart.STOMACH, hand.GetComponent<AttackTriggerScript>().GetAttackPart());
		model.SendMessage("DisableAttackCollider", "R_Hand");
		Assert.False(hand.gameObject.activeSelf);

		model.SendMessage("EnableAttackCollider", "L_Leg");
		// The left-leg hitbox is left on deliberately: ending the attack without further input
		// must switch every limb hitbox off.
		Host.Run(0.5f);								// no further attack input: back to idle, hitboxes off
		Assert.Equal(Player_SELLERO_States.Idle, p.GetCurrentState());
		Assert.False(model.transform.Find("L_LegCollider").gameObject.activeSelf);
		NoExceptions();
	}

	[Fact]
	public void HoldingTheLockSymbolForTheCharactersTimeOpensTheDoor()
	{
		Scene.LoadLevel();
		// A door placed at x = 4 stops the walk at 2.8, about 1.2 units short of it, which is
		// where the door-closer flag turns on.
		var door = Scene.Door(4f);
		var p = Scene.Active;
		Scene.Touch("MoveLeft", 1.5f);					// walks into the area and stops at the door
		Assert.True(p.GetIsDoorCloser());
		Assert.Equal(2.8f, p.transform.position.x, 1);

		// A 1.5 s hold is shorter than the 2 s lock-pick, so the door is left openable (CANOPEN)
		// rather than open.
		Scene.Touch("Symbol1", 1.5f);					// SELLERO picks a lock in 2 s
		Assert.True(Scene.Anim(p).GetBool("LockPick"));
		Host.Run(0.5f);
		Assert.Equal(DoorOpening.DoorStatus.eDS_CANOPEN, door.m_DoorStatus);

		// 2.1 s passes the 2 s time, so the door opens, its BoxCollider turns off so the character
		// can walk through, and the LockPick flag clears.
		Scene.Touch("Symbol1", 2.1f);
		Host.Run(1f);
		Assert.Equal(DoorOpening.DoorStatus.eDS_OPEN, door.m_DoorStatus);
		Assert.False(door.GetComponent<BoxCollider>().enabled);
		Assert.False(Scene.Anim(p).GetBool("LockPick"));
		Scene.Touch("MoveLeft", 1f);
		Assert.True(p.transform.position.x > 4.5f);

		// The wall at x = 10 stops the character at 8.5; a 2.5 s hold is under the 3 s bombing
		// time, and 3.1 s clears it.
		var wall = Scene.Wall(10f);							// SELLERO bombs a wall in 3 s
		Scene.Touch("MoveLeft", 1.5f);
		Assert.True(p.GetIsInWallArea());
		Assert.Equal(8.5f, p.transform.position.x, 1);
		Scene.Touch("Symbol2", 2.5f);
		Assert.True(Scene.Anim(p).GetBool("Bombing"));
		Host.Run(0.5f);
		Assert.True(wall.activeSelf);
		Scene.Touch("Symbol2", 3.1f);
		Assert.False(wall.activeSelf);
		Assert.False(Scene.Anim(p).GetBool("Bombing"));
		Scene.Touch("MoveLeft", 1f);
		Assert.True(p.transform.position.x > 10.5f);
		NoExceptions();
	}

	// C4 rules: a character upgraded in the store (its save string) wears the upgraded skin and holds a quarter less
	// (SELLERO's 2 s lock-pick: 1.5 s); a hold let go of early starts again from nothing.
	[Fact]
	public void AnUpgradeShortensTheHoldAndAnEarlyReleaseStartsItAgain()
	{
		Scene.LoadLevel();
		Scene.Touch("Pause");
		// Leaving through the pause screen goes to the menu, where the save string is written
		// before Bank01 is loaded again.
		Scene.Touch("SettingsBtn");							// to the menu, whose store sells the upgrade
		SingleTon<SaveManager>.Instance.SetString("CharlieChampion", "CCBought");
		Host.LoadLevel("Bank01");
		Host.Step();
		Scene.DismissObjectives();
		var p = Scene.Active;
		// The texture name shows that the saved upgrade picks the upgraded skin when the level
		// loads.
		Assert.Equal("Player_SELLERO_Upgraded", p.m_Model.GetComponent<Renderer>().material.mainTexture.name);

		var door = Scene.Door(4f);
		Scene.Touch("MoveLeft", 1.5f);
		// Two 1.2 s holds separated by releases both fall short of the upgraded 1.5 s, because
		// each release resets the hold, while 2.4 s added together would have opened the door.
		Scene.Touch("Symbol1", 1.2f);
		Host.Run(0.5f);
		Scene.Touch("Symbol1", 1.2f);
		Host.Run(0.5f);
		Assert.Equal(DoorOpening.DoorStatus.eDS_CANOPEN, door.m_DoorStatus);
		// A single unbroken 1.6 s hold passes 1.5 s, which is a quarter less than the normal 2 s.
		Scene.Touch("Symbol1", 1.6f);
		Host.Run(1f);
		Assert.Equal(DoorOpening.DoorStatus.eDS_OPEN, door.m_DoorStatus);
		NoExceptions();
	}

	[Fact]
	public void TaserShotSpendsAChargeAndItsBeamFellsTheEnemyAhead()
	{
		// Two saved taser charges show as "2"; one press spends one, and both PlayerPrefs and the
		// HUD count drop to 1 before the shot has been fired.
		Scene.LoadLevel(saved: ("TaserGun", 2));
		Scene.Security();
		var p = Scene.Active;
		// The guard stands at x = -4, on the side the character faces at the start, so the beam's
		// ray can reach him.
		var guard = Scene.Guard("Guard", Enemy.EnemyTypes.eET_WATCHMEN, -4f);		// ahead: SELLERO starts facing -x
		var model = p.m_Model.gameObject;
		Assert.Equal("2", Scene.Text("TeaserShotsCount"));

		Scene.Touch("TeaserShots");
		Assert.Equal(Player_SELLERO_States.Teaser, p.GetCurrentState());
		Assert.True(Scene.Anim(p).GetBool("TeaserShoot"));
		Assert.Equal(1, PlayerPrefs.GetInt("TaserGun"));
		Assert.Equal("1", Scene.Text("TeaserShotsCount"));

		// The clip's events are sent by hand in order: attach the gun, turn the beam on, step one
		// frame so its ray can hit, then turn it off and finish the shot, which returns the
		// character to Idle.
		model.SendMessage("AttachTeaserGun");					// the shot clip's events
		model.SendMessage("ActivateTeaserShot");
		var laser = model.GetComponent<GS.Player_SELLERO_Model>()._teaserGun.Find("TaserGunLaser");
		Assert.True(laser.gameObject.activeInHierarchy);
		Host.Step();
		Assert.True(guard.IsDead());								// the beam's ray deals 1000
		model.SendMessage("DeactivateTeaserShot");
		model.SendMessage("TeaserShootCompleted");
		Assert.False(laser.gameObject.activeInHierarchy);
		Assert.Equal(Player_SELLERO_States.Idle, p.GetCurrentState());
		NoExceptions();
	}

	[Fact]
	public void PickerSwitchesCharacterAndADeadOneIsReplacedByTheNextLiving()
	{
		Scene.LoadLevel(owned: new[] { PlayerID.BOMAN });
		var hud = Scene.Hud;
		// Walking first gives the character a position away from the start, so the swap can be
		// shown to keep that position.
		Scene.Touch("MoveLeft", 0.5f);
		Scene.Touch("PlayerSelect");						// the picker spreads the other portraits
		// Slot 1 is at -7.9 while the picker is spread and at -11.5 once it has folded after a
		// pick.
		Assert.Equal(-7.9f, hud.m_Player_HUD[1].transform.localPosition.x, 2);
		Scene.Touch("PlayerSelect_BGB");
		var sellero = Scene.Character(PlayerID.SELLERO);
		var boman = Scene.Character(PlayerID.BOMAN);
		Assert.Same(boman.gameObject, Scene.Group.m_ActivePlayer);
		Assert.False(sellero.gameObject.activeSelf);
		// The newly picked character takes over the old one's exact position, and the one it
		// replaces is switched off.
		Assert.Equal(sellero.transform.position, boman.transform.position);
		Assert.True(Scene.Progress.m_CharacterUsed[1]);
		Assert.Equal(-11.5f, hud.m_Player_HUD[1].transform.localPosition.x, 2);	// folded again

		// A 150-damage hazard placed on the character kills him, since health starts at 100;
		// within three seconds the next living character takes over at the zone start, x = 0.
		Scene.Hazard(boman.transform.position.x, 150f);
		Host.Run(3f);
		Assert.True(boman.GetHealth() <= 0f);
		Assert.Same(sellero.gameObject, Scene.Group.m_ActivePlayer);
		Assert.Equal(0f, sellero.transform.position.x, 1);	// back at the zone start
		// The dead character's portrait switches to the "N1" texture, which marks its slot as
		// taken by a dead character.
		Assert.Equal("N1", hud.m_Player_HUD[1].transform.Find("PlayerSelect_BGB").GetComponent<Renderer>().material.mainTexture.name);
		NoExceptions();
	}

	// C6: the zone the player walked into reports itself, so a death there respawns the team at its start and puts
	// back its obstacles
	[Fact]
	public void ADeathRespawnsAtTheStartOfTheZoneWalkedIntoAndResetsIt()
	{
		Scene.LoadLevel(owned: new[] { PlayerID.BOMAN });
		// The zone spans x from 5 to 25 with its start marker at x = 6, so a death inside it sends
		// the team to x = 6 and not to the level's first start at 0.
		var zone = Scene.Box("Zone_02", new Vector3(15, 1, 1), new Vector3(20, 2, 2)).AddComponent<Zone>();
		zone.m_ZoneStart = Scene.Obj("Zone02Start", null, new Vector3(6, 0, 1));
		var crate = Scene.Obj("Crate", zone.transform, new Vector3(0, 5, 0)).AddComponent<HangingObstacle>();
		Host.Step();
		Scene.Touch("MoveLeft", 2f);
		// Starting the crate's fall before the death checks that the respawn puts it back at its
		// local (0, 5, 0) under the zone, which is world (15, 6, 1), with no Rigidbody left on it.
		crate.StartCoroutine(crate.Activate());
		Scene.Hazard(Scene.Active.transform.position.x, 150f);
		Host.Run(3f);
		Assert.Equal(6f, Scene.Active.transform.position.x, 1);
		Assert.Equal(new Vector3(15, 6, 1), crate.transform.position);
		Assert.Null(crate.GetComponent<Rigidbody>());
		NoExceptions();
	}

	// C6 rule: a dead character's portrait ignores the press, so the picker can't bring him back.
	[Fact]
	public void ADeadCharactersPortraitCannotBePicked()
	{
		Scene.LoadLevel(owned: new[] { PlayerID.BOMAN });
		var sellero = Scene.Character(PlayerID.SELLERO).gameObject;
		Scene.Touch("MoveLeft", 0.5f);
		Scene.Touch("PlayerSelect");
		Scene.Touch("PlayerSelect_BGB");
		// Kills the picked character, so play passes back to the first one.
		Scene.Hazard(Scene.Active.transform.position.x, 150f);
		Host.Run(3f);
		Assert.Same(sellero, Scene.Group.m_ActivePlayer);

		// Pressing the dead character's portrait does nothing: the active player stays the same
		// and is not switched off.
		Scene.Touch("PlayerSelect");
		Scene.Touch("PlayerSelect_BGB");
		Assert.Same(sellero, Scene.Group.m_ActivePlayer);
		Assert.True(sellero.activeSelf);
		NoExceptions();
	}

	/// <summary>
	/// Switches the hazard off for one frame and back on for two, so it touches the character again
	/// and deals its damage once more on each call.
	/// </summary>
	static void Hit(DamageMaker hazard) { hazard.gameObject.SetActive(false); Host.Step(); hazard.gameObject.SetActive(true); Host.Step(2); }

	[Fact]
	public void HealthPackShieldAndTheInGameStoreAtFiftyDiamonds()
	{
		Scene.LoadLevel(saved: new[] { ("HealthPack", 1), ("Shield", 1), ("TotalDiamonds", 120) });
		var p = Scene.Active;
		// A 30-damage hazard at the start leaves 70 health after two frames, and the health pack
		// then adds 10 for 80.
		var hazard = Scene.Hazard(0f, 30f);
		Host.Step(2);
		Assert.Equal(70f, p.GetHealth());
		Scene.Touch("HealthPack");
		Assert.Equal(80f, p.GetHealth());
		Assert.Equal(0, PlayerPrefs.GetInt("HealthPack"));
		Assert.True(Scene.Hud.m_PlusHealth.activeSelf);

		Scene.Touch("Invensibility");
		Assert.StartsWith("SELLERO_Shield", p.m_Model.GetComponent<Renderer>().material.name);
		// While the shield is up the hit does no damage; after 5 s it has worn off and the same
		// hit takes 30, bringing health from 80 down to 50.
		Hit(hazard);
		Assert.Equal(80f, p.GetHealth());
		Host.Run(5f);
		Hit(hazard);
		Assert.Equal(50f, p.GetHealth());

		Scene.Touch("HealthPack");							// none left: the store opens and pauses
		Assert.True(Scene.Hud.m_InGameStore.activeSelf);
		Assert.True(HUD3D._isGamePaused);
		Assert.Equal("120", Scene.Text("TotalDiamondsText"));
		// 120 diamonds less one health pack and one shield leaves 20, so those two cost 100
		// together, and the taser gun after them finds too few diamonds.
		Scene.Touch("BuyHealthBtn");
		Scene.Touch("BuyShieldBtn");
		Assert.Equal(20, PlayerPrefs.GetInt("TotalDiamonds"));
		Assert.Equal("1", Scene.Text("HealthPackText"));
		Scene.Touch("BuyTaserGunBtn");
		Assert.True(Scene.Hud.m_NotEnoughText.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("TaserGun"));
		Scene.Touch("IGSBackBtn");
		Assert.False(HUD3D._isGamePaused);
		// Leaving the store unpauses the game, and the HUD count shows the health pack just
		// bought.
		Assert.Equal("1", Scene.Text("HealthPackCount"));
		NoExceptions();
	}

	[Fact]
	public void PauseResumeRestartAndMainMenu()
	{
		Scene.LoadLevel();
		Scene.Touch("Pause");
		Assert.True(Scene.Hud.pauseScreen.activeSelf);
		// The pause screen freezes the timer: its text is the same after a simulated second and
		// changes only after Resume.
		string frozen = Scene.Text("TimerText");
		Host.Run(1f);
		Assert.Equal(frozen, Scene.Text("TimerText"));
		Scene.Touch("ResumeBtn");
		Assert.False(Scene.Hud.pauseScreen.activeSelf);
		Host.Run(1f);
		Assert.NotEqual(frozen, Scene.Text("TimerText"));

		Scene.Touch("Pause");
		Scene.Touch("RestartBtn");
		// Restart loads Bank01 again, so the list of loaded levels has it twice and the objectives
		// screen of a new run comes up.
		Assert.Equal(new[] { "Bank01", "Bank01" }, Application.LoadedLevels);
		Assert.False(Scene.Hud.pauseScreen.activeSelf);
		Assert.Equal("OBJECTIVES", Scene.Text("Title"));		// a new run
		Scene.DismissObjectives();

		Scene.Touch("Pause");
		// The same button that led to the menu earlier does so here too: it loads MainMenu and its
		// instance exists.
		Scene.Touch("SettingsBtn");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.NotNull(MainMenu.Instance);
		NoExceptions();
	}

	[Fact]
	public void DamageBloodScreenLevelFailWhenAllAreDeadAndReviveByRewardedVideo()
	{
		Scene.LoadLevel();
		var p = Scene.Active;
		var blood = GameObject.Find("BloodScreen").GetComponent<GUITexture>();
		Scene.Touch("MoveLeft", 0.5f);
		var hazard = Scene.Hazard(p.transform.position.x, 30f);
		Host.Step(2);
		Assert.Equal(70f, p.GetHealth());
		Assert.Equal(Player_SELLERO_States.GetHit, p.GetCurrentState());
		// A hit shows the blood overlay almost fully opaque, and two seconds later it has faded to
		// clear.
		Assert.True(blood.enabled);
		Assert.True(blood.color.a > 0.9f);
		p.m_Model.SendMessage("GetHitOnCompleted");			// the hit clip's end
		Assert.Equal(Player_SELLERO_States.Idle, p.GetCurrentState());
		Host.Run(2f);
		Assert.Equal(Color.clear, blood.color);

		// Raising the same hazard to 100 damage kills the single character left on 70 health, so
		// after the death clip the level fails and pauses.
		hazard.m_Damage = 100f;
		Hit(hazard);
		Host.Run(1.5f);										// the death clip, then no one is left
		var fail = Scene.Progress.m_LevelFailObj;
		Assert.True(fail.activeSelf);
		Assert.True(HUD3D._isGamePaused);

		UnityEngine.Advertisements.UnityAdsHost.Ready.Add("rewardedVideo");
		Scene.Touch("ReviveBtn");
		// Only a Finished result revives: health goes back to 100 at the zone start and the fail
		// screen closes.
		UnityEngine.Advertisements.UnityAdsHost.Finish(UnityEngine.Advertisements.ShowResult.Finished);
		Host.Run(2f);
		Assert.False(fail.activeSelf);
		Assert.False(HUD3D._isGamePaused);
		Assert.Equal(100f, p.GetHealth());
		Assert.Equal(0f, p.transform.position.x, 1);		// back at the zone start
		NoExceptions();
	}

	// C9 rule: only a finished revive video revives; a skipped one leaves the level failed and paused.
	[Fact]
	public void ASkippedReviveVideoRevivesNoOne()
	{
		Scene.LoadLevel();
		Scene.Hazard(0f, 150f);
		Host.Run(3f);
		var fail = Scene.Progress.m_LevelFailObj;
		Assert.True(fail.activeSelf);
		UnityEngine.Advertisements.UnityAdsHost.Ready.Add("rewardedVideo");
		Scene.Touch("ReviveBtn");
		// A Skipped result changes nothing: the fail screen, the pause and the dead character all
		// stay as they were.
		UnityEngine.Advertisements.UnityAdsHost.Finish(UnityEngine.Advertisements.ShowResult.Skipped);
		Host.Run(2f);
		Assert.True(fail.activeSelf);
		Assert.True(HUD3D._isGamePaused);
		Assert.True(Scene.Active.GetHealth() <= 0f);
		NoExceptions();
	}

	[Fact]
	public void LevelCompleteScoresObjectivesSavesStarsAndTheScoreCardBuysTheNextLevel()
	{
		Scene.LoadLevel("Bank01", saved: ("TotalDiamonds", 120));
		Host.Run(1f);
		// Calling GameOver directly ends the level without playing through its content, and one
		// step later the score card is up.
		Scene.Hud.GameOver();								// a level's last mini-game ends it
		Host.Step();
		Assert.True(Scene.Hud.levelCompletedScreen.activeSelf);
		Assert.Equal("Level Completed!", Scene.Text("LevelStatusText"));
		Assert.Equal(Scene.Text("TimerText"), Scene.Text("TotalTimeText"));
		// diamonds and SELLERO's kills met, no camera hacked with VIVAN: two stars
		Assert.Equal(new[] { "StarH", "StarH", "StarN" }, Scene.Progress.m_StarTex.Select(t => t.GetComponent<Renderer>().material.mainTexture.name));
		// The unmet third objective's text is greyed, and the saved flags for objectives 1 to 3
		// are 1, 1, 0.
		Assert.Equal(Color.grey, GameObject.Find("ObjectivesText3").GetComponent<TextMesh>().color);
		Assert.Equal(new[] { 1, 1, 0 }, new[] { 1, 2, 3 }.Select(i => PlayerPrefs.GetInt("Level1Objective" + i)));
		// Level2 stays locked and NextLevelBttn stays hidden, because only two of the three
		// objectives were met.
		Assert.Equal(0, PlayerPrefs.GetInt("Level2"));
		Assert.False(GameObject.Find("LevelComplete").transform.Find("NextLevelBttn").gameObject.activeSelf);

		Scene.Touch("UnlockLevelBttn");
		Assert.Equal("100", Scene.Text("PriceText"));
		Scene.Touch("BuyBtn");
		// Buying the next level costs 100, so 120 drops to 20 and Level2 is saved as unlocked.
		Assert.Equal(20, PlayerPrefs.GetInt("TotalDiamonds"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level2"));
		Scene.Touch("NextLevelBttn");
		// The next-level button stores LevelToLoad 3 and goes through Loading01 to Bank02.
		Assert.Equal(3, PlayerPrefs.GetInt("LevelToLoad"));
		Assert.Equal(new[] { "Loading01", "Bank02" }, Application.LoadedLevels.TakeLast(2));
		NoExceptions();
	}

	// C10 rules (Bank02: diamonds, no laser hit, no camera alarm): only all three objectives unlock the next level, a
	// buy with too few diamonds changes nothing, and a run meeting fewer objectives than saved keeps the saved ones.
	[Fact]
	public void OnlyAllObjectivesUnlockTheNextLevelAShortBuyFailsAndAWorseRunKeepsTheBest()
	{
		Scene.LoadLevel("Bank02", saved: ("TotalDiamonds", 100));
		// Reads the three saved objective flags for level 2 as an array, so each run can be
		// compared against the best results saved so far.
		int[] Saved() { return new[] { 1, 2, 3 }.Select(i => PlayerPrefs.GetInt("Level2Objective" + i)).ToArray(); }
		void Run(bool laser)
		{
			// A static laser at x = 1 lies across the walk, so a run with it breaks the second
			// objective (no laser hit).
			if (laser) Scene.Laser("Laser", new Vector3(1, 1, 1), new Vector3(0.2f, 2, 2), true, Laser.LaserState.eLT_STATIC);
			Scene.Touch("MoveLeft", 0.5f);
			Scene.Hud.GameOver();
			Host.Step();
		}
		var card = Scene.Hud.levelCompletedScreen.GetComponent<ScoreCard>();
		Run(true);
		Assert.Equal(new[] { 1, 0, 1 }, Saved());
		Assert.Equal(0, PlayerPrefs.GetInt("Level3"));
		Assert.True(card.m_UnlockLevelBttn.activeSelf);
		Scene.Touch("UnlockLevelBttn");
		// The level costs 250 and only 100 diamonds are saved, so the buy changes neither the
		// diamonds nor Level3 and only shows the notice, which is hidden again within 1.1 s.
		Assert.Equal("250", Scene.Text("PriceText"));
		Scene.Touch("BuyBtn");
		Assert.True(card.m_NotEnoughDText.GetComponent<Renderer>().enabled);
		Assert.Equal(100, PlayerPrefs.GetInt("TotalDiamonds"));
		Assert.Equal(0, PlayerPrefs.GetInt("Level3"));
		Assert.False(card.m_NextlevelBttn.activeSelf);
		Host.Run(1.1f);
		Assert.False(card.m_NotEnoughDText.GetComponent<Renderer>().enabled);

		Scene.Touch("UnlockBackBtn");
		Scene.Touch("RestartBttn");
		Scene.DismissObjectives();
		Run(false);
		Assert.Equal(new[] { 1, 1, 1 }, Saved());
		Assert.Equal(1, PlayerPrefs.GetInt("Level3"));
		// The score card is fetched again after the restart, because the reloaded level brings a
		// new instance.
		card = Scene.Hud.levelCompletedScreen.GetComponent<ScoreCard>();
		Assert.True(card.m_NextlevelBttn.activeSelf);
		Assert.False(card.m_UnlockLevelBttn.activeSelf);

		Scene.Touch("RestartBttn");
		Scene.DismissObjectives();
		// A worse third run still shows two stars for itself, but the saved flags stay at 1, 1, 1,
		// so each objective keeps its best result.
		Run(true);
		Assert.Equal(new[] { "StarH", "StarH", "StarN" }, Scene.Progress.m_StarTex.Select(t => t.GetComponent<Renderer>().material.mainTexture.name));
		Assert.Equal(new[] { 1, 1, 1 }, Saved());
		NoExceptions();
	}

	[Fact]
	public void BonusLevelEntryFadesAndTeleportsAndItsExitBringsThePlayerBack()
	{
		Scene.LoadLevel();
		var p = Scene.Active;
		// The entry button sits just past where a half-second walk ends, the bonus spawn is at x =
		// 60 and the exit trigger at x = 64, close enough for a 1.5 s walk to reach.
		var entry = Scene.Button("BonusLevel_Entry", new Vector3(3, 3, 2.5f));
		entry.AddComponent<BonusLevel_Entry>();
		Scene.Obj("BonusLevelSpawn", null, new Vector3(60, 0, 1));
		Scene.Obj("MainLevelTrigger", null, new Vector3(64, 1, 1), typeof(BoxCollider)).GetComponent<Collider>().isTrigger = true;
		var fader = GameObject.Find("ScreenFader").GetComponent<GUITexture>();
		Scene.Touch("MoveLeft", 0.5f);
		Vector3 before = p.transform.position;

		Scene.Touch(entry);
		Host.Run(0.3f);
		// At 0.3 s the screen is more than half faded to black; by 1.8 s the player and camera are
		// at x = 60 and the fader is clear again.
		Assert.True(fader.color.a > 0.5f);					// fading to black
		Host.Run(1.5f);
		Assert.Equal(60f, p.transform.position.x, 1);
		Assert.Equal(60f, Camera.main.transform.position.x, 1);	// the camera jumped along
		Assert.Equal(0f, fader.color.a, 2);
		// Once used, the entry turns off both its collider and its script, so it cannot fire a
		// second time.
		Assert.False(entry.GetComponent<Collider>().enabled);
		Assert.False(entry.GetComponent<BonusLevel_Entry>().enabled);

		Scene.Touch("MoveLeft", 1.5f);						// into the bonus area's exit
		Host.Run(2f);
		// Walking into the exit trigger returns the player to the position saved before entry,
		// plus up to 2 units of run-on.
		Assert.InRange(p.transform.position.x, before.x, before.x + 2f);	// back where it entered (it ran on a little)
		NoExceptions();
	}

	[Fact]
	public void CameraFollowsTheActivePlayerMovesOutInCombatAndShakes()
	{
		Scene.LoadLevel();
		var p = Scene.Active;
		var cam = Camera.main.transform;
		var manager = cam.GetComponent<CameraManager>();
		Scene.Touch("MoveLeft", 2f);
		Host.Run(1.5f);
		Assert.Equal(p.transform.position.x, cam.position.x, 1);
		// Out of combat the camera follows the player's x at distance z = 13.
		Assert.Equal(13f, cam.position.z, 1);

		var guard = Scene.Obj("Guard", null, p.transform.position + new Vector3(0.9f, 1, 0), typeof(CapsuleCollider));
		// An enemy-tagged trigger 0.9 units ahead switches on the combat stance and pulls the
		// camera out to z = 16; when it is switched off the camera returns to 13.
		guard.tag = "Enemy";										// an enemy in front: combat stance
		guard.GetComponent<Collider>().isTrigger = true;
		Host.Run(1.5f);
		Assert.True(Scene.Anim(p).GetBool("isInCombat"));
		Assert.Equal(16f, cam.position.z, 1);
		guard.SetActive(false);
		Host.Run(1.5f);
		Assert.Equal(13f, cam.position.z, 1);

		manager.m_CombatCamOffset = new Vector3(0, 2, 5);			// as the barrel rain forces it
		manager.SetCombatModeForcefully = true;
		Host.Run(1.5f);
		// The forced combat offset (0, 2, 5) is added to the normal position, giving z = 13 + 5 =
		// 18 and y = 4.
		Assert.Equal(4f, cam.position.y, 1);
		Assert.Equal(18f, cam.position.z, 1);

		Vector3 still = cam.position;
		manager.ShakeCamera(0.5f, 0.3f);							// as a hit enemy or a falling barrel does
		Host.Step();
		// The shake moves the camera more than 0.05 from where it rested, and once its 0.5 s has
		// run out it is back within 0.01.
		Assert.True((cam.position - still).magnitude > 0.05f);
		Host.Run(0.5f);
		Assert.True((cam.position - still).magnitude < 0.01f);
		NoExceptions();
	}
}
