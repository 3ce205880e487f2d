/*
 * Blinks a child flame object: a timer grows each frame, and every m_Time seconds the object
 * holding the first child DamageMaker is switched on or off, so m_Time 2 gives two seconds on and
 * two off. The burst sound plays once, the first time the flame is seen active.
 */
using UnityEngine;

public class GasFireActivatorAndDeActivator : MonoBehaviour {
    public float m_Time;
    private float _timer;
    private GameObject _flameThrower;
    private bool _audioOnlyOnce;
	// Use this for initialization
	void Start () 
    {
        _flameThrower = GetComponentInChildren<DamageMaker>().gameObject;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (_flameThrower.activeSelf && !_audioOnlyOnce)
        {
            SingleTon<AudioManager>.Instance.Play(LevelDynamicsAudioContainer.Instance.m_FlameBurst, transform);
            _audioOnlyOnce = true;
        }
        _timer += Time.deltaTime;
        if (_timer >= m_Time)
        {
            _flameThrower.SetActive(!_flameThrower.activeSelf);
            _timer = 0;
        }
	}
}
