/*
 * Drives the menus and the multiplayer manager through the Scene and Host helpers, stepping frames
 * by hand so each input is seen. Sign-in, invitations, the room and the share calls are scripted
 * through PlayGamesStandIn and FacebookStandIn, whose sign-in account, login answer and recorded
 * Calls, Sent and Request values the tests set or check. The friends list is checked for its row
 * layout and drag scrolling, and the race's first game end is checked to fix the winner. The
 * online panel is checked from login through invitations, the leaderboard and joining a game, both
 * with and without the level download.
 */
using System.Linq;
using Facebook.Unity;
using GooglePlayGames;
using Privador;
using UnityEngine;
using Xunit;

public class OnlineTests
{
	[Fact]
	public void FriendsListShowsARowPerEntryAndScrollsWhenDragged()
	{
		Scene.Reset();
		Scene.Camera(new Vector3(0, 0, -10));
		// Each string is a comma-separated name, number and score that becomes one row of the
		// list.
		var list = Scene.FriendList("Ravi,1,300", "Asha,2,250", "Meena,3,200");
		list.gameObject.SetActive(true);
		Host.Step();

		// Rows are found by their box colliders, so only rows with a collider are counted.
		var rows = list.GetComponentsInChildren<BoxCollider>().Select(c => c.transform).ToList();
		Assert.Equal(3, rows.Count);
		Assert.Equal(new[] { "Asha", "2", "250" }, new[] { "Name", "No", "Score" }.Select(c => rows[1].Find(c).GetComponent<TextMesh>().text));
		// The third row at -2 and its later move to -1, where the second row stood, give a spacing
		// of one unit per row.
		Assert.Equal(-2f, rows[2].position.y, 3);

		// a drag upward by one row's height on screen brings the third row where the second was
		Vector2 from = Scene.ScreenPoint(rows[2].gameObject);
		Vector2 to = Camera.main.WorldToScreenPoint(rows[1].position);
		// The drag is a press, two moves and a release, with a frame stepped after each so the
		// list sees every stage.
		Host.MouseDown(from); Host.Step();
		Host.MouseMove(Vector2.Lerp(from, to, 0.5f)); Host.Step();
		Host.MouseMove(to); Host.Step();
		Host.MouseUp(to); Host.Step();
		Assert.Equal(-1f, rows[2].position.y, 2);
	}

	[Fact]
	public void TheFirstGameEndDecidesTheWinner()
	{
		Scene.Reset();
		PlayGamesStandIn.SignInAccount = "Me";
		// The sign-in uses the account name set on the line above.
		PlayGamesPlatform.Instance.Authenticate(null, false);
		MultiplayerGameManager.CreateQuickGame();
		var game = MultiplayerGameManager.Instance;
		var room = PlayGamesStandIn.Room;
		// Connecting the opponent is what makes the room able to deliver their messages.
		room.Connect("Rival");

		// the opponent wins first; the local end that follows changes nothing and is not sent
		room.Deliver(Scene.RaceMessage('E', 1f, true));
		game.SendGameEnd(1f, true);
		Assert.True(game.GetGameEnd);
		Assert.False(game.HasPlayerWon);
		// Nothing sent shows that the later local end was dropped rather than sent.
		Assert.Empty(room.Sent);
	}

	[Fact]
	public void ShareOpensTwitterAndInvitesFacebookFriendsOnceLoggedIn()
	{
		Scene.Reset();
		Scene.Menu();
		Scene.Press("TwBttn");
		Assert.Equal(MainMenu._TwitterURL, Application.OpenedURLs.Single());

		// the player declines the login: nothing is sent
		Scene.Press("FbBttn");
		Assert.False(FaceBook.IsLoggedIn);
		Assert.DoesNotContain(FacebookStandIn.Calls, c => c.StartsWith("AppRequest"));

		// Only after this does a login attempt succeed.
		FacebookStandIn.AcceptLogin = true;
		Scene.Press("FbBttn");
		Assert.True(FaceBook.IsLoggedIn);
		// The request carries the invite text followed by a separator with nothing after it.
		Assert.Equal("AppRequest Join me and experience the biggest diamond heist ever! | ", FacebookStandIn.Calls.Last());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void GooglePlayLoginOpensTheMultiplayerPanelWithInvitationsLeaderboardAndGames()
	{
		var m = Scene.OnlineMenu();
		Scene.Press("MultiPlayer_Button");
		Assert.True(m.m_LoginObj.activeSelf && m.loginBtn.activeSelf);
		Scene.Press("LogoutBtn");
		Assert.False(m.m_ContinueBttn.activeSelf);
		// This login fails because no sign-in account has been set yet.
		Scene.Press("LoginBtn");
		Assert.False(m.m_MultiPlayer.activeSelf);
		PlayGamesStandIn.SignInAccount = "Me";
		Scene.Press("LoginBtn");
		Assert.True(m.m_MultiPlayer.activeSelf);
		Assert.False(m.m_LoginObj.activeSelf);

		PlayGamesStandIn.SendInvitation("Rahul");
		Host.Step();
		Assert.True(m.m_InvitationObj.activeSelf);
		Assert.Equal("Rahul", Scene.TextOf("InvitationName"));
		Scene.Press("DeclineRequestBtn");
		Assert.False(m.m_InvitationObj.activeSelf);

		Scene.Press("LeaderBoardBtn");
		// The two Authenticate entries come from the failed login and the successful one, and the
		// decline carries the invitation's id.
		Assert.Equal(new[] { "SignOut", "Authenticate", "Authenticate", "DeclineInvitation inv_1", "ShowLeaderboardUI YOUR_LEADERBOARD_ID" }, PlayGamesStandIn.Calls);

		PlayGamesStandIn.SendInvitation("Asha");
		Host.Step();
		Scene.Press("AcceptRequestBtn");
		// Accepting from the panel starts the room with the "Inbox" request and moves to the
		// loading scene in the SettingUp state.
		Assert.Equal("Inbox", PlayGamesStandIn.Room.Request);
		Assert.Equal("MultiplayerLoading", Application.loadedLevelName);
		Assert.Equal(MultiplayerGameManager.MultiplayerGameState.SettingUp, MultiplayerGameManager.Instance.State);

		// back in the menu, still signed in: the accepted invitation is gone and the multiplayer button goes straight
		// to the panel
		foreach (var game in new[] { "QuickGame", "InvitationScreen" })
		{
			Host.LoadLevel("MainMenu");
			// Four seconds lets the reloaded menu finish starting before it is checked.
			Host.Run(4f);
			Assert.False(MainMenu.Instance.m_InvitationObj.activeSelf);
			Scene.Press("MultiPlayer_Button");
			Scene.Press(game == "QuickGame" ? "QuickGameBtn" : "PlayWtFrndBtn");
			Assert.Equal(game, PlayGamesStandIn.Room.Request);
			Assert.Equal("MultiplayerLoading", Application.loadedLevelName);
		}
		Assert.Empty(Host.Errors);
	}

	[Fact] // B11
	public void WithoutTheLevelBundlesTheLoginPageOffersDownloadAndAnInvitationAcceptedOutsideJoinsAtOnce()
	{
		var m = Scene.OnlineMenu();
		// With HOTEL at 0 the login page offers the download in place of the login button.
		PlayerPrefs.SetInt("HOTEL", 0);
		Scene.Press("MultiPlayer_Button");
		Assert.True(m.downloadBtn.activeSelf);
		Assert.False(m.loginBtn.activeSelf);
		Scene.Press("BackBttn");
		PlayerPrefs.SetInt("HOTEL", 1);
		Scene.Press("MultiPlayer_Button");
		Assert.True(m.loginBtn.activeSelf);
		Assert.False(m.downloadBtn.activeSelf);

		PlayGamesStandIn.SignInAccount = "Me";
		Scene.Press("LoginBtn");
		// An auto-accepted invitation joins at once by its id, without the panel, and the held
		// invitation is cleared.
		PlayGamesStandIn.SendInvitation("Asha", shouldAutoAccept: true);
		Host.Step();
		Assert.Equal("Invitation inv_1", PlayGamesStandIn.Room.Request);
		Assert.Equal("MultiplayerLoading", Application.loadedLevelName);
		Assert.Null(InvitationManager.Instance.Invitation);
	}
}
