using UnityEngine;
using System.Collections;

public class SimonSays : MonoBehaviour {

    public enum Buttons
    {
        RedButton = 0,
        BlueButton = 1,
        GreenButton = 2,
        YellowButton = 3,
        PinkButton = 4,
    }

 
	public enum SS_GameStates
	{
		InitColor = 1,
		ShowPattern = 2,
		DetectInput = 3,
		WinState = 4,
		LoseState = 5,
		Waiting = 6,
	}
	
	public Camera m_Cam;
					
	public Texture2D m_redButtonN;
	public Texture2D m_redButtonH;
	
	public Texture2D m_blueButtonN;
	public Texture2D m_blueButtonH;
	
	public Texture2D m_greenButtonN;
	public Texture2D m_greenButtonH;
	
	public Texture2D m_yellowButtonN;
	public Texture2D m_yellowButtonH;
	
	public Texture2D m_pinkButtonN;
	public Texture2D m_pinkButtonH;
	
	public GameObject m_HelpText;
	
	private bool _isHighlighted = false;
	
	private Buttons[] _buttonList;
	
	private GameObject clickedObject;
	
	private string _clickedColor = string.Empty;
	
	private SS_GameStates _state;
	
	private int _maxNumOfPatterns;
	private int _currPattern;
	private bool _inputRight;
	
    private int m_CurrrentLevel;
    private GameObject HUD;

    public GameObject m_PlayAgain;
	
	public float m_WaitTime = 7f;
	
	private float _Timer = 1.5f;
	
	public int m_MaxNumPatterns = 5;
	
    public AudioClip m_RedButton;
    public AudioClip m_BlueButton;
    public AudioClip m_YellowButton;
    public AudioClip m_GreenButton;
    public AudioClip m_PinkButton;

    private Transform _bg;
    private bool _playAudioOnce;

	// Use this for initialization
	void Start () {
		
        m_HelpText.SetActive(true);

        m_CurrrentLevel = Application.loadedLevel;
        HUD = GameObject.FindGameObjectWithTag("HUD");

		_state = SS_GameStates.Waiting;
		
		StartCoroutine(GameStart(m_WaitTime));
		
		_buttonList = new Buttons[m_MaxNumPatterns];
        ScaleBGToFitScreen();

        transform.position = m_Cam.transform.position + new Vector3(0, 0, 10f);
	}

    private void ScaleBGToFitScreen()
    {
        _bg = transform.FindChild("BG");

        float worldHeight = m_Cam.orthographicSize * 2;
        float worldWidth = worldHeight * Screen.width / Screen.height;

        _bg.localScale = new Vector3(worldWidth, worldHeight, 1);
    }

	private void ProcessInput()
	{
		int fingerId = 0;
		
		if(Input.touchCount > 0)
		{
			UnityEngine.Touch t = Input.GetTouch(fingerId);
			
            if (t.phase == TouchPhase.Began)
			{
                Vector3 touchPos = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0);
                if (_state == SS_GameStates.LoseState)
                {
                    HandleRestartInput(touchPos);
                }
                else
                {
                    HandleTouchDown(touchPos);
                }
				
				
			}
            else if (t.phase == TouchPhase.Ended && _state != SS_GameStates.LoseState)
			{
                Vector3 touchPos = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0);
				HandleTouchRelese(touchPos);
			}
		}		
	}

	
	// Update is called once per frame
	void Update () {
		
		switch(_state)
		{
			case SS_GameStates.InitColor:
				InitColor();
				_state = SS_GameStates.ShowPattern;
				break;
			case SS_GameStates.ShowPattern:
				if(!_isHighlighted)
				{
					ShowPattern();
				}
				else
				{
					_state = SS_GameStates.DetectInput;
					_currPattern = 0;
					_isHighlighted = false;
				}
				break;
			case SS_GameStates.DetectInput:
				ProcessInput();
				if(_inputRight)
				{
					_state = SS_GameStates.InitColor;
					_inputRight = false;
				}
				break;
			case SS_GameStates.WinState:
				
                Debug.Log("In Win State");
                if (MultiplayerGameManager.Instance != null)
                {
                    HUD.GetComponent<HUD3D>().GameOver(1);
                    MultiplayerGameManager.Instance.SendGameEnd(1f, true);
                }
                else
                {
                    HUD.GetComponent<HUD3D>().GameOver(0);
                }

                gameObject.SetActive(false);
				
				break;
			case SS_GameStates.LoseState:
				
                Debug.Log("In Lose State");
                m_PlayAgain.SetActive(true);

                ProcessInput();

				break;
		}
	}

	IEnumerator GameStart(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);

		_state = SS_GameStates.InitColor;
		
		m_HelpText.SetActive(false);
	    yield break;
    }

	private
#if UNITY_FLASH
	new
#endif
	void ShowPattern()
	{
		
		switch(_buttonList[_currPattern])
		{
		case Buttons.RedButton:
			
			BlinkButton("RedButton",m_redButtonH,m_redButtonN, m_RedButton);
			
			break;
		case Buttons.BlueButton:
			
			BlinkButton("BlueButton",m_blueButtonH,m_blueButtonN, m_BlueButton);
			
			break;
		case Buttons.GreenButton:
			
			BlinkButton("GreenButton",m_greenButtonH,m_greenButtonN, m_GreenButton);
			
			break;
		case Buttons.YellowButton:
			
			BlinkButton("YellowButton",m_yellowButtonH,m_yellowButtonN, m_YellowButton);
			
			break;
		case Buttons.PinkButton:
			
            BlinkButton("PinkButton", m_pinkButtonH, m_pinkButtonN, m_PinkButton);
			
			break;
		}
	}
	
	private 
#if UNITY_FLASH
	new
#endif
	void BlinkButton(string btnName, Texture2D btnTexH, Texture2D btnTexN, AudioClip clip)
	{
		
		if(!_isHighlighted)
		{
			_Timer -= Time.deltaTime;
			
			
			if(_Timer <= 1f)
			{
				GameObject.Find(btnName).GetComponent<Renderer>().material.mainTexture = btnTexH;
			}
			
			if(_Timer < 0.9f && !_playAudioOnce) {
				SingleTon<AudioManager>.Instance.Play(clip, GameObject.Find(btnName).transform);
				_playAudioOnce = true;	
			}
			
			
			if(_Timer <= 0f)
			{
				GameObject.Find(btnName).GetComponent<Renderer>().material.mainTexture = btnTexN;
				
				_Timer = 1.5f;
			
				if(_currPattern < _maxNumOfPatterns)
				{
					_currPattern += 1;
					if(_currPattern == _maxNumOfPatterns)
					{
						_isHighlighted = true;
					}
			
				}
				else
				{
					_isHighlighted = true;
				}
				
				_playAudioOnce = false;
			}
		}
	}

	
	private void InitColor()
	{
		Buttons ret = (Buttons)Random.Range(0,5);
		
		Debug.Log("Color Generated in Init " + ret);
		
		_buttonList[_maxNumOfPatterns] = ret;
		
		if(_maxNumOfPatterns < m_MaxNumPatterns)
		{
			_maxNumOfPatterns += 1;
		}
		
	}

    private void HandleTouchDown(Vector3 touchPos)
	{
		Ray r = m_Cam.ScreenPointToRay(touchPos);
		
		Debug.DrawRay(r.origin, r.direction);
		
		RaycastHit hit;
		if(Physics.Raycast(r.origin, r.direction, out hit))
		{
			string s = hit.collider.name;
			Debug.Log(hit.collider.name);
			
			clickedObject = hit.collider.gameObject;
			
			_clickedColor = s;
			
			switch(s)
			{
			case "RedButton":
				
				clickedObject.GetComponent<Renderer>().material.mainTexture = m_redButtonH;
				
				break;
				
			case "BlueButton":
			
				clickedObject.GetComponent<Renderer>().material.mainTexture = m_blueButtonH;
				break;
				
			case "GreenButton":
				
				clickedObject.GetComponent<Renderer>().material.mainTexture = m_greenButtonH;
				break;
				
			case "YellowButton":
				
				clickedObject.GetComponent<Renderer>().material.mainTexture = m_yellowButtonH;
				break;
				
			case "PinkButton":
				
				clickedObject.GetComponent<Renderer>().material.mainTexture = m_pinkButtonH;
				break;
								
			}
			
		}
	}

    private void HandleRestartInput(Vector3 touchPos)
    {
        Ray r = m_Cam.ScreenPointToRay(touchPos);

        Debug.DrawRay(r.origin, r.direction);

        RaycastHit hit;
        if (Physics.Raycast(r.origin, r.direction, out hit))
        {
            string s = hit.collider.name;
            Debug.Log(hit.collider.name);

            clickedObject = hit.collider.gameObject;

            _clickedColor = s;

            switch (s)
            {
                case "PlayAgain":
                    _Timer = 1.5f;
                    _isHighlighted = false;
                    _state = SS_GameStates.Waiting;

                    _maxNumOfPatterns = 0;
                    _currPattern = 0;
                    _inputRight = false;
                    _clickedColor = string.Empty;

                    m_PlayAgain.SetActive(false);
                    m_HelpText.SetActive(true);
                    StartCoroutine(GameStart(2.0f));
                    break;
            }
        }
    }
	
	private
#if UNITY_FLASH
	new
#endif
	void HandleTouchRelese(Vector3 touchPos)
	{
		switch(_clickedColor)
		{
		case "RedButton":
			
			clickedObject.GetComponent<Renderer>().material.mainTexture = m_redButtonN;
			_clickedColor = string.Empty;
            SingleTon<AudioManager>.Instance.Play(m_RedButton, transform);
			ValidateInput(Buttons.RedButton);
			
			break;
			
		case "BlueButton":
		
			clickedObject.GetComponent<Renderer>().material.mainTexture = m_blueButtonN;
			_clickedColor = string.Empty;
			SingleTon<AudioManager>.Instance.Play(m_BlueButton, transform);
			ValidateInput(Buttons.BlueButton);
			
			break;
			
		case "GreenButton":
			
			clickedObject.GetComponent<Renderer>().material.mainTexture = m_greenButtonN;
			_clickedColor = string.Empty;
			SingleTon<AudioManager>.Instance.Play(m_GreenButton, transform);
			ValidateInput(Buttons.GreenButton);
			
			break;
			
		case "YellowButton":
			
			clickedObject.GetComponent<Renderer>().material.mainTexture = m_yellowButtonN;
			_clickedColor = string.Empty;
			SingleTon<AudioManager>.Instance.Play(m_YellowButton, transform);
			ValidateInput(Buttons.YellowButton);
			
			break;
			
		case "PinkButton":
			
			clickedObject.GetComponent<Renderer>().material.mainTexture = m_pinkButtonN;
			_clickedColor = string.Empty;
			SingleTon<AudioManager>.Instance.Play(m_PinkButton, transform);
			ValidateInput(Buttons.PinkButton);
			
			break;

		}
	}

	void ValidateInput(Buttons button)
	{
		if(_buttonList[_currPattern] == button)
		{
			_currPattern += 1;
			
			Debug.Log("CurrPattern " + _currPattern + " _maxNumOfPatterns " + _maxNumOfPatterns);
			
			if(_currPattern == _maxNumOfPatterns)
			{
				if(_maxNumOfPatterns < m_MaxNumPatterns)
				{
					_inputRight = true;
					_currPattern = 0;
				}
				else
				{
					_state = SS_GameStates.WinState;
				}
			}	
		}
		else
		{
			_state = SS_GameStates.LoseState;
		}
	}

}
