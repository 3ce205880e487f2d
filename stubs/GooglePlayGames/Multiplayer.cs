// Stand-in for the Google Play Games plug-in's real-time multiplayer API (GooglePlayGames.BasicApi.Multiplayer):
// invitations, participants, the room listener the game implements and the client that sets up a room.
// The room itself is PlayGamesStandIn.Room: a test connects, fails or aborts it and sends as the opponent.
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Participant
	{
		internal Participant(string participantId, string displayName) { ParticipantId = participantId; DisplayName = displayName; }
		public string ParticipantId { get; private set; }
		public string DisplayName { get; private set; }
	}

	public class Invitation
	{
		internal Invitation(string invitationId, Participant inviter) { InvitationId = invitationId; Inviter = inviter; }
		public string InvitationId { get; private set; }
		public Participant Inviter { get; private set; }
	}

	public interface RealTimeMultiplayerListener
	{
		void OnRoomConnected(bool success);
		void OnLeftRoom();
		void OnPeersDisconnected(string[] participantIds);
		void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data);
	}

	public interface IRealTimeMultiplayerClient
	{
		void CreateQuickGame(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener);
		void CreateWithInvitationScreen(uint minOpponents, uint maxOppponents, uint variant, RealTimeMultiplayerListener listener);
		void AcceptFromInbox(RealTimeMultiplayerListener listener);
		void AcceptInvitation(string invitationId, RealTimeMultiplayerListener listener);
		void DeclineInvitation(string invitationId);
		void SendMessageToAll(bool reliable, byte[] data);
		Participant GetSelf();
		void LeaveRoom();
	}

	class RealTimeClient : IRealTimeMultiplayerClient
	{
		/// <summary>
		/// minOpponents, maxOpponents and variant are ignored in this stub, while in the plug-in
		/// they are the criteria used to find opponents. No room connects until a test calls
		/// Connect on PlayGamesStandIn.Room.
		/// </summary>
		public void CreateQuickGame(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener) { Open("QuickGame", listener); }
		public void CreateWithInvitationScreen(uint minOpponents, uint maxOppponents, uint variant, RealTimeMultiplayerListener listener) { Open("InvitationScreen", listener); }
		public void AcceptFromInbox(RealTimeMultiplayerListener listener) { Open("Inbox", listener); }
		public void AcceptInvitation(string invitationId, RealTimeMultiplayerListener listener) { Open("Invitation " + invitationId, listener); }
		public void DeclineInvitation(string invitationId) { PlayGamesStandIn.Calls.Add("DeclineInvitation " + invitationId); }

		static void Open(string request, RealTimeMultiplayerListener listener)
		{
			PlayGamesStandIn.Calls.Add(request);
			if (!PlayGamesPlatform.Instance.Authenticated)
			{
				Debug.LogError("Cannot set up a room: not signed in.");
				listener.OnRoomConnected(false);
				return;
			}
			PlayGamesStandIn.Room = new StandInRoom(request, listener);
		}

		public void SendMessageToAll(bool reliable, byte[] data)
		{
			var room = PlayGamesStandIn.Room;
			if (room != null && room.Connected) room.Sent.Add(new KeyValuePair<bool, byte[]>(reliable, (byte[])data.Clone()));
		}

		public Participant GetSelf() { var room = PlayGamesStandIn.Room; return room != null ? room.Self : null; }

		public void LeaveRoom()
		{
			var room = PlayGamesStandIn.Room;
			if (room == null) return;
			PlayGamesStandIn.Room = null;
			room.Connected = false;
			room.Left = true;
			room.m_Listener.OnLeftRoom();
		}
	}
}
