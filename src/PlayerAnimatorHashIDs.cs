/*
 * Converts the animator's attack-state and parameter names into integer hashes once in Awake and
 * keeps them in two serializable groups, so other scripts can look up values by hash.
 */
using UnityEngine;

public class PlayerAnimatorHashIDs : MonoBehaviour
{
    [System.Serializable] public class PlayerAnimStates
    {
        public int m_Attack1;
        public int m_Attack2;
        public int m_Attack3;
        public int m_Attack4;
        public int m_Attack5;
        public int m_Attack6;
    };

    [System.Serializable] public class PlayerAnimVariables
    {
        public int m_MoveSpeedFloat;
        public int m_IsInCombatBool;
        public int m_AttackBool;
        public int m_JumpBool;
        public int m_LockPickBool;
        public int m_HackingBool;
        public int m_BombingBool;
        public int m_GetHitInt;
    };

    public PlayerAnimStates States;
    public PlayerAnimVariables Variables;

    // Called before Start
    void Awake()
    {
    	// State names carry the AttackSubSM. prefix of the sub-state machine that holds them.
    	States.m_Attack1		= Animator.StringToHash("AttackSubSM.Attack1");
    	States.m_Attack2		= Animator.StringToHash("AttackSubSM.Attack2");
    	States.m_Attack3		= Animator.StringToHash("AttackSubSM.Attack3");
    	States.m_Attack4		= Animator.StringToHash("AttackSubSM.Attack4");
    	States.m_Attack5		= Animator.StringToHash("AttackSubSM.Attack5");
    	States.m_Attack6		= Animator.StringToHash("AttackSubSM.Attack6");

    	// Parameter names match the strings Player passes to the animator, such as "moveSpeed",
    	// "isInCombat" and "GetHit".
    	Variables.m_MoveSpeedFloat	= Animator.StringToHash("moveSpeed");
    	Variables.m_IsInCombatBool	= Animator.StringToHash("isInCombat");
    	Variables.m_AttackBool		= Animator.StringToHash("Attack");
    	Variables.m_JumpBool		= Animator.StringToHash("Jump");
    	Variables.m_LockPickBool	= Animator.StringToHash("LockPick");
    	Variables.m_HackingBool		= Animator.StringToHash("Hacking");
		Variables.m_BombingBool		= Animator.StringToHash("Bombing");
		Variables.m_GetHitInt      	= Animator.StringToHash("GetHit");
    }
}
