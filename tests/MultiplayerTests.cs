using System.Linq;
using NetworkPlayerControl;
using UnityEngine;
using Xunit;

/// <summary>Area I: the multiplayer race, a quick game's level against an opponent played by the test through the room.</summary>
public class MultiplayerTests
{
	static void NoExceptions() { Assert.True(!Host.Errors.Any(e => e.StartsWith("Exception")), string.Join("\n", Host.Errors)); }

	// I1: the HUD's pop-up follows the match: waiting (Abort leaves to the menu), set-up failed, connection aborted (OK
	// leaves to the menu).
	[Fact]
	public void MatchSetupIsShownInTheHud()
	{
		var room = Scene.MultiplayerLevel(null);
		var hud = Scene.Hud;
		Assert.True(hud.m_PopUp.activeSelf);
		Assert.Equal("Waiting for Opponent...", Scene.Text("PopUpText"));
		Assert.False(hud.m_PopUpOk.activeSelf);
		room.Fail();
		Host.Step();
		Assert.Equal("SetUp Failed", Scene.Text("PopUpText"));
		Scene.Touch("AbortBttn");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Null(MultiplayerGameManager.Instance);
		Assert.True(room.Left);

		room = Scene.MultiplayerLevel();
		hud = Scene.Hud;
		Assert.False(hud.m_PopUp.activeSelf);
		room.Abort();
		Host.Step();
		Assert.True(hud.m_PopUp.activeSelf);
		Assert.Equal("Connection Aborted", Scene.Text("PopUpText"));
		Assert.False(hud.m_PopUpAbort.activeSelf);
		Scene.Touch("PopUpOkBttn");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Null(MultiplayerGameManager.Instance);
		NoExceptions();
	}

	// I2: the group starts at the match's zone 1 and the level ends at zone 2; the status compares both players'
	// distances from the race's start point; the character ID goes out once and again on a change; the opponent's
	// avatar shows, moves and animates as their messages say; their reaching the end first shows the lose screen.
	[Fact]
	public void RaceFollowsBothPlayersAndTheOpponentsEndShowsTheLoss()
	{
		var room = Scene.MultiplayerLevel("Rival", PlayerID.BOMAN);
		Assert.Equal(new Vector3(20, 0, 1), Scene.Group.transform.position);
		Assert.Equal(60f, GameObject.Find("LevelEnd").transform.position.x);
		Assert.Equal(new[] { 0 }, room.SentRace('C').Select(m => m.ReadInt32()));
		Assert.Equal("Me", Scene.Text("PlayerName"));

		room.Deliver(Scene.RaceMessage('C', (int)PlayerID.VIVAN));
		room.Deliver(Scene.RaceMessage('U', 22f, 0f, 1f, 7, 0, 0, 1, 0, 0, 0, 0), false);	// two ahead, jumping
		Host.Run(1f);
		var avatar = NetworkPlayerReciever.currInstance;
		Assert.Equal(22f, avatar.transform.position.x, 1);
		Assert.Equal("Player_Vivan", avatar.GetComponentInChildren<Animator>().name);
		Assert.True(avatar.GetComponentInChildren<Animator>().GetBool("Jump"));
		Assert.Equal("You are Losing", Scene.Text("StatusText"));

		Scene.Touch("MoveLeft", 1f);
		Assert.Equal("You are Leading", Scene.Text("StatusText"));
		Assert.Equal(Scene.Active.transform.position.x, room.SentRace('U').Last().ReadSingle(), 2);
		Scene.Touch("PlayerSelect");
		Scene.Touch("PlayerSelect_BGB");
		Assert.Equal(new[] { 0, 1 }, room.SentRace('C').Select(m => m.ReadInt32()));

		room.Deliver(Scene.RaceMessage('E', 1f, true));
		Host.Step();
		var screen = Scene.Hud.MP_ScoreScreen;
		Assert.True(screen.activeSelf);
		Assert.True(screen.transform.Find("LoseText").gameObject.activeSelf);
		Assert.False(screen.transform.Find("WinText").gameObject.activeSelf);
		NoExceptions();
	}

	// I2 game end: winning a mini-game shows the win screen and sends the win; when the opponent then leaves, the
	// match is finished and the HUD shows its score card.
	[Fact]
	public void WinningAMiniGameSendsTheWinAndTheFinishedMatchShowsTheScoreCard()
	{
		var room = Scene.MultiplayerLevel();
		var ss = Scene.SimonBoard(1);
		string Lit() { return Scene.SimonButtons.FirstOrDefault(b => GameObject.Find(b).GetComponent<Renderer>().material.mainTexture?.name.EndsWith("H") == true); }
		string shown = null;
		for (int f = 0; f < 1000 && (shown == null || Lit() != null); f++) { Host.Step(); shown = shown ?? Lit(); }
		Host.Step();
		Scene.Touch(GameObject.Find(shown), 0f, ss.m_Cam);

		var screen = Scene.Hud.MP_ScoreScreen;
		Assert.True(screen.activeSelf);
		Assert.True(screen.transform.Find("WinText").gameObject.activeSelf);
		Assert.False(screen.transform.Find("LoseText").gameObject.activeSelf);
		var end = Assert.Single(room.SentRace('E'));
		Assert.Equal(1f, end.ReadSingle());
		Assert.True(end.ReadBoolean());

		Assert.False(Scene.Hud.m_ScoreCardMultiPlayer.activeSelf);
		room.Abort();
		Host.Step();
		Assert.True(Scene.Hud.m_ScoreCardMultiPlayer.activeSelf);
		NoExceptions();
	}

	// I rule: a race can't be restarted from the pause screen, and leaving it for the main menu leaves the room and
	// forgets the match (a later level is single-player again).
	[Fact]
	public void ARaceOffersNoRestartAndQuittingItLeavesTheRoom()
	{
		var room = Scene.MultiplayerLevel();
		Scene.Touch("Pause");
		Assert.True(Scene.Hud.pauseScreen.activeSelf);
		Assert.False(Scene.Hud.m_RestartButton.activeSelf);
		Scene.Touch("SettingsBtn");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Null(MultiplayerGameManager.Instance);
		Assert.True(room.Left);
		NoExceptions();
	}

	// I2 game end: when no character is left the loss is sent and the level-fail screen offers no restart.
	[Fact]
	public void AllCharactersDeadSendsTheLoss()
	{
		var room = Scene.MultiplayerLevel();
		Scene.Hazard(Scene.Active.transform.position.x, 150f);
		Host.Run(3f);
		var end = Assert.Single(room.SentRace('E'));
		Assert.Equal(1f, end.ReadSingle());
		Assert.False(end.ReadBoolean());
		Assert.True(Scene.Progress.m_LevelFailObj.activeSelf);
		Assert.False(Scene.Progress.m_LevelFailRestart.activeSelf);
		Assert.True(Scene.Hud.MP_ScoreScreen.activeSelf);
		NoExceptions();
	}
}
