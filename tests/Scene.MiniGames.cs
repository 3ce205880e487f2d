using UnityEngine;

/// <summary>Builders for area F: the mini-game boards and the tutorial text, as the level scenes hold them.</summary>
static partial class Scene
{
	/// <summary>A trigger volume named as the level names it.</summary>
	public static GameObject Trigger(string name, Vector3 pos, Vector3 size)
	{
		var go = Obj(name, null, pos, typeof(BoxCollider));
		var box = go.GetComponent<BoxCollider>();
		box.isTrigger = true; box.size = size;
		return go;
	}

	/// <summary>The guided tutorial: its text over the "TutorialBG" panel.</summary>
	public static Tutorial GuidedTutorial()
	{
		Obj("TutorialBG");
		var tut = Obj("Tutorial", null, Vector3.zero, typeof(Tutorial));
		Obj("Text", tut.transform, Vector3.zero, typeof(TextMesh));
		return tut.GetComponent<Tutorial>();
	}

	/// <summary>The bonus room's stop-the-light board (inactive until the room opens): three lights
	/// swinging over their safe zones, the door light, the result text, the diamonds and the guards
	/// it releases; the HUD it hides.</summary>
	public static StopTheLightGame StopTheLight()
	{
		Camera(new Vector3(0, 0, -10));
		Obj("HUD").tag = "HUD";
		var board = Obj("StopTheLight");
		board.SetActive(false);
		var game = board.AddComponent<StopTheLightGame>();
		game.lights = new System.Collections.Generic.List<GameObject>();
		float[] safeAt = { 1f, -0.5f, 1.5f };
		for (int i = 0; i < 3; i++)
		{
			var light = Obj("Light" + i, board.transform, new Vector3(0, 1 - i, 0), typeof(LightMover));
			light.GetComponent<LightMover>().m_SafeZone = Obj("SafeZone" + i, board.transform, new Vector3(safeAt[i], 1 - i, 0.1f)).transform;
			game.lights.Add(light);
		}
		game.accessLight = Obj("AccessLight", board.transform, new Vector3(0, 2, 0), typeof(MeshRenderer));
		game.greenLight = new Material(Shader.Find("Green")) { name = "Green" };
		game.m_3DText = Obj("ResultText", board.transform, Vector3.zero, typeof(TextMesh));
		game.m_BonusLvlDiamonds = Obj("BonusDiamonds");
		game.m_BonusLvlEnemies = Obj("BonusGuards");
		game.m_BonusLvlDiamonds.SetActive(false);
		game.m_BonusLvlEnemies.SetActive(false);
		return game;
	}
}
