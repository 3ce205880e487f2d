using UnityEngine;

public class CCTVPlaeyrDetection : MonoBehaviour {

    private CCTVCamera _ccTVCamera;
    private float _timer;
    private CCTVCamera.CameraState _camPrevState;
    private PlayerLastSighting _globalPlayerSighting;
   
    [Header("Provide Normal and detectoion materials for cone.")]
    public Material[] m_Materials = new Material[2];
	// Use this for initialization
	void Start () 
    {
        m_Materials = new Material[2];

        // The cone object sits two levels below the CCTVCamera, so the camera is taken from the
        // grandparent.
        _ccTVCamera = transform.parent.parent.GetComponent<CCTVCamera>();
        // Captured once here; leaving the cone always restores this starting state, not the state
        // just before detection.
        _camPrevState = _ccTVCamera.m_CameraState;
        _globalPlayerSighting = SingleTon<PlayerLastSighting>.Instance;
        m_Materials[0] = Resources.Load("Materials/CCTV_Normal") as Material;
        m_Materials[1] = Resources.Load("Materials/CCTV_Detected") as Material;
        GetComponent<Renderer>().material = m_Materials[0];
	}

    /// <summary>
    /// While player stays in the assigned trigger
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        // Only the player's CharacterController counts, so other colliders on a player do not trip
        // the cone.
        if (other.tag.Contains("Player") && other is CharacterController)
        {
            //Stop the camera movement at once
            if (_ccTVCamera.m_CameraState == CCTVCamera.CameraState.eCS_MOVING)
            {
                _ccTVCamera.m_CameraState = CCTVCamera.CameraState.eCS_STATIC;
            }

            // Aims two units along the player's up axis, above the pivot, rather than at the feet.
            Vector3 rayDirection = other.transform.position + other.transform.up * 2.0f - _ccTVCamera.transform.position;
            Debug.DrawRay(_ccTVCamera.transform.position,rayDirection);

            RaycastHit hit;
            // Being inside the cone is not enough: the alarm needs the first thing hit by the ray
            // to be the player, so walls block sight.
            if (Physics.Raycast(_ccTVCamera.transform.position, rayDirection, out hit))
            {
                if (hit.transform.tag.Contains("Player") && hit.collider is CharacterController)
                {
                    //The player is in direct sight, so raise the Alarm right away
                    if (!SingleTon<AlarmManager>.Instance.AlarmOn)
                    {
                        SingleTon<AlarmManager>.Instance.AlarmOn = true;
                    }
                    // The camera that saw the player last decides which spawner the alarm uses.
                    SingleTon<AlarmManager>.Instance.m_AISpawner = _ccTVCamera.GetComponent<EnemySpawner>();

                    //Keep updating and storing the players last known position.
                    _globalPlayerSighting.m_Position = hit.transform.position;
                    // This runs on every physics step while the player stays in the cone, so the
                    // check keeps each player listed once.
                    if (!_globalPlayerSighting.m_PlayersSighted.Contains(hit.transform))
                    {
                        _globalPlayerSighting.m_PlayersSighted.Add(hit.transform);
                    }

                    //Switch Materials for cone
                    GetComponent<Renderer>().material = m_Materials[1];

                    SingleTon<AudioManager>.Instance.Play(_ccTVCamera.m_AudioFiles.m_CCTVAlert, transform);

                    //Progress Manager
                    GameObject.Find("ProgressManager").GetComponent<ProgressManager>()._CameraDetected = true;
                }
            }
        }
    }

    /// <summary>
    /// This is to make the camera return to its last state
    /// when the player leaves the cone.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.tag.Contains("Player") && other is CharacterController)
        {
            _timer = 0.0f;
            _ccTVCamera.m_CameraState = _camPrevState;
            GetComponent<Renderer>().material = m_Materials[0];
            // The alert is looked up by "Audio" plus the clip name, and destroying it silences the
            // alert.
            GameObject alertAudio = GameObject.Find("Audio" + _ccTVCamera.m_AudioFiles.m_CCTVAlert.name);
            if (alertAudio != null)
            {
                Destroy(alertAudio); 
            }
        }
    }
}
