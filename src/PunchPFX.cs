/*
 * Plays the attached particle system at four times speed, then destroys its object after half a
 * second.
 */
using UnityEngine;

public class PunchPFX : MonoBehaviour
{
    float _tsSpawned = 0;

	void Start ()
    {
        GetComponent<ParticleSystem>().playbackSpeed = 4;
	}
	
	void Update () 
    {
        _tsSpawned += Time.deltaTime;
        if(_tsSpawned > 0.5f)
            Destroy(gameObject);
    }
}
