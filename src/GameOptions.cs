/*
 * Drives the sound options screen. Mouse presses are raycast from the main camera onto the SFX,
 * music and credits buttons: a press shows a highlighted texture and a release toggles. The on/off
 * state lives in static flags, so it outlasts this component. Each toggle updates the flag, the
 * AudioManager mute and a saved 0/1 value under SFX or MUSIC, which Start reads back.
 */
using UnityEngine;

public class GameOptions : MonoBehaviour {
	
	private Vector3 _TouchPosition;
	private string _ObjName;
	public Camera m_MainCam;
	
	
	//Sounds
	private static bool m_SfxOnS = true;
	private static bool m_MusicOnS = true; 
	
	public Texture m_OnH;
	public Texture m_OffH;
	public Texture m_CreditsH;
	
	public Texture m_OnN;
	public Texture m_OffN;
	public Texture m_CreditsN;

	public AudioClip m_SelectClip;
	// Use this for initialization
	void Start () 
	{
		// On a first run both sounds are forced on. Afterwards saved values are restored, and a
		// missing key leaves that flag and its button unchanged.
		if(SingleTon<SaveManager>.Instance.GetInt("PlayedBefore") == 0)
		{
			m_SfxOnS = true;
			m_MusicOnS = true;
			
			SingleTon<AudioManager>.Instance.MuteSFX = false;
			SingleTon<AudioManager>.Instance.MuteMusic = false;

			GameObject.Find("SFXOnOff").GetComponent<Renderer>().material.mainTexture = m_OnN;
			GameObject.Find ("MusicOnOff").GetComponent<Renderer>().material.mainTexture = m_OnN;
		}
		else
		{
			if(SingleTon<SaveManager>.Instance.HasKey("SFX"))
			{
				if(SingleTon<SaveManager>.Instance.GetInt("SFX") == 0)
				{
					m_SfxOnS = false;
					SingleTon<AudioManager>.Instance.MuteSFX = true;
					GameObject.Find("SFXOnOff").GetComponent<Renderer>().material.mainTexture = m_OffN;
				}
				else
				{
					m_SfxOnS = true;
					SingleTon<AudioManager>.Instance.MuteSFX = false;
					GameObject.Find("SFXOnOff").GetComponent<Renderer>().material.mainTexture = m_OnN;
				}
			}
			
			if(SingleTon<SaveManager>.Instance.HasKey("MUSIC"))
			{
				if(SingleTon<SaveManager>.Instance.GetInt("MUSIC") == 0)
				{
					m_MusicOnS = false;
					SingleTon<AudioManager>.Instance.MuteMusic = true;
					GameObject.Find ("MusicOnOff").GetComponent<Renderer>().material.mainTexture = m_OffN;
					
				}
				else
				{
					m_MusicOnS = true;
					SingleTon<AudioManager>.Instance.MuteMusic = false;
					GameObject.Find ("MusicOnOff").GetComponent<Renderer>().material.mainTexture = m_OnN;
				}
				
			}
		}
		
		// Written after the check, so only the first Start counts as a first run.
		SingleTon<SaveManager>.Instance.SetInt("PlayedBefore",1);
	}

	// Update is called once per frame
	void Update () 
	{
		// Because of the else, a press and a release in the same frame handle only the press.
		if(Input.GetMouseButtonDown(0))
        {
			_TouchPosition = Input.mousePosition;
			HandleMouseDown(_TouchPosition);
        }
        else if(Input.GetMouseButtonUp(0))
        {
			_TouchPosition = Input.mousePosition;
			HandleMouseUp(_TouchPosition);
		}
	}

    private void HandleMouseDown(Vector3 touchPos)
	{
		Ray ray = m_MainCam.ScreenPointToRay(touchPos);
		RaycastHit hit;
		if(Physics.Raycast(ray.origin,ray.direction,out hit))
		{
			_ObjName = hit.collider.name;
			GameObject o = hit.collider.gameObject;
			
			switch(_ObjName)
			{
			case "SFXOnOff":
				SingleTon<AudioManager>.Instance.Play(m_SelectClip,this.transform);
				// The highlight keeps the current state's image, on or off, until release.
				if(m_SfxOnS)
				{
					o.GetComponent<Renderer>().material.mainTexture = m_OnH;
				}
				else
				{
					o.GetComponent<Renderer>().material.mainTexture = m_OffH;
				}
				break;
			case "MusicOnOff":
				SingleTon<AudioManager>.Instance.Play(m_SelectClip,this.transform);
				if(m_MusicOnS)
				{
					o.GetComponent<Renderer>().material.mainTexture = m_OnH;
				}
				else
				{
					o.GetComponent<Renderer>().material.mainTexture = m_OffH;
				}
				break;
			case "CreditsBtn":
				SingleTon<AudioManager>.Instance.Play(m_SelectClip,this.transform);
				o.GetComponent<Renderer>().material.mainTexture = m_CreditsH;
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
			GameObject o = hit.collider.gameObject;
			
			switch(_ObjName)
			{
			case "SFXOnOff":
				// A release flips the state: for example, with SFX on, the button shows off,
				// effects are muted and 0 is saved.
				if(m_SfxOnS)
				{
					o.GetComponent<Renderer>().material.mainTexture = m_OffN;
					
					SingleTon<AudioManager>.Instance.MuteSFX = true;
					m_SfxOnS = false;
					SingleTon<SaveManager>.Instance.SetInt("SFX",0);
				}
				else
				{
					o.GetComponent<Renderer>().material.mainTexture = m_OnN;
					SingleTon<AudioManager>.Instance.MuteSFX = false;
					m_SfxOnS = true;
					SingleTon<SaveManager>.Instance.SetInt("SFX",1);
				}
				break;
			case "MusicOnOff":
				if(m_MusicOnS)
				{
					o.GetComponent<Renderer>().material.mainTexture = m_OffN;

					
					SingleTon<AudioManager>.Instance.MuteMusic= true;
					m_MusicOnS = false;
					SingleTon<SaveManager>.Instance.SetInt("MUSIC",0);
				}
				else
				{
					o.GetComponent<Renderer>().material.mainTexture = m_OnN;
					SingleTon<AudioManager>.Instance.MuteMusic= false;
					m_MusicOnS = true;
					SingleTon<SaveManager>.Instance.SetInt("MUSIC",1);
				}
				break;
			case "CreditsBtn":
				o.GetComponent<Renderer>().material.mainTexture = m_CreditsN;
				break;
			
			}
		}
	}
}
