/*
 * Short hit-reaction state: entering plays a death or hit clip and shakes the main camera, each
 * frame maps the hit body part to a reaction blend value, and leaving resets that value to 0. A
 * dead enemy stays in this state with its Dead flag set and its agent stopped; a living one
 * returns to its previous state once the hit animation is over.
 */
using UnityEngine;
using GS;

namespace Enemy
{
    public class GetHit : FSMState
    {
        #region Members
        EnemyAI _ai;
        float _timer;
        Animator _animator;


        #endregion

        #region Methods
        public GetHit(EnemyAI ai)
        {
            _ai = ai;
            _animator = ai.m_Animator;

			stateID = (uint) EnemyStates.eS_GetHit;		
		}

        public override void DoBeforeEntering()
        {
            if (_ai.Health <= 0)
            {
                GlobalHelper.PlayAudioClipIfNotPlaying(_ai, _ai.m_SFXs.m_Death);
            }
            else
            {
                GlobalHelper.PlayAudioClipIfNotPlaying(_ai, _ai.m_SFXs.m_GetHit);
            }
            Camera.main.GetComponent<CameraManager>().ShakeCamera(0.05f, 0.1f);
        }

        public override void UpdateState()
        {
            if (_ai.m_GetHitCollider != null)
            {
                // Values 1 to 4 select the reaction for left face, right face, center face and
                // stomach; other parts keep the current value.
                switch (_ai.m_GotHitPart)
                {
                    case AttackPart.FACE_LEFT:
                        _animator.SetFloat(_ai.m_AnimParams.m_HitReactionFloat, 1f);
                        break;
                    case AttackPart.FACE_RIGHT:
                        _animator.SetFloat(_ai.m_AnimParams.m_HitReactionFloat, 2f);
                        break;
                    case AttackPart.FACE_CENTER:
                        _animator.SetFloat(_ai.m_AnimParams.m_HitReactionFloat, 3f);
                        break;
                    case AttackPart.STOMACH:
                        _animator.SetFloat(_ai.m_AnimParams.m_HitReactionFloat, 4f);
                        break;
                }
            }

            if (_ai.Health <= 0)
            {
                _ai.m_Animator.SetBool("Dead", true);
                _ai.GetComponent<NavMeshAgent>().Stop();
                return;
            }

            _timer += Time.deltaTime;

            // The 0.2 seconds give the animator time to enter the hit state before its absence is
            // taken to mean the reaction is over.
            if (_timer > 0.2f && _ai.GetCurrentAnimState() != _ai.m_AnimStates.m_GetHitState)
            {
                _ai.GoToPreviousState();
                _timer = 0f;
            }
        }

        public override void DoBeforeLeaving()
        {
            _animator.SetFloat(_ai.m_AnimParams.m_HitReactionFloat, 0f);
        }
        #endregion
    }
}
