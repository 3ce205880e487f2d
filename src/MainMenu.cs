/*
 * Drives the main menu scene of a Unity game: it turns mouse or touch input into raycasts against
 * named 3D buttons, swaps their textures on press and release, and switches between menu panels,
 * camera positions and scene loads. Update runs every frame and does several jobs: it checks for
 * Google Play invitations, passes clicks to HandlePress (pointer down, highlight and sound) and
 * HandleTouch (pointer up, action), maps Escape to the same back steps, and eases the camera
 * toward a target chosen by _CamZoom. _MenuState and _CamZoom are the shared state that clicks set
 * and Update reads. Ads, saved coin totals, Facebook invites and Google sign-in are reached
 * through singletons.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Advertisements;
using System;

using Facebook.Unity;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine.Events;

using System.Collections.Generic;
using Privador;

//-----------------------------------------------------------------------
// MainMenu : 
//		1)Handles the player Touches from the Main menu Scene.
//  
//		2)Loads the corresponding Scene based on the interactions.
//-----------------------------------------------------------------------

public class MainMenu : MonoBehaviour
{
	/// <summary>
	/// Not read or written anywhere in this class.
	/// </summary>
	public static System.Collections.Hashtable m_Util;	
	/// <summary>
	/// Holds the first MainMenu to run Awake. A later instance leaves this reference unchanged.
	/// </summary>
	static MainMenu _instance;

	public static MainMenu Instance{ get { return _instance; } }

	public enum LoginState {loggedOut, LogingIn, loggedIn}

	/// <summary>
	/// Moves from loggedOut to LogingIn when LoginBtn is released, and to loggedIn once
	/// ContinueToMultiPlayer runs.
	/// </summary>
	private LoginState _LoginState = LoginState.loggedOut;

	//-------------Classes---------------------
	public enum MenuState {MainMenu, Options, Credits, CharacterSel, LevelSel, Store, Multiplayer}
	
	//----- MenuState -------
	// Tell what part of the Menu we are in 
	//------------------------
	private MenuState		_MenuState		= MenuState.MainMenu;
	//-----------
	
	private Vector3 		_TouchPosition;	
	private string			_ObjName;
	
	//------------GameObjects------------------
	public Camera			m_MainCam;
	public GameObject 		m_OnlineList;

	public GameObject[]		_Effects; 
	public GameObject		m_RedSmoke;
	public GameObject		m_BlueSmoke;
	public Transform		m_OutPos;
	public Transform		m_InPos;
	
	private bool _SpOn = false;
	private bool _MpOn = false;
	
	public GameObject		m_Options;
	public GameObject 		m_LevelSelect;
	public GameObject		m_BuyDiamonds;
	public GameObject		m_MultiPlayer;
	public GameObject		m_InvitationObj;	
	public GameObject		m_CharObject;
	public GameObject		m_helpObj;
	public GameObject		m_MultiPlayerComingSoon;
	public GameObject		m_LoginObj;
	public GameObject		m_Credits;
	public GameObject		m_CreditsList;

	public GameObject		m_ContinueBttn;

	public GameObject 		m_Popup;
	public GameObject 		m_SpObject; 
	public GameObject 		m_MpObject;
	public GameObject		m_Menu;
	public GameObject		m_Back;
	public GameObject		m_Back2;
	public GameObject		m_Back3;
	public GameObject		m_Back4;
	public GameObject 		m_SELLEROMain;
	
	public GameObject		m_BttnExp1;
	public GameObject		m_BttnExp2;

	public GameObject		m_QuitPopUp;
	public GameObject		loginBtn;
	public GameObject		downloadBtn;
	
	private bool _Sfx;
	private bool _Music;
	private static bool googleLoggedin;
	//-------------
	//------------Vectors---------------------------
	private Vector3			_LevelPos 	= new Vector3 ( 4.147f, 0.019f , -4.494f );
	/// <summary>
	/// Resting positions that Update eases the single-player and multiplayer objects toward once
	/// SetMenuOn raises _SpOn and _MpOn.
	/// </summary>
	private Vector3			_SpIn 		= new Vector3 ( 3.176044f, 0.139933f, -7.714657f );
	private Vector3			_MpIn 		= new Vector3 ( 3.176044f, -0.1116986f , -7.714657f );
	//--------------
	private float			_StartTime;
	private float 			_JourneyLength; 
	public float			_FracJourney;
	public float			m_Speed1	= 0.8f;
	public float			m_Speed2	= 0.4f;
		
	public float			_Smooth = 5f;
	/// <summary>
	/// Selects the camera move in Update: 1 moves in toward m_InPos, 2 moves out toward m_OutPos, 3
	/// moves toward _LevelPos, 4 moves back toward m_InPos from the other side. Any other value,
	/// including the initial 0, leaves the camera where it is.
	/// </summary>
	private int				_CamZoom;
	
	public Texture	m_OptionsH;
	public Texture	m_CharacterH;

	public Texture	m_FacebookH;
	public Texture  m_TwitterH;
	public Texture	m_BackH;
	public Texture 	m_DiamondsH;
	public Texture	m_ButtonH;

	public Texture	m_HelpH;
	
	public Texture  m_OptionsN;
	public Texture	m_CharacterN;

	public Texture	m_FacebookN;
	public Texture  m_TwitterN;
	public Texture	m_BackN;
	public Texture 	m_DiamondsN;
	public Texture  m_ButtonN;

	public Texture  m_HelpN;
	
	public bool flag = false;
	//---------DEBUG TOOLS----------------------
	public bool IncludeFeedProperties = false;
	//------------Strings----------------------------
	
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
	//------------------------------
	
	public AudioClip m_SelectClip;
	public AudioClip m_BackClip;
	public AudioClip m_PopUpClip;

	/// <summary>
	/// Number of back presses, counted across BackBttn and BckBtn2 together, after which a
	/// non-game-end interstitial is shown and the count starts again.
	/// </summary>
	readonly int maxBackBtnCount = 3;
	public int rewardVideoCoins;

	[HideInInspector]
	public bool isGameEndInterstitial = false;
	int backBtnPressCount = 0;
	
	/// <summary>
	/// Passed as-is to ShowLeaderboardUI when LeaderBoardBtn is released.
	/// </summary>
	public static string _LeaderBoardCode = "YOUR_LEADERBOARD_ID";
	public static string _TwitterURL = "https://twitter.com/intent/tweet?button_hashtag=hnyTheGame&text=Hello%20Indiawaale!%20I%E2%80%99m%20playing%20%23HNYTheGame.%20Join%20me%20and%20experience%20the%20biggest%20diamond%20heist%20ever!%20%23HNY%20%40vroovygames%20http%3A%2F%2Fj.mp%2Fhnygame";

	private string _Inviter; 

	/// <summary>
	/// Registers the singleton before any Start runs and asks the ad wrapper for a top banner, so
	/// the banner has a chance to load before Start checks IsBannerLoaded.
	/// </summary>
	void Awake()
	{
		if(_instance == null)
		{
			_instance = this;
		}
		// Runs on every Awake, including on instances that did not become _instance.
		Ads.Instance.RequestBanner(AdPosition.Top);
	}
	
	/// <summary>
	/// Resets menu state, marks the default characters and first level as available, adjusts the
	/// camera for 4:3 screens, starts the staged menu reveal and shows any ad that has already
	/// loaded.
	/// </summary>
	void Start()
	{
		backBtnPressCount = 0;
		_MenuState = MenuState.MainMenu;
		// These are written on every start, so the two characters and level 1 stay at 1 even if
		// the stored values were changed.
		SingleTon<SaveManager>.Instance.SetInt("Char0",1);
		SingleTon<SaveManager>.Instance.SetInt("Char3",1);
		SingleTon<SaveManager>.Instance.SetInt("Level1",1);


		//for ipad
		if(m_MainCam.aspect == 4.0f/3.0f){
			m_MainCam.fieldOfView = 52;
		}

		// The popup backdrop starts hidden. HandleTouch shows it for the multiplayer and options
		// panels, and Reset hides it again.
		m_Popup.GetComponent<Renderer>().enabled = false; 
		StartCoroutine(SetMenuOn());

		// Runs only while the AwardedBonusCoins key is absent. Storing the key afterwards means
		// later launches skip this block.
		if(!SingleTon<SaveManager>.Instance.HasKey("AwardedBonusCoins")){
			AwardCoins(0);
			SingleTon<SaveManager>.Instance.SetString("AwardedBonusCoins","yes");
		}
		
		if(Ads.Instance.IsBannerLoaded == true){
			Ads.Instance.ShowBanner();
		}
		
		// The true argument is passed the same way on the quit path, so both use the same
		// interstitial slot.
		if(Ads.Instance.IsInterstitialLoaded(true) == true){
			Ads.Instance.ShowInterstitial(true);
		}
	}

	/// <summary>
	/// Read-modify-write of the saved TotalDiamonds. For example, a stored 40 with count 10 stores
	/// 50, and a count of 0 writes back the same value.
	/// </summary>
	void AwardCoins(int count){
		int totalDiamonds = SingleTon<SaveManager>.Instance.GetInt("TotalDiamonds");
		totalDiamonds += count;
		SingleTon<SaveManager>.Instance.SetInt("TotalDiamonds",totalDiamonds);
	}

	void OnInitComplete()
	{
	}

	
	void OnHideUnity (bool isGameShown)
	{
		Debug.Log ("Is game showing? " + isGameShown);
	}
	
	/// <summary>
	/// Staged intro timeline: at 2 s the effects and menu appear, at 3 s the single-player object
	/// starts sliding in, at 3.2 s the multiplayer object follows, and the two button effects
	/// appear at 3.5 s and 3.7 s.
	/// </summary>
	IEnumerator SetMenuOn()
	{
		yield return new WaitForSeconds(2f);
		// Any null entry in _Effects would throw here and stop the rest of the reveal.
		foreach(GameObject i in _Effects )
		{
			i.SetActive(true);
		}
		m_Menu.SetActive(true);
		yield return new WaitForSeconds(1f);
		_SpOn = true;
		yield return new WaitForSeconds(0.2f);
		_MpOn = true;
		yield return new WaitForSeconds(0.3f);
		m_BttnExp1.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		m_BttnExp2.SetActive(true);
	}


	/// <summary>
	/// Polled from Update on every frame, but it only acts after a Google sign-in has set
	/// googleLoggedin.
	/// </summary>
	void handleInvitations()
	{
		if (googleLoggedin)
		{
			InvitationManager.Instance.Setup();
			GooglePlayGames.BasicApi.Multiplayer.Invitation invitation = InvitationManager.Instance.Invitation;
			if (invitation != null)
			{
				// For an auto-accept, the invitation is cleared first so that later frames do not
				// pick it up again while the multiplayer loading scene loads.
				if (InvitationManager.Instance.ShouldAutoAccept)
				{
					InvitationManager.Instance.Clear();
					MultiplayerGameManager.AcceptInvitation(invitation.InvitationId);
					Application.LoadLevel("MultiplayerLoading");
				}
				else
				{
					m_InvitationObj.SetActive(true);
					// Falls back to "Someone" when the inviter or its display name is null, so the
					// label is never set to null.
					_Inviter = (invitation.Inviter == null || invitation.Inviter.DisplayName == null) ? "Someone" : invitation.Inviter.DisplayName;
					// Looks up the label by name on each call, so an InvitationName object must be
					// active in the scene once m_InvitationObj is shown.
					GameObject.Find("InvitationName").GetComponent<TextMesh>().text = _Inviter;
				}
			}
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
		this.handleInvitations();

		// Release is checked before press. A click that starts and ends in the same frame runs the
		// action first and then puts the highlight texture back on.
		if( Input.GetMouseButtonUp(0) )
		{
			_TouchPosition = Input.mousePosition;
			HandleTouch( _TouchPosition );						
		}
		if( Input.GetMouseButtonDown(0) )
		{
			_TouchPosition = Input.mousePosition;
			HandlePress( _TouchPosition );						
		}
		
		// The hardware back key walks one level up, much like the on-screen back buttons, but it
		// does not add to backBtnPressCount. On the main menu it opens the quit confirmation.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			SingleTon<AudioManager>.Instance.Play(this.m_BackClip,this.transform);
			switch(_MenuState)
			{
				case MenuState.CharacterSel:
					_MenuState = MenuState.MainMenu;
					_CamZoom = 2;
					Reset();
				break;
				
				case MenuState.Multiplayer:
					_MenuState = MenuState.MainMenu;
					_CamZoom = 2;
					Reset();
				break;
				
				case MenuState.Options:
					_MenuState = MenuState.MainMenu;
					_CamZoom = 2;
					Reset();
				break;
			
				case MenuState.Credits:
					// Credits returns to Options rather than to the main menu, and zoom mode 4
					// brings the camera back to m_InPos from the deeper credits position.
					_MenuState = MenuState.Options;
					
					m_Back4.SetActive(false);
					m_Credits.SetActive(false);
					_CamZoom = 4;
					m_RedSmoke.SetActive(true);
					m_BlueSmoke.SetActive(true);
				break;
				
				case MenuState.LevelSel:
					_MenuState = MenuState.MainMenu;
					m_Back2.SetActive(false);
					_CamZoom=2;
					m_RedSmoke.SetActive(true);
					m_BlueSmoke.SetActive(true);
					Reset();
				break;
			
				case MenuState.Store:
					_MenuState = MenuState.MainMenu;
					m_Back2.SetActive(false);
					_CamZoom=2;
					m_RedSmoke.SetActive(true);
					m_BlueSmoke.SetActive(true);
					Reset();
				break;
				
				case MenuState.MainMenu:
					m_QuitPopUp.SetActive(true);
				break;
			}
		}
		
		if(_SpOn)
		{
			// Moves a fixed share of the remaining distance each frame, so the movement slows as
			// it nears the target. At 60 fps, t is about 0.083, so a gap of 1 unit becomes about
			// 0.92 after one frame.
			m_SpObject.transform.position = Vector3.Lerp ( m_SpObject.transform.position , _SpIn , 5f * Time.deltaTime );
		}
		if(_MpOn)
		{
			m_MpObject.transform.position = Vector3.Lerp ( m_MpObject.transform.position , _MpIn , 5f * Time.deltaTime );
		}
		
		switch(_CamZoom)
		{
			case 1:
				// Each case compares only z to decide whether it has arrived. Once z crosses the
				// target, movement stops even if x or y have not reached it.
				if(m_MainCam.transform.position.z < m_InPos.transform.position.z)
				{
					m_MainCam.transform.position = Vector3.Lerp(m_MainCam.transform.position
																,m_InPos.transform.position
																,5f*Time.deltaTime);
				}
				break;
			case 2:
				if ( m_MainCam.transform.position.z > m_OutPos.transform.position.z)
				{			
					m_MainCam.transform.position = Vector3.Lerp ( m_MainCam.transform.position
																 ,m_OutPos.transform.position
																 , 5f*Time.deltaTime);
				}
				break;
			case 3:
				if ( m_MainCam.transform.position.z < _LevelPos.z )
				{	
					m_MainCam.transform.position = Vector3.Lerp ( m_MainCam.transform.position
																 ,_LevelPos
																 , 5f*Time.deltaTime);
				}
				break;
				
			case 4:
				if ( m_MainCam.transform.position.z > m_InPos.transform.position.z)
				{		
					m_MainCam.transform.position = Vector3.Lerp ( m_MainCam.transform.position
																 ,m_InPos.transform.position
																 , 5f*Time.deltaTime);
				}
				break;
		}	
	}

	/// <summary>
	/// Shows or hides the Google login panel. When it is shown and any of the three downloadable
	/// bundles is not marked done, the login button is swapped for the download button.
	/// </summary>
	void EnableLoginPage(bool isEnable)
	{
		// The login button is switched back on and the download button off on every call, so a
		// disable call puts both buttons back to their default state.
		loginBtn.SetActive(true);
		downloadBtn.SetActive(false);
		m_LoginObj.SetActive(isEnable);
		
		bool bundlesDownloaded = true;
		if(isEnable)
		{
			// Checks bundle IDs 1, 2 and 3 by casting i+1 to the enum. The saved key is the enum
			// name, and only a stored value of exactly 1 counts as downloaded.
			int numOfBundles = 3;
			for(int i=0;i<numOfBundles;i++)
			{	
				GameConsts.Enums.AssetBundleID bundleID = (GameConsts.Enums.AssetBundleID)(i+1);
				int res = SingleTon<SaveManager>.Instance.GetInt(bundleID.ToString());
				if(res != 1)
				{
					bundlesDownloaded = false;
					break;
				}
			}
		}	
		
		if(!bundlesDownloaded)
		{
			loginBtn.SetActive(false);			
			downloadBtn.SetActive(true);
		}
	}
	
	/// <summary>
	/// Acts on pointer release. It raycasts from the camera through the screen point and switches
	/// on the collider's GameObject name, so renaming a button object in the scene silently
	/// disables its action. Clicks that hit no collider do nothing.
	/// </summary>
	void HandleTouch( Vector3 touchPos )
	{		
		Ray _Ray = m_MainCam.ScreenPointToRay( touchPos );
		
		RaycastHit _Hit;
				
		if (Physics.Raycast(_Ray.origin, _Ray.direction, out _Hit))
		{
				
			_ObjName = _Hit.collider.name;
			GameObject _TempOb = _Hit.collider.gameObject;
			
			switch(_ObjName)
			{				
				case "SinglePlayer_Button":			
					// Level select and the store both use zoom mode 3 and hide the smoke. The back
					// paths for these states turn the smoke back on.
					_MenuState = MenuState.LevelSel;
					Debug.Log("single player");
					_CamZoom = 3;

					m_SELLEROMain.SetActive(false);
					m_Back2.SetActive(true);
					m_LevelSelect.SetActive(true);

					m_RedSmoke.SetActive(false);
					m_BlueSmoke.SetActive(false);
				break;
				
				case "MultiPlayer_Button":
					
					_MenuState = MenuState.Multiplayer;
					_CamZoom = 1;
					m_Popup.GetComponent<Renderer>().enabled = true;
					m_Back.SetActive(true);
					m_SELLEROMain.SetActive(false);

					// Any existing multiplayer session is cleaned up before the player goes on or
					// logs in.
					if(MultiplayerGameManager.Instance!=null)
					{
						MultiplayerGameManager.Instance.CleanUp();
					}
					
					m_MultiPlayerComingSoon.SetActive(false);

					// A Google login that already succeeded goes straight to the multiplayer
					// panel. Otherwise the login page is shown, with the download button instead
					// if bundles are missing.
					if ( this.GoogleLoggedInStatus )
					{
						this.ContinueToMultiPlayer();
					}
					else
					{
						this.EnableLoginPage(true);
					}

				break;
				
				case "OptnBttn":
					_MenuState = MenuState.Options;
					_CamZoom = 1;
					_TempOb.GetComponent<Renderer>().material.mainTexture = m_OptionsN;
					m_Popup.GetComponent<Renderer>().enabled=true; 
					m_Back.SetActive (true);
					m_Options.SetActive(true);
					m_SELLEROMain.SetActive(false);
				break;
				
				case "CharacterBttn":
					_MenuState = MenuState.CharacterSel;
					_CamZoom = 1;
					_TempOb.GetComponent<Renderer>().material.mainTexture = m_CharacterN;
					m_SELLEROMain.SetActive(false);
					m_Back.SetActive(true);
					m_CharObject.SetActive(true);
				break;
				
				case "HelpBttn":	
					_TempOb.GetComponent<Renderer>().material.mainTexture = m_HelpN;
					// Help reuses the LevelSel state, so Escape and BckBtn2 close it the same way
					// they close level select, through Reset.
					this._MenuState = MenuState.LevelSel;
					this._CamZoom=3;
					this.m_SELLEROMain.SetActive(false);
					this.m_Back2.SetActive(true);
					this.m_helpObj.SetActive(true);
					this.m_RedSmoke.SetActive(false);
					this.m_BlueSmoke.SetActive(false);
				break;
			
				case "DiamondsBttn":
					_MenuState = MenuState.Store;
					_CamZoom = 3;
					_TempOb.GetComponent<Renderer>().material.mainTexture = m_DiamondsN;
					m_SELLEROMain.SetActive(false);
					
					m_Back2.SetActive(true);
					m_BuyDiamonds.SetActive(true);
					// Found by name after m_BuyDiamonds is activated, so the object must be active
					// before the lookup.
					var script = GameObject.Find("BuyDiamondsObj").GetComponent<StoreScreen>();
					script.SetDiamondsTab();
					
					m_RedSmoke.SetActive(false);
					m_BlueSmoke.SetActive(false);
				break;
				
				case "BackBttn":
					
					_MenuState = MenuState.MainMenu;
					_CamZoom = 2;
					_TempOb.GetComponent<Renderer>().material.mainTexture = m_BackN;
					Reset();
					UnityEngine.Debug.Log("BackButton pressedddd ");

					// With a limit of 3, the first two back presses do nothing extra. The third
					// resets the count to 0 and shows an interstitial.
					backBtnPressCount++;
					if(backBtnPressCount >= this.maxBackBtnCount)
					{
						backBtnPressCount = 0;
						Ads.Instance.ShowInterstitial(false);
					}
				break;
				
				case "FbBttn":
					
					_TempOb.GetComponent<Renderer>().material.mainTexture = m_FacebookN;
					// A login is started if needed, and then the invite is called right away
					// without waiting for the login to finish.
					if(!FaceBook.IsLoggedIn)
					{
						FaceBook.Instance.FBLogin();
					}
					FaceBook.Instance.AppInvite();
				break;
				
				case "TwBttn":
					Application.OpenURL(_TwitterURL);
					_TempOb.GetComponent<Renderer>().material.mainTexture = m_TwitterN;
				break;
				
				case "BckBtn2":
					_MenuState = MenuState.MainMenu;
					_TempOb.GetComponent<Renderer>().material.mainTexture = m_BackN;
					m_Back2.SetActive (false);
					_CamZoom=2;
					m_RedSmoke.SetActive(true);
					m_BlueSmoke.SetActive(true);
					Reset();

					UnityEngine.Debug.Log("BackBtn 2 has been pressed");
					backBtnPressCount++;
					if(backBtnPressCount >= this.maxBackBtnCount)
					{
						backBtnPressCount = 0;
						Ads.Instance.ShowInterstitial(false);
					}
				break;	
				
				case "BckBtn3":
					
					Debug.Log("back");
					_TempOb.GetComponent<Renderer>().material.mainTexture = m_BackN;
					m_Back3.SetActive (false);
					// Leaves _MenuState unchanged, so Escape afterwards acts on whichever state
					// was set before.
					m_OnlineList.SetActive(false);

					_CamZoom=4;
					m_RedSmoke.SetActive(true);
					m_BlueSmoke.SetActive(true);

					UnityEngine.Debug.Log("BackBtn 3 has been pressed");
				break;
				
				case "BckBtn4":
				_MenuState = MenuState.Options;
					m_Back4.SetActive (false);
					m_Credits.SetActive(false);
					_TempOb.GetComponent<Renderer>().material.mainTexture = m_BackN;
					_CamZoom=4;
					m_RedSmoke.SetActive(true);
					m_BlueSmoke.SetActive(true);
				UnityEngine.Debug.Log("BackBtn 3 has been pressed");
				break;	
			
				case "QuickGameBtn":
					
					_CamZoom = 3;
					m_Back3.SetActive(true);

					m_RedSmoke.SetActive(false);
					m_BlueSmoke.SetActive(false);

					_TempOb.GetComponent<Renderer>().material.mainTexture = m_ButtonN;
					// The quick-game request is started here, and the loading scene is then opened
					// to carry it on. Changes made above to this scene are dropped by the load.
					MultiplayerGameManager.CreateQuickGame();
					Application.LoadLevel ("MultiplayerLoading");
				break;
				
				case "PlayWtFrndBtn":
					_CamZoom = 3;
					m_OnlineList.SetActive(true);
					m_Back3.SetActive(true);
					m_RedSmoke.SetActive(false);
					m_BlueSmoke.SetActive(false);

					_TempOb.GetComponent<Renderer>().material.mainTexture = m_ButtonN;
					MultiplayerGameManager.CreateWithInvitationScreen();
					Application.LoadLevel("MultiplayerLoading");

				break;
				
				case "LeaderBoardBtn":
					((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(_LeaderBoardCode);
				break;
				
				case "CreditsBtn":
					_MenuState = MenuState.Credits;
					_CamZoom = 3;

					m_SELLEROMain.SetActive(false);
					m_Back4.SetActive(true);
					m_RedSmoke.SetActive(false);
					m_BlueSmoke.SetActive(false);
					m_Credits.SetActive(true);
					// The credits list is moved back to its start position and unpaused, and the
					// headings coroutine restarts with a 3 second delay. Reopening the credits
					// therefore starts from the top each time.
					m_CreditsList.transform.localPosition = new Vector3 ( 0.4720761f , -1.375575f , 2.7442f );
					m_CreditsList.GetComponent<Credits>()._PauseCredits = false;
					GameObject.Find("CreditsHeadings").GetComponent<Credits>().m_Start = false;
					StartCoroutine(GameObject.Find("CreditsHeadings").GetComponent<Credits>().SetCredits(3f));
				break;
			
				case "DownloadBtn":
					Application.LoadLevel("AssetsUpdate");
				break;

				case "LoginBtn":
					_TempOb.GetComponent<Renderer>().material.mainTexture = m_ButtonN;
					this.LoginToGoogle();
					// Set after LoginToGoogle returns. The success callback later moves the state
					// to loggedIn through ContinueToMultiPlayer.
					this._LoginState = LoginState.LogingIn;
				break;

				case "ContinueBtn":
					_TempOb.GetComponent<Renderer>().material.mainTexture = m_ButtonN;
					m_MultiPlayer.SetActive(true);
					this.EnableLoginPage(false);
					if(MultiplayerGameManager.Instance!=null)
					{
						MultiplayerGameManager.Instance.CleanUp();
					}
				break;

				case "LogoutBtn":
					_TempOb.GetComponent<Renderer>().material.mainTexture = m_ButtonN;
					if( PlayGamesPlatform.Instance != null )
					{
						PlayGamesPlatform.Instance.SignOut();
						// Clears the static login flag only when a platform instance exists, which
						// also stops handleInvitations from polling.
						googleLoggedin = false;
						m_ContinueBttn.SetActive(false);
					}
				break;
				
				case "AcceptRequestBtn":
					_TempOb.GetComponent<Renderer>().material.mainTexture = m_ButtonN;
					m_InvitationObj.SetActive(false);
					MultiplayerGameManager.AcceptFromInbox();
					Application.LoadLevel("MultiplayerLoading");
				break;
			
				case "DeclineRequestBtn":
					_TempOb.GetComponent<Renderer>().material.mainTexture = m_ButtonN;
					m_InvitationObj.SetActive(false);
					InvitationManager.Instance.DeclineInvitation();
					InvitationManager.Instance.Clear();
				break;
				
				
				// Reloads this scene, which rebuilds the whole menu from its start state.
				case "CancelBttn":
					Application.LoadLevel ("MainMenu");	
				break;

				case"QuitYesBtn":
					_TempOb.GetComponent<Renderer>().material.mainTexture = m_ButtonN;
					// When an ad is ready, quitting waits for the ad. The flag lets
					// GameEndInterstitial finish the quit later; with no ad ready, the app quits
					// at once.
					if(Ads.Instance.IsInterstitialLoaded(true)){
						isGameEndInterstitial = true;
						Ads.Instance.ShowInterstitial(true);
					}
					else{
						QuitApplication();
					}
				break;
				case"QuitBackBtn":
					_TempOb.GetComponent<Renderer>().material.mainTexture = m_ButtonN;
					m_QuitPopUp.SetActive(false);
				break;

				case"FreeCoins":
					Ads.Instance.ShowVideo(true,RewardCoins);
					Debug.Log("FreeCoins Btn clicked");
				break;
			}//switch
		}//if
	}
	
	/// <summary>
	/// Marks the player as logged in to Google, shows the multiplayer panel in place of the login
	/// page, and cleans up any earlier multiplayer session.
	/// </summary>
	private void ContinueToMultiPlayer()
	{
		// googleLoggedin is static, so it keeps its value when this scene is reloaded within the
		// same run, for example through CancelBttn.
		googleLoggedin = true;
		m_MultiPlayer.SetActive(true);
		this.EnableLoginPage(false);
		if(MultiplayerGameManager.Instance != null)
		{
			MultiplayerGameManager.Instance.CleanUp();
		}

		this._LoginState = LoginState.loggedIn;
	}
	//system.action type for callback
	System.Action<bool> mAuthCallback;
	bool success;
	private bool GoogleLoggedInStatus { get {return googleLoggedin;} }
	/// <summary>
	/// Sets up the Play Games platform and starts authentication. A success result leads into
	/// ContinueToMultiPlayer, and a failure leaves the login page as it is.
	/// </summary>
	private void LoginToGoogle()
	{
		mAuthCallback = (success) =>
		{
			if(success)
			{
				this.ContinueToMultiPlayer();
				googleLoggedin = success;
			}
		}
		;
		GooglePlayGames.PlayGamesPlatform.Activate();
		GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
		// Authenticate to manage invitations
		PlayGamesPlatform.Instance.Authenticate(mAuthCallback, false);
	}
	
	/// <summary>
	/// Acts on pointer press, giving feedback only: it plays a select or back sound and sets the
	/// highlighted texture. HandleTouch later sets the normal texture back and performs the action.
	/// </summary>
	void HandlePress( Vector3 touchPos )
	{
		Ray _Ray = m_MainCam.ScreenPointToRay( touchPos );
		
		RaycastHit _Hit;
				
		if (Physics.Raycast(_Ray.origin, _Ray.direction, out _Hit))
		{
			_ObjName = _Hit.collider.name;
			GameObject _TempOb = _Hit.collider.gameObject;
			
			switch(_ObjName)
			{
				case "OptnBttn":
					SingleTon<AudioManager>.Instance.Play(this.m_SelectClip,this.transform);
					_TempOb.GetComponent<Renderer>().material.mainTexture = m_OptionsH;
					break;
				
				case "CharacterBttn":
					SingleTon<AudioManager>.Instance.Play(this.m_SelectClip,this.transform);
					_TempOb.GetComponent<Renderer>().material.mainTexture = m_CharacterH;
					break;
					
				case "HelpBttn":
					SingleTon<AudioManager>.Instance.Play(this.m_SelectClip,this.transform);
					_TempOb.GetComponent<Renderer>().material.mainTexture = m_HelpH;
					break;

				case "DiamondsBttn":
					SingleTon<AudioManager>.Instance.Play(this.m_SelectClip,this.transform);
					_TempOb.GetComponent<Renderer>().material.mainTexture = m_DiamondsH;
					break;
				
				case "BackBttn":
					SingleTon<AudioManager>.Instance.Play(this.m_BackClip,this.transform);
					_TempOb.GetComponent<Renderer>().material.mainTexture = m_BackH;
					break;
				
				case "FbBttn":
					SingleTon<AudioManager>.Instance.Play(this.m_SelectClip,this.transform);
					_TempOb.GetComponent<Renderer>().material.mainTexture = m_FacebookH;
					break;
				
				case "TwBttn":
					SingleTon<AudioManager>.Instance.Play(this.m_SelectClip,this.transform);
					_TempOb.GetComponent<Renderer>().material.mainTexture = m_TwitterH;
				break;
					
				case "BckBtn2":
					SingleTon<AudioManager>.Instance.Play(this.m_BackClip,this.transform);
					_TempOb.GetComponent<Renderer>().material.mainTexture = m_BackH;
					break;
					
				case "BckBtn3":
					SingleTon<AudioManager>.Instance.Play(this.m_BackClip,this.transform);
					_TempOb.GetComponent<Renderer>().material.mainTexture = m_BackH;
					break;
					
				case "BckBtn4":
					SingleTon<AudioManager>.Instance.Play(this.m_BackClip,this.transform);
					_TempOb.GetComponent<Renderer>().material.mainTexture = m_BackH;
					break;

				case "QuickGameBtn":
					SingleTon<AudioManager>.Instance.Play(this.m_SelectClip,this.transform);
					_TempOb.GetComponent<Renderer>().material.mainTexture = m_ButtonH;
					break;
				
				case "PlayWtFrndBtn":
					SingleTon<AudioManager>.Instance.Play(this.m_SelectClip,this.transform);
					_TempOb.GetComponent<Renderer>().material.mainTexture = m_ButtonH;
					break;
				
				case "LoginBtn":
					SingleTon<AudioManager>.Instance.Play(this.m_SelectClip,this.transform);
					_TempOb.GetComponent<Renderer>().material.mainTexture = m_ButtonH;
					break;
				
				case "ContinueBtn":
					SingleTon<AudioManager>.Instance.Play(this.m_SelectClip,this.transform);
					_TempOb.GetComponent<Renderer>().material.mainTexture = m_ButtonH;
					break;
				
				case "LogoutBtn":
					SingleTon<AudioManager>.Instance.Play(this.m_SelectClip,this.transform);
					_TempOb.GetComponent<Renderer>().material.mainTexture = m_ButtonH;
					break;
				
				case "QuitYesBtn":
					SingleTon<AudioManager>.Instance.Play(this.m_SelectClip,this.transform);
					_TempOb.GetComponent<Renderer>().material.mainTexture = m_ButtonH;
					break;
				
				case "QuitBackBtn":
					SingleTon<AudioManager>.Instance.Play(this.m_SelectClip,this.transform);
					_TempOb.GetComponent<Renderer>().material.mainTexture = m_ButtonH;
					break;
			
				// The accept and decline buttons change texture but play no sound, and FreeCoins
				// has no press feedback at all.
				case "AcceptRequestBtn":
					_TempOb.GetComponent<Renderer>().material.mainTexture = m_ButtonH;				
					break;
			
				case "DeclineRequestBtn":
					_TempOb.GetComponent<Renderer>().material.mainTexture = m_ButtonH;
					break;

				case "FreeCoins":
					break;
			}
		}
	}
	
	/// <summary>
	/// Returns to the bare main menu: hides every sub-panel and the popup and shows m_SELLEROMain
	/// again. The login page is hidden through EnableLoginPage(false), which also puts back the
	/// login button. Smoke, camera mode and menu state stay as they were.
	/// </summary>
	void Reset()
	{
		m_Options.SetActive(false);
		if(m_MultiPlayerComingSoon!=null)
		{
			m_MultiPlayerComingSoon.SetActive(false);
		}
		m_LevelSelect.SetActive(false);
		m_CharObject.SetActive(false);
		m_MultiPlayer.SetActive(false);
		m_Popup.GetComponent<Renderer>().enabled = false; 
		m_Back.SetActive(false);
		m_SELLEROMain.SetActive(true);
		m_BuyDiamonds.SetActive(false);
		this.EnableLoginPage(false);
		m_helpObj.SetActive(false);
	}

	/// <summary>
	/// Callback from the rewarded video. Only a true result adds rewardVideoCoins to the saved
	/// TotalDiamonds. For example, 120 stored plus a reward of 25 stores 145.
	/// </summary>
	void RewardCoins(bool isSuccess){
		Debug.Log("reward : "+isSuccess+"coins :"+rewardVideoCoins);
		if(isSuccess == true){
			int tempDiamonds = SingleTon<SaveManager>.Instance.GetInt("TotalDiamonds")+rewardVideoCoins;
			SingleTon<SaveManager>.Instance.SetInt("TotalDiamonds",tempDiamonds);
		}
	}

	/// <summary>
	/// When called, quits only if the quit confirmation set isGameEndInterstitial before showing
	/// its ad. Otherwise it does nothing, so ads shown elsewhere do not close the game.
	/// </summary>
	public void GameEndInterstitial(){
		if(isGameEndInterstitial){
			QuitApplication();
		}
	}

	/// <summary>
	/// Hides the quit popup before calling Application.Quit. On platforms where Quit has no effect,
	/// such as the editor, the popup is closed anyway.
	/// </summary>
	void QuitApplication(){
		m_QuitPopUp.SetActive(false);
		Application.Quit();
	}
}
