using System.Collections.Generic;
using System.IO;
using System.Linq;
using GooglePlayGames;
using NetworkPlayerControl;
using UnityEngine;

static partial class Scene
{
	/// <summary>A real-time match's level: after a first level start (the game's session), the player signs in as "Me",
	/// asks for a quick game (the room connected to `opponent` unless null) and the level loads again with the match's
	/// objects (BuildMatch). Returns the room, where the test acts as the opponent.</summary>
	public static StandInRoom MultiplayerLevel(string opponent = "Rival", params PlayerID[] owned)
	{
		LoadLevel(owned: owned);
		PlayGamesStandIn.SignInAccount = "Me";
		PlayGamesPlatform.Instance.Authenticate(null, false);
		MultiplayerGameManager.CreateQuickGame();
		var room = PlayGamesStandIn.Room;
		if (opponent != null) room.Connect(opponent);
		foreach (string name in Levels) Host.SceneBuilders[name] = () => { BuildLevel(); BuildMatch(); };
		Host.LoadLevel("Bank01");
		Host.Step();
		return room;
	}

	/// <summary>What the level adds for a match: the HUD's match pop-up (text, Abort and OK buttons), the win/lose
	/// screen and the match score card; zones 1 and 2 (the match's start and end, at x 20 and 60) and the race's
	/// start point; NetworkPlayerSender on the player group with the name label over the player and the status text;
	/// the opponent's avatar (NetworkPlayerReciever) with one inactive model per character.</summary>
	static void BuildMatch()
	{
		var hud = GameObject.FindWithTag("HUD").GetComponent<HUD3D>();
		var t = hud.transform;
		hud.m_PopUp = Obj("MPPopUp", t);
		hud.m_PopUpText = Txt("PopUpText", hud.m_PopUp.transform);
		hud.m_PopUpAbort = Btn("AbortBttn", hud.m_PopUp.transform);
		hud.m_PopUpOk = Btn("PopUpOkBttn", hud.m_PopUp.transform);
		hud.m_PopUp.SetActive(false);
		hud.m_RestartButton = hud.pauseScreen.transform.Find("RestartBtn").gameObject;
		hud.MP_ScoreScreen = Obj("MPScoreScreen", t);
		Obj("WinText", hud.MP_ScoreScreen.transform).SetActive(false);
		Obj("LoseText", hud.MP_ScoreScreen.transform);
		hud.MP_ScoreScreen.SetActive(false);
		hud.m_ScoreCardMultiPlayer = Obj("MPScoreCard", t);
		hud.m_ScoreCardMultiPlayer.SetActive(false);

		var zones = Object.FindObjectOfType<ZoneManager>();
		for (int id = 1; id <= 2; id++)
		{
			var zone = Obj("Zone_0" + (id + 1), null, Vector3.zero, typeof(Zone)).GetComponent<Zone>();
			zone.m_ZoneID = id;
			zone.m_ZoneStart = Obj("ZoneStart", zone.transform, new Vector3(id == 1 ? 20 : 60, 0, 1));
			zones.m_Zones.Add(zone);
		}
		Obj("MultiplayerStartPoint", null, new Vector3(20, 0, 1));
		Obj("StatusText", null, Vector3.zero, typeof(TextMesh), typeof(MeshRenderer));
		var group = GameObject.FindWithTag("Players");
		var sender = group.AddComponent<NetworkPlayerSender>();
		sender._PlayerName = Obj("PlayerName", null, Vector3.zero, typeof(TextMesh), typeof(MeshRenderer));

		var avatar = Obj("NetworkPlayer", null, new Vector3(20, 0, 1), typeof(PlayerAnimatorHashIDs), typeof(NetworkPlayerReciever));
		avatar.GetComponent<NetworkPlayerReciever>().m_Characters = PlayerTags.Select(tag =>
		{
			var model = Obj(tag, avatar.transform, Vector3.zero, typeof(Animator));
			model.SetActive(false);
			return model;
		}).ToArray();
	}

	/// <summary>The messages of one kind ('U', 'C', 'E') the game sent the opponent, each read past its kind byte.</summary>
	public static List<BinaryReader> SentRace(this StandInRoom room, char kind)
	{
		return room.Sent.Where(m => m.Value[0] == kind).Select(m => { var r = new BinaryReader(new MemoryStream(m.Value)); r.ReadByte(); return r; }).ToList();
	}
}
