using UnityEngine;
using System.Collections.Generic;

namespace NetworkPlayerControl
{
    /// <summary>
    /// Runs on the opponent's avatar: shows the character the opponent plays, and moves and
    /// animates it from the data MultiplayerGameManager receives.
    /// </summary>
    public class NetworkPlayerReciever : MonoBehaviour
    {
        /// <summary>
        /// One avatar model per character, in PlayerID order; only the opponent's one is active.
        /// </summary>
        public GameObject[] m_Characters;
        /// <summary>
        /// How fast the avatar closes in on the last received position (share of the gap per
        /// second), smoothing out the gaps between messages.
        /// </summary>
        public float m_FollowSpeed = 10f;
        private Vector3 _targetPos;
        private PlayerAnimatorHashIDs _animHashIds;
        private static NetworkPlayerReciever _instance;

        public static NetworkPlayerReciever currInstance
        {
            get { return _instance; }
        }

        void Awake()
        {
            _instance = this;
            _targetPos = transform.position;
            _animHashIds = this.GetComponent<PlayerAnimatorHashIDs>();
        }

        void OnDestroy()
        {
            if (_instance == this)
                _instance = null;
        }

        void Update()
        {
            transform.position = Vector3.Lerp(transform.position, _targetPos, m_FollowSpeed * Time.deltaTime);
        }

        public void SetCharacter(int playerId)
        {
            for (int i = 0; i < m_Characters.Length; i++)
            {
                if (m_Characters[i].activeSelf != (i == playerId))
                    m_Characters[i].SetActive(i == playerId);
            }
        }

        public void SetPosition(Vector3 pos)
        {
            _targetPos = pos;
        }

        /// <summary>
        /// Takes the seven values in NetworkPlayerSender.GetAnimatorValues order: six bools as 1/0,
        /// then the hit integer.
        /// </summary>
        public void SetAnimatorValues(List<int> values)
        {
            Animator anim = GetComponentInChildren<Animator>();
            // No character is shown before the opponent's ID has arrived.
            if (anim == null)
                return;
            anim.SetBool(_animHashIds.Variables.m_IsInCombatBool, values[0] == 1);
            anim.SetBool(_animHashIds.Variables.m_AttackBool, values[1] == 1);
            anim.SetBool(_animHashIds.Variables.m_JumpBool, values[2] == 1);
            anim.SetBool(_animHashIds.Variables.m_LockPickBool, values[3] == 1);
            anim.SetBool(_animHashIds.Variables.m_HackingBool, values[4] == 1);
            anim.SetBool(_animHashIds.Variables.m_BombingBool, values[5] == 1);
            anim.SetInteger(_animHashIds.Variables.m_GetHitInt, values[6]);
        }
    }
}
