// Stand-in only: what a test (or the example) does as the Google Play Games servers and as the other player:
// the account that signs in (none by default), invitations sent to the player, and the real-time room.
using System.Collections.Generic;
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames
{
	public static class PlayGamesStandIn
	{
		/// <summary>The account Authenticate signs in; null (the default) means sign-in fails.</summary>
		public static string SignInAccount;
		/// <summary>What the game asked of Play Games, in order: "Authenticate", "SignOut", "QuickGame", "ShowLeaderboardUI id", ...</summary>
		public static readonly List<string> Calls = new List<string>();
		/// <summary>The room the game asked for last; null before any and after the game left it.</summary>
		public static StandInRoom Room { get; internal set; }
		static int s_Invitations;
		static KeyValuePair<Invitation, bool>? s_Pending;

		/// <summary>Another player invites the signed-in player; delivered to the game's invitation delegate.</summary>
		public static Invitation SendInvitation(string inviterName, bool shouldAutoAccept = false)
		{
			var inv = new Invitation("inv_" + (++s_Invitations), new Participant("p_inviter", inviterName));
			s_Pending = new KeyValuePair<Invitation, bool>(inv, shouldAutoAccept);
			DeliverPending();
			return inv;
		}

		internal static void DeliverPending()
		{
			var p = PlayGamesPlatform.Instance;
			if (s_Pending == null || p.m_InvitationDelegate == null || !p.Authenticated) return;
			var inv = s_Pending.Value;
			s_Pending = null;
			p.m_InvitationDelegate(inv.Key, inv.Value);
		}

		[System.Runtime.CompilerServices.ModuleInitializer] internal static void Hook() { UnityEngine.Host.ResetHooks += Reset; }
		public static void Reset()
		{
			SignInAccount = null; Calls.Clear(); Room = null; s_Invitations = 0; s_Pending = null;
			PlayGamesPlatform.Reset(); UnityEngine.Social.Reset();
		}
	}

	/// <summary>Stand-in only: a real-time room as the servers hold it.</summary>
	public class StandInRoom
	{
		internal readonly RealTimeMultiplayerListener m_Listener;
		internal StandInRoom(string request, RealTimeMultiplayerListener listener) { Request = request; m_Listener = listener; }

		/// <summary>How the game asked for it: "QuickGame", "InvitationScreen", "Inbox" or "Invitation id".</summary>
		public string Request { get; private set; }
		public bool Connected { get; internal set; }
		public bool Left { get; internal set; }
		public Participant Self { get; private set; }
		public Participant Opponent { get; private set; }
		/// <summary>What the game sent to the opponent: (reliable, data).</summary>
		public readonly List<KeyValuePair<bool, byte[]>> Sent = new List<KeyValuePair<bool, byte[]>>();

		public void Connect(string opponentName = "Opponent")
		{
			Self = new Participant("p_self", PlayGamesPlatform.Instance.localUser.userName);
			Opponent = new Participant("p_opponent", opponentName);
			Connected = true;
			m_Listener.OnRoomConnected(true);
		}
		public void Fail() { m_Listener.OnRoomConnected(false); }
		/// <summary>The opponent drops out of the connected room.</summary>
		public void Abort() { Connected = false; m_Listener.OnPeersDisconnected(new[] { Opponent.ParticipantId }); }
		/// <summary>The opponent's message reaches the game.</summary>
		public void Deliver(byte[] data, bool reliable = true) { m_Listener.OnRealTimeMessageReceived(reliable, Opponent.ParticipantId, data); }
	}
}
