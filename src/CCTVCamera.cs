/*
 * Runs a security camera each unpaused frame from its CameraState: the moving state sweeps its
 * roll back and forth, the malfunctioning state repeatedly runs a coroutine that flickers and then
 * inverts it, and the on and off states force it shown or hidden. Shown means both the cone's
 * MeshRenderer and its trigger MeshCollider are enabled, a pair read and written through
 * IsCamEnabled and SwitchOnOrOffCam by Update and by every coroutine. Start caches the cone and
 * the starting state that ResetCCTVCamera restores; HackCamera leaves the camera static and
 * hidden.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// CCTV Camera Class
/// </summary>
public class CCTVCamera : MonoBehaviour 
{
    #region Enums
    /// <summary>
    /// Camera states 
    /// </summary>
    public enum CameraState
    {
        eCS_STATIC,
        eCS_MOVING,
        eCS_MALFUNCTIONING,
        sCS_ON,
        sCS_OFF,
    }
    #endregion
    #region Members
    /// <summary>
    /// in degrees
    /// </summary>
    public float m_RotationAngle = 30.0f;
    public float m_RotateSpeed = 10.0f;
    /// <summary>
    /// Camera state 
    /// </summary>
    public CameraState m_CameraState = CameraState.eCS_STATIC;
    /// <summary>
    /// Trigger Mesh Collider reference
    /// </summary>
    MeshCollider _camTrigger;
    /// <summary>
    /// Renderer Reference
    /// </summary>
    MeshRenderer _camRenderer;
    /// <summary>
    /// Malfunction time before switching back the camera
    /// </summary>
    public float m_CamMalFuncTime = 5.0f;
    /// <summary>
    /// Check a bool if camera is malfunctioning
    /// </summary>
    private bool _isMalFuncCamStarted = false;
    /// <summary>
    /// BAse Camera State Used for reseting the camera after hacking
    /// </summary>
    CameraState _baseState;
    /// <summary>
    /// Time till Player can be Detected
    /// </summary>
    public float m_PlayerDetectionTime;
    /// <summary>
    /// CCTV AUdio Source Reference
    /// </summary>
    [System.Serializable]
    public class CamSFX
    {
        #region Members
        public AudioClip m_MalFunctionSFX;
        #endregion
    }
    public CamSFX m_CameraSFX;
    [HideInInspector]
    public LevelDynamicsAudioContainer m_AudioFiles;
    /// <summary>
    /// CCTV Particle System Reference
    /// </summary>
    GameObject _camParticles;
    #endregion
    #region Methods
    void Start()
    {
        _camTrigger = transform.FindChild("Pivot/CamerCone01").GetComponent<MeshCollider>();
        _camRenderer = _camTrigger.GetComponent<MeshRenderer>();
        _baseState = m_CameraState;
        m_AudioFiles = LevelDynamicsAudioContainer.Instance;

        // Particles are searched among the parent's children, so they may sit on a sibling object;
        // when there are none, Update skips the particle toggle.
        if (transform.parent.GetComponentInChildren<ParticleSystem>() != null)
        {
            _camParticles = transform.parent.GetComponentInChildren<ParticleSystem>().gameObject;
        }
    }

    void OnEnable()
    {
        _isMalFuncCamStarted = false;
    }

    void Update()
    {
        if (HUD3D._isGamePaused)
        {
            return;
        }

        if(IsCamEnabled())
        {
            SingleTon<AudioManager>.Instance.PlayContinuously(m_AudioFiles.m_CCTVActive, transform);
        }

        if (_camParticles != null)
        {
            _camParticles.SetActive(IsCamEnabled());
        }

        switch (m_CameraState)
        {
            case CameraState.eCS_STATIC:
                break;
            case CameraState.eCS_MOVING:
                // PingPong over twice the angle, minus the angle, gives a roll in [-angle, angle]
                // while pitch and yaw are kept; with 30 degrees and speed 10 the roll is -30 at 0
                // s, 0 at 3 s, 30 at 6 s and 0 again at 9 s.
                transform.rotation= Quaternion.Euler(transform.rotation.eulerAngles.x, transform.eulerAngles.y, Mathf.PingPong(Time.time * m_RotateSpeed, m_RotationAngle * 2f) - m_RotationAngle);
                break;
            case CameraState.eCS_MALFUNCTIONING:
                // The flag stops a new coroutine from starting every frame; MalFunctionCam clears
                // it after its wait, so the cycle repeats while the state stays malfunctioning.
                // OnEnable also clears it, because OnDisable stops the coroutine before it can.
                if (!_isMalFuncCamStarted)
                {
                    StartCoroutine("MalFunctionCam", m_CamMalFuncTime);
                    _isMalFuncCamStarted = true;
                }
                break;
            case CameraState.sCS_ON:
                SwitchOnOrOffCam(true);
                break;
            case CameraState.sCS_OFF:
                SwitchOnOrOffCam(false);
                break;
        }
    }

    void SwitchOnOrOffCam(bool val)
    {
        _camRenderer.enabled = val;
        _camTrigger.enabled = val;
    }

    bool IsCamEnabled()
    {
        return (_camRenderer.enabled && _camTrigger.enabled);
    }

    IEnumerator MalFunctionCam(float malFuncTime)
    {
        bool currentState = IsCamEnabled();
        // Flickering toggles the camera an unpredictable number of times, so the final visibility
        // is set afterwards from the state read before it began.
        yield return StartCoroutine("FlickerCam", 0.3f);
        
        SwitchOnOrOffCam(!currentState);
        yield return new WaitForSeconds(malFuncTime);
        _isMalFuncCamStarted = false; 
    }

    public IEnumerator HackCamera()
    {
        yield return StartCoroutine("FlickerCam", Random.Range(0.1f, 0.2f));
        Debug.Log("Cameras getting hacked");
        m_CameraState = CameraState.eCS_STATIC;
        SwitchOnOrOffCam(false);

        // Finds the active player through the group object, then sets a progress flag only when
        // that player's object has one particular name.
        GameObject player = GameObject.Find("Players").GetComponent<PlayerGroup>().m_ActivePlayer;

        if (player.name == "Player_Vivan")
        {
            GameObject.Find("ProgressManager").GetComponent<ProgressManager>()._VivaanHack = true;
        }
    }

    IEnumerator FlickerCam(float time)
    {
        // Each pass lowers time by one frame's delta, waits a tenth of what remains, toggles
        // visibility and waits a frame, so the waits shrink as time runs down; from 0.3 with 0.016
        // s frames, the first wait is about 0.028 s.
        while (time > 0f)
        {
            if(Camera.main != null)
            {
                Vector3 relPos = Camera.main.transform.position - transform.position;
                // The flicker sound plays only when the main camera lies within 5 units of this
                // camera along the main camera's up axis.
                float pitch = Vector3.Dot(Camera.main.transform.up, relPos);

                if (pitch > -5f && pitch < 5f)
                {
                    SingleTon<AudioManager>.Instance.Play(m_AudioFiles.m_CCTVFlicker, transform);
                }
            }   
            time -= Time.deltaTime;
            yield return new WaitForSeconds(time / 10f);
            SwitchOnOrOffCam(!IsCamEnabled());
            yield return null;
        }
    }

    public void ResetCCTVCamera()
    {
        m_CameraState = _baseState;
        GetComponentInChildren<CCTVPlaeyrDetection>().GetComponent<Renderer>().material = GetComponentInChildren<CCTVPlaeyrDetection>().m_Materials[0];
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }
    #endregion
}
