// Stand-in for the Google Play Games plug-in for Unity (GooglePlayGames.PlayGamesPlatform): sign-in and sign-out,
// the leaderboard UI, the invitation delegate and the real-time multiplayer client. What the servers answer comes
// from PlayGamesStandIn: no account signs in unless a test's own call names one.
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		static PlayGamesPlatform s_Instance;
		readonly LocalUser m_LocalUser = new LocalUser();
		readonly RealTimeClient m_RealTime = new RealTimeClient();
		internal InvitationReceivedDelegate m_InvitationDelegate;

		public static bool DebugLogEnabled { get; set; }
		public static PlayGamesPlatform Instance { get { if (s_Instance == null) s_Instance = new PlayGamesPlatform(); return s_Instance; } }
		public static PlayGamesPlatform Activate() { Social.Active = Instance; return Instance; }
		internal static void Reset() { s_Instance = null; DebugLogEnabled = false; }

		public ILocalUser localUser { get { return m_LocalUser; } }
		public IRealTimeMultiplayerClient RealTime { get { return m_RealTime; } }
		internal bool Authenticated { get { return m_LocalUser.authenticated; } }

		/// <summary>
		/// silent is ignored in this stub, while the plug-in uses it to try sign-in without showing
		/// any UI. The outcome here depends only on whether PlayGamesStandIn.SignInAccount names an
		/// account.
		/// </summary>
		public void Authenticate(Action<bool> callback, bool silent)
		{
			PlayGamesStandIn.Calls.Add("Authenticate");
			m_LocalUser.m_Name = PlayGamesStandIn.SignInAccount;
			if (callback != null) callback(m_LocalUser.authenticated);
			PlayGamesStandIn.DeliverPending();
		}

		public void SignOut()
		{
			PlayGamesStandIn.Calls.Add("SignOut");
			m_LocalUser.m_Name = null;
		}

		public void ShowLeaderboardUI(string leaderboardId)
		{
			if (!Authenticated) { Debug.LogError("ShowLeaderboardUI can only be called after authentication."); return; }
			PlayGamesStandIn.Calls.Add("ShowLeaderboardUI " + leaderboardId);
		}

		public void RegisterInvitationDelegate(InvitationReceivedDelegate deleg)
		{
			m_InvitationDelegate = deleg;
			PlayGamesStandIn.DeliverPending();
		}

		class LocalUser : ILocalUser
		{
			internal string m_Name;
			public string userName { get { return m_Name ?? ""; } }
			public bool authenticated { get { return m_Name != null; } }
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public delegate void InvitationReceivedDelegate(Multiplayer.Invitation invitation, bool shouldAutoAccept);
}
