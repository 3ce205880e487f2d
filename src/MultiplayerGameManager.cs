using UnityEngine;
using System.IO;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;
using NetworkPlayerControl;

/// <summary>
/// One real-time race against one opponent over a Play Games room. The menu makes it (quick game,
/// invitation screen, accepted invitation or inbox) and it is kept across scene loads until CleanUp.
/// While playing it sends the local player's position and animator values every frame, and the
/// character ID when NetworkPlayerSender asks; what the opponent sends is handed to
/// NetworkPlayerReciever. The first game end sent or received decides the winner.
/// </summary>
public class MultiplayerGameManager : MonoBehaviour, RealTimeMultiplayerListener
{
	public enum MultiplayerGameState {SettingUp, SetupFailed, Aborted, Playing, Finished}

	// First byte of each message: U = position and animator values, C = character ID, E = game end.
	const byte MsgUpdate = (byte)'U';
	const byte MsgCharacter = (byte)'C';
	const byte MsgGameEnd = (byte)'E';
	const uint Opponents = 1;
	const uint Variant = 0;

	private static MultiplayerGameManager _instance;

	public static MultiplayerGameManager Instance { get { return _instance; } }

	// Both players race from the start of one zone of the level to the start of another.
	public int m_LevelStartZone = 1;
	public int m_LevelEndZone = 2;

	private MultiplayerGameState _state = MultiplayerGameState.SettingUp;
	private bool _gameEnd;
	private bool _playerWon;

	// Latest data from the opponent, handed to the remote avatar each frame.
	private int _opponentCharacter = -1;
	private bool _hasOpponentUpdate;
	private Vector3 _opponentPos;
	private List<int> _opponentAnim = new List<int>();

	public MultiplayerGameState State { get { return _state; } }
	public bool GetGameEnd { get { return _gameEnd; } }
	public bool HasPlayerWon { get { return _playerWon; } }

	public static void CreateQuickGame()
	{
		PlayGamesPlatform.Instance.RealTime.CreateQuickGame(Opponents, Opponents, Variant, NewGame());
	}

	public static void CreateWithInvitationScreen()
	{
		PlayGamesPlatform.Instance.RealTime.CreateWithInvitationScreen(Opponents, Opponents, Variant, NewGame());
	}

	public static void AcceptInvitation(string invitationId)
	{
		PlayGamesPlatform.Instance.RealTime.AcceptInvitation(invitationId, NewGame());
	}

	public static void AcceptFromInbox()
	{
		InvitationManager.Instance.Clear();
		PlayGamesPlatform.Instance.RealTime.AcceptFromInbox(NewGame());
	}

	static MultiplayerGameManager NewGame()
	{
		if(_instance != null)
		{
			_instance.CleanUp();
		}
		GameObject obj = new GameObject("MultiplayerGameManager");
		DontDestroyOnLoad(obj);
		_instance = obj.AddComponent<MultiplayerGameManager>();
		return _instance;
	}

	/// <summary>
	/// Leaves the room and forgets the match.
	/// </summary>
	public void CleanUp()
	{
		if(_instance == this)
		{
			_instance = null;
		}
		PlayGamesPlatform.Instance.RealTime.LeaveRoom();
		Destroy(gameObject);
	}

	public Participant GetSelf()
	{
		return PlayGamesPlatform.Instance.RealTime.GetSelf();
	}

	public int GetLevelStartZone()
	{
		return m_LevelStartZone;
	}

	public int GetLevelEndZone()
	{
		return m_LevelEndZone;
	}

	/// <summary>
	/// Tells the opponent the game is over: won is true when the local player won (a mini-game
	/// finished) and false when they lost (all characters dead). Ignored once the game has ended.
	/// </summary>
	public void SendGameEnd(float progress, bool won)
	{
		if(_state != MultiplayerGameState.Playing || _gameEnd)
		{
			return;
		}
		_gameEnd = true;
		_playerWon = won;
		BinaryWriter msg = NewMessage(MsgGameEnd);
		msg.Write(progress);
		msg.Write(won);
		Send(msg, true);
	}

	void Update()
	{
		if(_state != MultiplayerGameState.Playing)
		{
			return;
		}
		SendPlayerUpdate();

		NetworkPlayerReciever reciever = NetworkPlayerReciever.currInstance;
		if(reciever != null)
		{
			if(_opponentCharacter >= 0)
			{
				reciever.SetCharacter(_opponentCharacter);
			}
			if(_hasOpponentUpdate)
			{
				reciever.SetPosition(_opponentPos);
				reciever.SetAnimatorValues(_opponentAnim);
				_hasOpponentUpdate = false;
			}
		}
	}

	public void SendCharacterID()
	{
		BinaryWriter msg = NewMessage(MsgCharacter);
		msg.Write(NetworkPlayerSender.currInstance.GetCurrentPlayerID());
		Send(msg, true);
	}

	// Sends the local player's position and animator values that NetworkPlayerSender reports.
	void SendPlayerUpdate()
	{
		NetworkPlayerSender sender = NetworkPlayerSender.currInstance;
		if(sender != null)
		{
			BinaryWriter msg = NewMessage(MsgUpdate);
			Vector3 pos = sender.GetCurrentPlayerPos();
			msg.Write(pos.x);
			msg.Write(pos.y);
			msg.Write(pos.z);
			List<int> anim = sender.GetAnimatorValues();
			msg.Write(anim.Count);
			foreach(int value in anim)
			{
				msg.Write(value);
			}
			Send(msg, false);
		}
	}

	static BinaryWriter NewMessage(byte kind)
	{
		BinaryWriter msg = new BinaryWriter(new MemoryStream());
		msg.Write(kind);
		return msg;
	}

	static void Send(BinaryWriter msg, bool reliable)
	{
		PlayGamesPlatform.Instance.RealTime.SendMessageToAll(reliable, ((MemoryStream)msg.BaseStream).ToArray());
	}

	#region RealTimeMultiplayerListener
	public void OnRoomConnected(bool success)
	{
		_state = success ? MultiplayerGameState.Playing : MultiplayerGameState.SetupFailed;
	}

	public void OnLeftRoom()
	{
		OnOpponentGone();
	}

	public void OnPeersDisconnected(string[] participantIds)
	{
		OnOpponentGone();
	}

	// After the game end the match is finished; before it, the race is aborted.
	void OnOpponentGone()
	{
		if(_state == MultiplayerGameState.Playing || _state == MultiplayerGameState.SettingUp)
		{
			_state = _gameEnd ? MultiplayerGameState.Finished : MultiplayerGameState.Aborted;
		}
	}

	public void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data)
	{
		BinaryReader msg = new BinaryReader(new MemoryStream(data));
		switch(msg.ReadByte())
		{
			case MsgUpdate:
				_opponentPos = new Vector3(msg.ReadSingle(), msg.ReadSingle(), msg.ReadSingle());
				_opponentAnim.Clear();
				for(int count = msg.ReadInt32(); count > 0; count--)
				{
					_opponentAnim.Add(msg.ReadInt32());
				}
				_hasOpponentUpdate = true;
				break;
			case MsgCharacter:
				_opponentCharacter = msg.ReadInt32();
				break;
			case MsgGameEnd:
				msg.ReadSingle();
				// The opponent's win is the local player's loss, and the other way round.
				if(!_gameEnd)
				{
					_gameEnd = true;
					_playerWon = !msg.ReadBoolean();
				}
				break;
		}
	}
	#endregion
}
