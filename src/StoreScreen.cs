/*
 * Runs a store screen with a diamonds tab and a utilities tab that shows m_ClothesObj. Presses on
 * tabs and buy buttons switch tabs and play a click, while releases on buy buttons request an
 * in-app purchase of the matching queried product. ConfirmBuy credits the pack matching _ObjName,
 * the name left by the last raycast, to the saved TotalDiamonds value, which Update re-reads every
 * frame into the balance label. The OK text closes a popup in a way chosen by _PopUpState, and the
 * first instance to awake is kept in a static field for GetInstance.
 */
using UnityEngine;

public class StoreScreen : MonoBehaviour
{

    static StoreScreen _instance = null;
    void Awake()
    {
        // Only the first instance to awake is stored; later copies leave _instance unchanged.
        if (_instance == null)
        {
            _instance = this;
        }
    }
    public static StoreScreen GetInstance()
    {
        if (_instance == null)
        {
            _instance = new StoreScreen();
        }
        return _instance;
    }

    public Camera m_MainCam;
    public int m_Diamonds;
    Vector3 _TouchPosition;
    string _ObjName;
    public TextMesh m_CurrentDiamonds;
    public GameObject m_DiamondsObj;
    public GameObject m_ClothesObj;
    public GameObject m_PopUp;
    public TextMesh m_PopupText;
    TextAsset _NotEnoughDim;
    public Color m_Orange;
    public Color m_Grey;
    public Color m_Dark;
    /// <summary>
    /// Picks what the OK text does: 1 closes the popup, 2 also returns to the diamonds tab, and any
    /// other value does nothing.
    /// </summary>
    int _PopUpState;
    int _GetBtnState;
    public AudioClip m_SelectClip;

    public Camera storeCam;

	//------------InApp------------
	public GameObject m_popUP2;

    // Use this for initialization
    void Start()
    {

      Debug.Log(Screen.width + " " + Screen.height + " " + storeCam.pixelWidth + " " + storeCam.pixelHeight);
        // Starts with the diamonds tab selected, an orange tab beside a grey utilities tab, before
        // the balance is read.
        GameObject.Find("DiamondsTab").GetComponent<Renderer>().material.color = m_Orange;
        GameObject.Find("UtilitiesTab").GetComponent<Renderer>().material.color = m_Grey;
        GameObject.Find("UtilitiesTab").GetComponent<Renderer>().material.color = m_Grey;
        GameObject.Find("BuyClothesText").GetComponent<TextMesh>().color = m_Dark;

        m_DiamondsObj.SetActive(true);
        m_ClothesObj.SetActive(false);
        _PopUpState = 0;
        _GetBtnState = 0;

        // Loads the saved balance and shows it at once, so the label is right before the first
        // Update.
        m_Diamonds = SingleTon<SaveManager>.Instance.GetInt("TotalDiamonds");
        UpdateScore(m_Diamonds);

        // A missing asset, or one that is not a TextAsset, leaves _NotEnoughDim null through the
        // as cast rather than throwing.
        _NotEnoughDim = Resources.Load("NotEnoughDim") as TextAsset;

    }

    void OnEnable()
    {
    }

    /// <summary>
    /// Public reset to the diamonds tab that also hides the popup, which the tab press in
    /// HandlePress does not.
    /// </summary>
    public void SetDiamondsTab()
    {
        GameObject.Find("DiamondsTab").GetComponent<Renderer>().material.color = m_Orange;
        GameObject.Find("UtilitiesTab").GetComponent<Renderer>().material.color = m_Grey;
        GameObject.Find("BuyDiamondsText").GetComponent<TextMesh>().color = Color.white;
        GameObject.Find("BuyClothesText").GetComponent<TextMesh>().color = m_Dark;
        m_DiamondsObj.SetActive(true);
        m_ClothesObj.SetActive(false);
        m_PopUp.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

        // Two separate checks, so a frame that reports both a release and a press runs HandleTouch
        // first, then HandlePress.
        if (Input.GetMouseButtonUp(0))
        {
            _TouchPosition = Input.mousePosition;
            HandleTouch(_TouchPosition);
        }
        if (Input.GetMouseButtonDown(0))
        {
            _TouchPosition = Input.mousePosition;
            HandlePress(_TouchPosition);
        }

        //Update Text
        m_CurrentDiamonds.text = SingleTon<SaveManager>.Instance.GetInt("TotalDiamonds").ToString();

    }

    /// <summary>
    /// Acts on release: buy buttons request a purchase and popup buttons close their popup; a ray
    /// that hits nothing leaves _ObjName as it was.
    /// </summary>
    void HandleTouch(Vector3 touchPos)
    {

        Ray cameraRay = m_MainCam.ScreenPointToRay(touchPos);
        RaycastHit hit;

        if (Physics.Raycast(cameraRay.origin, cameraRay.direction, out hit))
        {
            _ObjName = hit.collider.name;
            GameObject _Obj = hit.collider.gameObject;

            switch (_ObjName)
            {

                // Buy1 to Buy5 map in order to indices 0 to 4 of the queried product list, e.g.
                // Buy3 requests query_inventory_products[2], so the list must hold at least as
                // many products as the pressed button's position.
                case "Buy1":
				Debug.Log("Buy1 pressed");
				Prime31.GoogleIAB.purchaseProduct(InAppPurchaseManager.GetInstance().query_inventory_products[0]);
                break;

                case "Buy2":
				Prime31.GoogleIAB.purchaseProduct(InAppPurchaseManager.GetInstance().query_inventory_products[1]);
                break;

                case "Buy3":
					Prime31.GoogleIAB.purchaseProduct(InAppPurchaseManager.GetInstance().query_inventory_products[2]);
                break;

                case "Buy4":
					Prime31.GoogleIAB.purchaseProduct(InAppPurchaseManager.GetInstance().query_inventory_products[3]);
                break;

                case "Buy5":
                Debug.Log("button 9.99$");
				Prime31.GoogleIAB.purchaseProduct(InAppPurchaseManager.GetInstance().query_inventory_products[4]);
                break;

				// Hides the second popup without touching _PopUpState.
				case "StoreBackBttn2":
					m_popUP2.SetActive(false);
				break;

                case "StoreOkText":
                // State 1 re-reads the saved balance into m_Diamonds before closing, while state 2
                // restores the diamonds tab instead; both reset the two state fields.
                if (_PopUpState == 1)
                {
                    m_Diamonds = SingleTon<SaveManager>.Instance.GetInt("TotalDiamonds");
                    m_PopUp.SetActive(false);
                    _PopUpState = 0;
                    _GetBtnState = 0;
                }
                else if (_PopUpState == 2)
                {
                    m_DiamondsObj.SetActive(true);
                    m_ClothesObj.SetActive(false);
                    m_PopUp.SetActive(false);
                    _PopUpState = 0;
                    _GetBtnState = 0;
                }
                break;
            }
        }
    }

    /// <summary>
    /// Acts on press: switches tabs and plays the select clip, while buy buttons only give sound
    /// here and buying starts on release in HandleTouch.
    /// </summary>
    void HandlePress(Vector3 touchPos)
    {

        Ray cameraRay = m_MainCam.ScreenPointToRay(touchPos);
        RaycastHit hit;

        if (Physics.Raycast(cameraRay.origin, cameraRay.direction, out hit))
        {
            _ObjName = hit.collider.name;
            GameObject _Obj = hit.collider.gameObject;

            switch (_ObjName)
            {

                // Selecting a tab turns it orange with white text, turns the other tab grey with
                // dark text, and shows only its own content object.
                case "DiamondsTab":
                    SingleTon<AudioManager>.Instance.Play(m_SelectClip, transform);
                    _Obj.GetComponent<Renderer>().material.color = m_Orange;
                    _Obj.GetComponentInChildren<TextMesh>().color = Color.white;
                    GameObject.Find("UtilitiesTab").GetComponent<Renderer>().material.color = m_Grey;
                    GameObject.Find("UtilitiesTab").GetComponentInChildren<TextMesh>().color = m_Dark;
                    m_DiamondsObj.SetActive(true);
                    m_ClothesObj.SetActive(false);

                    break;

                case "UtilitiesTab":
                    SingleTon<AudioManager>.Instance.Play(m_SelectClip, transform);
                    _Obj.GetComponent<Renderer>().material.color = m_Orange;
                    _Obj.GetComponentInChildren<TextMesh>().color = Color.white;
                    GameObject.Find("DiamondsTab").GetComponent<Renderer>().material.color = m_Grey;
                    GameObject.Find("DiamondsTab").GetComponentInChildren<TextMesh>().color = m_Dark;
                    m_DiamondsObj.SetActive(false);
                    m_ClothesObj.SetActive(true);
                    break;

                case "Buy1":
                    SingleTon<AudioManager>.Instance.Play(m_SelectClip, transform);

                    break;

                case "Buy2":
                    SingleTon<AudioManager>.Instance.Play(m_SelectClip, transform);

                    break;

                case "Buy3":
                    SingleTon<AudioManager>.Instance.Play(m_SelectClip, transform);

                    break;

                case "Buy4":
                    SingleTon<AudioManager>.Instance.Play(m_SelectClip, transform);

                    break;

                case "Buy5":
                    SingleTon<AudioManager>.Instance.Play(m_SelectClip, transform);

                    break;

            }

        }

    }

    /// <summary>
    /// Only sets the label; the saved total is not changed here.
    /// </summary>
    public void UpdateScore(int diamonds)
    {
        m_CurrentDiamonds.text = diamonds.ToString();
    }

	/// <summary>
	/// Adds the pack for _ObjName to the saved balance, saves it and refreshes the label, so it
	/// must run before another raycast hit replaces the name. Example: saved 200 with _ObjName Buy2
	/// gives 200 + 1050 = 1250. Each Buy name shares a case with its pack label, and any other name
	/// credits nothing and logs an error.
	/// </summary>
	public void ConfirmBuy()
	{
		// Other screens change the saved balance while the store is open, so the pack is added to it.
		m_Diamonds = SingleTon<SaveManager>.Instance.GetInt("TotalDiamonds");
		switch (_ObjName)
		{

		case "Buy1":
		case "Diamond Pack 500":
			m_Diamonds += 500;
			SingleTon<SaveManager>.Instance.SetInt("TotalDiamonds", m_Diamonds);
			UpdateScore(m_Diamonds);
			break;

		case "Buy2":
		case "Diamond Pack 1050":
			m_Diamonds += 1050;
			SingleTon<SaveManager>.Instance.SetInt("TotalDiamonds", m_Diamonds);
			UpdateScore(m_Diamonds);
			break;

		case "Buy3":
		case "Diamond Pack 3000":
			m_Diamonds += 3000;
			SingleTon<SaveManager>.Instance.SetInt("TotalDiamonds", m_Diamonds);
			UpdateScore(m_Diamonds);
			break;

		case "Buy4":
		case "Diamond Pack 4500":
			m_Diamonds += 4500;
			SingleTon<SaveManager>.Instance.SetInt("TotalDiamonds", m_Diamonds);
			UpdateScore(m_Diamonds);
			break;

		case "Buy5":
		case "Diamond Pack 7250":
			m_Diamonds += 7250;
			SingleTon<SaveManager>.Instance.SetInt("TotalDiamonds", m_Diamonds);
			UpdateScore(m_Diamonds);
			break;

		default:
			Debug.LogError("Default case entered !! - Purchase callback adding coins");
			break;
		}
	}

}
