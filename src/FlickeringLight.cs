/*
 * Makes a light flicker at random while it plays a flickering sound: the light starts off, and
 * then in each frame it is on with a 10% chance and off otherwise.
 */
using UnityEngine;

public class FlickeringLight : MonoBehaviour
{
    #region MemberVariables

    public Light m_LightToFlash;

    #endregion

    #region Unity_Functions

    // Use this for initialization
    void Start()
    {
        // Falls back to a Light on this same object when none is assigned in the Inspector.
        if (m_LightToFlash == null)
        {
            m_LightToFlash = GetComponent<Light>();
        }
        m_LightToFlash.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        SingleTon<AudioManager>.Instance.Play(
            LevelDynamicsAudioContainer.Instance.m_FlickeringLights,
            transform, 0.5f);
        if (Random.value < 0.1f)
        {
            m_LightToFlash.enabled = true;
        }
        else
        {
            m_LightToFlash.enabled = false;
        }
    }
    #endregion
}
