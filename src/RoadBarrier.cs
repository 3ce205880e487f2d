/*
 * Once m_StartDelay seconds of unpaused time pass, sets the child handle's local x rotation each
 * frame from Auto.Wave(m_Time, 0, 90), keeping its y and z.
 */
using UnityEngine;

public class RoadBarrier : MonoBehaviour {

    public float m_Time;
    public float m_StartDelay;

    Transform _barrierHandle;
    float _startTimer;

	void Start () {
	    _barrierHandle = transform.FindChild("RoadBarrier_Handle");
	}
	
	void Update () {
        if (HUD3D._isGamePaused) return;
        if (_startTimer < m_StartDelay)
        {
            _startTimer += Time.deltaTime;
            return;
        }
        float rotationAmt = Auto.Wave(m_Time, 0f, 90f);
        _barrierHandle.localRotation = Quaternion.Euler(new Vector3(rotationAmt, _barrierHandle.localRotation.eulerAngles.y, _barrierHandle.localRotation.eulerAngles.z));
	}
}
