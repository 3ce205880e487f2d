using UnityEngine;
using System.Collections;

/// <summary>
/// One light of the stop-the-light game: it slides to and fro along its local x axis, m_Distance
/// each side of where it starts, until StopMoving. It is safe when it stops over m_SafeZone.
/// </summary>
public class LightMover : MonoBehaviour
{
	public Transform m_SafeZone;
	public float m_SafeZoneWidth = 0.5f;
	public float m_Distance = 2f;
	public float m_Speed = 2f;

	private bool _isMoving;
	private bool _hasStartPos;
	private Vector3 _startPos;
	private float _startTime;

	public IEnumerator StartMoving()
	{
		if(!_hasStartPos)
		{
			_startPos = transform.localPosition;
			_hasStartPos = true;
		}
		_isMoving = true;
		// Kept in a field, so a second call while moving (StopTheLightGame starts the first light from
		// both OnEnable and Start) only restarts the swing instead of fighting the first one.
		_startTime = Time.time;

		while(_isMoving)
		{
			// PingPong from the left end, so the light starts at -m_Distance and swings to +m_Distance.
			float x = Mathf.PingPong((Time.time - _startTime) * m_Speed, m_Distance * 2f) - m_Distance;
			transform.localPosition = _startPos + new Vector3(x, 0, 0);
			yield return null;
		}
	}

	public void StopMoving()
	{
		_isMoving = false;
	}

	public bool IsLightInSafeZone()
	{
		return Mathf.Abs(transform.position.x - m_SafeZone.position.x) <= m_SafeZoneWidth * 0.5f;
	}
}
