/*
 * Turns a desired world-space move vector into rotation and animator parameters for an enemy. Move
 * clamps the vector to length 1 and converts it to local space to get a turn angle and a scaled
 * forward amount. It then rotates the transform about y and passes both values to the animator
 * with damping. Root motion stays off and OnAnimatorMove is empty, so the animator doesn't move
 * the transform. Police enemies get full weight on animator layer 1.
 */
using UnityEngine;

namespace Enemy
{
    public class AIController : MonoBehaviour
    {
        Animator _animator;                          // Reference to the animator component.
        public float m_IdleTurnSpeed = 180;         // How fast the enemy turns in degrees per second while stationary.
        public float m_MovingTurnSpeed = 360;       // How fast the enemy turns in degrees per second while moving.
        float _forwardAmt;
        float _turnAmt;
        EnemyAnimatorHashIDs _hashIDs;

        void Start()
        {
            _animator = transform.FindChild("Model").GetComponentInChildren<Animator>();

            _hashIDs = FindObjectOfType<EnemyAnimatorHashIDs>();
            _animator.applyRootMotion = false;
            // Secondary animation layer
            if (GetComponent<EnemyAI>().m_EnemyType == EnemyTypes.eET_POLICE)
            _animator.SetLayerWeight(1, 1);
        }

        public void Move(Vector3 move, float speedMultipler)
        {
            if (move.magnitude > 1f) move.Normalize();
            CalcMovement(move, speedMultipler);
            ApplyExtraTurnRotation();
            UpdateAnimator();
        }

        void CalcMovement(Vector3 move, float speed)
        {
            Vector3 localMove = transform.InverseTransformDirection(move);

            // Example: a move to the local right (1,0,0) gives atan2(1,0), about 1.571 radians; a
            // move straight back gives pi.
            _turnAmt = Mathf.Atan2(localMove.x, localMove.z);
            // Scaled by speedMultipler, so it can exceed 1, or go negative when the target is
            // behind.
            _forwardAmt = localMove.z * speed;
        }

        void ApplyExtraTurnRotation()
        {
            // help the character turn faster
            float turnSpeed = Mathf.Lerp(m_IdleTurnSpeed, m_MovingTurnSpeed, _forwardAmt);
            // _turnAmt is in radians, so a turn of 1.571 at 270 rotates about 424 degrees per
            // second.
            transform.Rotate(0, turnSpeed * _turnAmt * Time.deltaTime, 0);
        }

        void UpdateAnimator()
        {
            _animator.applyRootMotion = false;
            // Parameter hashes come from the shared EnemyAnimatorHashIDs found in Start, and
            // values are damped over 0.1 s.
            _animator.SetFloat(_hashIDs.m_Params.m_ForwardFloat, _forwardAmt, 0.1f, Time.deltaTime);
            _animator.SetFloat(_hashIDs.m_Params.m_TurnFloat, _turnAmt, 0.1f, Time.deltaTime);
            _animator.speed = 1;
        }

        public void OnAnimatorMove()
        {
        }
    }
}
