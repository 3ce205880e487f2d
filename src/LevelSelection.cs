/*
 * Drives a level-selection carousel. Update turns a touch's start and end points into a swipe
 * direction, and HandleSwipe then slides this object's local x toward the slot in _XPos for the
 * next or previous level and steps the 1-based _CurrentLevel (1 to 8). Taps are raycast into
 * HandlePress (highlight and sound) and HandleOnClick (play, buy popup, purchase confirmation).
 * Ownership, diamonds and stars all come from SaveManager keys such as "LevelN", "TotalDiamonds"
 * and "LevelNObjectiveK". SetPrice fills LevelPrice, which the buy and confirm buttons read later.
 */
using UnityEngine;
using System;

public class LevelSelection : MonoBehaviour {
	
	#region Game Variables

	#region Public Variables
	
	// input
	public enum LvlSelInput
	{
		NO_INPUT,
		MOVE_LEFT,
		MOVE_RIGHT
	}
	public Camera m_MainCam;
	public float m_Speed = 7.0f;
	public Vector3 m_EndMarker;


	public LvlSelInput _lvlInput;
	public GameObject[] m_Levels;
	public GameObject[,] m_StarObj = new GameObject[8,3];
	public GameObject[] m_LevelUnlock;

	public GameObject m_levelManager;
	public GameObject m_LeftArrow;
	public GameObject m_RightArrow;
	public GameObject m_LevelSelObj;
	public GameObject m_Play;
	public GameObject download;
	public GameObject m_BuyLvl;
	public GameObject m_PopUp;
	public GameObject m_PopUpOkBtn;
	
	// textures
	public Texture m_ButtonN;
	public Texture m_ButtonH;
	public Texture m_BuyTexH;
	public Texture m_BuyTexN;
	public Texture m_ArrowH;
	public Texture m_ArrowN;
	public Texture m_starN;
	public Texture m_StarH;
	public Texture m_LoadingTex1;
	public Texture m_LoadingTex2;
	public Texture m_LoadingTex3;
	public Texture m_LoadingTex4;




	string[] m_Objectives;

	public TextMesh m_PopUptext;
	public TextMesh Objective1;
	public TextMesh Objective2;
	public TextMesh Objective3;

	public bool[] LevelLocked; 
	public int[] m_LevelUnLocked;
	
	//Audio Clips
	public AudioClip m_SelectClip;
	public AudioClip m_SwipeLeftClip;
	public AudioClip m_SwipeRightClip;
	public AudioClip m_ConfirmBuyClip;
	public AudioClip m_PopupClip;
	public AudioClip m_BackClip;
	
	#region measured variables
	
	Vector3 _TouchPosition;
	string _ObjName;
	int _Level;

	/// <summary>
	/// Target local x for each level's slot, indexed by level minus one. Moving to level n+1 reads
	/// _XPos[n].
	/// </summary>
	float[] _XPos = new float[] {-61.13750f, -51.41868f, -41.69986f, -31.52899f, -21.69714f, -11.75229f, -1.756116f, 7.993243f};

	string _Number;
	
	Vector3 _FirstPos;
	Vector3 _LastPos;
	
	int _CurrentLevel;
	public bool m_MoveLeft;
	public bool m_MoveRight;
	
	bool _LeftPress;
	bool _RightPress;
	
	Vector3 _TempPos;
	
	TextAsset _ObjTextAsset;
	
	/// <summary>
	/// Set only by SetPrice for levels 2 to 8. BuyLvlBtn compares it with the saved diamonds, and
	/// LevelSelOkBttn subtracts it.
	/// </summary>
	int LevelPrice;
	
	int _Diamonds;
	
	/// <summary>
	/// While true, Update does not call HandleSwipe, so the carousel cannot slide behind the open
	/// buy popup.
	/// </summary>
	bool _PopupOn;

	#endregion

	#endregion
	
	GameObject _buyLevelPopUp;
	#endregion

	
	/// <summary>
	/// Hides the purchase popup found under the parent each time this component is enabled.
	/// </summary>
	private void OnEnable () 
	{
		_buyLevelPopUp = GlobalHelper.FindChildGameObject (transform.parent,"LevelSelPopUp",true);
		if(_buyLevelPopUp.activeSelf)
			_buyLevelPopUp.SetActive (false);
	}

	// Use this for initialization
	void Start () 
	{
		// LockLevels runs here before Level1 is written below, so on this pass it reads whatever
		// Level1 already held in the save.
		_PopupOn = false;
		SingleTon<SaveManager>.Instance.SetInt("Level2",1);
		LockLevels ();

		m_LevelUnLocked = new int[8];
		m_LevelUnLocked [0] = 1;

		SingleTon<SaveManager>.Instance.SetInt("Level1",1);
		// _CurrentLevel still holds its default 0 at this point, so this reads key "Level0". The
		// button state set here is replaced below once _CurrentLevel becomes 1.
		if(SingleTon<SaveManager>.Instance.GetInt("Level"+_CurrentLevel.ToString()) == 1)
		{
				m_Play.SetActive (true);
				m_BuyLvl.SetActive (false);
		}
		else
		{
			m_Play.SetActive (false);
			m_BuyLvl.SetActive (true);	
			SetPrice(_CurrentLevel);
		}

			download.SetActive(false);
		// Objective lines are grouped three per level, starting at line index 1 (see
		// DisplayObjective).
		_ObjTextAsset = Resources.Load ("LevelObjectives")as TextAsset;
		m_Objectives = _ObjTextAsset.text.Split ('\n');

		m_EndMarker = new Vector3(-19.645f , -0.08650609f, -0.3783417f);
		
		Debug.Log("start of level selection");
		
		
		_CurrentLevel = 1;
		// Matches what PlayBtn would store for level 1 (_CurrentLevel + 1).
		SingleTon<SaveManager>.Instance.SetInt("LevelToLoad",2);

		m_Play.SetActive (true);
		m_BuyLvl.SetActive (false);

		DisplayObjective ();
		
		// m_Levels needs at least eight entries. All of them are greyed, then only the current
		// level is shown in white.
		for (int i = 0; i <= 7; i ++)
		{
			m_Levels[i].GetComponent<Renderer>().material.color = Color.grey;
		}
		
		m_Levels[_CurrentLevel - 1].GetComponent<Renderer>().material.color = Color.white;	
		
		m_MoveLeft = false;
		m_MoveRight = false;
		
		_TempPos = new Vector3(0f,0f,0f);
		UpdateStars();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The diamond label is found by name and refreshed every frame, so it picks up purchases
		// made through the popup.
		TextMesh diamondText = GameObject.Find ("DiamondsLvlSelText").GetComponent<TextMesh>();
		int _total_diamonds = SingleTon<SaveManager>.Instance.GetInt("TotalDiamonds");
		diamondText.text = _total_diamonds.ToString();

		// Each pass reads touch 0 rather than the loop variable, so extra fingers only repeat the
		// handling of the first touch.
		foreach (Touch touch in Input.touches) 
		{
			Touch touch1 = Input.GetTouch(0);//Get the first touch
			if (touch1.phase == TouchPhase.Began)
			{
				_TouchPosition = Input.GetTouch(0).position;//Record the position we first touch the screen at
				_FirstPos = Input.GetTouch(0).position;
				HandlePress(_TouchPosition);
			}
			if (touch1.phase == TouchPhase.Ended)
			{
				_TouchPosition = Input.GetTouch(0).position;//Record where we ended the touch
				_LastPos = Input.GetTouch(0).position;
				// A finger moving right to left sets m_MoveLeft, which advances to the next level.
				// Equal x values set neither flag.
				if(_FirstPos.x > _LastPos.x)
				{
					m_MoveLeft = true;
				}		
				else if (_FirstPos.x < _LastPos.x)
				{
					m_MoveRight = true;
				}
				HandleTouch(_TouchPosition);//Check where we released the touch
			}
		}
		
		// _FirstPos and _LastPos persist after release, so this branch keeps running every frame
		// and lets HandleSwipe finish the slide. The threshold uses integer division: a
		// 1080-pixel-wide screen gives 54 pixels.
		float distance = Vector2.Distance(_LastPos, _FirstPos);

		if(distance > Screen.width/20)
		{
			// The left arrow appears from level 2 up. The carousel advances only while
			// _CurrentLevel is at most 7, and at level 8 the move flag is cleared.
			if(_FirstPos.x > _LastPos.x || _RightPress)
			{
				if(_CurrentLevel >= 2)
				{
					m_LeftArrow.SetActive (true);
				}
				else
				{
					m_LeftArrow.SetActive (false);
				}
				if(_CurrentLevel <= 7)
				{
					m_RightArrow.SetActive (true);
					if(!_PopupOn)
					{
						HandleSwipe(LvlSelInput.MOVE_LEFT);
					}
				}
				else 
				{
					m_RightArrow.SetActive (false);
					m_MoveLeft = false;
				}
					
			}
			else if(_FirstPos.x < _LastPos.x || _LeftPress)
			{
				if(_CurrentLevel <= 7)
				{
					m_RightArrow.SetActive (true);
				}
				else
				{
					m_RightArrow.SetActive (false);
				}
				if(_CurrentLevel >= 2) 
				{
					m_LeftArrow.SetActive (true);
					if(!_PopupOn)
					{
						HandleSwipe(LvlSelInput.MOVE_RIGHT);
					}
				}
				else
				{
					m_LeftArrow.SetActive (false);
					m_MoveRight = false;
				}
					
			}
		}
		else
		{
			// A short tap clears both flags, so releasing a button never starts a slide.
			m_MoveLeft = m_MoveRight = false;
		}
	}
	
	/// <summary>
	/// MOVE_LEFT aims at _XPos[_CurrentLevel], the next slot, and MOVE_RIGHT aims at
	/// _XPos[_CurrentLevel - 2], the previous one. Each frame the object lerps by deltaTime times
	/// m_Speed of the remaining gap; at 7 and 0.016 s that is about 0.11, so the steps shrink as it
	/// closes in. On arrival the x is snapped exactly, the level changes, and the highlight and
	/// "Dark" overlays swap between the two levels.
	/// </summary>
	private void HandleSwipe(LvlSelInput levelMove)
	{
		if(levelMove == LvlSelInput.MOVE_LEFT)
		{
			int i = _CurrentLevel;

			m_EndMarker.x = _XPos[i];


			float _moveDist = Time.deltaTime * m_Speed;
			if(m_MoveLeft)
			{
				Objective1.GetComponent<Renderer>().enabled = false;
				Objective2.GetComponent<Renderer>().enabled = false;
				Objective3.GetComponent<Renderer>().enabled = false;
				
				Vector3 _moveTo = Vector3.Lerp(transform.localPosition, m_EndMarker, _moveDist);//Set _MoveTo to a position along the line we are moving across
				transform.localPosition = _moveTo;//Set our current position to this position
			}
			// Truncation toward zero counts as arrival: -51.9 and -51.2 both give -51.
			if((int)transform.localPosition.x == (int)m_EndMarker.x)//check if we are at our destination
			{
				Objective1.GetComponent<Renderer>().enabled = true;
				Objective2.GetComponent<Renderer>().enabled = true;
				Objective3.GetComponent<Renderer>().enabled = true;
				
				_CurrentLevel = _CurrentLevel +1;
				
				DisplayObjective();
				
				m_Levels[_CurrentLevel-1].GetComponent<Renderer>().material.color = Color.white;
				
				if(GameObject.Find("Level"+_CurrentLevel.ToString()+"Dark"))
				{
				GameObject.Find("Level" + _CurrentLevel.ToString() + "Dark").GetComponent<Renderer>().enabled =false;
				}
				// After the increment _CurrentLevel is at least 2, so _CurrentLevel - 2 indexes
				// the level just left.
				if(_CurrentLevel >= 1)
				{
					m_Levels[_CurrentLevel-2].GetComponent<Renderer>().material.color = Color.grey;
					
					if(GameObject.Find("Level"+ (_CurrentLevel-1).ToString()+"Dark"))
					{
					GameObject.Find("Level" + (_CurrentLevel-1).ToString() +"Dark").GetComponent<Renderer>().enabled =true;
					}
				}
				m_MoveLeft = false;
				_RightPress = false;
				_TempPos  = transform.localPosition;
				_TempPos.x = m_EndMarker.x;
				transform.localPosition = _TempPos;
			}
		}
		else if(levelMove == LvlSelInput.MOVE_RIGHT)
		{
			// Update only asks for this direction when _CurrentLevel is at least 2, so the index
			// is not negative.
			int i = _CurrentLevel - 2;

			m_EndMarker.x = _XPos[i];


			float _moveDist = Time.deltaTime * m_Speed;
			if(m_MoveRight)
			{
				Objective1.GetComponent<Renderer>().enabled = false;
				Objective2.GetComponent<Renderer>().enabled = false;
				Objective3.GetComponent<Renderer>().enabled = false;
				
				Vector3 _moveTo = Vector3.Lerp(transform.localPosition, m_EndMarker, _moveDist);//Set _MoveTo to a position along the line we are moving across
				transform.localPosition = _moveTo;//Set our current position to this position
			}
			if((int)transform.localPosition.x == (int)m_EndMarker.x)//check if we are at our destination
			{
				Objective1.GetComponent<Renderer>().enabled = true;
				Objective2.GetComponent<Renderer>().enabled = true;
				Objective3.GetComponent<Renderer>().enabled = true;
				
				_CurrentLevel = _CurrentLevel -1;
				
				DisplayObjective();
				m_Levels[_CurrentLevel-1].GetComponent<Renderer>().material.color = Color.white;
				if(GameObject.Find("Level"+_CurrentLevel.ToString()+"Dark"))
				{
					GameObject.Find("Level" + _CurrentLevel.ToString() + "Dark").GetComponent<Renderer>().enabled = false;
				}
				// After the decrement _CurrentLevel is at most 7, so m_Levels[_CurrentLevel] is
				// the level just left.
				if(_CurrentLevel <= 7)
				{
					m_Levels[_CurrentLevel].GetComponent<Renderer>().material.color = Color.grey;
					if(GameObject.Find("Level"+ (_CurrentLevel + 1).ToString()+"Dark"))
					{
						GameObject.Find("Level" + (_CurrentLevel+1).ToString()+"Dark").GetComponent<Renderer>().enabled = true;
					}
				}

					m_MoveRight = false;
					_LeftPress = false;	

				_TempPos  = transform.localPosition;
				_TempPos.x = m_EndMarker.x;
				transform.localPosition = _TempPos;
				}
		}

		// Runs on every call, not only on arrival. An owned level shows Play, or Download if it
		// has a BundleDownloader whose bundleID key is not 1. An unowned level shows Buy and
		// refreshes the price.
		if(SingleTon<SaveManager>.Instance.GetInt("Level"+_CurrentLevel.ToString()) == 1)
		{
			BundleDownloader bd = m_Levels[_CurrentLevel - 1].GetComponent<BundleDownloader>();
			if(bd != null)
			{
				int _id = SingleTon<SaveManager>.Instance.GetInt(bd.bundleID.ToString ());
				if(_id == 1)
				{
					m_Play.SetActive (true);
					download.SetActive (false);
				}
				else
				{
					download.SetActive (true);
					m_Play.SetActive (false);
				}
			}
			else
			{
				download.SetActive (false);
				m_Play.SetActive (true);
			}
			m_BuyLvl.SetActive (false);
		}
		else
		{
			download.SetActive (false);
			m_BuyLvl.SetActive (true);
			SetPrice(_CurrentLevel);
			m_Play.SetActive (false);
		}
	}
			#region HandleTouch
	void HandleTouch(Vector3 touchPos)
	{
		// Runs on release. The closest collider under the finger is handed to HandleOnClick by
		// name.
		Ray _ray = m_MainCam.ScreenPointToRay(touchPos);
		RaycastHit _hit;//Create a RayCastHit object
		if(Physics.Raycast(_ray.origin, _ray.direction, out _hit))//Cast a ray
		{
			_ObjName = _hit.collider.name;			//The name of the object we have clicked on
			GameObject _ObjClicked = _hit.collider.gameObject;	//Set a variable to the gameobject we just clicked on
			HandleOnClick(_ObjClicked);			//call HandleOnClick with the Object gameobject, so we can select the collider 
														//and get certain things(Like the name) from that object, so we know wich object it is.		
		}
	}
	#endregion
	
			#region HandleOnClick
	void HandleOnClick(GameObject clickedObject)
	{
		_ObjName = clickedObject.name;
		switch(_ObjName)
		{
		case "DownloadBtn":
			Application.LoadLevel("AssetsUpdate");
			break;				
		case "PlayBtn":
			clickedObject.GetComponent<Renderer>().material.mainTexture = m_ButtonN;
			// Level n loads scene index n+1 through the "Loading01" scene, so the build needs at
			// least n+2 scenes. For example, level 3 stores 4 and needs levelCount of at least 5.
			if(Application.levelCount >= (_CurrentLevel + 2))
			{
				SingleTon<SaveManager>.Instance.SetInt("LevelToLoad", _CurrentLevel + 1);
				Application.LoadLevel("Loading01");
			}
		break;
		case "BuyLvlBtn":
			_PopupOn = true;
			clickedObject.GetComponent<Renderer>().material.mainTexture = m_BuyTexN;
			// The OK button appears only if LevelPrice, set by the last SetPrice call, is no more
			// than the saved diamond total.
			_Diamonds = SingleTon<SaveManager>.Instance.GetInt("TotalDiamonds");
			m_PopUp.SetActive (true);
			if(LevelPrice <= _Diamonds)
			{
				m_PopUptext.text = "Are You Sure?";
				m_PopUpOkBtn.SetActive (true);
			}
			else
			{
				m_PopUptext.text = "Not enough Diamonds!";
				m_PopUpOkBtn.SetActive (false);
			}
		break;
		case "LevelSelBackBttn":
			_PopupOn = false;
			m_PopUp.SetActive (false);
		break;
		case "LevelSelOkBttn":
			_PopupOn = false;
			clickedObject.GetComponent<Renderer>().material.mainTexture = m_ButtonN;
			m_PopUp.SetActive(false);
			// The price is deducted from the freshly read total, the level is marked owned, and
			// the buttons are refreshed as in HandleSwipe. LockLevels then hides this level's lock
			// overlay.
			_Diamonds = SingleTon<SaveManager>.Instance.GetInt("TotalDiamonds");
			_Diamonds = _Diamonds - LevelPrice;
			SingleTon<SaveManager>.Instance.SetInt("TotalDiamonds", _Diamonds);

			SingleTon<SaveManager>.Instance.SetInt("Level" + _CurrentLevel.ToString(),1);
			m_BuyLvl.SetActive (false);

			BundleDownloader bd = m_Levels[_CurrentLevel - 1].GetComponent<BundleDownloader>();
			if(bd != null)
			{
				if(SingleTon<SaveManager>.Instance.GetInt(bd.bundleID.ToString ())	== 1)
				{
					m_Play.SetActive (true);
					download.SetActive (false);
				}
				else
				{
					m_Play.SetActive (false);
					download.SetActive (true);
				}
			}
			else
			{
				m_Play.SetActive (true);
				download.SetActive (false);
			}

			LockLevels();
		break;
		}
	}
	#endregion
	
		#region HandlePress
	void HandlePress(Vector3 touchPos)
	{
		Ray _ray = m_MainCam.ScreenPointToRay(touchPos);
		RaycastHit _hit;//Create a RayCastHit object
		if(Physics.Raycast(_ray.origin, _ray.direction, out _hit))//Cast a ray
		{
			_ObjName = _hit.collider.name;//The name of the object we have clicked on
			GameObject _ObjClicked = _hit.collider.gameObject;//Set a variable to the gameobject we just clicked on
			// Substring(5) needs every hit collider's name to have at least five characters, or it
			// throws ArgumentOutOfRangeException. The remainder picks the matching "Play" object
			// to show.
			_Number = _ObjClicked.name.Substring(5);
			if(GameObject.Find ("Play"+_Number))
			{
				GameObject.Find ("Play"+_Number).GetComponent<Renderer>().enabled = true;
			}

			switch(_ObjName)
			{
			case "PlayBtn":
				SingleTon<AudioManager>.Instance.Play(m_SelectClip,this.transform);
				_ObjClicked.GetComponent<Renderer>().material.mainTexture = m_ButtonH;
				break;
			case "BuyLvlBtn":
				SingleTon<AudioManager>.Instance.Play(m_SelectClip,this.transform);
				_ObjClicked.GetComponent<Renderer>().material.mainTexture = m_BuyTexH;
			break;
			case "LevelSelOkBttn":
				SingleTon<AudioManager>.Instance.Play(m_ConfirmBuyClip,this.transform);
				_ObjClicked.GetComponent<Renderer>().material.mainTexture = m_ButtonH;
			break;
			}
		}
	}

	#endregion
	
		#region DisplayObjective
	void DisplayObjective()
	{
		Objective3.text = m_Objectives[_CurrentLevel*3];
		Objective2.text = m_Objectives[(_CurrentLevel*3) - 1];
		Objective1.text = m_Objectives[(_CurrentLevel*3) - 2];
	}
	#endregion
	
		#region UpdateStars
	/// <summary>
	/// Stars are lit from the left by count, not by which objective was met, so a level with only
	/// Objective3 done still lights Star{n}1. Objects Star11 through Star83 must exist, because
	/// Find returns null for a missing one and GetComponent on it then throws.
	/// </summary>
	void UpdateStars()
	{
		for(int _Level = 1; _Level <= 8; _Level ++)
		{
			int _Objective1 = SingleTon<SaveManager>.Instance.GetInt("Level" + _Level.ToString() + "Objective1");
			int _Objective2 = SingleTon<SaveManager>.Instance.GetInt("Level" + _Level.ToString() + "Objective2");
			int _Objective3 = SingleTon<SaveManager>.Instance.GetInt("Level" + _Level.ToString() + "Objective3");
			int _Stars = 0;
			if(_Objective1 == 1)
			{
				_Stars = _Stars+1;
			}
			if(_Objective2 == 1)
			{
				_Stars = _Stars+1;
			}
			if(_Objective3 == 1)
			{
				_Stars = _Stars+1;
			}
			if(_Stars == 0)
			{
				GameObject.Find ("Star" + _Level.ToString() + "1").GetComponent<Renderer>().material.mainTexture = m_starN;
				GameObject.Find ("Star" + _Level.ToString() + "2").GetComponent<Renderer>().material.mainTexture = m_starN;
				GameObject.Find ("Star" + _Level.ToString() + "3").GetComponent<Renderer>().material.mainTexture = m_starN;
			}
			else if(_Stars == 1)
			{
				GameObject.Find ("Star" + _Level.ToString() + "1").GetComponent<Renderer>().material.mainTexture = m_StarH;
				GameObject.Find ("Star" + _Level.ToString() + "2").GetComponent<Renderer>().material.mainTexture = m_starN;
				GameObject.Find ("Star" + _Level.ToString() + "3").GetComponent<Renderer>().material.mainTexture = m_starN;
			}
			else if(_Stars == 2)
			{
				GameObject.Find ("Star" + _Level.ToString() + "1").GetComponent<Renderer>().material.mainTexture = m_StarH;
				GameObject.Find ("Star" + _Level.ToString() + "2").GetComponent<Renderer>().material.mainTexture = m_StarH;
				GameObject.Find ("Star" + _Level.ToString() + "3").GetComponent<Renderer>().material.mainTexture = m_starN;
			}
			else if(_Stars == 3)
			{
				GameObject.Find ("Star" + _Level.ToString() + "1").GetComponent<Renderer>().material.mainTexture = m_StarH;
				GameObject.Find ("Star" + _Level.ToString() + "2").GetComponent<Renderer>().material.mainTexture = m_StarH;
				GameObject.Find ("Star" + _Level.ToString() + "3").GetComponent<Renderer>().material.mainTexture = m_StarH;
			}
		}
	}
	#endregion
	
	/// <summary>
	/// Only levels 2 to 8 have prices. Any other value leaves LevelPrice and the label as they
	/// were.
	/// </summary>
	void SetPrice(int level)
	{
		switch(level)
		{
		case 2:
			LevelPrice = 100;
			m_BuyLvl.GetComponentInChildren<TextMesh>().text = "100";
			break;
		case 3:
			LevelPrice = 250;
			m_BuyLvl.GetComponentInChildren<TextMesh>().text = "250";
			break;
		case 4:
			LevelPrice = 400;
			m_BuyLvl.GetComponentInChildren<TextMesh>().text = "400";
			break;
		case 5:
			LevelPrice = 600;
			m_BuyLvl.GetComponentInChildren<TextMesh>().text = "600";
			break;
		case 6:
			LevelPrice = 800;
			m_BuyLvl.GetComponentInChildren<TextMesh>().text = "800";
			break;
		case 7:
			LevelPrice = 1000;
			m_BuyLvl.GetComponentInChildren<TextMesh>().text = "1000";
			break;
		case 8:
			LevelPrice = 1200;
			m_BuyLvl.GetComponentInChildren<TextMesh>().text = "1200";
			break;
		}
	}
	void LockLevels()	//'Unlocks' levels 
	{
		// m_LevelUnlock needs eight entries. A level's overlay stays visible until its saved key
		// equals 1.
		for (int i = 1; i <= 8; i ++) 
		{
			int a = SingleTon<SaveManager>.Instance.GetInt("Level" + i.ToString());
			if(a == 1)
			{
				m_LevelUnlock[i-1].SetActive (false);
			}
			else
			{
				m_LevelUnlock[i-1].SetActive (true);
			}
		}	
	}		
}
