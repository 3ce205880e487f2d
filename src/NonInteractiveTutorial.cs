/*
 * Shows a modal text popup over a dimmed backdrop and pauses play until the player taps its OK
 * button. ShowMessage and its overloads fill in the title and body, optionally word-wrap the body
 * through FormatString, set HUD3D._isGamePaused, and start the Display coroutine to slide the box
 * into view. Each frame CheckInput raycasts mouse presses from m_Camera: a press on the OK button
 * swaps its material, and a release over it shows a banner ad and starts the slide-out. At the end
 * of the slide-out the text is cleared, the box and backdrop are hidden and the pause flag is
 * cleared. Start must run before any ShowMessage call, because the other methods use the child
 * objects it looks up.
 */
using UnityEngine;
using System.Collections;

public class NonInteractiveTutorial : SingleTon<NonInteractiveTutorial> 
{
	public GameObject m_BlackLayer;
	public GameObject m_TutorialBox;
	private TextMesh _tutorialTextMesh;

    private TextMesh _popUpTitle;

	private Vector3 _basePos;

    public int m_MaxNoOfCharsPerLine = 20;
    private string _result = string.Empty;

	public Camera m_Camera;
	public Material[] m_ButtonMat;

	private GameObject _okButton;
	
    private int _charCount;
    private string[] _words;

	private Ray _ray;
	private RaycastHit _hit;

    private ComicPanelManager _comicPanelObj;

	void Start () 
	{
        m_BlackLayer = GlobalHelper.FindChildGameObject(transform, "BlackBG", true);
		m_TutorialBox = GlobalHelper.FindChildGameObject(transform, "Tutorial_BG", true);
		_tutorialTextMesh = GlobalHelper.FindChildGameObject(transform, "TutorialTextMesh", true).GetComponent<TextMesh>();
		_okButton = GlobalHelper.FindChildGameObject(transform, "Tutorial_OK_Button", true);
        _popUpTitle = GlobalHelper.FindChildGameObject(transform, "Title", true).GetComponent<TextMesh>();
		_basePos = m_TutorialBox.transform.position;
        _comicPanelObj = FindObjectOfType<ComicPanelManager>();
	}

	/// <summary>
	/// The message is put into the TextMesh before FormatString runs, because FormatString writes
	/// each partial result back into that same TextMesh. The one-argument overload passes an empty
	/// title.
	/// </summary>
	public void ShowMessage(string msg, string title, bool autoFormat)
	{
		m_TutorialBox.SetActive(true);
		_tutorialTextMesh.text = msg;
		m_BlackLayer.SetActive(true);
        _popUpTitle.text = title;
        if (autoFormat)
            FormatString(_tutorialTextMesh.text);
        else
            _tutorialTextMesh.text = msg;
		
		// This class clears the flag when a hide animation in Display ends, so play stays paused
		// while the box is shown.
		HUD3D._isGamePaused = true;
		StartCoroutine(Display(true, 0.5f));
	}

	public void ShowMessage(string msg)
	{
		ShowMessage(msg, string.Empty, true);
	}

    public void ShowMessageWithTitle(string msg, string title)
    {
        ShowMessage(msg, title, true);
    }

    public void ShowMessageWithTitle(string msg, string title, bool autoFormat)
    {
        ShowMessage(msg, title, autoFormat);
    }

	public void DisappearMessage()
	{
		StartCoroutine(Display(false, 0.5f));
	}

	void Update () 
	{
		CheckInput();
	}

	void CheckInput()
	{
        // Presses are ignored while the ComicPanelManager found in Start is active and enabled.
        if (_comicPanelObj != null && _comicPanelObj.isActiveAndEnabled) return;

      	if (Input.GetMouseButtonDown(0))
		{
			_ray = m_Camera.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(_ray, out _hit))
			{
				if (_hit.collider.name.Contains(_okButton.name))
		    	{
		    		// Index 1 is the pressed look and index 0 the normal one, so m_ButtonMat needs
		    		// at least two entries.
		    		_hit.collider.GetComponent<Renderer>().material = m_ButtonMat[1];
		    	}
			}
		}
		else if(Input.GetMouseButtonUp(0))
		{
			// Any release restores the normal material, even a release away from the button, so
			// dragging off the button cancels the pressed look.
			if(_okButton.GetComponent<Renderer>().material != m_ButtonMat[0])
			{
				_okButton.GetComponent<Renderer>().material = m_ButtonMat[0];
			}
			
			_ray = m_Camera.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(_ray, out _hit))
			{
				if (_hit.collider.name.Contains(_okButton.name))
		    	{
                    // The match uses Contains, so any collider whose name includes the OK button's
                    // name also dismisses the popup.
                    StartBannerAds();
		    		DisappearMessage();
		    	}
			}
		}
	}

	void StartBannerAds()
	{
		Privador.Ads.Instance.ShowBanner();
	}	

    System.Collections.IEnumerator Display(bool show, float time)
	{
		Vector3 originalPos = m_TutorialBox.transform.localPosition;
        // Showing slides local Y to 0 and hiding slides it to -30, keeping X and Z. With time 0.5
        // the rate is 2, so at 60 frames a second the slide takes about 30 frames.
        Vector3 targetPos = new Vector3(m_TutorialBox.transform.localPosition.x, 0, m_TutorialBox.transform.localPosition.z);
        if (!show) targetPos = new Vector3(m_TutorialBox.transform.localPosition.x, -30, m_TutorialBox.transform.localPosition.z);
		float t = 0;
		float rate = 1f / time;

		while (t <= 1)
		{
			t += Time.deltaTime * rate;
			
            m_TutorialBox.transform.localPosition = Vector3.Lerp(originalPos, targetPos, t);

            yield return null;
		}

		// The loop ends with t just past 1, so the box is set exactly on the target here.
		m_TutorialBox.transform.localPosition = targetPos;
		
		if(!show)
		{
			_tutorialTextMesh.text = string.Empty;
			
			m_TutorialBox.SetActive(false);
			m_BlackLayer.SetActive(false);
			HUD3D._isGamePaused = false;
		}
	}
	
	/// <summary>
	/// Wraps text on spaces. The first word starts a running count at its length; each word after
	/// it adds its length plus 1. Once the count goes past m_MaxNoOfCharsPerLine, that word starts
	/// a new line and the count restarts at its length.
	/// </summary>
	void FormatString(string str)
	    {
	        _charCount = 0;
	        _words = str.Split(new char[] { ' ' });
	        _result = string.Empty;
	        for (int i = 0; i < _words.Length; i++)
	        {
	            string wordString = _words[i].Trim();
	            if (i == 0)
	            {
	                _result = _words[0];
	                _charCount = wordString.Length;
	                _tutorialTextMesh.text = _result;
	            }
	            if (i > 0)
	            {
	                // The +1 counts the joining space. With a limit of 20, "Press the jump button
	                // now" counts 5, 9 and 14, reaches 21 at "button" and wraps there, restarts at
	                // 6 and ends at 10 after "now".
	                _charCount += wordString.Length + 1;
	                if (_charCount <= m_MaxNoOfCharsPerLine)
	                {
	                    _result += " " + wordString;
	                }
	                else
	                {
	                    // The wrapped word starts the new line's count, so with a limit of 20 a
	                    // 10-letter word that wraps lets 10 more characters follow it.
	                    _charCount = wordString.Length;
	                    _result += "\n" + wordString;
	                }
	                _tutorialTextMesh.text = _result;
	            }
	        }
	    }

}
