using UnityEngine;

/// <summary>
/// A pistol bullet fired by EnemyAnimEvents.ShowMozzleFlash: flies along m_Direction and damages the
/// player it hits.
/// </summary>
public class Bullet : MonoBehaviour
{
    public int m_Damage;
    public Vector3 m_Direction;

    float _speed = 20f;

    void Start()
    {
        // A bullet that hits nothing is removed after a few seconds.
        Destroy(gameObject, 3f);
    }

    void Update()
    {
        transform.position += m_Direction * _speed * Time.deltaTime;
    }

    void OnTriggerEnter(Collider other)
    {
        // Only the player's CharacterController counts, as for the other damage makers.
        if (other.tag.Contains("Player") && other is CharacterController)
        {
            other.GetComponent<GS.Player>().ApplyDamage(m_Damage, AttackPart.STOMACH);
            Destroy(gameObject);
        }
    }
}
