/*
 * Scrolls credit text loaded from two text resources. After a three-second delay the object moves
 * a small step each frame and wraps back once past the end, while holding the mouse button pauses
 * it.
 */
using UnityEngine;
using System.Collections;

public class Credits : MonoBehaviour {
	public bool _PauseCredits = false;
	private int _MaxScroll;
	public bool m_Start = false;
	private Vector3 _TempPos;

	private TextAsset _CreditHeadings;
	private TextAsset _CreditNames;

	public TextMesh m_CreditHeadings;
	public TextMesh m_CreditNames;

	void OnEnable()
	{
		// Every enable puts the credits back at local z 0.6 and unpaused.
		Vector3 tempPos = this.gameObject.transform.localPosition;
		tempPos.z = 0.6f;
		this.gameObject.transform.localPosition = tempPos;
		_PauseCredits = false;
	}

	// Use this for initialization
	void Start () {

		m_Start = false;
		Vector3 tempPos = this.gameObject.transform.localPosition;
		tempPos.z = 0.6f;
		this.gameObject.transform.localPosition = tempPos;

		// Start runs only once, so this delay before scrolling applies only to the first enable.
		StartCoroutine(this.SetCredits(3.0f));

		_CreditHeadings = Resources.Load ("CreditHeadings") as TextAsset;
		m_CreditHeadings.text = _CreditHeadings.text;
		
		_CreditNames = Resources.Load ("CreditsNames") as TextAsset;
		m_CreditNames.text = _CreditNames.text;
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			_PauseCredits = true;
		}
		if(Input.GetMouseButtonUp(0))
		{
			_PauseCredits = false;
		}

		if(m_Start)
		{
		
		// Past local z 26.9664 the credits jump back to z -4.7 and scroll through again.
		if(this.gameObject.transform.localPosition.z >= 26.9664f)
		{
				
			_TempPos = this.gameObject.transform.localPosition;
			_TempPos.z = -4.7f;
			this.gameObject.transform.localPosition = _TempPos;
		}
		
			
		if(!_PauseCredits)
		{
			// A fixed step per frame, so scroll speed follows the frame rate.
			this.gameObject.transform.Translate(0,0.003f,0);
		}

		}
	}
	public IEnumerator SetCredits(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		m_Start = true;
	}
}
