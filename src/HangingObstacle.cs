/*
 * Drops a hanging object and marks where it will land. Start records the resting position and
 * projects a marker onto the ground below; Activate, after its delay, adds a Rigidbody so gravity
 * takes over. The first collision plays a sound, damages a player hit through its
 * CharacterController, flags the hit in ProgressManager and removes the marker, and ResetObstacle
 * puts everything back.
 */
using UnityEngine;
using System.Collections;

public class HangingObstacle : AbstractObstacle
{
    private GameObject _indication;
    private Transform _activePlayer;
    private Vector3 _basePos;
    private bool _onCollisionCalledOnce;

    void Start()
    {
        _basePos = transform.position;
        ShowIndication();
    }

    void OnCollisionEnter(Collision other)
    {
        // Only the first impact counts; later bounces are ignored until ResetObstacle clears the
        // flag.
        if (_onCollisionCalledOnce)
            return;
        PlayAudio();
        if (other.gameObject.tag.Contains("Player") && other.collider is CharacterController)
        {
            DoDamage(other.collider.GetComponent<GS.Player>());
            GameObject.Find("ProgressManager").GetComponent<ProgressManager>()._HitByFallingObstacle = true;
        }
		// Once destroyed, Unity compares _indication as equal to null, so ShowIndication can place
		// a new marker on reset.
		Destroy(_indication);
        _onCollisionCalledOnce = true;
    }

    void PlayAudio()
    {
        if(name.Contains("Chandeliers"))
        SingleTon<AudioManager>.Instance.Play(LevelDynamicsAudioContainer.Instance.m_HangingChandelier, transform);
        else
        SingleTon<AudioManager>.Instance.Play(LevelDynamicsAudioContainer.Instance.m_HangingCrate, transform);
    }

    public override IEnumerator Activate()
    {
        yield return new WaitForSeconds(m_StartDelay);
        if (_activePlayer == null)
        {
            _activePlayer = GameObject.FindGameObjectWithTag("Players").GetComponent<PlayerGroup>().m_ActivePlayer.transform;
        }

        // A Rigidbody is added only when missing, so a second Activate before a reset does not try
        // to add another.
        if (GetComponent<Rigidbody>() == null)
        {
            gameObject.AddComponent<Rigidbody>();
        }
    }


    void ShowIndication()
    {
        RaycastHit hit = new RaycastHit();
        if (_indication == null)
        {
            // Casts straight down from 2 units below the object with no length limit; a miss
            // places no marker.
            if (Physics.Raycast(transform.position + new Vector3(0, -2, 0), Vector3.down, out hit, float.PositiveInfinity))
            {
                // No marker is placed when the ground point lies on a player or a barrel.
                if (hit.collider.tag.Contains("Player") || hit.collider.name.Contains("Barrel"))
                    return;
                GameObject go = Resources.Load("Obstacles/FallingIndication") as GameObject;
                Quaternion r = Quaternion.identity;
                // A tilted surface passes its rotation to the marker; an unrotated one uses the
                // prefab's own rotation.
                if (hit.transform.eulerAngles != Vector3.zero)
                {
                    r = hit.transform.rotation;
                }
                else
                    r = go.transform.rotation;
                // The marker sits 0.1 units above the hit point.
                _indication = Instantiate(go, hit.point + new Vector3(0, 0.1f, 0), r) as GameObject;
            }
        }
    }

    void Update()
    {
        // Draws in the Scene view a 10-unit line along the start of the ray that ShowIndication
        // casts.
        Debug.DrawRay(transform.position + new Vector3(0, -2, 0), Vector3.down * 10, Color.white);
    }

    public override void ResetObstacle()
    {
        transform.position = _basePos;
        if (GetComponent<Rigidbody>() != null)
        {
            // Removing the Rigidbody stops the fall physics, so the object stays at its reset
            // position until the next Activate.
            Destroy(GetComponent<Rigidbody>());
        }
        // Armed again: the next fall hurts and sounds, over a new ground marker.
        _onCollisionCalledOnce = false;
        ShowIndication();
        m_IsActivated = false;
    }
}
