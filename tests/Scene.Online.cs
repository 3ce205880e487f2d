using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

static partial class Scene
{
	/// <summary>The main menu at a new start of the app: signed out of Google Play (MainMenu keeps that flag
	/// for the app's life), with the downloadable levels in place so the login page offers the login.</summary>
	public static MainMenu OnlineMenu()
	{
		Reset();
		typeof(MainMenu).GetField("googleLoggedin", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		for (int i = 1; i <= 3; i++) PlayerPrefs.SetInt(((GameConsts.Enums.AssetBundleID)i).ToString(), 1);
		return Menu();
	}

	/// <summary>The menu's friends list, hidden until shown, over a row prefab with Name/No/Score texts.</summary>
	public static OnlineFriendList FriendList(params string[] friends)
	{
		var row = Obj("FriendRow", null, default(Vector3), typeof(BoxCollider));
		foreach (var column in new[] { "Name", "No", "Score" }) Obj(column, row.transform, default(Vector3), typeof(TextMesh));
		var go = Obj("OnlineList");
		go.SetActive(false);
		var list = go.AddComponent<OnlineFriendList>();
		list.m_ListItemPrefab = Host.MakeAsset(row);
		list.m_Friends = new List<string>(friends);
		list.m_Scores = new List<string>();
		return list;
	}

	/// <summary>A race message as the other player's game sends it (MultiplayerGameManager's format).</summary>
	public static byte[] RaceMessage(char kind, params object[] values)
	{
		var ms = new MemoryStream();
		var w = new BinaryWriter(ms);
		w.Write((byte)kind);
		foreach (var v in values)
			if (v is float f) w.Write(f); else if (v is bool b) w.Write(b); else w.Write((int)v);
		return ms.ToArray();
	}
}
