using UnityEngine;

/// <summary>
/// The area in front of a locked door, a wall to bomb or a device to hack. While the player stands
/// in it the player is told each frame (Player.SetObsTriggerVal), and the tappable symbol (a child
/// named Symbol1, Symbol2 or HackSymbol) pulses; holding it for the character's time unlocks what
/// the area guards.
/// </summary>
public class DisableAreaTrigger : MonoBehaviour
{
	/// <summary>
	/// "Door", "Wall" or "Hack", as Player.SetObsTriggerVal expects.
	/// </summary>
	public string m_ObstacleType = "Door";
	/// <summary>
	/// What opens: a door gets DoorOpening's Unlock, a CCTV camera is hacked, a wall or another hacked
	/// device is switched off.
	/// </summary>
	public GameObject m_Obstacle;
	public Transform m_Symbol;

	private bool _animate;
	private bool _unlocked;
	private Vector3 _symbolScale;

	void Start()
	{
		_symbolScale = m_Symbol.localScale;
	}

	void Update()
	{
		// A pulsing symbol asks the player to hold it.
		if(_animate)
		{
			m_Symbol.localScale = _symbolScale * (1.0f + 0.1f * Mathf.Sin(Time.time * 8.0f));
		}
	}

	void OnTriggerStay(Collider other)
	{
		if(!_unlocked && other.tag.Contains("Player") && other is CharacterController)
		{
			other.GetComponent<GS.Player>().SetObsTriggerVal(m_ObstacleType, gameObject);
		}
	}

	/// <summary>
	/// fill is the part of the symbol still shown: 1 when untouched, down to 0 as the hold runs out.
	/// </summary>
	public void SetAnimateSymbol(bool animate, float fill)
	{
		_animate = animate;
		m_Symbol.localScale = _symbolScale;
		m_Symbol.GetComponent<Renderer>().material.SetFloat("_Cutoff", 1.0f - fill);
	}

	public void Unlock()
	{
		_unlocked = true;
		_animate = false;
		m_Symbol.gameObject.SetActive(false);
		if(m_ObstacleType == "Door")
		{
			m_Obstacle.SendMessage("Unlock");
		}
		else if(m_Obstacle.GetComponent<CCTVCamera>() != null)
		{
			// A hacked camera flickers and goes dark (CCTVCamera.HackCamera).
			m_Obstacle.GetComponent<CCTVCamera>().StartCoroutine("HackCamera");
		}
		else
		{
			m_Obstacle.SetActive(false);
		}
	}
}
