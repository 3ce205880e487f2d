/*
 * Drives an enemy's walking state. While the animator is in its locomotion state, the enemy either
 * switches to chase once it has its own sighting of the player, or it patrols. With waypoints it
 * loops through them and pauses at each; without any, it walks to a point beside its spawn point
 * and is destroyed there. Every move goes through MoveToTargetWithSpeed, which sets the nav
 * agent's speed and destination and feeds the agent's desired velocity to the controller.
 */
using System;
using UnityEngine;

namespace Enemy
{
	public class LocoMotion : FSMState
	{
		NavMeshAgent _navAgent;
		AIController _controller;
		EnemySight _sight;
		EnemyAI _ai;
		
		float _timer;
		float _patrolTimer;
		
		int _wayPointIndex;
		
		GameObject _exclamation;
		bool _shocked;
		
		bool _fallBackPosAquired = false;
		Vector3 _fallBackPoint;
		
		public LocoMotion (EnemyAI ai)
		{	
			_ai = ai;
			_sight = ai.GetComponentInChildren<EnemySight>();
			_navAgent = ai.GetComponent<NavMeshAgent>();
			_controller = ai.GetComponent<AIController>();
			
			_exclamation = GlobalHelper.FindChildGameObject(ai.transform, "exclamation", true);

			stateID = (uint)EnemyStates.eS_LocoMotion;
		}
		
		public override void UpdateState()
		{
			if(_ai.m_EnemyType == EnemyTypes.eET_POLICE ||
			   _ai.m_EnemyType == EnemyTypes.eET_SECURITYGAURD )
			{
				_ai.m_Animator.SetLayerWeight(1,1.0f);
			}

			// Nothing moves until the animator has reached the locomotion state.
			if(_ai.GetCurrentAnimState() != _ai.m_AnimStates.m_LocoMotionState)
			{
				return;
			}
			
			// The reset position is the no-sighting value, so any other value means this enemy has
			// seen the player.
			if(_sight.m_PersonalLastSightingPos != SingleTon<PlayerLastSighting>.Instance.m_ResetPos)
			{
				_ai.GoToState (EnemyStates.eS_Chase);
			}
			else 
			{
				Patroll();
			}
			
		}
		
		void Patroll ()
		{		
			if(_ai.m_PatrollProps.m_WayPoints.Length > 0)
			{
				if(_navAgent.remainingDistance <= _navAgent.stoppingDistance)
				{
					_patrolTimer += Time.deltaTime;
					
					if(_patrolTimer > _ai.m_PatrollProps.m_WaitTime)
					{
						// Wraps to the first waypoint after the last: with 3 waypoints, index 2
						// goes to 0.
						_wayPointIndex = _wayPointIndex == (_ai.m_PatrollProps.m_WayPoints.Length - 1) ? 0 : _wayPointIndex + 1;
						_patrolTimer = 0;
					}
				}
				else
				{
					_patrolTimer = 0;
				}
				
				MoveToTargetWithSpeed (_ai.m_PatrollProps.m_WayPoints[_wayPointIndex].transform.position, _ai.m_PatrollProps.m_PatrollSpeed, 1f);
			}
			else
			{
				_timer += Time.deltaTime;
				
				// Without waypoints the enemy waits two seconds; _timer is not reset here, so
				// after that this branch runs on each call.
				if(_timer > 2 && _ai.m_SpawnPoint != null)
				{
					if(!_fallBackPosAquired)
					{
						_fallBackPoint = GetFalBackPosition();
					}
					
					Debug.Log (this._ai.name + " : " + _fallBackPoint);
					MoveToTargetWithSpeed(_fallBackPoint, 2, 0.5f);
					_navAgent.stoppingDistance = 1f;
					
					if(_navAgent.remainingDistance <= _navAgent.stoppingDistance && Vector3.Distance(_ai.transform.position, _navAgent.destination) < 8)
					{
						GameObject.Destroy(_ai.gameObject);
					}
				}
			}
		}
		
		Vector3 GetFalBackPosition ()
		{
			// Only x is offset, by 3 times sin(angle), so the point lies within 3 units left or
			// right of the spawn point, at its z and at height zero; for an angle of 90 degrees x
			// is the spawn x plus 3.
			float angle = UnityEngine.Random.value * 360;
			Vector3 p = Vector3.zero;
			p.x = _ai.m_SpawnPoint.position.x + 3 * Mathf.Sin(angle * Mathf.Deg2Rad);
			p.z = _ai.m_SpawnPoint.position.z;
			_fallBackPosAquired = true;
			return p;
		}
		
		void WarnPlayer ()
		{
			_navAgent.Stop();
			_navAgent.speed = 0;
			_ai.m_Animator.SetFloat(_ai.m_AnimParams.m_ForwardFloat, 0);
			_ai.m_Animator.SetBool(_ai.m_AnimParams.m_ShockedBool, true);
			
			_exclamation.transform.LookAt(Camera.main.transform.position);
			_exclamation.SetActive(true);
			_timer += Time.deltaTime;
			if(_timer > 1.0f)
			{
				_ai.m_Animator.SetBool(_ai.m_AnimParams.m_ShockedBool, false);
				_exclamation.SetActive(false);
				SingleTon<EnemyManager>.Instance.m_PlayerAlreadyWarned = true;
				_shocked = true;
				_timer = 0;
			}
		}
		
		void MoveToTargetWithSpeed(Vector3 targetPos, float navSpeed, float animSpeed)
		{
			_navAgent.speed = navSpeed;
			_navAgent.SetDestination(targetPos);
			_controller.Move(_navAgent.desiredVelocity, animSpeed);
		}
	}
}
