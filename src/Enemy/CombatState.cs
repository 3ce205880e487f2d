/*
 * Combat state of the enemy state machine: every frame the enemy turns toward the player and
 * fights by type, with melee types using MeeleCombat, and police and security guards punching
 * within one unit beyond punch range and otherwise firing bursts of shots. Entering adds the enemy
 * to EnemyManager's attack list and sets the combat animator flag; leaving removes it and, for the
 * ranged types, restores animator layer 1, which combat sets to 0 each frame. Control returns to
 * locomotion when the player's health reaches zero or the player is beyond the combat area range.
 */
using UnityEngine;
using GS;
using System.Collections.Generic;

namespace Enemy
{
    public class CombatState : FSMState
    {
        #region Members
        EnemyAI _ai;
        Vector3 _moveTo = Vector3.zero;
        float _attackTimer;
        float _shootTimer = 0f;
        NavMeshAgent _agent;
        AIController _controller;
        bool _increnemt, _attackIdleVariationSet;
        Player _player;
        int _bulletCount;
        AIDamageValues _damageValues;
        EnemySight _sight;
        #endregion
        #region Methods
        public CombatState(EnemyAI ai)
        {
            _ai = ai;
            // Starting above the punch delay lets the first punch fire as soon as the enemy is in
            // range and lined up.
            _attackTimer = _ai.m_CombatProps.m_PunchDelay + 1f;
            _agent = ai.GetComponent<NavMeshAgent>();
            _controller = ai.GetComponent<AIController>();
            _player = GameObject.FindGameObjectWithTag("Players").GetComponent<PlayerGroup>().m_ActivePlayer.GetComponent<Player>();
            _damageValues = _ai.GetComponent<AIDamageValues>();
            _sight = _ai.GetComponentInChildren<EnemySight>();

            stateID = (uint)EnemyStates.eS_Combat;
            
        }

        public override void DoBeforeEntering()
        {
            _ai.m_Animator.SetFloat(_ai.m_AnimParams.m_ForwardFloat, 0f);
            SingleTon<EnemyManager>.Instance.m_EnemiesInAttackState.Add(_ai);
            _ai.m_Animator.SetBool(_ai.m_AnimParams.m_IsInCombatStateBool, true);
        }
        /// <summary>
        /// Overrided function for switching to combat state
        /// </summary>
        public override void UpdateState()
        {
            Vector3 dir = _ai.m_Player.transform.position - _ai.transform.position;
            Quaternion lookRot = Quaternion.LookRotation(dir.normalized);
            // Each frame turns deltaTime times 4 of the way toward the player; at 60 frames per
            // second that is about 6.7% of the remaining angle.
            _ai.transform.rotation = Quaternion.Slerp(_ai.transform.rotation, lookRot, Time.deltaTime * 4f);

            switch (_ai.m_EnemyType)
            {
                case EnemyTypes.eET_WATCHMEN:
                case EnemyTypes.eET_BOUNCER:
                case EnemyTypes.eET_THUG:
                case EnemyTypes.eET_GANGSTER:

                    MeeleCombat(dir);

                    break;
                case EnemyTypes.eET_POLICE:
                case EnemyTypes.eET_SECURITYGAURD:

                    _ai.m_Animator.SetLayerWeight(1, 0f);

                    // The extra unit gives a band where MeeleCombat only repositions toward a
                    // slot, since it punches only within the bare punch range.
                    if (_ai.DistanceToPlayer() < _ai.m_CombatProps.m_PunchRange + 1f)
                    {
                        MeeleCombat(dir);
                        _ai.m_Animator.SetBool("GoForMeele", true);
                    }
                    else
                    {
                        foreach (var item in _ai.GetDamageMakers())
                        {
                            item.m_Damage = _damageValues.GetRespectedDamageValue();
                        }
                        _ai.m_Animator.SetFloat(_ai.m_AnimParams.m_ForwardFloat, 0f);
                        _ai.m_Animator.SetBool("GoForMeele", false);
                        _shootTimer += Time.deltaTime;

                        // Bursts: once the timer passes the shoot delay, a shot trigger is set on
                        // each frame where the previous one has been consumed, until m_NoOfBullets
                        // are fired; the next frame then zeroes timer and count. With three
                        // bullets, three triggers fire and the delay starts over.
                        if (_shootTimer > _ai.m_CombatProps.m_ShootDelay)
                        {
                            if (_bulletCount < _ai.m_CombatProps.m_NoOfBullets)
                            {
                                if (!_ai.m_Animator.GetBool("ShootTrigger"))
                                {
                                    _ai.m_Animator.SetTrigger("ShootTrigger");
                                    _bulletCount++;
                                }
                            }
                            else
                            {
                                _shootTimer = 0f;
                                _bulletCount = 0;
                            }

                        }
                    }
                    break;
            }
            
            ChcekForNextStates();
        }

        void MeeleCombat(Vector3 dir)
        {
            if (_ai.DistanceToPlayer() <= _ai.m_CombatProps.m_PunchRange)
            {
                foreach (var item in _ai.GetDamageMakers())
                {
                    item.m_Damage = _damageValues.GetRespectedDamageValue();
                }
                _ai.m_Animator.SetFloat(_ai.m_AnimParams.m_ForwardFloat, 0f);

                if (!_attackIdleVariationSet)
                {
                    // Bouncers pick a random idle blend up to 0.5 once per punch cycle, since the
                    // flag is cleared after each punch; other types use 0.
                    float idleVariation = _ai.m_EnemyType == EnemyTypes.eET_BOUNCER ? Random.Range(0f, 0.5f) : 0f;
                    _ai.m_Animator.SetFloat(_ai.m_AnimParams.m_ForwardFloat, idleVariation);
                    _attackIdleVariationSet = true;
                }

                // Punching needs a ray along the direction to the player, up to punch range, to
                // hit the player's own transform, so anything in between blocks the attack and
                // also holds the attack timer still.
                if (GlobalHelper.GetRayCastTranasfom(_ai.transform, dir, _ai.m_CombatProps.m_PunchRange) == _ai.m_Player.transform)
                {
                    if (_attackTimer > _ai.m_CombatProps.m_PunchDelay)
                    {
                        _ai.m_Animator.SetInteger("AttackCombo", 2);
                        _ai.m_Animator.SetTrigger(_ai.m_AnimParams.m_PunchTrigger);
                        _attackTimer = 0f;
                        _attackIdleVariationSet = false;
                    }
                    else
                    {
                        _attackTimer += Time.deltaTime;
                    }
                }

            }
            else
            {
                // Two slots lie in front of and behind the player at 0.2 less than punch range,
                // 1.3 units for a range of 1.5. The enemy moves only to the nearer slot, only if
                // no other enemy's capsule is there and EnemyManager ranks it closest to that
                // slot; on equal distances or a lost contest it does not move this frame.
                Vector3 offset_1 = _ai.m_Player.transform.position + (_ai.m_Player.transform.forward * (_ai.m_CombatProps.m_PunchRange - 0.2f));
                Vector3 offset_2 = _ai.m_Player.transform.position - (_ai.m_Player.transform.forward * (_ai.m_CombatProps.m_PunchRange - 0.2f));

                float distOne = Vector3.Distance(offset_1, _ai.transform.position);
                float distTwo = Vector3.Distance(offset_2, _ai.transform.position);

                if (CheckPosFree(offset_1) && SingleTon<EnemyManager>.Instance.GetClosestEnemyToPos(offset_1) == _ai && distOne < distTwo)
                {
                    _moveTo = offset_1;
                    GoTo(_moveTo);
                }
                else if (CheckPosFree(offset_2) && SingleTon<EnemyManager>.Instance.GetClosestEnemyToPos(offset_2) == _ai && distTwo < distOne)
                {
                    _moveTo = offset_2;
                    GoTo(_moveTo);
                }
            }
        }

        void GoTo(Vector3 pos)
        {
            _agent.SetDestination(pos);
            _agent.speed = _ai.m_CombatProps.m_CombatMovementSpeed;
            _controller.Move(_agent.desiredVelocity, 1f);
        }

        bool CheckPosFree(Vector3 pos)
        {
            // A 0.5-unit sphere is checked, and the enemy's own collider is excluded by comparing
            // transform instance IDs.
            Collider[] cols = Physics.OverlapSphere(pos, 0.5f);

            foreach (var col in cols)
            {
                if (col is CapsuleCollider && col.gameObject.GetComponent<EnemyAI>() != null && col.transform.GetInstanceID() != _ai.transform.GetInstanceID())
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// CheckForNextStates
        /// </summary>
        void ChcekForNextStates()
        {
            // A dead player ends combat and resets both the shared and the personal last-sighting
            // positions, while merely leaving combat range keeps them.
            if (_ai.m_Player.GetComponent<Player>().GetHealth() <= 0)
            {
                _ai.GoToState(EnemyStates.eS_LocoMotion);
                _ai.m_Animator.SetBool(_ai.m_AnimParams.m_IsInCombatStateBool, false);
                SingleTon<PlayerLastSighting>.Instance.m_Position = SingleTon<PlayerLastSighting>.Instance.m_ResetPos;
                _sight.m_PersonalLastSightingPos = SingleTon<PlayerLastSighting>.Instance.m_ResetPos;
            }
            else if (_ai.DistanceToPlayer() > _ai.m_CombatProps.m_CombatAreaRange)
            {
                _ai.GoToState(EnemyStates.eS_LocoMotion);
                _ai.m_Animator.SetBool(_ai.m_AnimParams.m_IsInCombatStateBool, false);
            }
        }

        public override void DoBeforeLeaving()
        {
            SingleTon<EnemyManager>.Instance.m_EnemiesInAttackState.Remove(_ai);
            if (_ai.m_EnemyType == EnemyTypes.eET_POLICE || _ai.m_EnemyType == EnemyTypes.eET_SECURITYGAURD)
            {
                _ai.m_Animator.SetLayerWeight(1, 1f);
            }
        }

        #endregion
    }
}
