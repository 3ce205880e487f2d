/*
 * Builds the level scene the game expects, seeds the save data and loads a level through Host,
 * then exposes lookups and touch input for tests. LoadLevel registers BuildLevel under every name
 * in Levels, writes the ownership keys, loads, restarts the ads, steps one frame and taps the
 * objectives pop-up away. BuildLevel lays out the cameras, floor and zone, then the players, the
 * HUD, the progress manager and the pop-up. The order matters because the progress manager and
 * pop-up read objects BuildHud made. HUD buttons share the s_Slot counter, so the order of Btn
 * calls fixes where each button sits on screen. Door, Wall and Hazard add obstacles to a level
 * that is already loaded.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>A level as its scene holds it: cameras, HUD with its screens and ScoreCard, objectives pop-up, PlayerGroup
/// with the six characters on a floor, ProgressManager, zone, fader. Other areas add their objects after LoadLevel.</summary>
static partial class Scene
{
	/// <summary>
	/// Every name maps to the same BuildLevel, so any of these levels loads an identical scene.
	/// </summary>
	public static readonly string[] Levels = { "Bank01", "Bank02", "DockYard", "DockYard 1", "DubaiNight", "DubaiNight 1", "Level2", "Level1" };
	/// <summary>
	/// Indexed by PlayerID; each entry is used as both the character object's name and its tag.
	/// </summary>
	public static readonly string[] PlayerTags = { "Player_SELLERO", "Player_Boman", "Player_Vivan", "Player_Sonu", "Player_Deepika", "Player_Abishek" };
	/// <summary>
	/// In the same order as PlayerTags; BuildPlayers casts each added component to GS.Player, so
	/// every entry must derive from it.
	/// </summary>
	static readonly Type[] PlayerTypes = { typeof(GS.Player_SELLERO), typeof(GS.Player_Boman), typeof(GS.Player_Vivan), typeof(GS.Player_Sonu), typeof(GS.Player_Deepika), typeof(Player_Abhishek) };
	/// <summary>
	/// Button names of the six HUD portrait slots, in PlayerID order.
	/// </summary>
	public static readonly string[] Portraits = { "PlayerSelect_BGS", "PlayerSelect_BGB", "PlayerSelect_BGV", "PlayerSelect_BGSo", "PlayerSelect_BGD", "PlayerSelect_BGA" };
	/// <summary>Save key that owns each character, in PlayerID order.</summary>
	public static readonly string[] OwnKeys = { "Char0", "Char1", "Char3", "Char2", "Char5", "Char4" };

	/// <summary>
	/// These properties search the scene on every access, so after a reload they return the new
	/// level's objects.
	/// </summary>
	public static HUD3D Hud { get { return GameObject.FindWithTag("HUD").GetComponent<HUD3D>(); } }
	public static PlayerGroup Group { get { return GameObject.FindWithTag("Players").GetComponent<PlayerGroup>(); } }
	public static GS.Player Active { get { return Group.m_ActivePlayer.GetComponent<GS.Player>(); } }
	public static ProgressManager Progress { get { return GameObject.Find("ProgressManager").GetComponent<ProgressManager>(); } }
	/// <summary>
	/// Transform.Find also reaches inactive children, so characters switched off at build time can
	/// still be fetched.
	/// </summary>
	public static GS.Player Character(PlayerID id) { return Group.transform.Find(PlayerTags[(int)id]).GetComponent<GS.Player>(); }
	public static Animator Anim(GS.Player p) { return p.m_Model.GetComponent<Animator>(); }
	public static string Text(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }

	/// <summary>Fresh world and save (SELLERO and the `owned` characters unlocked, the `saved` keys set); the host loads
	/// `level` (its scene built below), runs the first frame and, unless told not to, taps OK on the objectives pop-up.</summary>
	public static void LoadLevel(string level = "Bank01", bool dismissObjectives = true, PlayerID[] owned = null, params (string key, int value)[] saved)
	{
		Reset();
		// These flags are static, so they are cleared here; otherwise a pause or game over from an
		// earlier test would carry into this load.
		HUD3D._isGamePaused = HUD3D._isGameOver = false;
		MenuScene.Register();								// the game's build order, main menu and shared prefabs
		// The builders must be registered before Host.LoadLevel, which calls the builder for the
		// requested name.
		foreach (string name in Levels) Host.SceneBuilders[name] = BuildLevel;
		// A null owned counts as none, and SELLERO is always appended; the key comes from OwnKeys
		// by id, so index 2 sets "Char3", not "Char2".
		foreach (PlayerID id in (owned ?? new PlayerID[0]).Append(PlayerID.SELLERO)) SingleTon<SaveManager>.Instance.SetInt(OwnKeys[(int)id], 1);
		// Saved keys are written after ownership, so they can override an own key.
		foreach (var kv in saved) SingleTon<SaveManager>.Instance.SetInt(kv.key, kv.value);
		Host.LoadLevel(level);
		// the ads the main menu and its PrivadorInit started (Privador.Ads outlives scenes, so a new start begins without it)
		typeof(Privador.Ads).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		Privador.Ads.Instance.RequestInterstitial(); Privador.Ads.Instance.RequestRewardVideo();
		Privador.Ads.Instance.RequestBanner(GoogleMobileAds.Api.AdPosition.Top);
		// This first frame must run before DismissObjectives, which waits for the pop-up to slide
		// in.
		Host.Step();
		if (dismissObjectives) DismissObjectives();
	}
	/// <summary>Taps OK on the objectives pop-up once it has slid in, and waits for it to slide out.</summary>
	public static void DismissObjectives() { Host.Run(0.6f); Click("Tutorial_OK_Button", Hud.m_targetCamera); Host.Run(0.6f); }

	/// <summary>A finger on the object (a HUD button through the HUD camera, a level object through the main camera)
	/// held for `seconds`, then lifted; on a device the first finger also drives the mouse.</summary>
	public static void Touch(GameObject go, float seconds = 0f, Camera cam = null)
	{
		// The HUD root sits at y 1000 and level objects near y 0, so any object above 500 is aimed
		// at through the HUD camera unless a camera is passed.
		Vector2 p = ScreenPoint(go, cam ?? (go.transform.position.y > 500 ? Hud.m_targetCamera : UnityEngine.Camera.main));
		Host.SetTouches(new UnityEngine.Touch(p, TouchPhase.Began)); Host.MouseDown(p); Host.Step();
		// Holds for round(seconds / FrameTime) stationary frames; with a frame time of 0.02, 0.5
		// seconds gives 25 frames, and 0 gives none.
		for (int i = 0; i < Mathf.RoundToInt(seconds / Host.FrameTime); i++) { Host.SetTouches(new UnityEngine.Touch(p, TouchPhase.Stationary)); Host.Step(); }
		Host.SetTouches(new UnityEngine.Touch(p, TouchPhase.Ended)); Host.MouseUp(p); Host.Step();
		// Clears the touches and steps again so the next frame sees no finger at all.
		Host.SetTouches(); Host.Step();
	}
	/// <summary>
	/// GameObject.Find only sees active objects, so buttons inside an inactive panel cannot be
	/// touched by name.
	/// </summary>
	public static void Touch(string name, float seconds = 0f) { Touch(GameObject.Find(name), seconds); }

	static int s_Slot;
	/// <summary>A HUD button at the next free place on the HUD camera's screen.</summary>
	static GameObject Btn(string name, Transform parent)
	{
		// Slots fill a grid 16 wide with 2 units between them, from (-15, 1006) rightward, then
		// down a row; slot 17 lands at (-13, 1004), inside the HUD camera's view of y 990 to 1010.
		int k = s_Slot++;
		var go = Button(name, Vector3.zero, parent);
		go.transform.position = new Vector3(-15f + 2f * (k % 16), 1006f - 2f * (k / 16), 0f);
		go.transform.localScale = Vector3.one * 0.8f;
		return go;
	}
	static TextMesh Txt(string name, Transform parent) { return Obj(name, parent, Vector3.zero, typeof(TextMesh)).GetComponent<TextMesh>(); }
	/// <summary>
	/// Seventeen textures, named prefix0 to prefix16.
	/// </summary>
	static Texture[] Texs(string prefix) { return Enumerable.Range(0, 17).Select(i => Tex(prefix + i)).ToArray(); }

	static void BuildLevel()
	{
		// Reset on each build so a reload lays the buttons out from the first slot again.
		s_Slot = 0;
		// the level runs along x on the plane z = 1; the camera looks at it from +z
		var cam = Camera(new Vector3(0, 2, 13));
		// Turned 180 degrees about y, the camera at z 13 looks along -z toward the level on the
		// plane z = 1.
		cam.transform.rotation = Quaternion.Euler(0, 180, 0);
		cam.gameObject.AddComponent<CameraManager>();
		var hudCam = Obj("HUDCamera", null, new Vector3(0, 1000, -20), typeof(Camera)).GetComponent<Camera>();
		// An orthographic size of 10 shows 20 units vertically around y 1000, which covers the HUD
		// button grid.
		hudCam.orthographic = true; hudCam.orthographicSize = 10;

		var floor = Obj("Floor", null, new Vector3(0, -0.5f, 1), typeof(BoxCollider));
		// The floor spans x from -200 to 200 with its top at y 0, reaching LevelEnd at x 200.
		floor.transform.localScale = new Vector3(400, 1, 10);
		var zone = Obj("Zone_01", null, Vector3.zero, typeof(Zone)).GetComponent<Zone>();
		zone.m_ZoneStart = Obj("ZoneStart", zone.transform, new Vector3(0, 0, 1));
		Obj("ZoneManager", null, Vector3.zero, typeof(ZoneManager)).GetComponent<ZoneManager>().m_Zones.Add(zone);
		Obj("LevelEnd", null, new Vector3(200, 0, 1));
		// The fader starts fully clear, so the level is visible from the first frame.
		Obj("ScreenFader", null, Vector3.zero, typeof(GUITexture), typeof(ScreenFader)).GetComponent<GUITexture>().color = Color.clear;
		Obj("BloodScreen", null, Vector3.zero, typeof(GUITexture));
		var audio = Obj("LevelAudio", null, Vector3.zero, typeof(LevelDynamicsAudioContainer)).GetComponent<LevelDynamicsAudioContainer>();
		audio.m_DoorLockPicked = Clip("DoorLockPicked"); audio.m_OpenDoor = Clip("OpenDoor");

		// BuildHud must come before BuildProgress and BuildObjectivesPopUp, which read its
		// levelCompletedScreen and HUD camera.
		BuildPlayers();
		var hud = BuildHud(hudCam);
		BuildProgress(hud);
		BuildObjectivesPopUp(hud);
	}

	static void BuildPlayers()
	{
		var group = Obj("Players", null, Vector3.zero, typeof(PlayerGroup), typeof(PlayerAnimatorHashIDs)).GetComponent<PlayerGroup>();
		group.tag = "Players";
		group.m_HackingDevice = Obj("HackDevice", group.transform).transform;
		group.m_Bomb = Obj("Bomb", group.transform).transform;
		group.m_BlobShadow = Obj("BlobShadow", group.transform).transform;
		group.m_playerSFX.m_GetHitAudio = Clip("GetHit");
		var players = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			// Each character starts at the origin on the plane z = 1, named and tagged with its
			// PlayerTags entry.
			var go = Obj(PlayerTags[i], group.transform, new Vector3(0, 0, 1), typeof(CharacterController));
			go.tag = PlayerTags[i];
			go.GetComponent<CharacterController>().center = new Vector3(0, 1, 0);
			var model = Obj("Model", go.transform, Vector3.zero, typeof(Animator), typeof(SkinnedMeshRenderer));
			model.GetComponent<Renderer>().material = new Material(Shader.Find("Diffuse"));
			// Every character's model gets the same Player_SELLERO_Model component, whichever
			// character it belongs to.
			var m = model.AddComponent<GS.Player_SELLERO_Model>();
			m.m_HandNode = Obj("HandNode", model.transform, new Vector3(0, 1.5f, 1.6f)).transform;	// the hand, arm out
			m.m_RHandNode = Obj("RHandNode", model.transform).transform;
			m.m_LHandCollider = Limb("L_HandCollider", model.transform);
			m.m_RHandCollider = Limb("R_HandCollider", model.transform);
			m.m_LLegCollider = Limb("L_LegCollider", model.transform);
			m.m_RLegCollider = Limb("R_LegCollider", model.transform);
			m._teaserGun = Obj("TeaserGun", model.transform).transform;
			Obj("TaserGunLaser", m._teaserGun, Vector3.zero, typeof(LineRenderer), typeof(TaserGun)).SetActive(false);
			// The taser gun and its laser start inactive.
			m._teaserGun.gameObject.SetActive(false);
			var p = (GS.Player)go.AddComponent(PlayerTypes[i]);
			p.m_Model = model.transform;
			p.m_PlayerTex = new[] { Tex(PlayerTags[i] + "_Skin"), Tex(PlayerTags[i] + "_Upgraded") };
			// Only SELLERO, at index 0, starts active.
			if (i > 0) go.SetActive(false);
			players[i] = go;
		}
		// These fields are filled by index, so they follow the order of PlayerTags.
		group.m_PlayerSELLERO = players[0]; group.m_PlayerBoman = players[1]; group.m_PlayerVivan = players[2];
		group.m_PlayerSonu = players[3]; group.m_PlayerDeepika = players[4]; group.m_PlayerAbhishek = players[5];
		// The shield material is registered under this resource path for the game to load.
		Host.Assets["PlayerShieldMats/SELLERO_Shield"] = new Material(Shader.Find("MatCap")) { name = "SELLERO_Shield" };
	}
	static Transform Limb(string name, Transform model)
	{
		// Each limb is a trigger placed in front of the model at chest height, inactive until
		// switched on.
		var go = Obj(name, model, new Vector3(0, 1, 0.6f), typeof(BoxCollider), typeof(AttackTriggerScript));
		go.GetComponent<BoxCollider>().isTrigger = true;
		go.SetActive(false);
		return go.transform;
	}

	static HUD3D BuildHud(Camera hudCam)
	{
		var root = Obj("HUD", null, new Vector3(0, 1000, 0));
		// The HUD root sits at y 1000, which Touch uses to pick the HUD camera.
		root.tag = "HUD";
		var hud = root.AddComponent<HUD3D>();
		var t = root.transform;
		hud.m_targetCamera = hudCam;
		hud.m_Highlights = Texs("H"); hud.m_NormalTex = Texs("N");
		hud.m_Player_HUD = new GameObject[6]; hud.m_Player_HealthBars = new Transform[6];
		for (int i = 0; i < 6; i++)
		{
			// All six slots share the same x and y; slot 0 sits at z 10, nearer the HUD camera
			// than the others at z 13.
			var slot = Obj("Portrait" + i, t, new Vector3(-11.5f, 8.5f, i == 0 ? 10 : 13));
			Button(Portraits[i], Vector3.zero, slot.transform);
			hud.m_Player_HUD[i] = slot;
			hud.m_Player_HealthBars[i] = Obj("HealthBar" + i, slot.transform).transform;
		}
		// Btn slots are taken in call order: these six take 0 to 5 and the three power-ups take 6
		// to 8, so adding a button here moves every later one.
		foreach (string b in new[] { "MoveLeft", "MoveRight", "Attack", "Jump", "Pause", "PlayerSelect" }) Btn(b, t);
		foreach (string b in new[] { "HealthPack", "Invensibility", "TeaserShots" })
		{
			var go = Btn(b, t);
			Txt(b + "Count", go.transform);
			var mats = go.AddComponent<MaterialHolder>();
			// The normal material is the button renderer's own; the highlight material is new.
			mats.m_Normal = go.GetComponent<Renderer>().material; mats.m_Highlight = new Material(Shader.Find("Highlight"));
		}
		hud.m_PlusHealth = Obj("PlusHealth", t); hud.m_PlusShield = Obj("PlusShield", t); hud.m_PlusTaser = Obj("PlusTaser", t);
		hud._DisplayTime = Txt("TimerText", t); hud._LevelDiamonds = Txt("DiamondsText", t);
		hud.m_Objective1 = Txt("HUDObjective1", t); hud.m_Objective2 = Txt("HUDObjective2", t); hud.m_Objective3 = Txt("HUDObjective3", t);

		// Panel buttons take slots too: PauseScreen takes 9 to 11, InGameStore 12 to 15,
		// LevelComplete 16 to 19 and UnlockPopup 20 and 21.
		hud.pauseScreen = Panel("PauseScreen", t, "ResumeBtn", "RestartBtn", "SettingsBtn");
		hud.m_InGameStore = Panel("InGameStore", t, "BuyHealthBtn", "BuyShieldBtn", "BuyTaserGunBtn", "IGSBackBtn");
		foreach (string n in new[] { "HealthPackText", "ShieldText", "TaserGunText", "TotalDiamondsText" }) Txt(n, hud.m_InGameStore.transform);
		hud.m_NotEnoughText = Obj("NotEnoughText", t); hud.m_NotEnoughText.SetActive(false);

		var done = Panel("LevelComplete", t, "NextLevelBttn", "MainMenuBttn", "RestartBttn", "UnlockLevelBttn");
		hud.levelCompletedScreen = done;
		hud._TotalTime = Txt("TotalTimeText", done.transform); hud._TotalScore = Txt("TotalScoreText", done.transform);
		// The popup is a child of the level complete screen, so it stays hidden while that screen
		// is inactive.
		var popup = Panel("UnlockPopup", done.transform, "BuyBtn", "UnlockBackBtn");
		var card = done.AddComponent<ScoreCard>();
		card.m_HUDCam = hudCam; card.m_ScoreCardPopup = popup;
		// The score card's timer is the same TextMesh as the HUD timer.
		card.m_Diamonds = Txt("CardDiamonds", done.transform); card.m_Timer = hud._DisplayTime; card.m_Buylevel = Txt("PriceText", popup.transform);
		card.m_NotEnoughDText = Txt("NotEnoughDiamonds", popup.transform); card.m_NotEnoughDText.GetComponent<Renderer>().enabled = false;
		card.m_EarnedFreeDiamondPopup = Obj("EarnedPopup", done.transform);
		card.m_NextlevelBttn = done.transform.Find("NextLevelBttn").gameObject;
		// Both unlock fields point at the same button.
		card.m_UnlockLevelBttn = card.m_UnlockBttn = done.transform.Find("UnlockLevelBttn").gameObject;
		return hud;
	}
	/// <summary>An inactive panel holding the named buttons.</summary>
	static GameObject Panel(string name, Transform parent, params string[] buttons)
	{
		var go = Obj(name, parent);
		// The buttons are created before the panel is deactivated, and as its children they start
		// inactive with it.
		foreach (string b in buttons) Btn(b, go.transform);
		go.SetActive(false);
		return go;
	}

	static void BuildProgress(HUD3D hud)
	{
		// Needs the level complete screen that BuildHud created.
		var done = hud.levelCompletedScreen.transform;
		var pm = Obj("ProgressManager", null, Vector3.zero, typeof(ProgressManager)).GetComponent<ProgressManager>();
		pm.m_Collectible = Txt("CollectibleText", hud.transform); pm.m_levelStatus = Txt("LevelStatusText", done);
		pm.m_Objective1 = Txt("ObjectivesText1", done); pm.m_Objective2 = Txt("ObjectivesText2", done); pm.m_Objective3 = Txt("ObjectivesText3", done);
		pm.m_ScoreCard = done.gameObject;
		// Stars are made with Button, not Btn, so they take no slot.
		pm.m_StarTex = Enumerable.Range(1, 3).Select(i => Button("Star" + i, Vector3.zero, done)).ToArray();
		pm.m_StarN = Tex("StarN"); pm.m_StarH = Tex("StarH");
		pm.m_ObjectiveH = Color.green; pm.m_ObjectiveN = Color.grey;
		// This panel's buttons take slots 22 and 23, after UnlockPopup.
		pm.m_LevelFailObj = Panel("LevelFail", hud.transform, "ReviveBtn", "RestartBtn");
		// Found within the LevelFail panel, because PauseScreen also has a RestartBtn and a
		// scene-wide search could return either one.
		pm.m_LevelFailRestart = pm.m_LevelFailObj.transform.Find("RestartBtn").gameObject;
	}

	static void BuildObjectivesPopUp(HUD3D hud)
	{
		var tut = Obj("NonInteractiveTutorial", hud.transform);
		Obj("BlackBG", tut.transform).SetActive(false);
		var box = Obj("Tutorial_BG", tut.transform, new Vector3(0, -30, -1));
		Txt("TutorialTextMesh", box.transform); Txt("Title", box.transform);
		Button("Tutorial_OK_Button", new Vector3(0, -3, 0), box.transform);
		// The pop-up box starts inactive; DismissObjectives waits 0.6 seconds for it to slide in
		// before tapping OK.
		box.SetActive(false);
		var t = tut.AddComponent<NonInteractiveTutorial>();
		// The pop-up uses the HUD camera, the same one DismissObjectives clicks through.
		t.m_Camera = hud.m_targetCamera;
		// Two materials for the OK button, normal and pressed.
		t.m_ButtonMat = new[] { new Material(Shader.Find("OK")), new Material(Shader.Find("OKPressed")) };
	}

	/// <summary>A locked double door at x on the level's path, in the middle of its lock-pick area,
	/// with its tappable symbol.</summary>
	public static DoorOpening Door(float x)
	{
		var door = Obj("Door", null, new Vector3(x, 1.5f, 1), typeof(BoxCollider));
		// Half a unit thick and 3 tall, centred at y 1.5, the door stands on the floor's top from
		// y 0 to y 3.
		door.transform.localScale = new Vector3(0.5f, 3, 2);
		Obj("Door_A", door.transform); Obj("Door_B", door.transform);
		var area = Obj("DoorArea", null, new Vector3(x, 1, 1), typeof(BoxCollider));
		// The lock-pick area spans x - 1.5 to x + 1.5; its obstacle type is left unset, unlike the
		// Wall and Hack areas.
		area.transform.localScale = new Vector3(3, 2, 2);
		area.GetComponent<BoxCollider>().isTrigger = true;
		var lockArea = area.AddComponent<DisableAreaTrigger>();
		lockArea.m_Obstacle = door;
		// The symbol sits above the door at y 3 and z 2.5, nearer the main camera than the path.
		lockArea.m_Symbol = Button("Symbol1", new Vector3(x, 3, 2.5f)).transform;
		return door.AddComponent<DoorOpening>();
	}

	/// <summary>A wall across the level's path at x in the middle of its bombing area, with its symbol.</summary>
	public static GameObject Wall(float x)
	{
		var wall = Obj("Wall", null, new Vector3(x, 1.5f, 1), typeof(BoxCollider));
		wall.transform.localScale = new Vector3(0.5f, 3, 2);
		var area = Obj("WallArea", null, new Vector3(x, 1, 1), typeof(BoxCollider));
		// The bombing area spans x - 2 to x + 2, one unit wider than the door's area.
		area.transform.localScale = new Vector3(4, 2, 2);
		area.GetComponent<BoxCollider>().isTrigger = true;
		var bombArea = area.AddComponent<DisableAreaTrigger>();
		bombArea.m_ObstacleType = "Wall";
		bombArea.m_Obstacle = wall;
		bombArea.m_Symbol = Button("Symbol2", new Vector3(x, 3, 2.5f)).transform;
		return wall;
	}

	/// <summary>A damaging trigger (a trap's flame, a punch) over the level's path at x.</summary>
	public static DamageMaker Hazard(float x, float damage)
	{
		var go = Obj("Hazard", null, new Vector3(x, 1, 1), typeof(BoxCollider), typeof(DamageMaker));
		// The collider keeps its default size of 1, so the hazard covers x - 0.5 to x + 0.5 and y
		// 0.5 to 1.5.
		go.GetComponent<BoxCollider>().isTrigger = true;
		go.GetComponent<DamageMaker>().m_Damage = damage;
		return go.GetComponent<DamageMaker>();
	}
}
