using UnityEngine;

/// <summary>
/// The level's sound clips for doors, traps and cameras, set in the inspector on one scene object.
/// </summary>
public class LevelDynamicsAudioContainer : MonoBehaviour
{
	private static LevelDynamicsAudioContainer _instance;

	public static LevelDynamicsAudioContainer Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType<LevelDynamicsAudioContainer>();
			}
			return _instance;
		}
	}

	public AudioClip m_DoorLockPicked;
	public AudioClip m_OpenDoor;
	public AudioClip m_OpenShutterDoor;
	public AudioClip m_CloseShutterDoor;
	public AudioClip m_BarrelRoll;
	public AudioClip m_BarrelFall;
	public AudioClip m_HangingChandelier;
	public AudioClip m_HangingCrate;
	public AudioClip m_FlameBurst;
	public AudioClip m_FlickeringLights;
	public AudioClip m_CCTVActive;
	public AudioClip m_CCTVFlicker;
	public AudioClip m_CCTVAlert;
}
