/*
 * Drives a barrel obstacle that either rolls, playing its roll sound continuously every frame, or
 * falls, placing a ground marker beneath itself once a downward raycast hits something that is
 * neither a player nor a barrel. Hitting a player's CharacterController deals m_Damage to the
 * stomach and blows the barrel up with a camera shake. A falling barrel also blows up on any other
 * collision. Every barrel blows up without shake after m_LifeTime seconds, and its marker is
 * removed with it.
 */
using UnityEngine;
using System;
using System.Collections;
public class Barrel : MonoBehaviour {

    public enum BarrelType
    {
        eBT_ROLLING,
        eBT_FALLING,
    }
    public BarrelType m_TypeOfBarrel;
    public int m_Damage;
    public float m_LifeTime;

    GameObject _blastParticles;
    GameObject _indication;

    LevelDynamicsAudioContainer _audioFiles;
	// Use this for initialization
	void Start () 
    {
        _blastParticles = Resources.Load("Particles/Barrel_Explosion") as GameObject;
        _audioFiles = LevelDynamicsAudioContainer.Instance;

        // Started at spawn, so a barrel that never collides still explodes after m_LifeTime
        // seconds; spawners must set m_LifeTime before this Start runs.
        StartCoroutine(Destroy(false, m_LifeTime));
	}
	
	// Update is called once per frame
	void Update ()
    {
        ShowIndication();
	}

    void ShowIndication()
    {
        /* Here we show an indication on ground for falling barrels */
        if (m_TypeOfBarrel != BarrelType.eBT_FALLING)
        {
            SingleTon<AudioManager>.Instance.PlayContinuously(_audioFiles.m_BarrelRoll, transform);
            
            return;
        }
        
        // The marker is made only once, but until the ray finds a valid surface the raycast is
        // retried every frame.
        if (_indication == null)
        {
            Debug.DrawRay(transform.position, -transform.up, Color.white);
            RaycastHit hit;
            if (Physics.Raycast(transform.position, -transform.up, out hit, Mathf.Infinity) && !hit.collider.tag.Contains("Player") && !hit.collider.name.Contains("Barrel"))
            {
                GameObject indicationPrefab = Resources.Load("Obstacles/FallingIndication") as GameObject;
                Quaternion indicationRotation = Quaternion.identity;
                // A rotated surface lends its rotation to the marker; an unrotated one uses the
                // prefab's own rotation.
                if (hit.transform.eulerAngles != Vector3.zero)
                    indicationRotation = hit.transform.rotation;
                else
                    indicationRotation = indicationPrefab.transform.rotation;
                _indication = Instantiate(indicationPrefab, hit.point + new Vector3(0, 0.1f, 0), indicationRotation) as GameObject;
            }
        }
    }
   
    void OnCollisionEnter(Collision other)
    {
        // Only a player's CharacterController collider deals damage; any other contact falls
        // through to the falling-barrel check.
        if (other.gameObject.tag.Contains("Player") && other.collider is CharacterController)
        {
            other.gameObject.GetComponent<GS.Player>().ApplyDamage(m_Damage, AttackPart.STOMACH);
            StartCoroutine(Destroy(true, 0));
        }
        else if (m_TypeOfBarrel == BarrelType.eBT_FALLING)
        {
            StartCoroutine(Destroy(true, 0));
        }
    }

    IEnumerator Destroy(bool cameraShake, float time)
    {
        yield return new WaitForSeconds(time);
        GameObject particles = Instantiate(_blastParticles, transform.position, Quaternion.identity) as GameObject;
        if (cameraShake)
            Camera.main.GetComponent<CameraManager>().ShakeCamera(0.03f, 0.1f);
        // The sound is attached to the particles rather than the barrel, because the barrel is
        // destroyed on the next line.
        SingleTon<AudioManager>.Instance.Play(_audioFiles.m_BarrelFall, particles.transform);
        Destroy(gameObject);
    }

    /// <summary>
    /// Removes the ground marker however the barrel ends, including the lifetime timeout.
    /// </summary>
    void OnDestroy()
    {
        if (_indication != null)
            Destroy(_indication);
    }
}
