/*
 * Converts the enemy Animator's state paths and parameter names into integer hashes once, in
 * Awake, and keeps them in two serializable groups. EnemyAI takes references to both groups from
 * whichever instance FindObjectOfType returns, so every enemy uses the same values. State hashes
 * are compared with the playing state's nameHash to tell which clip is active, and parameter
 * hashes are the integer IDs that Animator setters accept in place of names.
 */
using UnityEngine;
namespace Enemy
{
    public class EnemyAnimatorHashIDs : MonoBehaviour
    {
        /// <summary>
        /// Each entry is the hash of a qualified state path; a string that does not match a path in
        /// the controller yields a hash that matches no state.
        /// </summary>
        [System.Serializable]
        public class AnimatorStates
        {
            public int m_LocoMotionState;
            public int m_CombatMovementState;
            public int m_PunchState;
            public int m_GetHitState;
            public int m_DyingState;
            public int m_PressAlarmState;
            public int m_WarnPlayerState;
            public int m_Combo1;
            public int m_Combo2;
            public int m_Combo3;
            public int m_ShooterCombo1;
            public int m_ShooterCombo2;
        }

        [System.Serializable]
        public class AnimatorParameters
        {
            public int m_TurnFloat;
            public int m_ForwardFloat;
            public int m_DeadBool;
            public int m_IsInCombatStateBool;
            public int m_TriggerAlarmBool;
            public int m_HitReactionFloat;
            public int m_GotHitBool;

            public int m_PunchTrigger;
            public int m_WarnTrigger;
            public int m_PlayerInSightBool;
            public int m_ShockedBool;
        }

        public AnimatorStates m_AnimatorStates;
        public AnimatorParameters m_Params;

        void Awake()
        {
            // For objects present at scene load, Awake runs before EnemyAI's Start reads these.
            // Because both groups are classes, EnemyAI holds these same objects rather than
            // copies.
            this.m_AnimatorStates.m_LocoMotionState = Animator.StringToHash("AIAnimStates.LocoMotion");
            this.m_AnimatorStates.m_CombatMovementState = Animator.StringToHash("CombatStateMachine.CombatMovement");
            this.m_AnimatorStates.m_PunchState = Animator.StringToHash("CombatStateMachine.Punch");
            this.m_AnimatorStates.m_GetHitState = Animator.StringToHash("AIAnimStates.GetHit");
            this.m_AnimatorStates.m_DyingState = Animator.StringToHash("AIAnimStates.Death");
            this.m_AnimatorStates.m_PressAlarmState = Animator.StringToHash("AIAnimStates.PressAlarm");
            this.m_AnimatorStates.m_WarnPlayerState = Animator.StringToHash("AIAnimStates.Shocked");
            this.m_AnimatorStates.m_Combo1 = Animator.StringToHash("CombatStateMachine.Combo 1");
            this.m_AnimatorStates.m_Combo2 = Animator.StringToHash("CombatStateMachine.Combo 2");
            this.m_AnimatorStates.m_Combo3= Animator.StringToHash("CombatStateMachine.Combo 3");
            // The two shooter combos use the MeleeAttacks prefix, unlike the CombatStateMachine
            // prefix of the three combos above.
            this.m_AnimatorStates.m_ShooterCombo1 = Animator.StringToHash("MeleeAttacks.Combo 1");
            this.m_AnimatorStates.m_ShooterCombo2 = Animator.StringToHash("MeleeAttacks.Combo 2");


            // Parameters are hashed by bare name, without any path prefix.
            this.m_Params.m_TurnFloat = Animator.StringToHash("Turn");
            this.m_Params.m_ForwardFloat = Animator.StringToHash("Forward");
            this.m_Params.m_DeadBool = Animator.StringToHash("Dead");
            this.m_Params.m_IsInCombatStateBool = Animator.StringToHash("IsInCombatState");
            this.m_Params.m_TriggerAlarmBool = Animator.StringToHash("TriggerAlarm");
            this.m_Params.m_HitReactionFloat = Animator.StringToHash("HitReaction");
            this.m_Params.m_GotHitBool = Animator.StringToHash("GotHit");
            this.m_Params.m_PunchTrigger = Animator.StringToHash("PunchTrigger");
            // This field hashes the parameter named WarnPlayer.
            this.m_Params.m_WarnTrigger = Animator.StringToHash("WarnPlayer");
            this.m_Params.m_PlayerInSightBool = Animator.StringToHash("PlayerInSight");
            this.m_Params.m_ShockedBool = Animator.StringToHash("Shocked");
            
        }
	}
}
