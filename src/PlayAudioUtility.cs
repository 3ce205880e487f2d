/*
 * Replays this object's AudioSource each time it stops and applies the audio manager's SFX mute
 * flag at each restart, so the clip keeps looping.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class PlayAudioUtility : MonoBehaviour
{
    #region Unity_Functions

    // Update is called once per frame
    void Update()
    {
        if (!GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Play();
            GetComponent<AudioSource>().mute = SingleTon<AudioManager>.Instance.MuteSFX;
        }
    }
    #endregion
}
