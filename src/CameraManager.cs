using UnityEngine;

/// <summary>
/// On the main camera: follows the active player (SetTarget, sent by the HUD) at m_CamOffset, adds
/// m_CombatCamOffset while the player is in combat or a combat zone forces it, and shakes on hits.
/// </summary>
public class CameraManager : MonoBehaviour
{
	public enum CameraState
	{
		eCS_FOLLOWING,
		eCS_FIRSTPERSON		// held still on the shooting range until it sets eCS_FOLLOWING again
	}

	public Vector3 m_CamOffset = new Vector3(0f, 2f, 12f);
	public Vector3 m_CombatCamOffset = new Vector3(0f, 0f, 3f);
	public float m_FollowSpeed = 5.0f;

	/// <summary>
	/// Holds the combat offset whatever the player does (combat zones, barrel rain).
	/// </summary>
	public bool SetCombatModeForcefully { get; set; }

	private CameraState _camState = CameraState.eCS_FOLLOWING;
	private GameObject _target;
	private Vector3 _followPos;
	private float _shakeStrength;
	private float _shakeTime;
	private ShootingRangeManager _shootingRange;

	public void SetTarget(GameObject target)
	{
		_target = target;
	}

	public void SetCamState(CameraState state)
	{
		_camState = state;
	}

	public void ShakeCamera(float strength, float duration)
	{
		_shakeStrength = strength;
		_shakeTime = duration;
	}

	/// <summary>
	/// Jumps straight to the target, e.g. after a teleport, instead of gliding there.
	/// </summary>
	public void SpawnCameraAtTargetPos()
	{
		_followPos = GetTargetPos();
		transform.position = _followPos;
	}

	void Start()
	{
		_followPos = transform.position;
		_shootingRange = FindObjectOfType<ShootingRangeManager>();
	}

	void LateUpdate()
	{
		switch(_camState)
		{
			case CameraState.eCS_FOLLOWING:
				// The followed player walking into the range's "FirstPersonCamTrigger" starts the shooting range.
				if(_shootingRange != null && !_shootingRange.StartMiniGame && _target != null
					&& _shootingRange.m_TriggerToActivateGame.GetComponent<BoxCollider>().bounds.Intersects(_target.GetComponent<CharacterController>().bounds))
				{
					_camState = CameraState.eCS_FIRSTPERSON;
					_shootingRange.StartMiniGame = true;
				}
				if(_target != null)
				{
					_followPos = Vector3.Lerp(_followPos, GetTargetPos(), Time.deltaTime * m_FollowSpeed);
				}
				transform.position = _followPos;
				break;
		}

		if(_shakeTime > 0f)
		{
			_shakeTime -= Time.deltaTime;
			transform.position = _followPos + Random.insideUnitSphere * _shakeStrength;
		}
	}

	Vector3 GetTargetPos()
	{
		Vector3 pos = _target.transform.position + m_CamOffset;
		if(SetCombatModeForcefully || _target.GetComponentInChildren<Animator>().GetBool("isInCombat"))
		{
			pos += m_CombatCamOffset;
		}
		return pos;
	}
}
