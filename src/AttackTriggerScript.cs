using UnityEngine;
using GS;


public class AttackTriggerScript : MonoBehaviour {

	public AudioClip m_attackAudio;

	private GameObject _player;

	private PlayerAnimatorHashIDs _playerAnimIds;
	// Use this for initialization
	void Start () 
	{
		// Takes the first active character, checking the six character tags in order; only the
		// attacking character is active when its hitbox first starts. One must exist by Start,
		// because the parent lookup below dereferences _player.
		_player = GameObject.FindGameObjectWithTag("Player_SELLERO");
		if (_player == null) {
			_player = GameObject.FindGameObjectWithTag ("Player_Boman");
				}
		if (_player == null) {
			_player = GameObject.FindGameObjectWithTag ("Player_Vivan");
		}
		if (_player == null) {
			_player = GameObject.FindGameObjectWithTag ("Player_Sonu");
		}
		if (_player == null) {
						_player = GameObject.FindGameObjectWithTag ("Player_Deepika");
				}
		if (_player == null) {
						_player = GameObject.FindGameObjectWithTag ("Player_Abishek");
				}
		// The hash IDs sit on the tagged object's parent.
		_playerAnimIds = _player.transform.parent.gameObject.GetComponent<PlayerAnimatorHashIDs> ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The zone only lives during an attack and switches itself off once the player leaves the
		// attacking state.
		if (_player.GetComponent<Player> ().GetPlayerStateMachine ().StateID!=(uint)Player_SELLERO_States.Attack) {
						this.gameObject.SetActive (false);
				}
	}

	void PlayPunchAudio() 
	{
		GlobalHelper.PlayAudioClipIfNotPlaying (this.transform, m_attackAudio);
	}

	public AttackPart GetAttackPart()
	{
		// Any state other than attacks 1 to 6 falls through to FACE_CENTER.
		AttackPart atPart = AttackPart.FACE_CENTER;
		
		if ( _player.GetComponent<Player> ().GetCurrentAnimState () == _playerAnimIds.States.m_Attack1) {
			// Attacks 1 and 4 mirror each other. A y angle of 90 (to the nearest degree) picks one
			// side, and any other angle picks the opposite side.
			if(Mathf.RoundToInt(_player.transform.rotation.eulerAngles.y) == 90)
			{
				atPart = AttackPart.FACE_LEFT;
			}
			else
			{
				atPart = AttackPart.FACE_RIGHT;
			}
		}
		else if ( _player.GetComponent<Player> ().GetCurrentAnimState () == _playerAnimIds.States.m_Attack2) {
			atPart = AttackPart.FACE_CENTER;
		}
		else if ( _player.GetComponent<Player> ().GetCurrentAnimState () == _playerAnimIds.States.m_Attack3) {
			atPart = AttackPart.STOMACH;
		}
		else if ( _player.GetComponent<Player> ().GetCurrentAnimState () == _playerAnimIds.States.m_Attack4) {
			if(Mathf.RoundToInt(_player.transform.rotation.eulerAngles.y) == 90)
			{
				atPart = AttackPart.FACE_RIGHT;
			}
			else
			{
				atPart = AttackPart.FACE_LEFT;
			}
		}
		else if ( _player.GetComponent<Player> ().GetCurrentAnimState () == _playerAnimIds.States.m_Attack5) {
			atPart = AttackPart.FACE_CENTER;
		}
		else if ( _player.GetComponent<Player> ().GetCurrentAnimState () == _playerAnimIds.States.m_Attack6) {
			atPart = AttackPart.STOMACH;
		}
		
		return atPart;
	}
}
