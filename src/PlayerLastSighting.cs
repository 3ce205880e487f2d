/*
 * Holds the player's last sighted position, with the far-off m_ResetPos meaning no sighting, and
 * switches the background music to match.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerLastSighting :  SingleTon<PlayerLastSighting> {

    public Vector3 m_Position = new Vector3(1000, 1000, 1000);
    public Vector3 m_ResetPos = new Vector3(1000, 1000, 1000);

    public List<Transform> m_PlayersSighted = new List<Transform>();

    AudioSource _mainAudio;
    AudioSource _panicAudio;

	void Start () 
    {
        // The panic track is only looked up when the main track exists.
        if(GameObject.Find("BGMusic") != null)
        {
            _mainAudio = GameObject.Find("BGMusic").GetComponent<AudioSource>();
            _panicAudio = GameObject.Find("PanicMusic").GetComponent<AudioSource>();
        }
	}

    void Update()
    {

    }

    public void FadeMusic()
    {
        // Any real sighting crossfades from the main track to the panic track; the reset value
        // fades back.
        if (m_Position != m_ResetPos )
        {
            SingleTon<AudioManager>.Instance.FadeToAudioSource(_mainAudio, _panicAudio);
        }
        else
        {
            SingleTon<AudioManager>.Instance.FadeToAudioSource(_panicAudio, _mainAudio);
        }
    }
}
