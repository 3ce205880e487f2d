// The host's part for the "MainMenu" scene: the objects Unity's scene file would hold for MainMenu and its
// panels (camera, panels, button colliders named as the scripts' switches name them, the texts they write),
// in their plainest form, with blank placeholders for art. Used by the example and by the tests.
using System;
using System.Reflection;
using UnityEngine;

public static class MenuScene
{
	/// <summary>The build order (LevelToLoad is a build index: level n is scene n + 1) and the menu's and loading scene's builders.</summary>
	public static void Register()
	{
		// Indices run from 0, so level 1 loads index 2 ("Bank01") and level 8 loads index 9
		// ("Level1"). "MainMenu" sits at index 10.
		Host.BuildOrder.AddRange(new[] { "AssetsUpdate", "Loading01", "Bank01", "Bank02", "DockYard", "DockYard 1",
			"DubaiNight", "DubaiNight 1", "Level2", "Level1", "MainMenu", "MultiplayerLoading" });
		// The menu's objects are made by Build only when this builder is invoked for "MainMenu".
		// Register does not create them itself.
		Host.SceneBuilders["MainMenu"] = Build;
		// The loading scene holds a single object, carrying a LoadingScreen at the origin.
		Host.SceneBuilders["Loading01"] = () => Obj("Loading", null, 0f, 0f, 0f, typeof(LoadingScreen));
		// This is the same popup that BuildLevelSelect makes, but with asset set to true, so Popup
		// takes its root from Host.NewAsset instead of a hidden panel. It is then stored under
		// "LevelSelPopUp".
		Host.Assets["LevelSelPopUp"] = Host.MakeAsset(Popup("LevelSelPopUp", null, "LevelSelMsg1", "LevelSelOkBttn", "LevelSelBackBttn", 0f, true));
	}

	/// <summary>Taps an object at its screen point as a phone does: a touch and the mouse it stands for, down one frame, up the next;
	/// an object off the screen can't be tapped.</summary>
	public static void Tap(GameObject obj)
	{
		// The result's z is the distance in front of the camera. A negative z means the object
		// lies behind it, even when x and y fall inside the screen.
		Vector3 p = Camera.main.WorldToScreenPoint(obj.transform.position);
		if (p.z < 0f || p.x < 0f || p.y < 0f || p.x > Screen.width || p.y > Screen.height) Debug.LogError(obj.name + " is off screen at " + p);
		else Swipe(p, p);
	}
	public static void Swipe(Vector2 from, Vector2 to)
	{
		// The Step between the two halves puts the press and the release on separate frames.
		// Without it, scripts would see both in one frame.
		Host.SetTouches(new Touch(from, TouchPhase.Began)); Host.MouseDown(from); Host.Step();
		Host.SetTouches(new Touch(to, TouchPhase.Ended)); Host.MouseUp(to); Host.Step();
	}

	public static void Build()
	{
		// The camera sits at x 3.5, the x where Panel centres every panel, and 3 units behind the
		// menu at z -7.
		var camObj = Obj("Main Camera", null, 3.5f, 0f, -10f, typeof(Camera));
		// The tag is what lets Camera.main, which Tap uses, find this camera.
		camObj.tag = "MainCamera";
		var cam = camObj.GetComponent<Camera>();
		cam.fieldOfView = 60f;
		Obj("PrivadorInit", null, 0f, 0f, 0f, typeof(PrivadorInit));

		var menuObj = Obj("MainMenu", null, 3.5f, 0f, -7f);
		var m = menuObj.AddComponent<MainMenu>();
		Art(m);
		m.m_MainCam = cam;
		m.rewardVideoCoins = 50;
		m.m_OutPos = Obj("OutPos", null, 3.5f, 0f, -10f).transform;
		m.m_InPos = Obj("InPos", null, 3.5f, 0f, -9f).transform;
		m.m_RedSmoke = Obj("RedSmoke", null, 2f, 0f, -6f);
		m.m_BlueSmoke = Obj("BlueSmoke", null, 5f, 0f, -6f);
		m.m_SELLEROMain = Obj("SELLEROMain", null, 4.5f, 0f, -6f);
		// The MeshRenderer means Obj gives this object its own Unlit/Texture material.
		m.m_Popup = Obj("Popup", null, 3.5f, 0f, -6.5f, typeof(MeshRenderer));
		m._Effects = new[] { Panel("Effects", null, 0f) };
		m.m_BttnExp1 = Panel("BttnExp1", null, -7.7f);
		m.m_BttnExp2 = Panel("BttnExp2", null, -7.7f);
		// the two title buttons slide in from the left to their rest positions (MainMenu._SpIn/_MpIn)
		m.m_SpObject = Button("SinglePlayer_Button", null, 0.5f, 0.14f, -7.71f);
		// The title buttons stand 0.25 apart in y. At z -7.71 they are just in front of the panels
		// at -7.
		m.m_MpObject = Button("MultiPlayer_Button", null, 0.5f, -0.11f, -7.71f);
		// The scale multiplies Button's 0.3 x 0.15 collider to 0.6 x 0.09 in world units.
		m.m_SpObject.transform.localScale = m.m_MpObject.transform.localScale = new Vector3(2f, 0.6f, 1f);

		m.m_Menu = Panel("Menu", null, -7f);
		string[] menuButtons = { "OptnBttn", "CharacterBttn", "HelpBttn", "DiamondsBttn", "FreeCoins" };
		// This makes five buttons in a row at y -1.2, at x 2.0, 2.6, 3.2, 3.8 and 4.4.
		for (int i = 0; i < menuButtons.Length; i++) Button(menuButtons[i], m.m_Menu.transform, 2f + 0.6f * i, -1.2f, -7f);
		Button("FbBttn", m.m_Menu.transform, 4.4f, 1.2f, -7f);
		Button("TwBttn", m.m_Menu.transform, 5f, 1.2f, -7f);

		m.m_Back = Button("BackBttn", null, 2.2f, 0.8f, -7f);
		m.m_Back2 = Button("BckBtn2", null, 1f, 2f, 0f);
		m.m_Back3 = Button("BckBtn3", null, 1f, 1.6f, 0f);
		m.m_Back4 = Button("BckBtn4", null, 1f, 1.2f, 0f);
		// The back buttons have no parent panel to hide them, so each starts inactive here on its
		// own.
		foreach (var b in new[] { m.m_Back, m.m_Back2, m.m_Back3, m.m_Back4 }) b.SetActive(false);

		m.m_Options = Panel("Options", null, -7f);
		Button("CreditsBtn", m.m_Options.transform, 3.5f, 0.6f, -7f);
		Button("SFXOnOff", m.m_Options.transform, 3f, 0f, -7f);
		Button("MusicOnOff", m.m_Options.transform, 4f, 0f, -7f);
		// GameOptions lives on the Options panel itself. It is inactive until the panel is shown.
		var options = m.m_Options.AddComponent<GameOptions>();
		Art(options);
		options.m_MainCam = cam;
		m.m_QuitPopUp = Panel("QuitPopUp", null, -7f);
		Button("QuitYesBtn", m.m_QuitPopUp.transform, 3f, 1f, -7f);
		Button("QuitBackBtn", m.m_QuitPopUp.transform, 4f, 1f, -7f);
		m.m_helpObj = Panel("Help", null, 0f);

		// credits: headings and names scroll together on one list (tilted so its local up runs along z)
		m.m_Credits = Panel("Credits", null, 0f);
		// The list carries its own TextMesh for the headings, which the Credits component added
		// below is handed.
		m.m_CreditsList = Obj("CreditsHeadings", m.m_Credits.transform, 4.1f, -1f, 0f, typeof(TextMesh), typeof(MeshRenderer));
		m.m_CreditsList.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		var credits = m.m_CreditsList.AddComponent<Credits>();
		credits.m_CreditHeadings = m.m_CreditsList.GetComponent<TextMesh>();
		// The names text is a child of the already-rotated list. It is placed at the same world
		// point, so it moves and scrolls with the headings.
		credits.m_CreditNames = Text("CreditsNames", m.m_CreditsList.transform, 4.1f, -1f, 0f);

		// Google Play login page, multiplayer panel, invitation popup
		m.m_LoginObj = Panel("Login", null, -7f);
		m.loginBtn = Button("LoginBtn", m.m_LoginObj.transform, 2.5f, -0.45f, -7f);
		m.downloadBtn = Button("DownloadBtn", m.m_LoginObj.transform, 3f, -0.45f, -7f);
		m.m_ContinueBttn = Button("ContinueBtn", m.m_LoginObj.transform, 4f, -0.45f, -7f);
		Button("LogoutBtn", m.m_LoginObj.transform, 4.5f, -0.45f, -7f);
		m.m_MultiPlayer = Panel("MultiPlayer", null, -7f);
		// The MultiPlayer script gets the shared camera, like the other panel scripts.
		m.m_MultiPlayer.AddComponent<MultiPlayer>().m_MainCam = cam;
		Button("QuickGameBtn", m.m_MultiPlayer.transform, 2.5f, 0.45f, -7f);
		Button("PlayWtFrndBtn", m.m_MultiPlayer.transform, 3.2f, 0.45f, -7f);
		Button("LeaderBoardBtn", m.m_MultiPlayer.transform, 3.9f, 0.45f, -7f);
		m.m_MultiPlayerComingSoon = Panel("ComingSoon", null, -7f);
		m.m_OnlineList = Panel("OnlineList", null, 0f);
		m.m_InvitationObj = Panel("Invitation", null, -7f);
		// The inviter's name sits midway between the accept button (x 2.5) and the decline button
		// (x 4.5).
		Text("InvitationName", m.m_InvitationObj.transform, 3.5f, -0.9f, -7f);
		Button("AcceptRequestBtn", m.m_InvitationObj.transform, 2.5f, -0.9f, -7f);
		Button("DeclineRequestBtn", m.m_InvitationObj.transform, 4.5f, -0.9f, -7f);

		// The store must be built first. BuildCharacterSelect reads m.m_BuyDiamonds and its
		// StoreScreen, which would be null otherwise.
		m.m_BuyDiamonds = BuildStore(cam, m);
		m.m_CharObject = BuildCharacterSelect(cam, m);
		m.m_LevelSelect = BuildLevelSelect(cam);
	}

	static GameObject BuildStore(Camera cam, MainMenu m)
	{
		var store = Panel("BuyDiamondsObj", null, 0f);
		var s = store.AddComponent<StoreScreen>();
		Art(s);
		// The store uses the menu camera for both of its camera fields.
		s.m_MainCam = s.storeCam = cam;
		s.m_Orange = new Color(1f, 0.5f, 0f); s.m_Grey = Color.grey; s.m_Dark = new Color(0.2f, 0.2f, 0.2f);
		// Each tab's label is a child of the tab button. At z -0.05 it sits 0.05 nearer the
		// camera, so it draws in front of the button.
		Text("BuyDiamondsText", Button("DiamondsTab", store.transform, 2.5f, 1.8f, 0f).transform, 2.5f, 1.8f, -0.05f);
		Text("BuyClothesText", Button("UtilitiesTab", store.transform, 3.7f, 1.8f, 0f).transform, 3.7f, 1.8f, -0.05f);
		s.m_CurrentDiamonds = Text("CurrentDiamonds", store.transform, 7.5f, 1.8f, 0f);
		s.m_DiamondsObj = Obj("DiamondsList", store.transform, 4.1f, 0f, 0f);
		// Buy1 to Buy5 land at y 1.0, 0.5, 0.0, -0.5 and -1.0. For example, i = 5 gives 1.5 - 2.5
		// = -1.0.
		for (int i = 1; i <= 5; i++) Button("Buy" + i, s.m_DiamondsObj.transform, 4.1f, 1.5f - 0.5f * i, 0f);
		s.m_PopUp = Panel("StorePopUp", store.transform, -0.5f);
		s.m_PopupText = Text("StorePopUpText", s.m_PopUp.transform, 4.1f, 0.5f, -0.5f);
		// Here the collider is on StoreOkText, and its parent StoreOkBttn has none. In Popup it is
		// the other way round.
		Button("StoreOkText", Obj("StoreOkBttn", s.m_PopUp.transform, 3.6f, -0.2f, -0.5f).transform, 3.6f, -0.2f, -0.5f);
		Button("StoreBackBttn", s.m_PopUp.transform, 4.6f, -0.2f, -0.5f);
		s.m_popUP2 = Panel("StorePopUp2", store.transform, -0.5f);
		Button("StoreBackBttn2", s.m_popUP2.transform, 4.6f, -0.6f, -0.5f);

		// utilities: a scrolling list of nine entries, each a background, a picture, a buy button and a description
		s.m_ClothesObj = Obj("UtilitiesList", store.transform, 4.5f, 0f, 0f);
		var list = s.m_ClothesObj.AddComponent<StoreScroll>();
		Art(list);
		list.m_StoreCamera = cam;
		list.m_Bright = Color.white; list.m_Dull = Color.grey; list.m_ScrollSpeed = 0.01f;
		// The scrolling list reports through the store's own popup rather than one of its own.
		list.m_PopUp = s.m_PopUp;
		list.m_ListHolder = Obj("ListHolder", s.m_ClothesObj.transform, 4.1f, 1f, 0f);
		list.m_ObjectBgList = new GameObject[9]; list.m_ObjectHolderList = new GameObject[9];
		list.m_ObjectBuyList = new GameObject[9]; list.m_Utilities = new GameObject[9];
		for (int i = 0; i < 9; i++)
		{
			// Rows are 1 unit apart, from y 1 (row 0) down to y -7 (row 8). The 10 x 3 scale makes
			// each background's collider 3 x 0.45.
			var bg = list.m_ObjectBgList[i] = Button("UtilityBG" + (i + 1), list.m_ListHolder.transform, 4.1f, 1f - i, 0f);
			bg.transform.localScale = new Vector3(10f, 3f, 1f);
			// Each picture holder sits 0.2 nearer the camera than its background, on the row's
			// left at x 3.
			list.m_ObjectHolderList[i] = Obj("Holder" + (i + 1), list.m_ListHolder.transform, 3f, 1f - i, -0.2f, typeof(MeshRenderer));
			list.m_ObjectBuyList[i] = Button("BuyBttn" + (i + 1), list.m_ListHolder.transform, 4.1f, 1f - i, -0.2f);
			// Each description sits 0.2 below its row. Text returns the TextMesh, so .gameObject
			// is needed to store it in the array.
			list.m_Utilities[i] = Text("Utility" + (i + 1), list.m_ListHolder.transform, 4.1f, 0.8f - i, -0.2f).gameObject;
			// The buy button and description of every row start hidden.
			list.m_ObjectBuyList[i].SetActive(false); list.m_Utilities[i].SetActive(false);
		}
		// The utilities list is hidden only after all nine rows exist under it.
		s.m_ClothesObj.SetActive(false);
		return store;
	}

	static GameObject BuildCharacterSelect(Camera cam, MainMenu m)
	{
		var panel = Panel("CharacterSelect", null, -7f);
		var c = Obj("Characters", panel.transform, 3.5f, -0.2f, -5f).AddComponent<CharacterSelection>();
		Art(c);
		c.m_MainCam = cam;
		// The selection object is the Characters object that carries the script.
		c.m_CharacterSelObj = c.gameObject;
		// The smoke objects are shared with the menu, not copied.
		c.m_RedSmoke = m.m_RedSmoke; c.m_BlueSmoke = m.m_BlueSmoke;
		c.m_Store = m.m_BuyDiamonds;
		var store = m.m_BuyDiamonds.GetComponent<StoreScreen>();
		c.m_BuyDiamonds = store.m_DiamondsObj; c.m_BuyClothes = store.m_ClothesObj; c.m_Back2 = m.m_Back2;
		c.m_Characters = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			// This is a 60° step, so six characters go once around the circle.
			float a = i * 60f * Mathf.Deg2Rad;
			// The characters sit on a ring of radius 1 around (3.5, -5). i = 0 sits at z -6,
			// nearest the camera. i = 1 sits at x 3.5 - 0.866 = 2.634, z -5.5. i = 3 sits at z -4.
			c.m_Characters[i] = Obj("Character" + i, c.transform, 3.5f - Mathf.Sin(a), -0.2f, -5f - Mathf.Cos(a), typeof(MeshRenderer));
		}
		c.m_CharLeft = Button("charLeft", panel.transform, 2.5f, -0.7f, -7f);
		c.m_CharRight = Button("charRight", panel.transform, 4.5f, -0.7f, -7f);
		c.m_UnlockBtn = Button("CharUnlockBtn", panel.transform, 3.5f, -0.7f, -7f);
		// The price label rides on the unlock button, 0.05 in front of it.
		Text("CharPrice", c.m_UnlockBtn.transform, 3.5f, -0.7f, -7.05f);
		c.m_CharName = Text("CharName", panel.transform, 3.5f, 0.9f, -7f);
		c.m_DiamondsText = Text("DiamondsCharSelText", panel.transform, 5f, 0.9f, -7f);
		c.m_Combat = Obj("Combat", panel.transform, 5f, 0.4f, -7f, typeof(MeshRenderer));
		c.m_LockPicking = Obj("LockPicking", panel.transform, 5f, 0.3f, -7f, typeof(MeshRenderer));
		c.m_Hacking = Obj("Hacking", panel.transform, 5f, 0.2f, -7f, typeof(MeshRenderer));
		// The four skill icons form a column, stepping 0.1 down from y 0.4 to 0.1.
		c.m_Bombing = Obj("Bombing", panel.transform, 5f, 0.1f, -7f, typeof(MeshRenderer));
		c.m_PopUp = Popup("CharSelPopUp", panel.transform, "CharSelPopUpText", "CharSelOkBttn", "CharSelBackBttn", -7f, false);
		// Find searches direct children by name, and Popup creates the message text as a direct
		// child of its root.
		c.m_PopupText = c.m_PopUp.transform.Find("CharSelPopUpText").GetComponent<TextMesh>();
		return panel;
	}

	static GameObject BuildLevelSelect(Camera cam)
	{
		var panel = Panel("LevelSelect", null, 0f);
		var strip = Obj("LevelStrip", panel.transform, 0f, 0f, 0f);
		// The strip's local position is relative to the panel at x 3.5. This puts the strip's
		// origin at world x -57.6375, z 1.
		strip.transform.localPosition = new Vector3(-61.1375f, 0f, 1f);
		var l = strip.AddComponent<LevelSelection>();
		Art(l);
		l.m_MainCam = cam;
		l.m_Levels = new GameObject[8]; l.m_LevelUnlock = new GameObject[8];
		for (int i = 1; i <= 8; i++)
		{
			// level i comes to the middle of the screen when the strip stands at its x (LevelSelection._XPos)
			float x = 65.2875f - 9.8f * (i - 1);
			var level = l.m_Levels[i - 1] = Obj("Level" + i, strip.transform, 0f, 0f, 0f, typeof(MeshRenderer));
			// Levels sit 9.8 apart in the strip's local x. Level 1 is at 65.2875 and level 8 at
			// 65.2875 - 68.6 = -3.3125.
			level.transform.localPosition = new Vector3(x, 0.3f, 0f);
			// Integer division pairs the levels. Levels 3 and 4 get ID 1, levels 5 and 6 get 2,
			// and levels 7 and 8 get 3.
			if (i >= 3) level.AddComponent<BundleDownloader>().bundleID = (GameConsts.Enums.AssetBundleID)((i - 1) / 2); // levels 3-8 come in bundles
			l.m_LevelUnlock[i - 1] = Obj("Lock" + i, level.transform, 0f, 0f, 0f, typeof(MeshRenderer));
			// The lock lies 0.1 in front of its level, so it covers it.
			l.m_LevelUnlock[i - 1].transform.localPosition = new Vector3(0f, 0f, -0.1f);
			for (int s = 1; s <= 3; s++)
			{
				// The name joins the two digits, so level 2's third star is "Star23". Every name
				// is unique because i and s each stay below 10.
				var star = Obj("Star" + i + s, level.transform, 0f, 0f, 0f, typeof(MeshRenderer));
				// The three stars sit at local x 0, 0.6 and 1.2, one unit above the level.
				star.transform.localPosition = new Vector3(-0.6f + 0.6f * s, 1f, -0.1f);
			}
		}
		l.Objective1 = Text("Objective1", panel.transform, 4.1f, -1f, 0f);
		l.Objective2 = Text("Objective2", panel.transform, 4.1f, -1.3f, 0f);
		// The objective lines are 0.3 apart below the strip.
		l.Objective3 = Text("Objective3", panel.transform, 4.1f, -1.6f, 0f);
		l.m_LeftArrow = Obj("LeftArrow", panel.transform, 1.5f, 0f, 0f, typeof(MeshRenderer));
		l.m_RightArrow = Obj("RightArrow", panel.transform, 6.8f, 0f, 0f, typeof(MeshRenderer));
		l.m_Play = Button("PlayBtn", panel.transform, 6.5f, -2f, 0f);
		l.download = Button("DownloadBtn", panel.transform, 7.3f, -2f, 0f);
		l.m_BuyLvl = Button("BuyLvlBtn", panel.transform, 5.7f, -2f, 0f);
		Text("LvlPrice", l.m_BuyLvl.transform, 5.7f, -2f, -0.05f);
		Text("DiamondsLvlSelText", panel.transform, 7.5f, 2f, 0f);
		l.m_PopUp = Popup("LevelSelPopUp", panel.transform, "LevelSelMsg1", "LevelSelOkBttn", "LevelSelBackBttn", -0.5f, false);
		// This is a lookup by name among the popup's direct children, as Popup builds them.
		l.m_PopUptext = l.m_PopUp.transform.Find("LevelSelMsg1").GetComponent<TextMesh>();
		l.m_PopUpOkBtn = l.m_PopUp.transform.Find("LevelSelOkBttn").gameObject;
		return panel;
	}

	/// <summary>A popup: a message and OK/back buttons (OK holds a "StoreOkText" label, as the ads' notice writes it).</summary>
	static GameObject Popup(string name, Transform parent, string text, string ok, string back, float z, bool asset)
	{
		var p = asset ? Host.NewAsset(name) : Panel(name, parent, z);
		// This is needed because Panel places everything at x 3.5. Popups are centred at 4.1, with
		// OK 0.5 to the left and back 0.5 to the right.
		p.transform.position = new Vector3(4.1f, 0f, z);
		Text(text, p.transform, 4.1f, 0.5f, z);
		// The label is a child of the OK button, 0.05 nearer the camera.
		Text("StoreOkText", Button(ok, p.transform, 3.6f, -0.4f, z).transform, 3.6f, -0.4f, z - 0.05f);
		Button(back, p.transform, 4.6f, -0.4f, z);
		return p;
	}

	static GameObject Obj(string name, Transform parent, float x, float y, float z, params Type[] components)
	{
		var go = new GameObject(name);
		// Passing false keeps the local transform. The world position set next then overrides it,
		// so x, y and z are world coordinates whatever the parent.
		if (parent != null) go.transform.SetParent(parent, false);
		go.transform.position = new Vector3(x, y, z);
		// Components are added in the order given, so a TextMesh is added before the MeshRenderer
		// that follows it.
		foreach (var t in components) go.AddComponent(t);
		// Any object with a renderer, text included, gets its own new material.
		if (go.GetComponent<Renderer>() != null) go.GetComponent<Renderer>().material = new Material(Shader.Find("Unlit/Texture"));
		return go;
	}
	/// <summary>A panel starts hidden, so its scripts wake when the menu shows it.</summary>
	static GameObject Panel(string name, Transform parent, float z)
	{
		var go = Obj(name, parent, 3.5f, 0f, z);
		// An inactive panel also hides every child built under it.
		go.SetActive(false);
		return go;
	}
	static GameObject Button(string name, Transform parent, float x, float y, float z)
	{
		var go = Obj(name, parent, x, y, z, typeof(MeshRenderer), typeof(BoxCollider));
		// This size is local to the object, so the collider grows with any scale later set on the
		// transform.
		go.GetComponent<BoxCollider>().size = new Vector3(0.3f, 0.15f, 0.05f);
		return go;
	}
	static TextMesh Text(string name, Transform parent, float x, float y, float z)
	{
		return Obj(name, parent, x, y, z, typeof(TextMesh), typeof(MeshRenderer)).GetComponent<TextMesh>();
	}
	/// <summary>Blank placeholders for the textures and sounds a script's inspector holds, named after the field.</summary>
	static void Art(MonoBehaviour b)
	{
		// Only public instance fields whose declared type is exactly Texture or AudioClip match. A
		// field typed Texture2D, for example, is left alone, and Resources.Load returns null when
		// no resource has the field's name.
		foreach (var f in b.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			if (f.FieldType == typeof(Texture) || f.FieldType == typeof(AudioClip))
				f.SetValue(b, Resources.Load(f.Name, f.FieldType));
	}
}
