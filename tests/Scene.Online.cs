using System.Collections.Generic;
using System.IO;
using UnityEngine;

static partial class Scene
{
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
