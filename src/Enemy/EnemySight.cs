/*
 * Decides on each trigger stay whether a Player-tagged collider inside the enemy's vision volume
 * is actually visible, first by field-of-view angle and then by raycast. A confirmed sighting sets
 * the flag and personal last position, points the parent EnemyAI at that player, and publishes the
 * position to the shared PlayerLastSighting. EnemyAI rewrites the angle and trigger radius every
 * frame.
 */
using UnityEngine;
using GS;

namespace Enemy
{
    public class EnemySight : MonoBehaviour
    {
        /// <summary>
        /// This is the full cone width in degrees, and a target must lie within half of it from
        /// forward: 55 degrees either side with 110.
        /// </summary>
        [HideInInspector]
        public float m_FOVAngle = 110f;
        public bool m_IsPlayerInSight;
        public Vector3 m_PersonalLastSightingPos;

        Vector3 _previousSighting;
        EnemyAI _enemyAI;

        void Start()
        {
            _enemyAI = transform.parent.GetComponent<EnemyAI>();
            if(_enemyAI == null)
            {
                Debug.LogError("Enemy AI is null");
            }
            m_PersonalLastSightingPos = new Vector3(1000.0f, 1000.0f, 1000.0f);
        }

        void Update()
        {
        }

        void OnTriggerStay(Collider other)
        {
            if(_enemyAI.IsShootingRangeAI) { return; }

            if (other.GetComponent<Collider>().tag.Contains("Player"))
            {
                // The flag is cleared first, so a player inside the volume but outside the cone or
                // behind cover reads as unseen.
                m_IsPlayerInSight = false;
                Vector3 direction = other.transform.position - transform.position;
                float angle = Vector3.Angle(direction, transform.forward);

                RaycastHit hit;
                // The ray starts one unit up along the enemy's up axis and counts only if the
                // first thing it hits within range is Player-tagged. Any other collider in between
                // blocks the sighting.
                if (angle < m_FOVAngle * 0.5f &&
                    Physics.Raycast(transform.position + transform.up, direction.normalized, out hit, _enemyAI.m_VisionProps.m_Range))
                {
                    Debug.DrawRay(transform.position + transform.up, direction.normalized * _enemyAI.m_VisionProps.m_Range, Color.blue);
                    if (hit.transform.tag.Contains("Player"))
                    {
                        m_IsPlayerInSight = true;
                        _enemyAI.m_Player = other.gameObject;
                        m_PersonalLastSightingPos = other.transform.position;
                        SingleTon<PlayerLastSighting>.Instance.m_Position = hit.transform.position;
                        // Each sighted player transform is recorded only once in the shared list.
                        if(!SingleTon<PlayerLastSighting>.Instance.m_PlayersSighted.Contains(hit.transform))
                        {
                            SingleTon<PlayerLastSighting>.Instance.m_PlayersSighted.Add(hit.transform);
                        }
                    }
                }
            }
        }

        void OnTriggerExit(Collider other)
        {
            if (other.tag.Contains("Player"))
            {
                m_IsPlayerInSight = false;
            }
        }

        void ShowVisionCone()
        {
            Vector3 rightDir = Quaternion.AngleAxis(m_FOVAngle / 2, transform.up) * transform.forward;
            Vector3 leftDir = Quaternion.AngleAxis(-m_FOVAngle / 2, transform.up) * transform.forward;
            Debug.DrawRay(transform.position, rightDir * _enemyAI.m_VisionProps.m_Range, Color.red);
            Debug.DrawRay(transform.position, leftDir * _enemyAI.m_VisionProps.m_Range, Color.red);
        }
    }
}
