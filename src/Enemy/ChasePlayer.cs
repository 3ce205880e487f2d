/*
 * Chase state of the enemy state machine: while the player is sighted or within vision range, the
 * enemy heads for the player and hands over to combat once within combat range and either in
 * camera view or a shooting-range AI. Otherwise it walks to its own last sighting position, waits
 * there, then resets both the shared PlayerLastSighting position and its own to the reset position
 * and returns to locomotion. Movement goes through the NavMeshAgent's destination, with the
 * agent's desired velocity passed on to AIController.Move.
 */
using UnityEngine;

namespace Enemy
{
    /// <summary>
    /// AI Chasing The Player when its in the AI's World sight
    /// </summary>
    public class ChasePlayer : FSMState
    {
        #region Members
        /// <summary>
        /// NavMesh Agent Reference
        /// </summary>
        private NavMeshAgent _agent;
        /// <summary>
        /// AI Reference
        /// </summary>
        private EnemyAI _ai;
        /// <summary>
        /// Wait timer AI wait timer before losing sight if timer is greater the AI goes back to Loco state
        /// </summary>
        private float _timer;
        /// <summary>
        /// Wait Timer, how long AI will wait in same position if lost sight of player
        /// </summary>
        private float _waitTimer;
        private AIController _controller;
        private EnemySight _sight;
        #endregion
        #region Methods
        /// <summary>
        /// Constructor
        /// </summary>
        public ChasePlayer(EnemyAI ai)
        {
            _ai = ai.GetComponent<EnemyAI>();
            _agent = ai.GetComponent<NavMeshAgent>();
            _controller = ai.GetComponent<AIController>();
            _sight = ai.GetComponentInChildren<EnemySight>();
            stateID = (uint)EnemyStates.eS_Chase;
        }
        /// <summary>
        /// UpdateState
        /// </summary>
        public override void UpdateState()
        {
            if (_sight.m_IsPlayerInSight  || _ai.DistanceToPlayer() <= _ai.m_VisionProps.m_Range)
            {
                Chase(_ai.m_Player.transform.position);

                if (_ai.DistanceToPlayer() <= _ai.m_CombatProps.m_CombatAreaRange && _ai != null)
                {
                    if (_ai.IsInCameraView() || _ai.IsShootingRangeAI)
                    {
                        _agent.Stop();
                        _ai.GoToState(EnemyStates.eS_Combat);
                    }
                }
            }
            else
            {
                Chase(_sight.m_PersonalLastSightingPos);

                // Arrival needs both the agent's remaining distance within stopping distance and
                // its destination under 1 unit away; the wait timer grows only on such frames and
                // is zeroed when it expires.
                if (_agent.remainingDistance <= _agent.stoppingDistance && Vector3.Distance(_agent.destination, _ai.transform.position) < 1f)
                {
                    _waitTimer += Time.deltaTime;

                    if (_waitTimer > _ai.m_ChaseProps.m_WaitTimeIfLostPlayer)
                    {
                        SingleTon<PlayerLastSighting>.Instance.m_Position = SingleTon<PlayerLastSighting>.Instance.m_ResetPos;
                        _sight.m_PersonalLastSightingPos = SingleTon<PlayerLastSighting>.Instance.m_ResetPos;
                        _waitTimer = 0;
                        _ai.GoToState(EnemyStates.eS_LocoMotion);
                    }
                }
            }
        }

        void Chase(Vector3 target)
        {
            Vector3 dir = target - _ai.transform.position;

            // A target more than 2 units above the enemy is abandoned: the personal sighting is
            // reset, the enemy returns to locomotion and its forward animation value is zeroed.
            if (dir.y > 2)
            {
                _sight.m_PersonalLastSightingPos = SingleTon<PlayerLastSighting>.Instance.m_ResetPos;
                _ai.GoToState(EnemyStates.eS_LocoMotion);
                _ai.m_Animator.SetFloat(_ai.m_AnimParams.m_ForwardFloat, 0f);
                return;
            }
            
            // Stops 1.5 units short along the approach line; a target 10 units due east gives a
            // destination 8.5 units east.
            Vector3 targetPos = target - dir.normalized * 1.5f;

            Transform tr = GlobalHelper.GetRayCastTranasfom(_ai.transform, _ai.transform.forward, 10f);

            // An object hit within 10 units straight ahead that is not the current player replaces
            // the target and is approached to 2 units short; if its tag contains "Player", it also
            // becomes m_Player.
            if (tr != null && tr != _ai.m_Player.transform)
            {
                if (tr.tag.Contains("Player"))
                {
                    _ai.m_Player = tr.gameObject;
                }
                dir = tr.position - _ai.transform.position;
                targetPos = tr.position - dir.normalized * 2f;
            }

            MoveToTargetWithSpeed(targetPos, _ai.m_ChaseProps.m_ChaseSpeed, 1f);
        }
       
        void MoveToTargetWithSpeed(Vector3 targetPos, float navSpeed, float animSpeed)
        {
            // Speed is set before the destination, and the controller receives the agent's desired
            // velocity with animation speed 1.
            _agent.speed = navSpeed;
            _agent.SetDestination(targetPos);
            _controller.Move(_agent.desiredVelocity, animSpeed);
        }

        void CheckForNextState()
        {
            if (_ai.DistanceToPlayer() > _ai.m_VisionProps.m_Range)
            {
                _sight.m_PersonalLastSightingPos = SingleTon<PlayerLastSighting>.Instance.m_ResetPos;
                _ai.GoToState(EnemyStates.eS_LocoMotion);
            }
        }
        #endregion
    }
}
