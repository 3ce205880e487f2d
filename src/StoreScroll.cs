/*
 * Drives a touch-scrolled store list in which one row at a time is expanded, and turns taps on buy
 * buttons into diamond purchases saved through SaveManager. Update reads the first touch. A press
 * runs HandlePress for sound and highlight, and a release runs HandleRelease for purchases and the
 * back button. A vertical drag of 10 pixels or more scrolls m_ListHolder, while a tap that stayed
 * within 10 pixels goes to HandleTouch to change the selected row. A new selection calls
 * ArrangeList to restack the rows, then Resize to grow the new row and shrink the old one. Failed
 * purchases go through ShowPopUp, which the back button undoes.
 */
using UnityEngine;

public class StoreScroll : MonoBehaviour 
{
    /// <summary>
    /// Camera used for raycasts against rows and buy buttons; only the back-button test in
    /// HandleRelease uses Camera.main instead.
    /// </summary>
    public Camera m_StoreCamera;
    /// <summary>
    /// Parallel arrays indexed by row: entry i of the holder, background, buy and utility arrays
    /// all belong to the same row, so each must be at least as long as m_ObjectBgList.
    /// </summary>
    public GameObject[] m_ObjectHolderList;
    public GameObject[] m_ObjectBgList;
    public GameObject[] m_ObjectBuyList;
    public GameObject[] m_Utilities;
    public GameObject m_ListHolder;
    /// <summary>
    /// Vertical gaps in world units: m_OffsetSmall separates collapsed rows, and m_OffsetBig sits
    /// below the expanded row, which Resize makes twice as tall.
    /// </summary>
    public float m_OffsetSmall = 1.03f;
    public float m_OffsetBig = 2.04f;
    /// <summary>
    /// Multiplied by the drag distance in pixels and by Time.deltaTime to give the scroll step for
    /// a frame.
    /// </summary>
    public float m_ScrollSpeed;

    /// <summary>
    /// Normal and pressed textures that HandleRelease and HandlePress swap onto a buy button.
    /// </summary>
    public Texture m_ButtonTexN;
    public Texture m_ButtonTexH;

    /// <summary>
    /// Row colors: m_Bright for the expanded or tapped row, m_Dull for collapsed rows and for a row
    /// background once its touch ends.
    /// </summary>
    public Color m_Bright;
    public Color m_Dull;

    /// <summary>
    /// Zero-based indexes of the newly tapped row and of the row currently expanded; HandleTouch
    /// compares them so that only a change of row restacks the list.
    /// </summary>
    private int _SelectedObj;
    private int _PreviousObj;

    /// <summary>
    /// Screen position of the latest touch start or end; the tap check in Update passes this stored
    /// value, not the current pointer, to HandleTouch.
    /// </summary>
    private Vector3 _TouchPosition;
    /// <summary>
    /// Pointer positions at touch start and in the latest frame; their y difference is the drag
    /// distance that tells a scroll from a tap.
    /// </summary>
    private Vector3 _FirstPos;
    private Vector3 _LastPos;

    /// <summary>
    /// True between a touch's Began and Ended phases, which switches Update between scrolling and
    /// tap handling.
    /// </summary>
    private bool _MouseDown = false;

    private float _LimitTop;
    private float _LimitBottom;
    
    /// <summary>
    /// Name of whatever the latest raycast hit; every handler overwrites it, so it only holds
    /// meaning right after that handler's own raycast.
    /// </summary>
    private string _ObjName;

    /// <summary>
    /// Row background darkened on touch start and reset to m_Dull on touch end; the reference is
    /// kept after release.
    /// </summary>
    private GameObject _ClickedObject;

    /// <summary>
    /// Message panel that ShowPopUp shows in place of the list and that the back button hides
    /// again.
    /// </summary>
    public GameObject m_PopUp;

    /// <summary>
    /// Holder of the StoreScreen component whose diamond display is refreshed after each purchase;
    /// found by name in Start and left null if no such object exists.
    /// </summary>
    private GameObject MainStoreObj;

    public AudioClip m_SelectClip;
    public AudioClip m_BackClip;
    public AudioClip m_ConfirmClip;

    /// <summary>
    /// Reapplied to m_ListHolder every frame, so its local x stays pinned at -0.4 while y and z
    /// follow the scrolling.
    /// </summary>
    private Vector3 listPos;

	void Start () 
    {
        if(GameObject.Find ("BuyDiamondsObj"))
        {
            MainStoreObj = GameObject.Find ("BuyDiamondsObj");
        }
	
        _SelectedObj = 0;
        _PreviousObj = 0;

        listPos = m_ListHolder.transform.localPosition;
        listPos.x = -0.4f;

        // ArrangeList runs before Resize because Resize lowers the expanded row by 0.5 after it
        // has been stacked; with both indexes at 0, a first tap on row 0 changes nothing.
        ArrangeList(_SelectedObj);
        Resize(_SelectedObj, true);

        // Exact float comparison against a 4:3 aspect; other ratios keep the camera settings from
        // the scene.
        if(Camera.main.aspect == 1.3333334f)
        {
            m_StoreCamera.orthographicSize = 1.87f;

            m_StoreCamera.rect = new Rect(-0.13f, 0.23f, 0.75f, 0.48f);
        }

        // Runs after the 4:3 block, so on screens 1280 pixels wide or more this x of -0.1 replaces
        // the -0.13 set there, while width and height are kept.
        if(Screen.width >= 1280)
        {
            Rect r = m_StoreCamera.rect;

            r.x = -0.1f;

            m_StoreCamera.rect = r;
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        listPos.y = m_ListHolder.transform.localPosition.y;
        listPos.z = m_ListHolder.transform.localPosition.z;

        m_ListHolder.transform.localPosition = listPos;

        if(Input.touchCount > 0)
        {
            // Only the first finger is handled, once a frame, as the drag below follows it too.
            if(Input.GetTouch(0).phase == TouchPhase.Began)
            {
                // The press handler plays its sound and swaps the button texture first, then the
                // start point for drag measurement is recorded.
                _TouchPosition = Input.GetTouch(0).position;
                HandlePress(_TouchPosition);

                _FirstPos = Input.GetTouch(0).position;

                _MouseDown = true;

                Ray ray = m_StoreCamera.ScreenPointToRay(_TouchPosition);
                RaycastHit hit;

                // This second raycast only marks a row background, dark while held, so the
                // touch-end branch below can restore it.
                if(Physics.Raycast(ray.origin, ray.direction, out hit))
                {
                    _ObjName = hit.collider.name;

                    if(_ObjName.Contains("UtilityBG"))
                    {
                        _ClickedObject = hit.collider.gameObject;
                        _ClickedObject.GetComponent<Renderer>().material.color = Color.black;
                    }
                }
            }

            // A release handles purchases and the back button, then ends dragging; since
            // _ClickedObject is not cleared, every later release recolors that same row again.
            if(Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                _TouchPosition = Input.GetTouch(0).position;
                HandleRelease(_TouchPosition);

                _LastPos = Input.GetTouch(0).position;

                _MouseDown = false;

                if(_ClickedObject != null)
                {
                    _ClickedObject.GetComponent<Renderer>().material.color = m_Dull;
                }
            }
        }

        if(_MouseDown)
        {
            // The drag is measured against Input.mousePosition, not the touch itself.
            _LastPos = Input.mousePosition;

            float dist = _LastPos.y - _FirstPos.y;

            // Drags shorter than 10 pixels do not scroll. Example: a start at y 300 and a pointer
            // at 340 give dist 40, which moves the list up while its local y is at most 7.7.
            if(Mathf.Abs(dist) >=10)
            {
                if(dist >0)
                {
                    // Bounds are checked before the step is taken, so the list can end one step
                    // beyond 7.7 or below 1.2.
                    if(m_ListHolder.transform.localPosition.y <= 7.7f)
                        m_ListHolder.transform.position = Vector3.MoveTowards(m_ListHolder.transform.position, new Vector3(m_ListHolder.transform.position.x, m_ListHolder.transform.position.y + dist, m_ListHolder.transform.position.z), (dist * m_ScrollSpeed * Time.deltaTime));
                }
                else if(dist < 0)
                {
                    // Here dist is negative, so the target lies above and the maximum step is
                    // negative; Vector3.MoveTowards then moves away from the target, pushing the
                    // list down. Example: dist -40, speed 0.01 and deltaTime 0.02 give a move of
                    // 0.008 downward.
                    if(m_ListHolder.transform.localPosition.y >= 1.2f)
                        m_ListHolder.transform.position = Vector3.MoveTowards(m_ListHolder.transform.position, new Vector3(m_ListHolder.transform.position.x, m_ListHolder.transform.position.y - dist, m_ListHolder.transform.position.z), (dist * m_ScrollSpeed * Time.deltaTime));
                }
            }
        }
        else
        {
            // While nothing is pressed, every frame re-tests the last touch: a pointer within 10
            // pixels vertically of the press start counts as a tap at _TouchPosition. After the
            // first pass HandleTouch restacks nothing, since the row has not changed, but it
            // re-brightens the tapped row each frame.
            _LastPos = Input.mousePosition;

            float dist = _LastPos.y - _FirstPos.y;

            if(Mathf.Abs(dist) <= 10)
            {
                HandleTouch(_TouchPosition);
            }
        }
	}

    /// <summary>
    /// Turns a tap on a row background into a new selection; taps on anything else are ignored.
    /// </summary>
    private void HandleTouch(Vector3 touchPos)
    {
        Ray ray = m_StoreCamera.ScreenPointToRay(touchPos);
        RaycastHit hit;

        if(Physics.Raycast(ray.origin, ray.direction, out hit))
        {
            _ObjName = hit.collider.name;
            GameObject clickObj = hit.collider.gameObject;

            if(_ObjName.Contains("UtilityBG"))
            {
                clickObj.GetComponent<Renderer>().material.color = m_Bright;
                // Skips the 9 characters of "UtilityBG" and parses the rest as a one-based row
                // number, so UtilityBG3 gives 3 and index 2; a suffix that is not a number makes
                // int.Parse throw.
                int value = int.Parse(_ObjName.Substring(9));

                _SelectedObj = (value -1);

                // The new row is stacked and grown first; shrinking the old row afterwards changes
                // only its scale, color and shown children, not its position.
                if(_SelectedObj != _PreviousObj)
                {
                    ArrangeList(_SelectedObj);
                    Resize(_SelectedObj,true);

                    Resize(_PreviousObj,false);

                    _PreviousObj = (value -1);
                }
            }
        }
    }

    /// <summary>
    /// Gives feedback at touch start: buy buttons get the pressed texture and the confirm sound,
    /// row backgrounds the select sound. No purchase happens until release.
    /// </summary>
    private void HandlePress(Vector3 touchPos)
    {
        Ray ray = m_StoreCamera.ScreenPointToRay(touchPos);
        RaycastHit hit;

        if(Physics.Raycast(ray.origin, ray.direction, out hit))
        {
            _ObjName = hit.collider.name;
            GameObject clickObj = hit.collider.gameObject;

            Debug.Log(_ObjName);
            if(_ObjName.Contains("BuyBttn"))
            {
                SingleTon<AudioManager>.Instance.Play(m_ConfirmClip, transform);

                clickObj.GetComponent<Renderer>().material.mainTexture = m_ButtonTexH;
                
            }
            else if(_ObjName.Contains("UtilityBG"))
            {
                SingleTon<AudioManager>.Instance.Play(m_SelectClip, transform);
            }
        }
    }

    /// <summary>
    /// Completes a press: resets the buy button texture and runs the purchase matching the button's
    /// exact name. It then separately tests for the back button through Camera.main, whatever the
    /// first raycast hit.
    /// </summary>
    private void HandleRelease(Vector3 touchPos)
    {
        Ray ray = m_StoreCamera.ScreenPointToRay(touchPos);
        RaycastHit hit;
        
        if(Physics.Raycast(ray.origin, ray.direction, out hit))
        {
            _ObjName = hit.collider.name;
            GameObject clickObj = hit.collider.gameObject;

            Debug.Log(_ObjName);
            if(_ObjName.Contains("BuyBttn"))
            {
                clickObj.GetComponent<Renderer>().material.mainTexture = m_ButtonTexN;

                int value = 0;

                // Names that contain BuyBttn but match no case only get their texture reset. Cases
                // 1 to 3 buy stackable items for 50 each, cases 4 and 5 one-time unlocks, and
                // cases 6 to 9 upgrades that need a nonzero character flag first.
                switch(_ObjName)
                {
                    case "BuyBttn1":
                    {
                        // Each purchase reads the balance and checks it, saves the item, then
                        // saves the reduced balance and pushes it to StoreScreen. Example: with 70
                        // diamonds, BuyBttn1 raises the item count by one and leaves 20.
                        value = SingleTon<SaveManager>.Instance.GetInt("TotalDiamonds");

                        if(value < 50)
                        {
                            this.ShowPopUp("Not enough Diamonds!");
                        }
                        else
                        {
                            int num = SingleTon<SaveManager>.Instance.GetInt("HealthPack");
                            num++;
                            
                            SingleTon<SaveManager>.Instance.SetInt("HealthPack", num);
                            
                            value -=50;
                            
                            SingleTon<SaveManager>.Instance.SetInt("TotalDiamonds", value);

                            MainStoreObj.GetComponent<StoreScreen>().UpdateScore(value);
                        }
                    }
                    break;
                    case "BuyBttn2":
                    {
                        value = SingleTon<SaveManager>.Instance.GetInt("TotalDiamonds");
                        
                        if(value < 50)
                        {
                            this.ShowPopUp("Not enough Diamonds!");
                        }
                        else
                        {
                            int num = SingleTon<SaveManager>.Instance.GetInt("TaserGun");
                            num++;
                            
                            SingleTon<SaveManager>.Instance.SetInt("TaserGun", num);
                            
                            value -=50;
                            
                            SingleTon<SaveManager>.Instance.SetInt("TotalDiamonds", value);

                            MainStoreObj.GetComponent<StoreScreen>().UpdateScore(value);
                        }

                    }
                    break;
                    case "BuyBttn3":
                    {
                        value = SingleTon<SaveManager>.Instance.GetInt("TotalDiamonds");
                        
                        if(value < 50)
                        {
                            this.ShowPopUp("Not enough Diamonds!");
                        }
                        else
                        {
                            int num = SingleTon<SaveManager>.Instance.GetInt("Shield");
                            num++;
                            
                            SingleTon<SaveManager>.Instance.SetInt("Shield", num);
                            
                            value -=50;
                            
                            SingleTon<SaveManager>.Instance.SetInt("TotalDiamonds", value);

                            MainStoreObj.GetComponent<StoreScreen>().UpdateScore(value);
                        }
                    }
                    break;
                    case "BuyBttn4":
                    {
                        value = SingleTon<SaveManager>.Instance.GetInt("TotalDiamonds");
                        
                        // The balance is checked before ownership, so a player who already owns
                        // this item but has fewer than 100 diamonds sees the not-enough message.
                        if(value < 100)
                        {
                            this.ShowPopUp("Not enough Diamonds!");
                        }
                        else
                        {
                            string s = SingleTon<SaveManager>.Instance.GetString("CharlieChampion");

                            // Ownership is a fixed marker string stored under the item key; any
                            // other stored value counts as not owned.
                            if(s == "CCBought")
                            {
                                this.ShowPopUp("You already have this");
                            }
                            else
                            {
                                s = "CCBought";
                                
                                SingleTon<SaveManager>.Instance.SetString("CharlieChampion", s);
                                
                                value -=100;
                                
                                SingleTon<SaveManager>.Instance.SetInt("TotalDiamonds", value);

                                MainStoreObj.GetComponent<StoreScreen>().UpdateScore(value);
                            }
                        }
                    }
                    break;
                    case "BuyBttn5":
                    {
                        value = SingleTon<SaveManager>.Instance.GetInt("TotalDiamonds");
                        
                        if(value < 90)
                        {
                            this.ShowPopUp("Not enough Diamonds!");
                        }
                        else
                        {
                            string s = SingleTon<SaveManager>.Instance.GetString("RowdyRohan");

                            if(s == "RRBought")
                            {
                                this.ShowPopUp("You already have this");
                            }
                            else
                            {
                                s = "RRBought";
                                
                                SingleTon<SaveManager>.Instance.SetString("RowdyRohan", s);
                                
                                value -=90;
                                
                                SingleTon<SaveManager>.Instance.SetInt("TotalDiamonds", value);

                                MainStoreObj.GetComponent<StoreScreen>().UpdateScore(value);
                            }
                        }
                    }
                    break;
                    case "BuyBttn6":
                    {
                        value = SingleTon<SaveManager>.Instance.GetInt("TotalDiamonds");

                        // Upgrades check character ownership first, then the balance, then whether
                        // the upgrade is already stored.
                        if(SingleTon<SaveManager>.Instance.GetInt("Char1") == 0)
                        {
                            this.ShowPopUp("You do not have this character, \n purchase this character and upgrade.");
                        }
                        else if(value < 80)
                        {
                            this.ShowPopUp("Not enough Diamonds!");
                        }
                        else
                        {
                            string s = SingleTon<SaveManager>.Instance.GetString("TerrificTammy");

                            if(s == "TTBought")
                            {
                                this.ShowPopUp("You already have this");
                            }
                            else
                            {
                                s = "TTBought";
                                
                                SingleTon<SaveManager>.Instance.SetString("TerrificTammy", s);
                                
                                value -=80;
                                
                                SingleTon<SaveManager>.Instance.SetInt("TotalDiamonds", value);

                                MainStoreObj.GetComponent<StoreScreen>().UpdateScore(value);
                            }
                        }
                    }
                    break;
                    case "BuyBttn7":
                    {
                        value = SingleTon<SaveManager>.Instance.GetInt("TotalDiamonds");

                        if(SingleTon<SaveManager>.Instance.GetInt("Char2") == 0)
                        {
                            this.ShowPopUp("You do not have this character, \n purchase this character and upgrade.");
                        }
                        else if(value < 70)
                        {
                            this.ShowPopUp("Not enough Diamonds!");
                        }
                        else
                        {
                            string s = SingleTon<SaveManager>.Instance.GetString("JaggernautJag");

                            if(s == "JJBought")
                            {
                                this.ShowPopUp("You already have this");
                            }
                            else
                            {
                                s = "JJBought";
                                
                                SingleTon<SaveManager>.Instance.SetString("JaggernautJag", s);
                                
                                value -=70;
                                
                                SingleTon<SaveManager>.Instance.SetInt("TotalDiamonds", value);

                                MainStoreObj.GetComponent<StoreScreen>().UpdateScore(value);
                            }
                        }
                    }
                    break;
                    case "BuyBttn8":
                    {
                        value = SingleTon<SaveManager>.Instance.GetInt("TotalDiamonds");

                        if(SingleTon<SaveManager>.Instance.GetInt("Char5") == 0)
                        {
                            this.ShowPopUp("You do not have this character, \n purchase this character and upgrade.");
                        }
                        else if(value < 60)
                        {
                            this.ShowPopUp("Not enough Diamonds!");
                        }
                        else
                        {
                            string s = SingleTon<SaveManager>.Instance.GetString("MarvellousMohini");

                            if(s == "MMBought")
                            {
                                this.ShowPopUp("You already have this");
                            }
                            else
                            {
                                s = "MMBought";
                                
                                SingleTon<SaveManager>.Instance.SetString("MarvellousMohini", s);
                                
                                value -=60;
                                
                                SingleTon<SaveManager>.Instance.SetInt("TotalDiamonds", value);

                                MainStoreObj.GetComponent<StoreScreen>().UpdateScore(value);
                            }
                        }
                    }
                    break;
                    case "BuyBttn9":
                    {
                        value = SingleTon<SaveManager>.Instance.GetInt("TotalDiamonds");

                        if(SingleTon<SaveManager>.Instance.GetInt("Char4") == 0)
                        {
                            this.ShowPopUp("You do not have this character, \n purchase this character and upgrade.");
                        }
                        else if(value < 100)
                        {
                            this.ShowPopUp("Not enough Diamonds!");
                        }
                        else
                        {
                            string s = SingleTon<SaveManager>.Instance.GetString("NanduNotorious");
                            
                            if(s == "NNBought")
                            {
                                this.ShowPopUp("You already have this");
                            }
                            else
                            {
                                s = "NNBought";
                                
                                SingleTon<SaveManager>.Instance.SetString("NanduNotorious", s);
                                
                                value -=100;
                                
                                SingleTon<SaveManager>.Instance.SetInt("TotalDiamonds", value);

                                MainStoreObj.GetComponent<StoreScreen>().UpdateScore(value);
                            }
                        }
                    }
                    break;
                }
            }
        }

        // Runs on every release, whether or not the buy-button raycast above hit anything, and
        // uses the main camera rather than the store camera.
        Ray ray1 = Camera.main.ScreenPointToRay(touchPos);
        RaycastHit hit1;
        
        if(Physics.Raycast(ray1.origin, ray1.direction, out hit1))
        {
            _ObjName = hit1.collider.name;

            if(_ObjName == "StoreBackBttn")
            {
                SingleTon<AudioManager>.Instance.Play(m_BackClip, transform);

                // ShowPopUp deactivated this button, so it is looked up in the pop-up, inactive too.
                if(GlobalHelper.FindChildGameObject(m_PopUp.transform, "StoreOkBttn", true))
                {
                    GlobalHelper.FindChildGameObject(m_PopUp.transform, "StoreOkBttn", true).SetActive(true);
                }

                // Undoes ShowPopUp: the list is shown again and the message panel hidden.
                m_ListHolder.SetActive(true);
                m_PopUp.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Stacks the row backgrounds downward from row 0: collapsed rows are m_OffsetSmall apart, and
    /// the row after the selected one sits m_OffsetBig lower. Example with four rows, selObj 1,
    /// offsets 1.03 and 2.04, and row 0 at world y 0: row 1 lands at -1.03, row 2 at -3.07, row 3
    /// at -4.10.
    /// </summary>
    private void ArrangeList(int selObj)
    {
        // Only row 0 is placed in local space; each later row is placed in world space relative to
        // the row above it.
        m_ObjectBgList[0].transform.localPosition = new Vector3(0,0,0);

        // The loop runs up to Length inclusive and stays in range only because the branch for i
        // equal to selObj + 1 breaks first, so selObj must be a valid index.
        for(int i = 1; i<= m_ObjectBgList.Length; i++)
        {
            if(i == (selObj + 1))
            {
                Vector3 tempPos = m_ObjectBgList[selObj].transform.position;
                
                tempPos.y -= m_OffsetBig;
                
                // When the last row is selected there is no row below it to push down.
                if(selObj < (m_ObjectBgList.Length -1))
                    m_ObjectBgList[selObj +1].transform.position = tempPos;
                
                for(int l = (selObj + 2); l <= (m_ObjectBgList.Length-1); l++)
                {
                    tempPos = m_ObjectBgList[l -1].transform.position;
                    
                    tempPos.y -= m_OffsetSmall;
                    
                    m_ObjectBgList[l].transform.position = tempPos;
                }
                
                break;
            }
            else
            {
                Vector3 tempPos = m_ObjectBgList[(i-1)].transform.position;
                
                tempPos.y -= m_OffsetSmall;
                
                m_ObjectBgList[i].transform.position = tempPos;
            }
        }

        // Holders and buy buttons copy each background's final world position, shifted 0.2 along
        // negative z.
        for(int i = 0; i < m_ObjectBgList.Length; i++)
        {
            Vector3 tempPos = m_ObjectBgList[i].transform.position;

            tempPos.z -=0.2f;

            m_ObjectHolderList[i].transform.position = tempPos;

            m_ObjectBuyList[i].transform.position = tempPos;
        }
    }

    /// <summary>
    /// Expands or collapses one row by doubling or halving its background's y scale, recoloring it,
    /// and showing or hiding its buy button and utilities entry. Growing also lowers the row by 0.5
    /// locally; that offset is overwritten when ArrangeList restacks for the next selection.
    /// </summary>
    private void Resize(int index, bool large)
    {
        if(large == true)
        {
            Vector3 tempScale = m_ObjectBgList[index].transform.localScale;
            tempScale.y *=2;
            m_ObjectBgList[index].transform.localScale = tempScale;
            
            Debug.Log ("maximize " + m_ObjectBgList[index].name);
            
            m_ObjectBgList[index].GetComponent<Renderer>().material.color = m_Bright;
            
            tempScale = m_ObjectBgList[index].transform.localPosition;
            
            tempScale.y -=0.5f;
            
            m_ObjectBgList[index].transform.localPosition = tempScale;

            m_ObjectBuyList[index].SetActive(true);

            m_Utilities[index].SetActive(true);
        }
        else if(large == false)
        {
            Vector3 tempScale =  m_ObjectBgList[index].transform.localScale;
            tempScale.y /=2;
            m_ObjectBgList[index].transform.localScale = tempScale;
            
            Debug.Log ("minimize " + m_ObjectBgList[index].name);
            
            m_ObjectBgList[index].GetComponent<Renderer>().material.color = m_Dull;
            
            tempScale = m_ObjectBgList[index].transform.localPosition;
            
            tempScale.y = tempScale.y;
            
            m_ObjectBgList[index].transform.localPosition = tempScale;

            m_ObjectBuyList[index].SetActive(false);

            m_Utilities[index].SetActive(false);
        }
    }

    /// <summary>
    /// Swaps the list for the message panel and writes message into the panel's first TextMesh.
    /// GameObject.Find returns only active objects, so the OK button is hidden here only if it is
    /// currently active; the back-button branch of HandleRelease turns it on again.
    /// </summary>
    private void ShowPopUp(string message)
    {
        m_ListHolder.SetActive(false);
        m_PopUp.SetActive(true);
        
        if(GameObject.Find("StoreOkBttn"))
        {
            GameObject.Find("StoreOkBttn").SetActive(false);
        }
        
        m_PopUp.GetComponentInChildren<TextMesh>().text = message;
    }

    /// <summary>
    /// Below a balance of 100, greys out BuyBttn1 and disables its collider, so the raycasts in
    /// HandlePress and HandleRelease can no longer hit it; other buttons are left unchanged.
    /// </summary>
    private void UpdateBuyButtons()
    {
        GameObject bttnGameObject;

        int value = SingleTon<SaveManager>.Instance.GetInt("TotalDiamonds");

        if(value < 100)
        {
            bttnGameObject = GameObject.Find("BuyBttn1");
            bttnGameObject.GetComponent<Renderer>().material.color = Color.grey;
            bttnGameObject.GetComponent<Collider>().enabled = false;
        }
    }
}
