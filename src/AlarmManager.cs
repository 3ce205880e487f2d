using UnityEngine;
using GS;

/// <summary>
/// Alarm Manager Class to hande Alarm Modules in Levels
/// </summary>
public class AlarmManager : SingleTon<AlarmManager>
{
    #region Members
    /// <summary>
    /// To Whether the alarm is on or off
    /// </summary>
    public bool _alarmOn;
    /// <summary>
    /// Alarm On Time to stop the alarm
    /// </summary>
    public float m_AlarmOnTime = 10f;
    /// <summary>
    /// AI Spawner Reference
    /// </summary>
    public EnemySpawner m_AISpawner;
    /// <summary>
    /// Timer To Reset the Alarm
    /// </summary>
    float _timer;
    /// <summary>
    /// Audio Source Reference for the alarm
    /// </summary>
    AudioSource _alarmAudio;
    #endregion

    #region Get and Set
    /// <summary>
    /// GET AND SET Alarm Boolean
    /// </summary>
    public bool AlarmOn
    {
        get { return _alarmOn; }
        set { _alarmOn = value; }
    }
    #endregion

    #region Methods
    // Use this for initialization
    void Start()
    {
        if (GameObject.Find("AlarmSystems") != null)
        {
            _alarmAudio = GameObject.Find("AlarmSystems").GetComponent<AudioSource>();
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Without the alarm audio, the timer never runs and an active alarm is never reset.
        if (_alarmAudio != null)
        {
            _alarmAudio.mute = SingleTon<AudioManager>.Instance.MuteSFX;
        }
        else
        {
            return;
        }

        if (AlarmOn)
        {
            _alarmAudio.volume = 1f;
            _timer += Time.deltaTime;
            // With the default 10 s, the alarm stays on for 10 s, then silences and clears the
            // shared sighting position.
            if (_timer >= m_AlarmOnTime)
            {
                SingleTon<PlayerLastSighting>.Instance.m_Position = SingleTon<PlayerLastSighting>.Instance.m_ResetPos;
                _alarmAudio.volume = 0f;
                AlarmOn = false;
                _timer = 0f;
            }
        }
    }
    #endregion
}
