/*
 * Runs a character picker on a turntable. Touches are raycast from the main camera: a press
 * highlights arrow and buy buttons and plays a sound, and a release acts on them. The arrows turn
 * this object in 60 degree steps. After every released hit, CharCheck turns the resulting yaw into
 * a character index, and MakeVisible uses it to show that model, its name, its stat bars and, if
 * the save lacks its unlock flag, the price button. Buying goes through a popup whose state field
 * decides what OK does: spend diamonds and save the unlock, or open the store.
 */
using UnityEngine;

public class CharacterSelection : MonoBehaviour {
	public Camera m_MainCam;
	public GameObject m_CharRight;
	public GameObject m_CharLeft;
	public GameObject m_CharacterSelObj;
	public GameObject m_RedSmoke;
	public GameObject m_BlueSmoke;
	public TextMesh m_CharName;
	private string _ObjName;
	private Vector3 _TouchPosition;
	private int[] _CharUnlocked = new int[6];
	private int _CurrentCharId;
	private int _CurrentRot;
	private int _Diamonds;
	
	public GameObject[] m_Characters;
	
	public Texture m_ArrowH;
	public Texture m_ArrowN;
	public Texture m_BuyButtonH;
	public Texture m_BuyButtonN;
	
	
	/// <summary>
	/// Camera position the store is shown from when the player lacks diamonds for an unlock.
	/// </summary>
	private Vector3 _LevelPos = new Vector3(4.153f, 0.0261f, -4.444f);
	
	//Store Object Stuff
	public GameObject m_Store;
	public GameObject m_BuyDiamonds;
	public GameObject m_BuyClothes;
	public GameObject m_Back2;
	public GameObject m_UnlockBtn;
	private TextAsset _NotEnoughDim;

	/// <summary>
	/// Prices indexed by character id; this table is what a confirmed purchase subtracts. Ids 0 and
	/// 3 cost nothing because Start unlocks them.
	/// </summary>
	private int[] CharPrice = new int[] {0,100,250,0,600,400};

	public GameObject m_PopUp;
	private int _PopUpState;
	/*
	 * PopUpState
	 * 0 = nothing
	 * 1 = normal stuff
	 * 2 = goto store
	 * */

	public GameObject m_Combat;
	public GameObject m_LockPicking;
	public GameObject m_Hacking;
	public GameObject m_Bombing;
	public TextMesh m_PopupText;
	
	public TextMesh m_DiamondsText;


	public AudioClip m_SelectClip;
	public AudioClip m_ConfirmClip;
	public AudioClip m_BackClip;

	private int _charIDCheck;
	private int _Rot;
	// Use this for initialization
	void Start () {
		m_DiamondsText.text = SingleTon<SaveManager>.Instance.GetInt("TotalDiamonds").ToString();
		_PopUpState = 0;
		// Characters 0 and 3 are written as unlocked on every start, so they never show the buy
		// button.
		SingleTon<SaveManager>.Instance.SetInt("Char0",1);
		SingleTon<SaveManager>.Instance.SetInt("Char3",1);
		_CharUnlocked[0] = 1;
		_CharUnlocked[3] = 1;
		_CurrentCharId = 0;
		// Shows character 0, which matches the zero yaw set just below.
		MakeVisible(0,"nothing");

		transform.rotation = Quaternion.Euler(0,0,0);
		
		
		_NotEnoughDim = Resources.Load("NotEnoughDim") as TextAsset;
	}
	
	// Update is called once per frame
	void Update () {
		int fingerID = 0;
		// Only the first touch is read. A begin and an end in the same frame are both handled,
		// press first.
		if(Input.touchCount > fingerID && Input.GetTouch(fingerID).phase == TouchPhase.Began)
		{
			_TouchPosition = new Vector3(Input.GetTouch(fingerID).position.x, Input.GetTouch(fingerID).position.y, 0);
			HandleMouseDown(_TouchPosition);
		}
		
		if(Input.touchCount > fingerID && Input.GetTouch(fingerID).phase == TouchPhase.Ended)
		{
			_TouchPosition = new Vector3(Input.GetTouch(fingerID).position.x, Input.GetTouch(fingerID).position.y, 0);
			HandleMouseUp(_TouchPosition);
		}
		// The diamond count is found by object name and refreshed every frame, so totals changed
		// elsewhere, such as in the store, appear here.
		GameObject.Find ("DiamondsCharSelText").GetComponent<TextMesh>().text = SingleTon<SaveManager>.Instance.GetInt("TotalDiamonds").ToString();
	}
	
	private void HandleMouseDown(Vector3 touchPos)
	{
		Ray ray = m_MainCam.ScreenPointToRay(touchPos);
	 	RaycastHit hit;
	 	if(Physics.Raycast(ray.origin,ray.direction,out hit))
	  	{
			_ObjName = hit.collider.name;
			
			GameObject o = hit.collider.gameObject;
			
			// A press only gives feedback through highlighted textures and sounds; every action
			// happens on release.
			switch(_ObjName)
			{

			case "charRight" :
				SingleTon<AudioManager>.Instance.Play(m_SelectClip,this.transform);
				o.GetComponent<Renderer>().material.mainTexture = m_ArrowH;
				break;
			case "charLeft" :
				SingleTon<AudioManager>.Instance.Play(m_SelectClip,this.transform);
				o.GetComponent<Renderer>().material.mainTexture = m_ArrowH;
				break;
			case "CharUnlockBtn" :
				SingleTon<AudioManager>.Instance.Play(m_SelectClip,this.transform);
				o.GetComponent<Renderer>().material.mainTexture = m_BuyButtonH;
				break;
			case "CharSelOkBttn":
				SingleTon<AudioManager>.Instance.Play(m_ConfirmClip,this.transform);
				break;
			case "CharSelBackBttn":
				SingleTon<AudioManager>.Instance.Play(m_BackClip, this.transform);
				break;
			}
		}
	}

	private void HandleMouseUp(Vector3 touchPos)
	{
		Ray ray = m_MainCam.ScreenPointToRay(touchPos);
	 	RaycastHit hit;
	 	if(Physics.Raycast(ray.origin,ray.direction,out hit))
	  	{
			_ObjName = hit.collider.name;
			Debug.Log(_ObjName);
			GameObject o = hit.collider.gameObject;
			
			switch(_ObjName)
			{
			case "charRight" :
				o.GetComponent<Renderer>().material.mainTexture = m_ArrowN;
				// Each arrow step turns the turntable one slot of 60 degrees, and six slots make a
				// full turn; CharCheck reads the character from the result.
				transform.Rotate(0,60,0);
				break;
			case "charLeft" :
				o.GetComponent<Renderer>().material.mainTexture = m_ArrowN;
				transform.Rotate(0,-60,0);
				break;
			case "CharUnlockBtn":
				o.GetComponent<Renderer>().material.mainTexture = m_BuyButtonN;
				
				Debug.Log("character unlock button");
				_Diamonds = SingleTon<SaveManager>.Instance.GetInt("TotalDiamonds");

				// The price is read back from the button label that MakeVisible wrote, so the
				// check uses the shown price. int.Parse throws if the label is not a whole number.
				int price = int.Parse(m_UnlockBtn.GetComponentInChildren<TextMesh>().text);
				// Without enough diamonds, state 2 makes OK open the store; with enough, state 1
				// makes OK complete the purchase.
				if(price > _Diamonds)
				{
					m_PopUp.SetActive(true);
					_PopUpState = 2;
					m_PopupText.text = _NotEnoughDim.text;
				}
				else
				{
					m_PopUp.SetActive(true);
					_PopUpState = 1;
					m_PopupText.text = "Are you Sure?";
					
					
				}
				break;
			case "CharSelOkBttn" :
				m_RedSmoke.SetActive(false);
				m_BlueSmoke.SetActive(false);
				// State 1 unlocks the displayed character and subtracts its CharPrice entry; for
				// example, id 2 with 300 diamonds leaves 50. State 0 only closes the popup.
				if(_PopUpState == 1)
				{
					_PopUpState = 0;
					SingleTon<SaveManager>.Instance.SetInt("Char"+_CurrentCharId,1);

					int DiamondsLeft = SingleTon<SaveManager>.Instance.GetInt("TotalDiamonds");
					DiamondsLeft = DiamondsLeft - CharPrice[_CurrentCharId];
					SingleTon<SaveManager>.Instance.SetInt("TotalDiamonds",DiamondsLeft);

					m_DiamondsText.text = SingleTon<SaveManager>.Instance.GetInt("TotalDiamonds").ToString();
				}
				else if(_PopUpState == 2)
				{
					m_Store.SetActive(true);
					m_BuyClothes.SetActive(false);
					m_BuyDiamonds.SetActive(true);
					m_Back2.SetActive(true);
					// Moves the camera to the store and hides this screen; the popup is closed
					// below in every case.
					m_MainCam.transform.position = _LevelPos;
					_PopUpState = 0;
					m_CharacterSelObj.SetActive(false);
				}
				m_PopUp.SetActive(false);
				break;
			case "CharSelBackBttn":
				m_PopUp.SetActive(false);
				_PopUpState = 0;
				break;
			}
			
			// Runs after every released hit, not only arrows, so the model, name, stats and buy
			// button are rebuilt after a purchase too.
			_CurrentCharId = CharCheck();
			MakeVisible(_CurrentCharId, _ObjName);
		}
	}
	
	
	private int CharCheck()
	{
		// The y angle is rounded to the nearest degree, so a rotation that drifts to 179.99 degrees
		// still gives 180 (and 359.99 gives 0); snapping 55..65 to 60 keeps the second character.
		_CurrentRot = Mathf.RoundToInt(transform.localRotation.eulerAngles.y) % 360;
		if(_CurrentRot <= 65 && _CurrentRot >=55)
		{
			_CurrentRot = 60;
		}
		
		// Integer division maps slots to ids: 0→0, 60→1, 120→2, 180→3, 240→4, 300→5. One left turn
		// from 0 reads as 300, because eulerAngles stay within 0..360.
		int CharId =_CurrentRot / 60;
		
		_charIDCheck = CharId;
		_Rot = _CurrentRot;
		return CharId;
	}
	
	/// <summary>
	/// Shows the buy button with a price when the saved flag is 0, hides it when 1, and leaves it
	/// as is for any other value, then shows only the model at CharId.
	/// </summary>
	void MakeVisible(int CharId,string leftOrRight)
	{	int UnlockPrice = 100;
		int unlockState = SingleTon<SaveManager>.Instance.GetInt("Char"+CharId) ;
		if(unlockState == 1)
		{
			m_UnlockBtn.SetActive(false);
		}
		else if(unlockState == 0)
			
		{
			
			m_UnlockBtn.SetActive(true);
			switch(CharId)
			{
			case 1:
				UnlockPrice = 100;
				break;
			case 2:
				UnlockPrice = 250;			
				break; 
			case 4:
				UnlockPrice = 600;
				break;
			case 5:
				UnlockPrice = 400;
				break;
			}
			m_UnlockBtn.GetComponentInChildren<TextMesh>().text = UnlockPrice.ToString();
		}
		
		
		
		// Hides six models by index, so m_Characters needs at least six entries and CharId must be
		// 0 to 5.
		for(int i=0; i <= 5; i++)
		{
			m_Characters[i].SetActive(false);
		}
		
		m_Characters[CharId].SetActive(true);
		
		switch(CharId)
		{
		case 0:
			m_CharName.text = "Charlie";
			// Stat values run 0 to 100 in the order combat, lock picking, hacking, bombing.
			ChangeAttributesTo(100,30,30,20);
			break;
		case 1:
			m_CharName.text = "Tammy";
			ChangeAttributesTo(50,100,30,30);
			break;
		case 2:
			m_CharName.text = "Jag";
			ChangeAttributesTo(70,20,10,100);
			break;
		case 3:
			m_CharName.text = "Rohan";
			ChangeAttributesTo(30,30,100,20);
			break;
		case 4:
			m_CharName.text = "Nandu Bhide";
			ChangeAttributesTo(60,70,40,60);
			break;
		case 5:
			m_CharName.text = "Mohini";
			ChangeAttributesTo(70,30,40,20);
			break;
		default:
			ChangeAttributesTo(10,10,10,10);
			break;
		}
	}
	
	/// <summary>
	/// Each stat sets its bar's x scale to value/100, so 100 gives full width 1 and 30 gives 0.3,
	/// while y and z stay 1.
	/// </summary>
	void ChangeAttributesTo(int combat, int lockPicking, int hacking, int bombing)
	{
		Vector3 tempAttScale = new Vector3(1,1,1);
		tempAttScale.x = (float)combat/100;
		m_Combat.transform.localScale = tempAttScale;
		
		tempAttScale.x = (float)lockPicking/100;
		m_LockPicking.transform.localScale = tempAttScale;
		
		tempAttScale.x = (float)hacking/100;
		m_Hacking.transform.localScale = tempAttScale;
		
		tempAttScale.x = (float)bombing/100;
		m_Bombing.transform.localScale = tempAttScale;
		
	}
}
