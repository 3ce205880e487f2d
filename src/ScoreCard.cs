/*
 * Runs the end-of-level score card: on start it refreshes saved progress, copies the timer text
 * and shows the saved diamond total. Each mouse press and release is raycast from the HUD camera,
 * and the hit collider's name picks the button. A press only swaps in the highlighted texture. The
 * release swaps back the normal texture and does the button's action. Prices and level order come
 * from the two arrays below, which CheckLevel links by a 1-based level number that other methods
 * read under "LevelN" save keys.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScoreCard : MonoBehaviour
{	
	public Camera m_HUDCam;
	public TextMesh m_Diamonds;
	public TextMesh m_Timer;
	public TextMesh m_Buylevel;
	public TextMesh m_NotEnoughDText;
	public GameObject m_ScoreCardPopup;
	public GameObject m_EarnedFreeDiamondPopup;
	public GameObject m_UnlockOptions;
	public GameObject m_UnlockBttn;
	public GameObject m_NextlevelBttn;
	public GameObject m_UnlockLevelBttn;

	public Texture m_ButtonH;
	public Texture m_ButtonN;
	public Texture m_ContinueH;
	public Texture m_ContinueN;
	public Texture m_BackH;
	public Texture m_BackN;
	
	Vector3 _TouchPosition;

	int _Diamonds;

	string _ObjName;
	
	int _Level;

	/// <summary>
	/// Indexed by the current level plus one, the level whose price is shown. For example,
	/// "DockYard" is level 3 from CheckLevel, so its unlock price is _Prices[4] = 400.
	/// </summary>
	private int[] _Prices = new int[] { 0,
		0,
		100,
		250,
		400,
		600,
		800,
		1000,
		1200
	};

	/// <summary>
	/// Scene names in level order; a scene's position plus one is its level number in CheckLevel.
	/// </summary>
	private string[] _Levels = new string[] { "Bank01",
		"Bank02",
		"DockYard",
		"DockYard 1",
		"DubaiNight",
		"DubaiNight 1",
		"Level2",
		"Level1"
	};

	private Texture2D lastResponseTexture;
	private string status = "Ready";
	private string lastResponse = string.Empty;
	public GUIStyle textStyle = new GUIStyle();

	public string ApiQuery = string.Empty;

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

	public string FriendSelectorTitle = string.Empty;
	public string FriendSelectorMessage = "Hello Indiawaale! I’m playing #HNYTheGame. Join me and experience the biggest diamond heist ever! #HNY download from http://game-download.example";
	public string FriendSelectorFilters = "[\"all\",\"app_users\",\"app_non_users\"]";
	public string FriendSelectorData = "{}";
	public string FriendSelectorExcludeIds = string.Empty;
	public string FriendSelectorMax = "5";

	private GameObject m_FBButton;
	private GameObject m_TwitterButton;

	public bool flag;
	public bool IncludeFeedProperties;

	private Dictionary<string, string[]> FeedProperties = new Dictionary<string, string[]>();

	void Start()
	{
		Debug.Log("Start of scorecard");
		GameObject.Find("ProgressManager").GetComponent<ProgressManager>().UpdateEndResult();
		GameObject.Find("TotalTimeText").GetComponent<TextMesh>().text = m_Timer.text;
		
		m_Diamonds.text = SingleTon<SaveManager>.Instance.GetInt("TotalDiamonds").ToString();
		Privador.Ads.Instance.HideBanner();
	}
	
	void Update()
	{
		// Release is checked before press, so one frame holding both runs the action first and the
		// highlight second.
		if(Input.GetMouseButtonUp(0))
		{
			_TouchPosition = Input.mousePosition;
			HandleTouch(_TouchPosition);
		}
		if(Input.GetMouseButtonDown(0))
		{
			_TouchPosition = Input.mousePosition;
			HandlePress(_TouchPosition);
		}
	}

	/// <summary>
	/// Visual feedback only; nothing changes state until the matching release in HandleTouch.
	/// </summary>
	void HandlePress(Vector3 touchPos)
	{
		Ray ray = m_HUDCam.ScreenPointToRay(touchPos);	
		RaycastHit hit;		
		if(Physics.Raycast(ray.origin, ray.direction, out hit)) 
		{
			_ObjName = hit.collider.name;
			GameObject tmpButton = hit.collider.gameObject;
			Debug.Log(_ObjName);
			switch (_ObjName) 
			{
			case "UnlockLevelBttn":
				tmpButton.GetComponent<Renderer>().material.mainTexture = m_ContinueH;
				break;
			case "ViewAdsBtn":
				tmpButton.GetComponent<Renderer>().material.mainTexture = m_ButtonH;
				break;
			case "InviteFriendsBtn":
				tmpButton.GetComponent<Renderer>().material.mainTexture = m_ButtonH;
				break;
			case "BuyBtn":
				tmpButton.GetComponent<Renderer>().material.mainTexture = m_ButtonH;
				break;
			case "UnlockBackBtn":
				tmpButton.GetComponent<Renderer>().material.mainTexture = m_BackH;
				break;
			case "UnlockYesBtn":
				tmpButton.GetComponent<Renderer>().material.mainTexture = m_ButtonH;
				break;
			case "UnlockNoBtn":
				tmpButton.GetComponent<Renderer>().material.mainTexture = m_ButtonH;
				break;
			case "UnlockOkBtn":
				tmpButton.GetComponent<Renderer>().material.mainTexture = m_ButtonH;
				break;
			}
		}
	}
	
	void HandleTouch(Vector3 touchPos) 
	{
		Ray ray = m_HUDCam.ScreenPointToRay(touchPos);	
		RaycastHit hit;		
		if(Physics.Raycast(ray.origin, ray.direction, out hit)) 
		{
			_ObjName = hit.collider.name;
			GameObject tmpButton = hit.collider.gameObject;
			switch (_ObjName) 
			{			
			// Opens the purchase popup priced for the next level. An unknown scene counts as level
			// 1, so it shows _Prices[2] = 100.
			case "UnlockLevelBttn":
				Debug.Log("Score card pop up enabled and free coin popup disabled");
				tmpButton.GetComponent<Renderer>().material.mainTexture = m_ContinueN;
				m_ScoreCardPopup.SetActive(true);
				m_EarnedFreeDiamondPopup.SetActive(false);
				_Level = CheckLevel();
				m_Buylevel.text = _Prices[_Level+1].ToString();
				break;	
			case "ViewAdsBtn":
					tmpButton.GetComponent<Renderer>().material.mainTexture = m_ButtonN;
				Privador.Ads.Instance.ShowVideo(true);
				break;
			case "InviteFriendsBtn":

				tmpButton.GetComponent<Renderer>().material.mainTexture = m_ButtonN;
				break;
			case "BuyBtn":
				tmpButton.GetComponent<Renderer>().material.mainTexture = m_ButtonN;
				_Level = CheckLevel();
				_Diamonds = SingleTon<SaveManager>.Instance.GetInt("TotalDiamonds");
				// The price is reread from the array and the balance from the save, so a purchase
				// always checks the stored total and not the label.
				if(_Diamonds >= _Prices[_Level + 1])
				{
					_Diamonds -= _Prices[_Level + 1];
					SingleTon<SaveManager>.Instance.SetInt("TotalDiamonds", _Diamonds);
					// Marks the next level as owned; SetNextLevel reads this same "LevelN" key to
					// choose between the next and unlock buttons.
					SingleTon<SaveManager>.Instance.SetInt("Level"+(_Level + 1).ToString(), 1);	
					m_ScoreCardPopup.SetActive(false);
					m_UnlockBttn.SetActive(false);
					m_NextlevelBttn.SetActive(true);
				}
				else
				{
					// The renderer check stops repeated taps from starting overlapping hide
					// coroutines while the message is already showing.
					if(!m_NotEnoughDText.GetComponent<Renderer>().enabled)
					{
						m_NotEnoughDText.GetComponent<Renderer>().enabled = true;
						StartCoroutine(PutTextOff(1f));
					}
				}
				break;
			case "UnlockBackBtn":
				tmpButton.GetComponent<Renderer>().material.mainTexture = m_BackN;
				m_ScoreCardPopup.SetActive(false);
				break;

			default:

				break;
			}
		}
	}
	
	/// <summary>
	/// Hides the "not enough" text after the delay; started only from the BuyBtn branch.
	/// </summary>
	IEnumerator PutTextOff(float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
		m_NotEnoughDText.GetComponent<Renderer>().enabled = false;
	}
	
	/// <summary>
	/// Returns the 1-based position of the loaded scene in _Levels, or 1 when the scene is not
	/// listed. For example, "Bank02" gives 2.
	/// </summary>
	int CheckLevel()
	{
		int _currentLevel = 1;
		
		for(int i = 0;i < _Levels.Length;i++)
		{
			
			if(Application.loadedLevelName == _Levels[i])
			{
				_currentLevel = i+1;
				break;
			}
		}
		return _currentLevel;
		
	}
	
	public void SetNextLevel()
	{
	
		int _Level = CheckLevel();
		// Level1 sits at position 8 in _Levels, which matches the Level8Objective keys. Here the
		// unlock button stays hidden and the next button appears only when all three objective
		// flags equal 1.
		if(Application.loadedLevelName == "Level1")
		{
			int obj1 = 0;
			int obj2 = 0;
			int obj3 = 0;
			obj1 = SingleTon<SaveManager>.Instance.GetInt("Level8Objective1");
			obj2 = SingleTon<SaveManager>.Instance.GetInt("Level8Objective2");
			obj3 = SingleTon<SaveManager>.Instance.GetInt("Level8Objective3");
			if(obj1 == 1 && obj2 == 1 && obj3 == 1)
			{
				m_NextlevelBttn.SetActive(true);
				m_UnlockLevelBttn.SetActive(false);
			}
			else
			{
				m_NextlevelBttn.SetActive(false);
				m_UnlockLevelBttn.SetActive(false);
			}
		}
		else if(SingleTon<SaveManager>.Instance.GetInt("Level"+(_Level+1).ToString()) == 1)
		{
			m_NextlevelBttn.SetActive(true);
			m_UnlockLevelBttn.SetActive(false);
		}
		else
		{
			m_NextlevelBttn.SetActive(false);
			m_UnlockLevelBttn.SetActive(true);
		}
	}

	/// <summary>
	/// Adds 25 to the saved total, then writes the same value to the label so the display matches
	/// the save.
	/// </summary>
	void EarnDiamondAddComplete()
	{
		Debug.Log("Adding 25 diamonds for watching the add and sharing with friends");
		int _diamonds = SingleTon<SaveManager>.Instance.GetInt("TotalDiamonds") + 25;
		SingleTon<SaveManager>.Instance.SetInt("TotalDiamonds", _diamonds);
		m_Diamonds.text = _diamonds.ToString();
		m_EarnedFreeDiamondPopup.SetActive(true);
	}

}
