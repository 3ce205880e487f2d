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

	/// <summary>The vault's code board (inactive until it opens) below the level, with its own camera:
	/// digit keys "0".."9", "Del", "Submit", the four entry slots "Digit1".."Digit4", five rows of
	/// past attempts, the blinking cursor and the result text.</summary>
	public static SequenceGame VaultBoard()
	{
		var board = Obj("VaultBoard", null, new Vector3(0, -500, 0));
		board.SetActive(false);
		var game = board.AddComponent<SequenceGame>();
		var t = board.transform;
		game.minigameCam = Obj("VaultCam", t, new Vector3(0, 0, -10), typeof(Camera)).GetComponent<Camera>();
		game.digitsMaterials = new System.Collections.Generic.List<Material>();
		for (int d = 0; d <= 10; d++) game.digitsMaterials.Add(new Material(Shader.Find("Digit")) { name = d < 10 ? "D" + d : "Blank" });
		for (int d = 0; d < 10; d++) Button(d.ToString(), new Vector3(-4.5f + d, -3, 0), t);
		Button("Del", new Vector3(-2, -4, 0), t); Button("Submit", new Vector3(2, -4, 0), t);
		game.digitalPanel = new System.Collections.Generic.List<GameObject>();
		for (int i = 0; i < 4; i++) game.digitalPanel.Add(Button("Digit" + (i + 1), new Vector3(-1.5f + i, -1.5f, 0), t));
		var rows = new[] { game.attempt1, game.attempt2, game.attempt3, game.attempt4, game.attempt5 };
		for (int r = 0; r < 5; r++)
			for (int i = 0; i < 4; i++)
				rows[r].Add(Obj("Attempt" + (r + 1) + "_" + i, t, new Vector3(-1.5f + i, 3.5f - r * 0.9f, 0), typeof(MeshRenderer)));
		game.cursor = Obj("Cursor", t, Vector3.zero, typeof(MeshRenderer));
		game.m_3DText = Obj("VaultText", t, new Vector3(0, 0, 0), typeof(TextMesh));
		return game;
	}

	public static readonly string[] SimonButtons = { "RedButton", "BlueButton", "GreenButton", "YellowButton", "PinkButton" };

	/// <summary>The Simon-says board with its orthographic camera below the level: the five colour
	/// buttons (normal and highlight textures "RedN"/"RedH"...), its background, help text and the
	/// hidden "PlayAgain" button.</summary>
	public static SimonSays SimonBoard(int patterns)
	{
		var cam = Obj("SimonCam", null, new Vector3(0, -500, -10), typeof(Camera)).GetComponent<Camera>();
		cam.orthographic = true; cam.orthographicSize = 5;
		var board = Obj("SimonSays");
		board.SetActive(false);
		var ss = board.AddComponent<SimonSays>();
		ss.m_Cam = cam;
		ss.m_MaxNumPatterns = patterns;
		Obj("BG", board.transform, new Vector3(0, 0, 1));
		var tex = new Texture2D[10];
		for (int i = 0; i < 5; i++)
		{
			Button(SimonButtons[i], new Vector3(-4 + 2 * i, -3, 0), board.transform);
			string c = SimonButtons[i].Replace("Button", "");
			tex[2 * i] = new Texture2D(4, 4) { name = c + "N" }; tex[2 * i + 1] = new Texture2D(4, 4) { name = c + "H" };
		}
		ss.m_redButtonN = tex[0]; ss.m_redButtonH = tex[1]; ss.m_blueButtonN = tex[2]; ss.m_blueButtonH = tex[3];
		ss.m_greenButtonN = tex[4]; ss.m_greenButtonH = tex[5]; ss.m_yellowButtonN = tex[6]; ss.m_yellowButtonH = tex[7];
		ss.m_pinkButtonN = tex[8]; ss.m_pinkButtonH = tex[9];
		ss.m_HelpText = Obj("SimonHelp", board.transform, new Vector3(0, 2, 0), typeof(TextMesh));
		ss.m_PlayAgain = Button("PlayAgain", new Vector3(0, -1, 0), board.transform);
		ss.m_PlayAgain.SetActive(false);
		board.SetActive(true);
		return ss;
	}

	/// <summary>The barrel-rain trigger across the level's path at x, dropping `count` barrels.</summary>
	public static BarrelRainMiniGame BarrelRain(float x, int count)
	{
		var rain = Trigger("BarrelRain", new Vector3(x, 1, 1), new Vector3(1, 2, 2)).AddComponent<BarrelRainMiniGame>();
		rain.m_BarrelPrefab = BarrelPrefab(10);
		rain.m_Count = count; rain.m_Delay = 0.5f; rain.m_BarrelLifeTime = 5f;
		return rain;
	}

	/// <summary>Bank01 with its enemies (Security) and the shooting range: the "FirstPersonCamTrigger" on the
	/// path at x = 3, two spawners of one guard each and their two cover points; objectives dismissed.</summary>
	public static ShootingRangeManager LoadShootingRange()
	{
		LoadLevel("Bank01", false);
		Host.SceneBuilders["Bank01"] = () => { BuildLevel(); Security(); ShootingRange(); };
		Host.LoadLevel("Bank01");
		Host.Step();
		DismissObjectives();
		return Object.FindObjectOfType<ShootingRangeManager>();
	}
	static void ShootingRange()
	{
		Trigger("FirstPersonCamTrigger", new Vector3(3, 1, 1), new Vector3(1, 2, 2));
		var range = Obj("ShootingRange").AddComponent<ShootingRangeManager>();
		range.m_TutorialMessage = "Tap on the enemies to shoot them";
		range.m_CrosshairTex = Tex("Crosshair");
		var guard = Host.MakeAsset(Guard("Type_1_AI", Enemy.EnemyTypes.eET_WATCHMEN, 0f, -90f).gameObject);	// facing the player
		for (int i = 0; i < 2; i++)
		{
			var cover = Trigger("CoverPoint" + i, new Vector3(8 + 9 * i, 1, 1), new Vector3(5, 2, 0.5f));
			cover.tag = "AICoverPoint";
			cover.AddComponent<CoverPoint>();
			var spawner = Obj("RangeSpawner" + i, null, new Vector3(12 + 9 * i, 0, 1)).AddComponent<MiniGameAISpawner>();
			spawner.m_AIPrefab = guard;
			spawner.m_Count = 1; spawner.m_Delay = 0.5f;
		}
	}
}
