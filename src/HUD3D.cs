/*
 * Runs the in-level heads-up display. On Start it resolves the controlled character, loads the
 * level's three objectives, shows the HUD slots of unlocked characters and caches the power-up
 * count labels. Each frame Update advances and prints the level timer, forwards held buttons to
 * the selected character, follows the multiplayer state, and turns up to two touches into presses
 * (HandleTouchInput, HandleAbilityInput) and releases (HandleReleaseInput). A press stores the
 * touched collider's name in _objectClicked by touch index, and the release reads that name to
 * restore the button and run most actions, so the two halves must stay paired. Character
 * switching, power-up use and purchase, pausing, respawn and end-of-level screens all pass through
 * here, with counts kept in SaveManager and pause and game-over held in static flags.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Privador;

public class HUD3D : MonoBehaviour
{
	/// <summary>
	/// Character that receives input and that the camera follows; Start fills it from m_PlayerID
	/// when left unassigned, and ChangePlayer replaces it.
	/// </summary>
	public GameObject m_SelectedPlayer;
	
	public Camera m_targetCamera;
	/// <summary>
	/// Currently selected character. Its int value also indexes m_Player_HUD, m_Player_HealthBars
	/// and ProgressManager.m_CharacterUsed, so the enum order has to match those arrays.
	/// PlayerID.MAX is passed to ChangePlayer only to toggle the selection strip.
	/// </summary>
	public PlayerID m_PlayerID = PlayerID.SELLERO;
	/// <summary>
	/// True while the character selection strip is spread out; ChangePlayer flips it to open or
	/// collapse the strip.
	/// </summary>
	private bool _isPlayerSelectOn = false;

	/// <summary>
	/// Characters available this level, in HUD slot order, filled once by ActivateUnlockedPlayers;
	/// SwitchToAvailablePlayer drops dead ones and picks by position.
	/// </summary>
	private List<PlayerID> _activePlayersList = new List<PlayerID>();

	public GameObject[] m_Player_HUD;
	public Transform[] m_Player_HealthBars;
	/// <summary>
	/// X positions of the spread-out selection strip, one per slot. Start recomputes them from the
	/// first HUD entry; with that entry at -11.5 they come out as these defaults, -7.9 up to 10.1
	/// in steps of 3.6.
	/// </summary>
	private float[] _xPosPlayerHUD = new float[6] { -7.9f, -4.3f, -0.7f, 2.9f, 6.5f, 10.1f };
	/// <summary>
	/// X where HUD entries sit when the strip is collapsed, taken from m_Player_HUD[0] in Start.
	/// </summary>
	private float _xPosSelPlayerHUD;
	
	/// <summary>
	/// Static, so it survives scene loads; RestartBtn and SettingsBtn clear it before loading. The
	/// timer, the ability raycast and the release-time menu raycast all check it.
	/// </summary>
	public static bool _isGamePaused = false;
	/// <summary>
	/// Static as well; OnLevelWasLoaded sets it back to false after each scene load.
	/// </summary>
	public static bool _isGameOver = false;
	public GameObject pauseScreen = null;
	public GameObject levelCompletedScreen = null;
	public GameObject MP_ScoreScreen = null;
	public GameObject m_GameOverScreen;
	public GameObject m_InGameStore;
	public GameObject m_PlusShield;
	public GameObject m_PlusTaser;
	public GameObject m_PlusHealth;
	public GameObject m_NotEnoughText;
	public GameObject m_RestartButton;
	/// <summary>
	/// Pressed-state textures by button kind: 0 for gameplay buttons, 2 for store purchases, 8 to
	/// 16 for popup and menu buttons. m_NormalTex uses the same indices for the released state, so
	/// both need at least 17 entries.
	/// </summary>
	public Texture[] m_Highlights;
	public Texture[] m_NormalTex;
	
	public TextMesh _DisplayTime = null;
	public TextMesh _TotalTime = null;
	public TextMesh _TotalScore = null;
	public TextMesh _LevelDiamonds;
	
	/// <summary>
	/// Timer text parts, rebuilt every frame in Update from _Timer.
	/// </summary>
	public string _Minutes;
	private string _Seconds;
	private string _Fraction;
	
	public GameObject m_PopUp;
	public GameObject m_PopUpAbort;
	public GameObject m_PopUpOk;
	public GameObject m_AbortHUD;
	public GameObject m_ScoreCardMultiPlayer;
	public TextMesh m_PopUpText;

	public GameObject m_Progressmanager;
	
	/// <summary>
	/// Seconds elapsed in the level; grows only while not paused and not stopped, and GetLevelTime
	/// returns it.
	/// </summary>
	private float _Timer;
	/// <summary>
	/// Held-button flags. While set, Update resends the matching ProcessInput message every frame
	/// until the release handler or another reset clears them.
	/// </summary>
	private bool _abilityInput = false;
	private bool _moveLeftInput = false;
	private bool _moveRightInput = false;
	/// <summary>
	/// Scene names in level order; CheckLevel turns the loaded scene's name into its one-based
	/// position, which selects the objective lines.
	/// </summary>
	private string[] _Levels = new string[] { "Bank01", "Bank02", "DockYard", "DockYard 1", "DubaiNight", "DubaiNight 1", "Level2", "Level1" };
	private string _DiamondScore;
	/// <summary>
	/// Set by GameOver and ShowGameOverScreen to freeze _Timer.
	/// </summary>
	private bool _StopTimer = false;
	
	/// <summary>
	/// Name of the collider pressed by touch 0 and by touch 1, written on press and consumed on
	/// release; null or string.Empty means nothing is held in that slot.
	/// </summary>
	private string[] _objectClicked = { null, null };
	
	/// <summary>
	/// Cast to PlayerID by SpawnPlayerAtZoneStart to choose the character selected after a respawn.
	/// </summary>
	public int m_RespawnPlayerId;
	public int m_CheckPointsCrossed = 0;
	
	private PlayerGroup _playerGroup;
	
	/// <summary>
	/// Material of the active character saved while the invincibility look is applied; null when
	/// nothing needs restoring.
	/// </summary>
	private Material _playerOriginalMat;
	
	/// <summary>
	/// Count labels inside the HealthPack, Invensibility and TeaserShots buttons. Their text is
	/// parsed back with Convert.ToInt32 when a power-up is used, so it must always hold a plain
	/// integer.
	/// </summary>
	private TextMesh _healthPackCount;
	private TextMesh _shieldCount;
	private TextMesh _teaserCount;
	
	public TextMesh m_Objective3;
	public TextMesh m_Objective2;
	public TextMesh m_Objective1;
	private TextAsset _ObjTextAsset;
	private string[] _ObjectivesList;
	private int _Currentlevel = 0;
	private string _objectives;
	/// <summary>
	/// Makes the objectives message appear only once per HUD instance.
	/// </summary>
	private bool _isObjectivesDisplayed;
	public GameObject LevelEndComicPanel;

	public GameObject m_UnityAdsObj;
    public GameObject m_GameEndComics;
    public bool IncludeFeedProperties = false;
    public static bool flag = false;
    /// <summary>
    /// Once a result screen is up, GameOver ignores later calls.
    /// </summary>
    private bool _isGameOverScreenShown = false;

    public string FeedToId = string.Empty;
    public string FeedLink = string.Empty;
    public string FeedLinkName = string.Empty;
    public string FeedLinkCaption = string.Empty;
    public string FeedLinkDescription = string.Empty;
    public string FeedPicture = string.Empty;
    public string FeedMediaSource = string.Empty;
    public string FeedActionName = string.Empty;
    public string FeedActionLink = string.Empty;
    public string FeedReference = string.Empty;
    private Dictionary<string, string[]> FeedProperties = new Dictionary<string, string[]>();

    /// <summary>
    /// Opened with Application.OpenURL when the Tweeter button is touched.
    /// </summary>
    public static string _TwitterURL = "https://twitter.com/intent/tweet?button_hashtag=hnyTheGame&text=Hello%20Indiawaale!%20I%E2%80%99m%20playing%20%23HNYTheGame.%20Join%20me%20and%20experience%20the%20biggest%20diamond%20heist%20ever!%20%23HNY%20%40examplegames%20http%3A%2F%2Fhnygame.example";
    
	// Use this for initialization
	void Start ()
	{
		// if the player is not selected then by default SELLERO is selected
		if (m_SelectedPlayer == null)
		{
			// Only SELLERO, BOMAN and VIVAN are looked up by tag here; for any other m_PlayerID
			// the field stays null unless it was assigned in the Inspector.
			switch (m_PlayerID)
			{
				case PlayerID.SELLERO:
					m_SelectedPlayer = GameObject.FindGameObjectWithTag("Player_SELLERO");
					
					break;
				case PlayerID.BOMAN:
					m_SelectedPlayer = GameObject.FindGameObjectWithTag("Player_Boman");
					break;
				case PlayerID.VIVAN:
					m_SelectedPlayer = GameObject.FindGameObjectWithTag("Player_Vivan");
					break;
			}
		}
		
		// The diamond counter starts each level at zero.
		_LevelDiamonds.text = (0).ToString();
		
		// CheckLevel returns 1 for a scene not in _Levels, so such a scene shows the first level's
		// objectives.
		_Currentlevel = CheckLevel();
		_ObjTextAsset = Resources.Load("LevelObjectives") as TextAsset;
		_ObjectivesList = _ObjTextAsset.text.Split('\n');

		string objective1 = _ObjectivesList[(_Currentlevel * 3) - 2];
		string objective2 = _ObjectivesList[(_Currentlevel * 3) - 1];
		string objective3 = _ObjectivesList[_Currentlevel * 3];
		// Kept for the OBJECTIVES message that Update shows once in single player;
		// DisplayObjective writes the same lines into the HUD text meshes.
		_objectives = "* " + objective1 + " *\n* " + objective2 + " *\n* " + objective3 + " *";

        Debug.Log("start of HUD3D");
		DisplayObjective();
		// Runs before the HUD position loop below and before any ChangePlayer call, since it
		// decides which HUD entries are active and so which ones the strip spreads out.
		ActivateUnlockedPlayers();
        	
		//we use a different form for tablets
		if(Screen.width / 4 == Screen.height / 3)
		{
			// Integer division makes this true for 4:3 screens such as 1024x768 (256 == 256) or
			// 2048x1536; 1920x1080 gives 480 against 360 and keeps the default layout.
			AdjustHUDPostions();
		}
		
		//set teh camera target
		Camera.main.gameObject.SendMessage("SetTarget", m_SelectedPlayer);
				
		
		// The first HUD entry's x becomes the collapsed position; -11.5 is used when no entries
		// are assigned.
		if (m_Player_HUD.Length > 0)
		{
			_xPosSelPlayerHUD = m_Player_HUD[0].transform.localPosition.x;
		}
		else
		{
			_xPosSelPlayerHUD = -11.5f;
		}
		
		// Each slot sits 3.6 units further right: with the first entry at -11.5, slot 0 is -7.9
		// and slot 5 is 10.1. One slot is written per HUD entry, and _xPosPlayerHUD holds six.
		int i = 0;
		foreach (GameObject hud in m_Player_HUD)
		{
			_xPosPlayerHUD[i] = _xPosSelPlayerHUD +3.6f * (i+1);
			i++;
		}
		
		
		// Needs an object tagged Players carrying a PlayerGroup; most later methods go through
		// this cached reference.
		_playerGroup = GameObject.FindGameObjectWithTag("Players").GetComponent<PlayerGroup>();
		// meant to handle ingame power up button clicks
		_healthPackCount = GlobalHelper.FindChildGameObject(transform, "HealthPack").GetComponentInChildren<TextMesh>();
		_shieldCount = GlobalHelper.FindChildGameObject(transform, "Invensibility").GetComponentInChildren<TextMesh>();
		_teaserCount = GlobalHelper.FindChildGameObject(transform, "TeaserShots").GetComponentInChildren<TextMesh>();
		
		// Depends on the three count labels found just above.
		DisplayPowerUpCounts();
		
		// Looked up by name, replacing any Inspector value; ChangePlayer and Callback_Revival read
		// its ProgressManager.
		m_Progressmanager = GameObject.Find("ProgressManager");
		
		// Falls back to the comic_6 child of a Comics object, the Level1 ending that GameOver
		// shows.
		if(m_GameEndComics == null)
		{
			GameObject comics = GameObject.Find("Comics");
			if(comics != null)
			{
				m_GameEndComics = GlobalHelper.FindChildGameObject(comics.transform, "comic_6", true).gameObject;
			}
		}
		
		// Update returns early while this panel is active, which freezes the timer and all HUD
		// input.
		_comicPanelObj = FindObjectOfType<ComicPanelManager>();
	}
	
	/// <summary>
	/// Copies the saved HealthPack, Shield and TaserGun counts into the button labels and shows
	/// each plus badge only when its count is 0, e.g. Shield 0 shows m_PlusShield and Shield 2
	/// hides it. A block is skipped when its label was not found.
	/// </summary>
	void DisplayPowerUpCounts()
	{
		if (_healthPackCount)
		{
			_healthPackCount.text = SingleTon<SaveManager>.Instance.GetInt("HealthPack").ToString();
			if (SingleTon<SaveManager>.Instance.GetInt("HealthPack") == 0)
			{
				m_PlusHealth.SetActive(true);
			}
			else
			{
				m_PlusHealth.SetActive(false);
			}
		}
		
		if (_shieldCount)
		{
			_shieldCount.text = SingleTon<SaveManager>.Instance.GetInt("Shield").ToString();	
			if (SingleTon<SaveManager>.Instance.GetInt("Shield") == 0)
			{
				m_PlusShield.SetActive(true);
			}
			else
			{
				m_PlusShield.SetActive(false);
			}
		}
		
		if (_teaserCount)
		{
			_teaserCount.text = SingleTon<SaveManager>.Instance.GetInt("TaserGun").ToString();	
			if (SingleTon<SaveManager>.Instance.GetInt("TaserGun") == 0)
			{
				m_PlusTaser.SetActive(true);
			}
			else
			{
				m_PlusTaser.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// SELLERO is always available. The other characters are unlocked by save keys whose numbers do not
	/// follow HUD slot order: Char1→slot 1, Char3→slot 2, Char2→slot 3, Char5→slot 4, Char4→slot 5.
	/// Keep the key, slot and PlayerID entries together when adding a character.
	/// </summary>
	void ActivateUnlockedPlayers()
	{
		// SELLERO is added first, at index 0. Entries follow HUD slot order, which
		// SwitchToAvailablePlayer relies on when it picks by position; m_Player_HUD needs six
		// entries for the indices below.
		_activePlayersList.Add(PlayerID.SELLERO);
		
		if(SingleTon<SaveManager>.Instance.GetInt("Char1") == 1)
		{
			m_Player_HUD[1].SetActive(true);
			_activePlayersList.Add(PlayerID.BOMAN);
		}
		else
		{
			m_Player_HUD[1].SetActive(false);
		}

		if(SingleTon<SaveManager>.Instance.GetInt("Char3") == 1)
		{
			m_Player_HUD[2].SetActive(true);
			_activePlayersList.Add(PlayerID.VIVAN);
		}
		else
		{
			m_Player_HUD[2].SetActive(false);
		}
		
		if(SingleTon<SaveManager>.Instance.GetInt("Char2") == 1)
		{
			m_Player_HUD[3].SetActive(true);
			_activePlayersList.Add(PlayerID.SONU);
		}
		else
		{
			m_Player_HUD[3].SetActive(false);
		}

		if(SingleTon<SaveManager>.Instance.GetInt("Char5") == 1)
		{
			m_Player_HUD[4].SetActive(true);
			_activePlayersList.Add(PlayerID.DEEPIKA);
		}
		else
		{
			m_Player_HUD[4].SetActive(false);
		}
		
		if(SingleTon<SaveManager>.Instance.GetInt("Char4") == 1)
		{
			m_Player_HUD[5].SetActive(true);
			_activePlayersList.Add(PlayerID.ABHISHEK);
		}
		else
		{
			m_Player_HUD[5].SetActive(false);
		}

	}
	// Update is called once per frame
    private ComicPanelManager _comicPanelObj;
	/// <summary>
	/// Order matters: the comic check stops everything, the timer and held buttons run before
	/// touches are read, so a button released this frame still sends its held input once, and the
	/// health bar is redrawn last.
	/// </summary>
	void Update ()
	{
		if(_comicPanelObj != null && _comicPanelObj.isActiveAndEnabled)
		{
			return;	
		}

		if(MultiplayerGameManager.Instance == null)
		{
			// Single player only: shows the objectives message once, as soon as the tutorial
			// singleton exists.
			if(SingleTon<NonInteractiveTutorial>.Instance != null)
			{
				if(_isObjectivesDisplayed == false)
				{
					SingleTon<NonInteractiveTutorial>.Instance.ShowMessageWithTitle(_objectives, "OBJECTIVES", false);
					_isObjectivesDisplayed = true;
				}
			}
		}
				
		if (!_isGamePaused && !_StopTimer)
		{
			_Timer += Time.deltaTime;
		}
		
		// Example: _Timer 125.376 gives fraction 12537 % 100 = 37, seconds 125 % 60 = 5 and
		// minutes 125 / 60 = 2, shown as 02:05:37. The parts are already two digits from
		// ToString("00"), since the format's 00 specifiers have no effect on string arguments.
		_Fraction = ((int)(_Timer * 100.0f) % 100).ToString("00");
		_Seconds = ((int)_Timer % 60).ToString("00");
		_Minutes = ((int)_Timer / 60).ToString("00");

		_DisplayTime.text = string.Format("{0:00}:{1:00}:{2:00}", _Minutes, _Seconds, _Fraction);
		
		// Escape toggles pause the same way as the Pause button.
		if (Input.GetKeyUp("escape"))
		{
			PauseGame();
		}
		
		//find out whether to process the input 
		InputData inputType = InputData.Idle;
		// Held buttons resend their input every frame until the release clears the flag; a frame
		// with no touches also clears the two move flags, and DisableAbilityInput clears the
		// ability flag.
		if (_abilityInput)
		{
			m_SelectedPlayer.SendMessage("ProcessInput", InputData.Ability);
		}
		if (_moveLeftInput)
		{
			m_SelectedPlayer.SendMessage("ProcessInput", InputData.MoveLeft);
		}
		if (_moveRightInput)
		{
			m_SelectedPlayer.SendMessage("ProcessInput", InputData.MoveRight);
		}
	
		//multiplayer related
		if(MultiplayerGameManager.Instance != null)
		{
			// Popup contents follow the multiplayer state every frame; while Playing the main
			// popup, Abort and restart are hidden and OK is switched on.
			switch(MultiplayerGameManager.Instance.State)
			{
				case MultiplayerGameManager.MultiplayerGameState.SettingUp:
				{
					ShowSettingUp();
					break;
				}
				case MultiplayerGameManager.MultiplayerGameState.SetupFailed:
				{
					m_PopUp.SetActive(true);
					m_PopUpText.text = "SetUp Failed";
				
					break;
				}
				case MultiplayerGameManager.MultiplayerGameState.Aborted:
				{
					m_PopUp.SetActive(true);
					m_PopUpText.text = "Connection Aborted";
					
					break;
				}
				case MultiplayerGameManager.MultiplayerGameState.Finished:
				{
					ShowResult();
					break;
				}
			case MultiplayerGameManager.MultiplayerGameState.Playing :
				{
					m_PopUpOk.SetActive(true);
					m_PopUp.SetActive(false);
					m_PopUpAbort.SetActive(false);
					m_RestartButton.SetActive(false);
					break;
				}
			}
		}
		
		// At most two touches are handled because _objectClicked has only two slots; any further
		// finger is ignored.
		int validTouches = Mathf.Clamp(Input.touchCount, 0, 2);
		for (int index = 0; index < validTouches; index++)
		{
			//get the touch point for all touches
			if(Input.GetTouch(index).phase == TouchPhase.Began)
			{
				// A touch that begins goes to both handlers: HandleTouchInput raycasts from
				// m_targetCamera for HUD buttons, HandleAbilityInput from the main camera for
				// world objects.
				Vector3 touchPos = new Vector3(Input.GetTouch(index).position.x,Input.GetTouch(index).position.y,0);
			
				//handle ingame arcade buttons 
				inputType = HandleTouchInput(touchPos, index);
			
				//handle the ability inputs
				HandleAbilityInput(touchPos, index);
			}
			if(Input.GetTouch(index).phase == TouchPhase.Ended)
			{
				// The release is matched to its press through _objectClicked[index], not through
				// what lies under the finger when it lifts.
				Vector3 touchPos = new Vector3(Input.GetTouch(index).position.x,Input.GetTouch(index).position.y,0);
				
				//handle the ability release inputs
				HandleReleaseInput(touchPos, index);
			}

		}	
		// With no fingers down the move flags and both arrow textures are reset, so movement stops
		// even if no matching release was handled.
		if (Input.touchCount == 0)
		{
			_moveLeftInput = false;
			_moveRightInput = false;
			GameObject hudButton = GlobalHelper.FindChildGameObject(transform, "MoveLeft");
			if (hudButton != null)
				hudButton.GetComponent<Renderer>().material.mainTexture = m_NormalTex[0]; 
			
			hudButton = GlobalHelper.FindChildGameObject(transform, "MoveRight");
			if (hudButton != null)
				hudButton.GetComponent<Renderer>().material.mainTexture = m_NormalTex[0];

		}

		AnimateHealthBar();
	}

    /// <summary>
    /// While waiting for an opponent the popup offers Abort and hides OK.
    /// </summary>
    private void ShowSettingUp()
    {
        m_PopUp.SetActive(true);
        m_PopUpText.text = "Waiting for Opponent...";
        m_PopUpAbort.SetActive(true);
        m_PopUpOk.SetActive(false);
    }

    /// <summary>
    /// Drops every listed character whose health is 0 or less, then switches to the survivor at
    /// position i in slot order; nothing switches when fewer than i+1 remain. Example: SELLERO,
    /// BOMAN, VIVAN with BOMAN dead and i = 1 selects VIVAN.
    /// </summary>
    private void SwitchToAvailablePlayer(int i)
    {
		// Iterates a copy so entries can be removed from the list inside the loop.
		foreach(PlayerID playerId in _activePlayersList.ToArray())
		{
			switch(playerId)
			{
			case PlayerID.SELLERO:
				if(_playerGroup.m_PlayerSELLERO.GetComponent<GS.Player>().GetHealth() <= 0)
					_activePlayersList.Remove(playerId);
				break;
			case PlayerID.BOMAN:
				if(_playerGroup.m_PlayerBoman.GetComponent<GS.Player>().GetHealth() <= 0)
					_activePlayersList.Remove(playerId);
				break;
			case PlayerID.VIVAN:
				if(_playerGroup.m_PlayerVivan.GetComponent<GS.Player>().GetHealth() <= 0)
					_activePlayersList.Remove(playerId);
				break;
			case PlayerID.SONU:
				if(_playerGroup.m_PlayerSonu.GetComponent<GS.Player>().GetHealth() <= 0)
					_activePlayersList.Remove(playerId);
				break;
			case PlayerID.DEEPIKA:
				if(_playerGroup.m_PlayerDeepika.GetComponent<GS.Player>().GetHealth() <= 0)
					_activePlayersList.Remove(playerId);
				break;
			case PlayerID.ABHISHEK:
				if(_playerGroup.m_PlayerAbhishek.GetComponent<GS.Player>().GetHealth() <= 0)
					_activePlayersList.Remove(playerId);
				break;
			}
		}

		if(_activePlayersList.Count > i)
			ChangePlayer(_activePlayersList[i]);
    }
    
    /// <summary>
    /// Pauses, opens the in-game store and fills its labels from the saved counts and total
    /// diamonds. GameObject.Find only finds active objects, so the store is activated before the
    /// label lookups.
    /// </summary>
    private void SetPowerUpTexts()
	{
		_isGamePaused = true;
		m_InGameStore.SetActive(true);
				
		int healthPowerUp = SingleTon<SaveManager>.Instance.GetInt("HealthPack");
		GameObject.Find("HealthPackText").GetComponent<TextMesh>().text = healthPowerUp.ToString();
		
		int shieldPowerUp = SingleTon<SaveManager>.Instance.GetInt("Shield");
		GameObject.Find("ShieldText").GetComponent<TextMesh>().text = shieldPowerUp.ToString();
		
		int tasergunPowerUp = SingleTon<SaveManager>.Instance.GetInt("TaserGun");
		GameObject.Find("TaserGunText").GetComponent<TextMesh>().text = tasergunPowerUp.ToString();
		
		GameObject.Find("TotalDiamondsText").GetComponent<TextMesh>().text = SingleTon<SaveManager>.Instance.GetInt("TotalDiamonds").ToString();	
	}
	
	

	void OnGUI()
	{
		
	}

	/// <summary>
	/// Update calls this every frame while the multiplayer state is Finished.
	/// </summary>
	private void ShowResult()
	{
		m_ScoreCardMultiPlayer.SetActive(true);
	}

    /// <summary>
    /// Tablet layout: moves the left-hand controls 2 units right and the right-hand ones 2 units
    /// left, then shrinks the character strip's parent to 0.9 and places it at x -1.3. Every listed
    /// child must exist, since each one is dereferenced.
    /// </summary>
    private void AdjustHUDPostions()
    {
        GameObject[] moveLeftImages = new GameObject[]  {
		GlobalHelper.FindChildGameObject(transform,"PlayerSelect"),
        GlobalHelper.FindChildGameObject(transform, "PlayerSELLERO"),
        GlobalHelper.FindChildGameObject(transform, "PlayerBoman"),
        GlobalHelper.FindChildGameObject(transform, "PlayerVivan"),
        GlobalHelper.FindChildGameObject(transform, "PlayerSonu"),
        GlobalHelper.FindChildGameObject(transform, "PlayerDeepika"),
        GlobalHelper.FindChildGameObject(transform, "PlayerAbishek"),
		GlobalHelper.FindChildGameObject(transform,"MoveLeft"),
		GlobalHelper.FindChildGameObject(transform,"MoveRight"),
		GlobalHelper.FindChildGameObject(transform,"Pause"),
		GlobalHelper.FindChildGameObject(transform,"PowerUpButtons"),			
		};

		GameObject[] jumpAttackImages = new GameObject[]  {
		GlobalHelper.FindChildGameObject(transform,"Attack"),
		GlobalHelper.FindChildGameObject(transform,"Jump"),
		GlobalHelper.FindChildGameObject(transform,"TimerText"),
		GlobalHelper.FindChildGameObject(transform,"DiamondsText"),
		};
		
		Debug.Log("Adjusting HUD icon postions");
		foreach(GameObject button in moveLeftImages)
		{
			button.transform.localPosition += Vector3.right * 2.0f;
		}
		foreach(GameObject button in jumpAttackImages)
		{
			button.transform.localPosition -= Vector3.right * 2.0f;
		}
		
		// All character HUD entries share the parent of PlayerSELLERO, so one scale change covers
		// the whole strip.
		Transform playerHUDParent = GlobalHelper.FindChildGameObject(this.transform, "PlayerSELLERO").transform.parent;
		playerHUDParent.localScale = new Vector3(0.9f,0.9f,0.9f);
		playerHUDParent.localPosition = new Vector3(-1.3f, 0, 0);
    }


    /// <summary>
    /// Press half of a HUD touch: raycasts from m_targetCamera and switches on the hit collider's
    /// name. Movement, attack, jump, the strip toggle, RestartBttn, the social buttons, taser shots
    /// and the store back button act at once; most other buttons only highlight and store their
    /// name in _objectClicked[touchID] for HandleReleaseInput to act on.
    /// </summary>
    private InputData HandleTouchInput(Vector3 touchPos, int touchID)
	{
		Ray ray = m_targetCamera.ScreenPointToRay(touchPos);
		RaycastHit hitInfo;
		InputData input = InputData.Idle;
		 
        if (Physics.Raycast(ray.origin, ray.direction, out hitInfo))
        {
		 	string objName = hitInfo.collider.name;
			GameObject pickObj = hitInfo.collider.gameObject;
			
			// During the tutorial a touch on anything other than the expected object is swallowed
			// before any button reacts.
			if(SingleTon<TutorialManager>.Instance.DoesUserDoneCorrectAction(objName) == false)
			{
				return input;
			}
			//optimized the if else into a switch case
			switch(objName)
			{	
				// Sent once here, then again every frame from Update while _moveLeftInput stays
				// set.
				case "MoveLeft":
					m_SelectedPlayer.SendMessage("ProcessInput", InputData.MoveLeft);
					pickObj.GetComponent<Renderer>().material.mainTexture = m_Highlights[0]; 
					_moveLeftInput = true;
					_objectClicked[touchID] = objName;
					break;
				case "MoveRight":
					m_SelectedPlayer.SendMessage("ProcessInput", InputData.MoveRight);
					pickObj.GetComponent<Renderer>().material.mainTexture = m_Highlights[0]; 
					_moveRightInput = true;
					_objectClicked[touchID] = objName;
					break;
				// PlayerID.MAX never equals a real character, so ChangePlayer only opens or closes
				// the selection strip.
				case "PlayerSelect":
					ChangePlayer(PlayerID.MAX);
					_objectClicked[touchID] = objName;
					break;
				// A dead character's slot does not record the press, so its release does not
				// switch to it.
				case "PlayerSelect_BGS":
					if(GameObject.FindGameObjectWithTag("Players").GetComponent<PlayerGroup>().m_PlayerSELLERO.GetComponent<GS.Player>().GetHealth() > 0)
					{
						GameObject.Find("PlayerSelect_BGS").GetComponent<Renderer>().material.mainTexture = m_Highlights[0]; 
						_objectClicked[touchID] = objName;
					}
					break;
				case "PlayerSelect_BGB":
					if(GameObject.FindGameObjectWithTag("Players").GetComponent<PlayerGroup>().m_PlayerBoman.GetComponent<GS.Player>().GetHealth() > 0)
					{
						GameObject.Find("PlayerSelect_BGB").GetComponent<Renderer>().material.mainTexture = m_Highlights[0]; 
						_objectClicked[touchID] = objName;
					}
					break;
				case "PlayerSelect_BGV":
					if(GameObject.FindGameObjectWithTag("Players").GetComponent<PlayerGroup>().m_PlayerVivan.GetComponent<GS.Player>().GetHealth() > 0)
					{
						GameObject.Find("PlayerSelect_BGV").GetComponent<Renderer>().material.mainTexture = m_Highlights[0]; 
						_objectClicked[touchID] = objName;
					}
					break;
				case "PlayerSelect_BGSo":
					if(GameObject.FindGameObjectWithTag("Players").GetComponent<PlayerGroup>().m_PlayerSonu.GetComponent<GS.Player>().GetHealth() > 0)
					{
						GameObject.Find("PlayerSelect_BGSo").GetComponent<Renderer>().material.mainTexture = m_Highlights[0]; 
						_objectClicked[touchID] = objName;
					}
					break;
				case "PlayerSelect_BGD":
					if(GameObject.FindGameObjectWithTag("Players").GetComponent<PlayerGroup>().m_PlayerDeepika.GetComponent<GS.Player>().GetHealth() > 0)
					{
						GameObject.Find("PlayerSelect_BGD").GetComponent<Renderer>().material.mainTexture = m_Highlights[0]; 
						_objectClicked[touchID] = objName;
					}
					break;
				case "PlayerSelect_BGA":
					if(GameObject.FindGameObjectWithTag("Players").GetComponent<PlayerGroup>().m_PlayerAbhishek.GetComponent<GS.Player>().GetHealth() > 0)
					{
						GameObject.Find("PlayerSelect_BGA").GetComponent<Renderer>().material.mainTexture = m_Highlights[0]; 
						_objectClicked[touchID] = objName;
					}
					break;
				case "Attack":
					pickObj.GetComponent<Renderer>().material.mainTexture = m_Highlights[0]; 
					m_SelectedPlayer.SendMessage("ProcessInput", InputData.Attack);
					_objectClicked[touchID] = objName;
					break;
				case "Pause":
					pickObj.GetComponent<Renderer>().material.mainTexture = m_Highlights[0]; 
					_objectClicked[touchID] = objName;
			
					break;
				case "Jump":
					pickObj.GetComponent<Renderer>().material.mainTexture = m_Highlights[0]; 
					m_SelectedPlayer.SendMessage("ProcessInput", InputData.Jump);
					_objectClicked[touchID] = objName;
					break;
				// RestartBtn, ReviveBtn, ResumeBtn, SettingsBtn and the menu buttons below only
				// highlight here and act on release.
				case "RestartBtn":
					pickObj.GetComponent<Renderer>().material.mainTexture = m_Highlights[9]; 
					
					_objectClicked[touchID] = objName;
					break;
				case "ReviveBtn":
					pickObj.GetComponent<Renderer>().material.mainTexture = m_Highlights[16]; 
					
					_objectClicked[touchID] = objName;
					break;
				case "ResumeBtn":
					pickObj.GetComponent<Renderer>().material.mainTexture = m_Highlights[10]; 
					_objectClicked[touchID] = objName;
					
					break;

				case "MainMenuBttn":
					pickObj.GetComponent<Renderer>().material.mainTexture = m_Highlights[14];
					_objectClicked[touchID] = objName;
					break;

				case "NextLevelBttn":
					pickObj.GetComponent<Renderer>().material.mainTexture = m_Highlights[15];
					_objectClicked[touchID] = objName;
					break;

				// Unlike the other menu buttons this one reloads the scene immediately on press
				// and stores nothing in _objectClicked.
				case "RestartBttn":
					pickObj.GetComponent<Renderer>().material.mainTexture = m_Highlights[13];
            		Application.LoadLevel(Application.loadedLevel);
					break;
			
				case "FB":
					Debug.Log("FB code here");
					FaceBook.Instance.AppInvite();
					break;
				case "Tweeter":
					Application.OpenURL(_TwitterURL);
					Debug.Log("Tweeter code here");
					break;			
				case "SettingsBtn":
					pickObj.GetComponent<Renderer>().material.mainTexture = m_Highlights[11]; 
					_objectClicked[touchID] = objName;
					break;
				case "AbortBttn":
					pickObj.GetComponent<Renderer>().material.mainTexture = m_Highlights[8]; 
					_objectClicked[touchID] = objName;
					break;		
				case "PopUpOkBttn":
					pickObj.GetComponent<Renderer>().material.mainTexture = m_Highlights[8]; 
					_objectClicked[touchID] = objName;
					break;
				
				// A count above 0 only highlights; the pack is spent on release through AddHealth.
				// At 0 the touch instead pauses and opens the store, filling the same labels as
				// SetPowerUpTexts.
				case "HealthPack":
					if(Convert.ToInt32(this._healthPackCount.text) > 0)
					{				
						pickObj.GetComponent<Renderer>().material = pickObj.GetComponent<MaterialHolder>().m_Highlight;
						_objectClicked[touchID] = objName;
					}
					else
					{
						_isGamePaused = true;
						m_InGameStore.SetActive(true);
				
						int healthPowerUp = SingleTon<SaveManager>.Instance.GetInt("HealthPack");
						GameObject.Find("HealthPackText").GetComponent<TextMesh>().text = healthPowerUp.ToString();
		
						int shieldPowerUp = SingleTon<SaveManager>.Instance.GetInt("Shield");
						GameObject.Find("ShieldText").GetComponent<TextMesh>().text = shieldPowerUp.ToString();
		
						int tasergunPowerUp = SingleTon<SaveManager>.Instance.GetInt("TaserGun");
						GameObject.Find("TaserGunText").GetComponent<TextMesh>().text = tasergunPowerUp.ToString();
		
						GameObject.Find("TotalDiamondsText").GetComponent<TextMesh>().text = SingleTon<SaveManager>.Instance.GetInt("TotalDiamonds").ToString();
					}
					break;
				case "MainMenuBttnMp":
					GameObject.Find("MainMenuBttnMp").GetComponent<Renderer>().material.mainTexture = m_Highlights[8];
					_objectClicked[touchID] = objName;
					break;
				// Same pattern as HealthPack. While invincibility runs this button is renamed
				// Dummy, so touches on it fall through to the default case.
				case "Invensibility":
					if(Convert.ToInt32(this._shieldCount.text) > 0)
					{
						pickObj.GetComponent<Renderer>().material = pickObj.GetComponent<MaterialHolder>().m_Highlight;
						_objectClicked[touchID] = objName;
					}
					else
					{
						_isGamePaused = true;
						m_InGameStore.SetActive(true);
				
						int healthPowerUp = SingleTon<SaveManager>.Instance.GetInt("HealthPack");
						GameObject.Find("HealthPackText").GetComponent<TextMesh>().text = healthPowerUp.ToString();
		
						int shieldPowerUp = SingleTon<SaveManager>.Instance.GetInt("Shield");
						GameObject.Find("ShieldText").GetComponent<TextMesh>().text = shieldPowerUp.ToString();
		
						int tasergunPowerUp = SingleTon<SaveManager>.Instance.GetInt("TaserGun");
						GameObject.Find("TaserGunText").GetComponent<TextMesh>().text = tasergunPowerUp.ToString();
		
						GameObject.Find("TotalDiamondsText").GetComponent<TextMesh>().text = SingleTon<SaveManager>.Instance.GetInt("TotalDiamonds").ToString();
					}
					break;
				case "AbortHUD":
					_objectClicked[touchID] = objName;
					break;
				// Fires only when the active character's state ID equals the Idle or Run value of
				// Player_SELLERO_States. Unlike the other power-ups the shot is spent on press:
				// the count is lowered, saved and read back into the label. With no shots left the
				// store opens instead.
				case "TeaserShots":
					bool shoot = false;
					if(GameObject.FindGameObjectWithTag("Players").GetComponent<PlayerGroup>().m_ActivePlayer.GetComponent<GS.Player>().GetPlayerStateMachine().StateID == (uint)Player_SELLERO_States.Idle)
						shoot = true;
					if(GameObject.FindGameObjectWithTag("Players").GetComponent<PlayerGroup>().m_ActivePlayer.GetComponent<GS.Player>().GetPlayerStateMachine().StateID == (uint)Player_SELLERO_States.Run)
						shoot = true;
					if(shoot)
					{
						int taserShots = Convert.ToInt32(this._teaserCount.text);
						if(taserShots > 0)
						{	
							pickObj.GetComponent<Renderer>().material.mainTexture = m_Highlights[0]; 
							_objectClicked[touchID] = objName;
							m_SelectedPlayer.SendMessage("ProcessInput", InputData.Shoot);
							taserShots--;
							Debug.Log("num-- " + taserShots);
							SingleTon<SaveManager>.Instance.SetInt("TaserGun", taserShots);
							_teaserCount.text = SingleTon<SaveManager>.Instance.GetInt("TaserGun").ToString();	
						}
						else
						{
							_isGamePaused = true;
							m_InGameStore.SetActive(true);
				
							int healthPowerUp = SingleTon<SaveManager>.Instance.GetInt("HealthPack");
							GameObject.Find("HealthPackText").GetComponent<TextMesh>().text = healthPowerUp.ToString();
		
							int shieldPowerUp = SingleTon<SaveManager>.Instance.GetInt("Shield");
							GameObject.Find("ShieldText").GetComponent<TextMesh>().text = shieldPowerUp.ToString();
		
							int tasergunPowerUp = SingleTon<SaveManager>.Instance.GetInt("TaserGun");
							GameObject.Find("TaserGunText").GetComponent<TextMesh>().text = tasergunPowerUp.ToString();
		
							GameObject.Find("TotalDiamondsText").GetComponent<TextMesh>().text = SingleTon<SaveManager>.Instance.GetInt("TotalDiamonds").ToString();
						}
					}
					break;
				case "BuyHealthBtn":
					GameObject.Find("BuyHealthBtn").GetComponent<Renderer>().material.mainTexture = m_Highlights[2]; 
					_objectClicked[touchID] = objName;
					break;
				case "BuyShieldBtn":
					GameObject.Find("BuyShieldBtn").GetComponent<Renderer>().material.mainTexture = m_Highlights[2]; 
					_objectClicked[touchID] = objName;
					break;
				case "BuyTaserGunBtn":
					GameObject.Find("BuyTaserGunBtn").GetComponent<Renderer>().material.mainTexture = m_Highlights[2]; 
					_objectClicked[touchID] = objName;
					break;
				// Leaves the store: unpauses and refreshes the HUD counts and plus badges so
				// purchases show up.
				case "IGSBackBtn":
					_isGamePaused = false;
					DisplayPowerUpCounts();
					m_InGameStore.SetActive(false);
					_objectClicked[touchID] = objName;
					break;
				default:
					Debug.Log("mouse not over");
					break;
			}

        } 
		return input;
	}
	
	/// <summary>
	/// Spends one health pack on the active character: adds its m_HealthPackValue, then lowers the
	/// label and the saved count together. Example: a label of 3 becomes 2 and HealthPack is saved
	/// as 2; a label of 0 does nothing.
	/// </summary>
	void AddHealth()
	{
		int num = Convert.ToInt32(_healthPackCount.text);
		if(num > 0)
		{
			float healthValue = _playerGroup.m_ActivePlayer.GetComponent<GS.Player>().m_PowerUpStats.m_HealthPackValue;
			_playerGroup.m_ActivePlayer.GetComponent<GS.Player>().AddHealth(healthValue);
			num--;
			_healthPackCount.text = num.ToString();	
			SingleTon<SaveManager>.Instance.SetInt("HealthPack", num);
		}
	}
	
	/// <summary>
	/// Puts the movement, attack and pause buttons and all six character backgrounds back to
	/// m_NormalTex[0], which also replaces the greyed texture DeActivatePlayer sets. The
	/// backgrounds are reached by fixed index, so all six m_Player_HUD entries must be assigned.
	/// </summary>
	public void ReleaseEverything()
	{
		GameObject.Find("MoveLeft").GetComponent<Renderer>().material.mainTexture = m_NormalTex[0];
        GameObject.Find("MoveRight").GetComponent<Renderer>().material.mainTexture = m_NormalTex[0];
        GameObject.Find("Attack").GetComponent<Renderer>().material.mainTexture = m_NormalTex[0];
        GameObject.Find("Pause").GetComponent<Renderer>().material.mainTexture = m_NormalTex[0];
		m_Player_HUD[0].transform.FindChild("PlayerSelect_BGS").GetComponent<Renderer>().material.mainTexture = m_NormalTex[0];
        m_Player_HUD[1].transform.FindChild("PlayerSelect_BGB").GetComponent<Renderer>().material.mainTexture = m_NormalTex[0];
        m_Player_HUD[2].transform.FindChild("PlayerSelect_BGV").GetComponent<Renderer>().material.mainTexture = m_NormalTex[0];
		m_Player_HUD[3].transform.FindChild("PlayerSelect_BGSo").GetComponent<Renderer>().material.mainTexture = m_NormalTex[0];
		m_Player_HUD[4].transform.FindChild("PlayerSelect_BGD").GetComponent<Renderer>().material.mainTexture = m_NormalTex[0];
		m_Player_HUD[5].transform.FindChild("PlayerSelect_BGA").GetComponent<Renderer>().material.mainTexture = m_NormalTex[0];
	}
	
	/// <summary>
	/// Stops Update from resending the ability input without waiting for a release.
	/// </summary>
	public void DisableAbilityInput()
	{
		_abilityInput = false;	
	}
	
	
	/// <summary>
	/// Press half for world objects: raycasts from the main camera rather than m_targetCamera and
	/// ignores hits while paused.
	/// </summary>
	private void HandleAbilityInput(Vector3 touchPos, int touchID)
	{
		Ray ray = Camera.main.ScreenPointToRay(touchPos);
		RaycastHit hitInfo;
		
        if (Physics.Raycast(ray.origin, ray.direction, out hitInfo))
			if(!_isGamePaused)
			{
			    string objName = hitInfo.collider.name;
				GameObject pickObj = hitInfo.collider.gameObject;
			
				if(SingleTon<TutorialManager>.Instance.DoesUserDoneCorrectAction(objName) == false)
				{
					return;
				}
			
				switch(objName)
				{
					// The three ability symbols behave alike: send Ability now, keep it repeating
					// through _abilityInput and store the name so the release clears the flag.
					case "Symbol1":
						{
							m_SelectedPlayer.SendMessage("ProcessInput", InputData.Ability);
							_abilityInput = true;	
							_objectClicked[touchID] = objName;
							break;
						}
					case "Symbol2":
						{
							m_SelectedPlayer.SendMessage("ProcessInput", InputData.Ability);
							_abilityInput = true;
							_objectClicked[touchID] = objName;
							break;
						}
					case "HackSymbol":
						{
							m_SelectedPlayer.SendMessage("ProcessInput", InputData.Ability);
							_abilityInput = true;
							_objectClicked[touchID] = objName;
							break;
						}
					// Remembers where the player stood in m_MiniGamePos, then fades and moves them
					// to BonusLevelSpawn. The entry's collider and BonusLevel_Entry component are
					// switched off so it cannot fire again; without a spawn point only the
					// position is stored.
					case "BonusLevel_Entry":
						{
			
							GameObject spawnTo = GameObject.Find("BonusLevelSpawn");
							if(_playerGroup != null && m_SelectedPlayer != null)
							{
								_playerGroup.m_MiniGamePos = m_SelectedPlayer.transform.position;
							}
							if(spawnTo)
							{
								StartCoroutine("SpawnPlayerAtPos", spawnTo.transform.position);
								pickObj.GetComponent<Collider>().enabled = false;
								pickObj.GetComponent<BonusLevel_Entry>().enabled = false;
							}
							break;
						}
				}
			}
	}

	
	/// <summary>
	/// Fades to black, moves the selected character to pos, snaps the camera to its target and
	/// fades back to clear. Other methods start it by name, so renaming it breaks those
	/// StartCoroutine calls; a ScreenFader must be in the scene.
	/// </summary>
	public IEnumerator SpawnPlayerAtPos(Vector3 pos)
	{
		ScreenFader fader = (ScreenFader)FindObjectOfType(typeof(ScreenFader));
		
		yield return fader.StartCoroutine(fader.Fade(0.5f, Color.black));
		
		m_SelectedPlayer.transform.position = pos;

		Camera.main.GetComponent<CameraManager>().SpawnCameraAtTargetPos();
		
		yield return fader.StartCoroutine(fader.Fade(1.0f, Color.clear));
	}
	
	
	/// <summary>
	/// On disable, sends Idle and clears the move flags first so Update stops resending movement,
	/// then hides the four control buttons; enabling only shows them again.
	/// </summary>
	public void DisableOrEnableUserControl(bool val)	
	{
		if(val == false)
		{
			m_SelectedPlayer.SendMessage("ProcessInput", InputData.Idle);
			_moveRightInput = _moveLeftInput = false;
		}
		GlobalHelper.FindChildGameObject(transform, "MoveLeft", true).SetActive(val);
		GlobalHelper.FindChildGameObject(transform, "MoveRight", true).SetActive(val);
		GlobalHelper.FindChildGameObject(transform, "Attack", true).SetActive(val);
		GlobalHelper.FindChildGameObject(transform, "Jump", true).SetActive(val);
		
	}

	//handle input release here
	private void HandleReleaseInput(Vector3 touchPos, int touchID)
	{
		// Restores the normal texture of whatever this touch pressed; PlayerSelect is skipped
		// because its press sets no highlight.
		if(_objectClicked[touchID] != null && _objectClicked[touchID] != "PlayerSelect")
		{
			GameObject hudButton = GlobalHelper.FindChildGameObject(transform, _objectClicked[touchID], true);
			if(hudButton != null)
				hudButton.GetComponent<Renderer>().material.mainTexture = m_NormalTex[0]; 	
		}
		// Acts on the name stored at press time; null and string.Empty match no case.
		switch(_objectClicked[touchID])
		{
			case "MoveLeft":
				m_SelectedPlayer.SendMessage("ProcessInput", InputData.Idle);
				_moveLeftInput = false;
				// When touch 0 lifts, the remaining finger is reported as touch 0 from the next
				// frame, so slot 1's name moves into slot 0 to stay with that finger.
				this._objectClicked[touchID] = string.Empty;
				if(touchID == 0)
				{
					this._objectClicked[0] = this._objectClicked[1];	
				}
				break;
			case "MoveRight":
				m_SelectedPlayer.SendMessage("ProcessInput", InputData.Idle);
				_moveRightInput = false;
				this._objectClicked[touchID] = string.Empty;
				if(touchID == 0)
				{
					this._objectClicked[0] = this._objectClicked[1];	
				}
				break;
			// The strip toggle already ran on press; the release only resets the MoveLeft texture.
			case "PlayerSelect":
				GameObject.Find("MoveLeft").GetComponent<Renderer>().material.mainTexture = m_NormalTex[0]; 
				this._objectClicked[touchID] = string.Empty;
				if(touchID == 0)
				{
					this._objectClicked[0] = this._objectClicked[1];	
				}
				break;
			// The switch happens on release, and only when the press was stored, which required
			// the character to be alive.
			case "PlayerSelect_BGS":
				ChangePlayer(PlayerID.SELLERO);
				this._objectClicked[touchID] = string.Empty;
				if(touchID == 0)
				{
					this._objectClicked[0] = this._objectClicked[1];	
				}
				break;
			case "PlayerSelect_BGB":
				ChangePlayer(PlayerID.BOMAN);
				this._objectClicked[touchID] = string.Empty;
				if(touchID == 0)
				{
					this._objectClicked[0] = this._objectClicked[1];	
				}
				break;
			case "PlayerSelect_BGV":
				ChangePlayer(PlayerID.VIVAN);
				this._objectClicked[touchID] = string.Empty;
				if(touchID == 0)
				{
					this._objectClicked[0] = this._objectClicked[1];	
				}
				break;
			case "PlayerSelect_BGSo":
				ChangePlayer(PlayerID.SONU);
				this._objectClicked[touchID] = string.Empty;
				if(touchID == 0)
				{
					this._objectClicked[0] = this._objectClicked[1];	
				}
				break;
			case "PlayerSelect_BGD":
				ChangePlayer(PlayerID.DEEPIKA);
				this._objectClicked[touchID] = string.Empty;
				if(touchID == 0)
				{
					this._objectClicked[0] = this._objectClicked[1];	
				}
				break;
			case "PlayerSelect_BGA":
				ChangePlayer(PlayerID.ABHISHEK);
				this._objectClicked[touchID] = string.Empty;
				if(touchID == 0)
				{
					this._objectClicked[0] = this._objectClicked[1];	
				}
				break;
			case "Attack":
				this._objectClicked[touchID] = string.Empty;
				if(touchID == 0)
				{
					this._objectClicked[0] = this._objectClicked[1];	
				}
				break;
			case "Pause":
				PauseGame();
				this._objectClicked[touchID] = string.Empty;
				if(touchID == 0)
				{
					this._objectClicked[0] = this._objectClicked[1];	
				}
				break; 
			case "Jump":
				this._objectClicked[touchID] = string.Empty;
				if(touchID == 0)
				{
					this._objectClicked[0] = this._objectClicked[1];	
				}
				break;
			case "Symbol1":
				_abilityInput = false;
				this._objectClicked[touchID] = string.Empty;
				if(touchID == 0)
				{
					this._objectClicked[0] = this._objectClicked[1];	
				}
				break;
			case "Symbol2":
				_abilityInput = false;
				this._objectClicked[touchID] = string.Empty;
				if(touchID == 0)
				{
					this._objectClicked[0] = this._objectClicked[1];	
				}
				break;
			case "HackSymbol":
				_abilityInput = false;
				this._objectClicked[touchID] = string.Empty;
				if(touchID == 0)
				{
					this._objectClicked[0] = this._objectClicked[1];	
				}
				break;
			// Clears the static pause flag before reloading, otherwise the restarted level would
			// begin paused.
			case "RestartBtn":
				GameObject.Find("RestartBtn").GetComponent<Renderer>().material.mainTexture = m_NormalTex[9]; 
				_isGamePaused = false;
            	Application.LoadLevel(Application.loadedLevel);
				this._objectClicked[touchID] = string.Empty;
				break;
			// Shows a video ad and revives through Callback_Revival only if it reports success.
			case "ReviveBtn":
				GameObject.Find("ReviveBtn").GetComponent<Renderer>().material.mainTexture = m_NormalTex[16]; 
				this._objectClicked[touchID] = string.Empty;
				Ads.Instance.ShowVideo(true, Callback_Revival);
				break;
			// PauseGame toggles, so from the pause screen this unpauses and hides it.
			case "ResumeBtn":
				GameObject.Find("ResumeBtn").GetComponent<Renderer>().material.mainTexture = m_NormalTex[10]; 
				PauseGame();
				this._objectClicked[touchID] = string.Empty;
				break;
			// Leaves for MainMenu, first unpausing and ending any multiplayer session.
			case "SettingsBtn":
				GameObject.Find("SettingsBtn").GetComponent<Renderer>().material.mainTexture = m_NormalTex[11]; 
				
				_isGamePaused = false;
				if(MultiplayerGameManager.Instance != null)
				{
					MultiplayerGameManager.Instance.CleanUp();	
				}
				
		        Application.LoadLevel("MainMenu");
				Ads.Instance.ShowInterstitial(false);
				this._objectClicked[touchID] = string.Empty;
				break;
			case "MainMenuBttnMp":
				GameObject.Find("MainMenuBttnMp").GetComponent<Renderer>().material.mainTexture = m_NormalTex[8]; 
				
				if(MultiplayerGameManager.Instance != null)
				{
					MultiplayerGameManager.Instance.CleanUp();
				}
				
		        Application.LoadLevel("MainMenu");
				Ads.Instance.ShowInterstitial(false);
				this._objectClicked[touchID] = string.Empty;
				break;
			// Ends any multiplayer session and returns to MainMenu.
			case "AbortHUD":
				if(MultiplayerGameManager.Instance != null)
				{
					MultiplayerGameManager.Instance.CleanUp();
				}
		        Application.LoadLevel("MainMenu");
				break;
			// A label of 1 means this use empties it, so the plus badge is shown before AddHealth
			// lowers the count.
			case "HealthPack":
				if(Convert.ToInt32(this._healthPackCount.text) == 1)
				{
					m_PlusHealth.SetActive(true);
				}
				GameObject.Find("HealthPack").GetComponent<Renderer>().material = GameObject.Find("HealthPack").GetComponent<MaterialHolder>().m_Normal;
				AddHealth();
				this._objectClicked[touchID] = string.Empty;
				break;
			// Same as HealthPack: at 1 the badge is shown before Invinsible spends the last
			// shield.
			case "Invensibility":
				if(Convert.ToInt32(this._shieldCount.text) == 1)
				{
					m_PlusShield.SetActive(true);
				}
				GameObject.Find("Invensibility").GetComponent<Renderer>().material = GameObject.Find("Invensibility").GetComponent<MaterialHolder>().m_Normal;
				Invinsible();
				this._objectClicked[touchID] = string.Empty;
				break;
			case "TeaserShots":
				// The shot was already taken off on press, so the badge shows once none are left.
				if(Convert.ToInt32(this._teaserCount.text) == 0)
				{
					m_PlusTaser.SetActive(true);
				}
				break;
			// Each item costs 50 diamonds. Example: 120 diamonds become 70, HealthPack rises by
			// one and both store labels update; with 40 the not-enough text shows for 1 second.
			case "BuyHealthBtn":
				GameObject.Find("BuyHealthBtn").GetComponent<Renderer>().material.mainTexture = m_NormalTex[2]; 
				int diamondVal = SingleTon<SaveManager>.Instance.GetInt("TotalDiamonds");
				if(diamondVal >= 50)
				{
					diamondVal = diamondVal - 50;
					SingleTon<SaveManager>.Instance.SetInt("TotalDiamonds",diamondVal); 
					int healthval = SingleTon<SaveManager>.Instance.GetInt("HealthPack");
					healthval++;
					SingleTon<SaveManager>.Instance.SetInt("HealthPack",healthval); 
					GameObject.Find("HealthPackText").GetComponent<TextMesh>().text = healthval.ToString();
					GameObject.Find("TotalDiamondsText").GetComponent<TextMesh>().text = diamondVal.ToString();
					m_PlusHealth.SetActive(false);
				}
				else
				{
					m_NotEnoughText.SetActive(true);
					StartCoroutine(DisableText(1.0f));
				}
				this._objectClicked[touchID] = string.Empty;
				break;
			case "BuyShieldBtn":
				GameObject.Find("BuyShieldBtn").GetComponent<Renderer>().material.mainTexture = m_NormalTex[2]; 
				int diamondVal2 = SingleTon<SaveManager>.Instance.GetInt("TotalDiamonds");
				if(diamondVal2 >= 50)
				{
					diamondVal2 = diamondVal2 - 50;
					SingleTon<SaveManager>.Instance.SetInt("TotalDiamonds",diamondVal2); 
					int shieldval2 = SingleTon<SaveManager>.Instance.GetInt("Shield");
					shieldval2++;
					SingleTon<SaveManager>.Instance.SetInt("Shield",shieldval2); 
					GameObject.Find("ShieldText").GetComponent<TextMesh>().text = shieldval2.ToString();
					GameObject.Find("TotalDiamondsText").GetComponent<TextMesh>().text = diamondVal2.ToString();
					m_PlusShield.SetActive(false);
				}
				else
				{
					m_NotEnoughText.SetActive(true);
					StartCoroutine(DisableText(1.0f));
				}
				this._objectClicked[touchID] = string.Empty;
				break;
			case "BuyTaserGunBtn":
				GameObject.Find("BuyTaserGunBtn").GetComponent<Renderer>().material.mainTexture = m_NormalTex[2]; 
				int diamondVal3 = SingleTon<SaveManager>.Instance.GetInt("TotalDiamonds");
				if(diamondVal3 >= 50)
				{
					diamondVal3 = diamondVal3 - 50;
					SingleTon<SaveManager>.Instance.SetInt("TotalDiamonds",diamondVal3); 
					int tasergunval = SingleTon<SaveManager>.Instance.GetInt("TaserGun");
					tasergunval++;
					SingleTon<SaveManager>.Instance.SetInt("TaserGun",tasergunval); 
					GameObject.Find("TaserGunText").GetComponent<TextMesh>().text = tasergunval.ToString();
					GameObject.Find("TotalDiamondsText").GetComponent<TextMesh>().text = diamondVal3.ToString();
					m_PlusTaser.SetActive(false);
				}
				else
				{
					m_NotEnoughText.SetActive(true);
					StartCoroutine(DisableText(1.0f));
				}
				this._objectClicked[touchID] = string.Empty;
				break;				
		}
		//find out whether to process the input 
		
		Ray ray = m_targetCamera.ScreenPointToRay(touchPos);
		RaycastHit hitInfo;
        // A second raycast at the release point: these menu buttons fire only if the finger is
        // still on them when lifted and the game is not paused; their press only highlighted them.
        if (Physics.Raycast(ray.origin, ray.direction, out hitInfo))
			if(!_isGamePaused)
			{
			    string objName = hitInfo.collider.name;
				switch(objName)
				{
					case "MainMenuBttn":
						GameObject.Find("MainMenuBttn").GetComponent<Renderer>().material.mainTexture = m_NormalTex[14]; 
						
						if(MultiplayerGameManager.Instance != null)
						{
							MultiplayerGameManager.Instance.CleanUp();
						}
						
						Application.LoadLevel("MainMenu");
						Ads.Instance.ShowInterstitial(false);
						break;
					case "NextLevelBttn":
						GameObject.Find("NextLevelBttn").GetComponent<Renderer>().material.mainTexture = m_NormalTex[15]; 
						// Level1 ends with the comic panel instead of loading on; other levels
						// save the next build index as LevelToLoad and go through Loading01, e.g.
						// build index 4 stores 5.
						if(Application.loadedLevelName == "Level1")
						{
							if(this.LevelEndComicPanel != null)
							{
								LevelEndComicPanel.SetActive(true);	
							}
							break;
						}
						else
						{
							SingleTon<SaveManager>.Instance.SetInt("LevelToLoad", Application.loadedLevel + 1);
							Application.LoadLevel("Loading01");
						}
						break;
					case "RestartBttn":
						GameObject.Find("RestartBttn").GetComponent<Renderer>().material.mainTexture = m_NormalTex[13]; 
            			Application.LoadLevel(Application.loadedLevel);
						break;
					case "PopUpOkBttn":
						GameObject.Find("PopUpOkBttn").GetComponent<Renderer>().material.mainTexture = m_NormalTex[8]; 
						m_PopUp.SetActive(false);
						if(MultiplayerGameManager.Instance != null)
						{
							MultiplayerGameManager.Instance.CleanUp();
						}
						
						Application.LoadLevel("MainMenu");
						break;
					case "AbortBttn":
						GameObject.Find("AbortBttn").GetComponent<Renderer>().material.mainTexture = m_NormalTex[8]; 
						if(MultiplayerGameManager.Instance != null)
						{
							MultiplayerGameManager.Instance.CleanUp();
						}
						
						Application.LoadLevel("MainMenu");
						break;

				}
			}
	}
	
	/// <summary>
	/// Hides the not-enough text after waitTime seconds.
	/// </summary>
	IEnumerator DisableText(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		m_NotEnoughText.SetActive(false);
	}
	
	/// <summary>
	/// Spends one shield: starts the timed Invensibility effect for the active character's
	/// m_InvinsibilityTime and saves the lowered count; does nothing at 0.
	/// </summary>
	void Invinsible()
	{
		
		int shieldPowerUp = Convert.ToInt32(this._shieldCount.text);
		if(shieldPowerUp > 0)
		{				
			GameObject invensibleButton = GameObject.Find("Invensibility");
			float time = _playerGroup.m_ActivePlayer.GetComponent<GS.Player>().m_PowerUpStats.m_InvinsibilityTime;
			StartCoroutine(Invensibility(invensibleButton, time));
			
			shieldPowerUp--;
			_shieldCount.text = shieldPowerUp.ToString();
			SingleTon<SaveManager>.Instance.SetInt("Shield", shieldPowerUp);
		}
	}
	
	/// <summary>
	/// Runs the release logic for both touch slots as if both fingers had lifted, clearing held
	/// flags and restoring pressed buttons.
	/// </summary>
	public void ReleaseTheInput()
	{
		Debug.Log("ReleaseInput getting called");
		HandleReleaseInput(Vector3.zero, 0);
		HandleReleaseInput(Vector3.zero, 1);
	}
	
	
	/// <summary>
	/// Renaming the button to Dummy hides it from every name-based lookup and case during the
	/// effect, so it cannot be triggered again until the name returns. Saves the active character's
	/// material, applies m_MatCappedMat and sets ePU_INVINSIBILITY; after time seconds it resets
	/// the status to ePU_MAX and restores the material only if DisablePowerUps has not already done
	/// so and cleared _playerOriginalMat.
	/// </summary>
	IEnumerator Invensibility(GameObject invensibleButton, float time)
	{
		invensibleButton.name = "Dummy";
		_playerOriginalMat = _playerGroup.m_ActivePlayer.GetComponentInChildren<SkinnedMeshRenderer>().material;
		_playerGroup.m_ActivePlayer.GetComponentInChildren<SkinnedMeshRenderer>().material = _playerGroup.m_ActivePlayer.GetComponent<GS.Player>().m_PowerUpStats.m_MatCappedMat;
		_playerGroup.m_ActivePlayer.GetComponent<GS.Player>().m_PowerUpStatus = GS.Player.PowerUps.ePU_INVINSIBILITY;
		
		yield return new WaitForSeconds(time);
		invensibleButton.name = "Invensibility";
		_playerGroup.m_ActivePlayer.GetComponent<GS.Player>().m_PowerUpStatus = GS.Player.PowerUps.ePU_MAX;
		if(_playerOriginalMat != null)
			_playerGroup.m_ActivePlayer.GetComponentInChildren<SkinnedMeshRenderer>().material =  _playerOriginalMat;
	}
	
	
	/// <summary>
	/// Toggles the pause screen and the static flag together; the timer, ability touches and
	/// release-time menu buttons all check the flag.
	/// </summary>
	public void PauseGame()
	{
		if(_isGamePaused == true)
		{
			pauseScreen.SetActive(false);
			_isGamePaused = false;
		}
		else
		{	
			pauseScreen.SetActive(true);
			_isGamePaused = true;
		}
	}
	
	/// <summary>
	/// Ends invincibility early before a character switch: resets the status, puts back the saved
	/// material and clears it so the running coroutine does not apply it again.
	/// </summary>
	void DisablePowerUps()
	{
		if(_playerGroup.m_ActivePlayer.GetComponent<GS.Player>().m_PowerUpStatus == GS.Player.PowerUps.ePU_INVINSIBILITY) 
		{
			_playerGroup.m_ActivePlayer.GetComponent<GS.Player>().m_PowerUpStatus = GS.Player.PowerUps.ePU_MAX;
			_playerGroup.m_ActivePlayer.GetComponentInChildren<SkinnedMeshRenderer>().material = _playerOriginalMat;
			_playerOriginalMat = null;
		}
	}
	
	
	/// <summary>
	/// Does nothing when asked for the current character. A real ID switches characters, while
	/// PlayerID.MAX skips that block. Either way the selection strip is then toggled, and a switch
	/// sets _isPlayerSelectOn first so the strip always ends up collapsed.
	/// </summary>
	public void ChangePlayer(PlayerID newPlayerID){
		if(newPlayerID == m_PlayerID)
			return;
		DisablePowerUps();
		//If button is click but not the player icon
		if(newPlayerID != PlayerID.MAX && newPlayerID != m_PlayerID)
		{
			// A dead character being left has its HUD background greyed.
			if(m_SelectedPlayer.GetComponent<GS.Player>()._health <= 0.0f)
            {
				DeActivatePlayer(m_PlayerID);
            }
			
			m_SelectedPlayer.GetComponent<GS.Player>().ChangeMaterial(m_SelectedPlayer);
			
			//set the selected player id and hud transform
			m_Player_HUD[(int)newPlayerID].transform.localPosition = new Vector3(m_Player_HUD[(int)newPlayerID].transform.localPosition.x,m_Player_HUD[(int)newPlayerID].transform.localPosition.y,10);
			
			// HUD depth marks selection: z 10 for the new character and 13 for the one left; the
			// strip layout below spreads only entries at z 13.
			m_Player_HUD[(int)m_PlayerID].transform.localPosition = new Vector3(m_Player_HUD[(int)m_PlayerID].transform.localPosition.x,m_Player_HUD[(int)m_PlayerID].transform.localPosition.y,13);
			
			m_PlayerID = newPlayerID;
			
			//Find the Playyer based on ID
			GameObject newPlayer = GameObject.FindGameObjectWithTag("Players").GetComponent<PlayerGroup>().m_PlayerSELLERO;
			// Also records in ProgressManager that this character was used, at the same index as
			// its PlayerID.
			switch (newPlayerID)
			{
				case PlayerID.SELLERO:
					m_Progressmanager.GetComponent<ProgressManager>().m_CharacterUsed[0] = true;
					newPlayer = GameObject.FindGameObjectWithTag("Players").GetComponent<PlayerGroup>().m_PlayerSELLERO;
					break;
				case PlayerID.BOMAN:
					m_Progressmanager.GetComponent<ProgressManager>().m_CharacterUsed[1] = true;
					newPlayer = GameObject.FindGameObjectWithTag("Players").GetComponent<PlayerGroup>().m_PlayerBoman;
					break;
				case PlayerID.VIVAN:
					m_Progressmanager.GetComponent<ProgressManager>().m_CharacterUsed[2] = true;
					newPlayer = GameObject.FindGameObjectWithTag("Players").GetComponent<PlayerGroup>().m_PlayerVivan;
					break;
				case PlayerID.SONU:
					m_Progressmanager.GetComponent<ProgressManager>().m_CharacterUsed[3] = true;
					newPlayer = GameObject.FindGameObjectWithTag("Players").GetComponent<PlayerGroup>().m_PlayerSonu;
					break;
				case PlayerID.DEEPIKA:
					m_Progressmanager.GetComponent<ProgressManager>().m_CharacterUsed[4] = true;
					newPlayer = GameObject.FindGameObjectWithTag("Players").GetComponent<PlayerGroup>().m_PlayerDeepika;
					break;
				case PlayerID.ABHISHEK:
					m_Progressmanager.GetComponent<ProgressManager>().m_CharacterUsed[5] = true;
					newPlayer = GameObject.FindGameObjectWithTag("Players").GetComponent<PlayerGroup>().m_PlayerAbhishek;
					break;
			}
			// change the player to the new one
			newPlayer.transform.position = m_SelectedPlayer.transform.position;
			// The new character takes over the old one's position and rotation before PlayerGroup
			// is told to make it active.
			newPlayer.transform.rotation = m_SelectedPlayer.transform.rotation;

			m_SelectedPlayer = newPlayer;
			GameObject.FindGameObjectWithTag("Players").SendMessage("ChangeActivePlayer", newPlayerID);
			
			_isPlayerSelectOn = true;
			Camera.main.gameObject.SendMessage("SetTarget", m_SelectedPlayer);
		}
		

		//set the hud background to active 
		if (!_isPlayerSelectOn)
		{						
			// Opening: each active, unselected entry (z about 13) takes the next slot. Example:
			// SELLERO selected with BOMAN and VIVAN unlocked puts BOMAN at -7.9 and VIVAN at -4.3,
			// while SELLERO stays at the collapsed x.
			int Numberindex = 0;
			foreach(GameObject hud in m_Player_HUD)
			{
				if (hud.activeSelf)
				{
					if ((Mathf.Approximately(hud.transform.localPosition.z,13)))
					{
				
	
						Vector3 HUDpos = new Vector3(_xPosPlayerHUD[Numberindex] , hud.transform.localPosition.y, hud.transform.localPosition.z);
						hud.transform.localPosition = HUDpos;
						Numberindex++;
					}
				}

			}
			
			_isPlayerSelectOn = true;
		}
		else
		{
			// Collapsing moves every entry, active or not, back to _xPosSelPlayerHUD.
			foreach (GameObject hud in m_Player_HUD)
			{
				hud.transform.localPosition = new Vector3(_xPosSelPlayerHUD, hud.transform.localPosition.y, hud.transform.localPosition.z);
			}
			
			_isPlayerSelectOn = false;
		}
	}

    /// <summary>
    /// Greys a character's strip background with m_NormalTex[1]; the child name differs per
    /// character, so each new character needs a case here.
    /// </summary>
    private void DeActivatePlayer(PlayerID playerIdToDeactivate)
    {
		switch(playerIdToDeactivate)
		{
		case PlayerID.SELLERO:
			m_Player_HUD[(int)playerIdToDeactivate].transform.FindChild("PlayerSelect_BGS").GetComponent<Renderer>().material.mainTexture = m_NormalTex[1];
			break;
		case PlayerID.BOMAN:
			m_Player_HUD[(int)playerIdToDeactivate].transform.FindChild("PlayerSelect_BGB").GetComponent<Renderer>().material.mainTexture = m_NormalTex[1];
			break;
		case PlayerID.VIVAN:
			m_Player_HUD[(int)playerIdToDeactivate].transform.FindChild("PlayerSelect_BGV").GetComponent<Renderer>().material.mainTexture = m_NormalTex[1];
			break;
		case PlayerID.SONU:
			m_Player_HUD[(int)playerIdToDeactivate].transform.FindChild("PlayerSelect_BGSo").GetComponent<Renderer>().material.mainTexture = m_NormalTex[1];
			break;
		case PlayerID.DEEPIKA:
			m_Player_HUD[(int)playerIdToDeactivate].transform.FindChild("PlayerSelect_BGD").GetComponent<Renderer>().material.mainTexture = m_NormalTex[1];
			break;
		case PlayerID.ABHISHEK:
			m_Player_HUD[(int)playerIdToDeactivate].transform.FindChild("PlayerSelect_BGA").GetComponent<Renderer>().material.mainTexture = m_NormalTex[1];
			break;
		}

    }
	
	/// <summary>
	/// Returns the player to the start of the current zone through SpawnPlayerAtZoneStart.
	/// </summary>
	public void PushPlayerBack()
	{
		StartCoroutine("SpawnPlayerAtZoneStart");
	}

	private IEnumerator SpawnPlayerAtZoneStart()
	{
		// Waits 0.5 s while the fade runs, then removes the blood effect, resets the zone and
		// selects the respawn character.
		StartCoroutine("SpawnPlayerAtPos",_playerGroup.CurrentZone.m_ZoneStart.transform.position);
		yield return new WaitForSeconds(0.5f);
		m_SelectedPlayer.GetComponent<GS.Player>().RemoveBloodEffect();
		_playerGroup.CurrentZone.ResetZone();
		ChangePlayer((PlayerID)m_RespawnPlayerId);
	}

	/// <summary>
	/// winOrLose picks the screen: 0 finishes a single-player level, 1 shows the multiplayer win
	/// text, 2 shows the multiplayer score screen as it is. Case 0 returns in multiplayer before
	/// anything is copied; other values show no screen but still stop the timer and copy time and
	/// diamonds.
	/// </summary>
	public void GameOver(int winOrLose = 0)
	{
        if(_isGameOverScreenShown){
            return;
        }
		// Stop the timer and display the diamond score
		_StopTimer = true;

		// We don't want to show the intersitial ad in multiplayer
		switch(winOrLose)
		{
			case 0:
			if(MultiplayerGameManager.Instance != null){
				return;
			}
			Ads.Instance.ShowVideo(false);
            // Level1 ends on the comic when one was found, otherwise on the usual completed
            // screen.
            if (Application.loadedLevelName == "Level1") {
                if (this.m_GameEndComics != null) {
                    m_GameEndComics.SetActive(true);
                }
                else {
                    this.levelCompletedScreen.SetActive(true);
                }
            } else {
                this.levelCompletedScreen.SetActive(true);
            }
            _isGameOverScreenShown = true;
			break;
			case 1:
			MP_ScoreScreen.SetActive(true);
			MP_ScoreScreen.transform.FindChild("WinText").gameObject.SetActive(true);
			MP_ScoreScreen.transform.FindChild("LoseText").gameObject.SetActive(false);
			_isGameOverScreenShown = true;
			break;
			case 2:
			MP_ScoreScreen.SetActive(true);
			_isGameOverScreenShown = true;
			break;
			
		}
		
		
		_isGameOver = true;

		// The final time is the last timer text Update drew, which _StopTimer has frozen.
		_TotalTime.text = _DisplayTime.text;
		_DiamondScore = SingleTon<SaveManager>.Instance.GetInt("TotalDiamonds").ToString();
		_TotalScore.text = _DiamondScore;

	}

  

	/// <summary>
	/// Only the selected character's bar is rescaled each frame, picked by its PlayerID number.
	/// Example: health 40 gives width 1.6 * 0.4 = 0.64.
	/// </summary>
	void AnimateHealthBar()
	{
		switch(m_PlayerID)
		{
			case PlayerID.SELLERO:
				(m_Player_HealthBars[(int)m_PlayerID]).transform.localScale = new Vector3(1.6f * GetAlphaCutoffVal("Player_SELLERO"), 1.58f, 0.1f);
				break;
			case PlayerID.BOMAN:
				(m_Player_HealthBars[(int)m_PlayerID]).transform.localScale = new Vector3(1.6f * GetAlphaCutoffVal("Player_Boman"), 1.58f, 0.1f);
				break;
			case PlayerID.VIVAN:
				(m_Player_HealthBars[(int)m_PlayerID]).transform.localScale = new Vector3(1.6f * GetAlphaCutoffVal("Player_Vivan"), 1.58f, 0.1f);
				break;
			case PlayerID.SONU:
				(m_Player_HealthBars[(int)m_PlayerID]).transform.localScale = new Vector3(1.6f * GetAlphaCutoffVal("Player_Sonu"), 1.58f, 0.1f);
				break;
			case PlayerID.ABHISHEK:
				(m_Player_HealthBars[(int)m_PlayerID]).transform.localScale = new Vector3(1.6f * GetAlphaCutoffVal("Player_Abishek"), 1.58f, 0.1f);
				break;
			case PlayerID.DEEPIKA:
				(m_Player_HealthBars[(int)m_PlayerID]).transform.localScale = new Vector3(1.6f * GetAlphaCutoffVal("Player_Deepika"), 1.58f, 0.1f);
				break;
		}
	}
	
	/// <summary>
	/// Returns health as a fraction of 100, clamped below at 0 but not above, so 150 health gives
	/// 1.5. Looks the character up by tag on every call.
	/// </summary>
	float GetAlphaCutoffVal(string playerTag)
	{
		float healthPercentage = GameObject.FindGameObjectWithTag(playerTag).GetComponent<GS.Player>().GetHealth()/100.0f;
		if(healthPercentage <= 0.0f)
			healthPercentage = 0.0f;
		return healthPercentage;
	}
	
	/// <summary>
	/// Sets all six bars back to the full width of 1.6.
	/// </summary>
	public void RestAllPlayersHealthBar()
	{
		(m_Player_HealthBars[0]).transform.localScale = new Vector3(1.6f, 1.58f, 0.1f);
		(m_Player_HealthBars[1]).transform.localScale = new Vector3(1.6f, 1.58f, 0.1f);
		(m_Player_HealthBars[2]).transform.localScale = new Vector3(1.6f, 1.58f, 0.1f);
		(m_Player_HealthBars[3]).transform.localScale = new Vector3(1.6f, 1.58f, 0.1f);
		(m_Player_HealthBars[4]).transform.localScale = new Vector3(1.6f, 1.58f, 0.1f);
		(m_Player_HealthBars[5]).transform.localScale = new Vector3(1.6f, 1.58f, 0.1f);
	}

	/// <summary>
	/// Shows the failure screen and freezes the timer; it leaves _isGameOverScreenShown unset, so
	/// GameOver can still show a result later.
	/// </summary>
	public void ShowGameOverScreen()
	{
		_isGameOver = true;
		_StopTimer = true;
		
		m_GameOverScreen.SetActive(true);
	}

	/// <summary>
	/// Unity calls this after a scene load; resetting the static flag keeps a finished game from
	/// carrying into the next scene.
	/// </summary>
	void OnLevelWasLoaded()
	{
		_isGameOver = false;
		Debug.Log("[HUD] - Level Loaded " + Application.loadedLevelName);
	}

	/// <summary>
	/// Writes the level's three objective lines, numbered, into the HUD with the same indices as
	/// Start, so _Currentlevel and _ObjectivesList must already be set.
	/// </summary>
	public void DisplayObjective()
	{
		m_Objective3.text = "3. " + _ObjectivesList[_Currentlevel * 3];
		m_Objective2.text = "2. " + _ObjectivesList[(_Currentlevel * 3) - 1];
		m_Objective1.text = "1. " + _ObjectivesList[(_Currentlevel * 3) - 2];
	}

	/// <summary>
	/// One-based position of the loaded scene in _Levels, e.g. Level2 gives 7; a scene not listed
	/// gives 1.
	/// </summary>
	int CheckLevel()
	{
		int gameLevel = 1;

		for(int levelIndex = 0; levelIndex < _Levels.Length; levelIndex++)
		{
			if(Application.loadedLevelName == _Levels[levelIndex])
			{
				gameLevel = levelIndex + 1;
				break;
			}
		}
		return gameLevel;
	}

	/// <summary>
	/// Raw elapsed seconds, not the formatted text.
	/// </summary>
	public float GetLevelTime()
	{
		return _Timer;
	}
	
	/// <summary>
	/// On success unpauses, revives through PlayerGroup.Revive(0) and hides the level-fail object;
	/// on failure nothing changes.
	/// </summary>
	void Callback_Revival(bool isSuccess)
	{
		Debug.Log("Revival Ad success : " + isSuccess);
		if(isSuccess)
		{
			_isGamePaused = false;
			_playerGroup.Revive(0);
			m_Progressmanager.GetComponent<ProgressManager>().m_LevelFailObj.SetActive(false);
		}
	}
}
