/*
 * Airborne state. Entering sets the Animator Jump flag, and the state returns to Idle once at
 * least 0.4 seconds have passed and the Player reports being grounded. Move input steers in the
 * air at a fixed per-character speed unless an AI, a door or a prison blocks it. Horizontal speed
 * drops to zero soon after move input stops.
 */
using UnityEngine;
using GS;

public class PlayerSELLERO_Jump : FSMState 
{
	GameObject 					_owner;					

	float 						_tsJumpInitiated;

	/// <summary>
	/// Counts UpdateState calls since the last move input; only move input resets it.
	/// </summary>
	int 						_idleCounter 		= 0;
	
	public PlayerSELLERO_Jump(Player_SELLERO_States stateIdEnum, GameObject owner)
	{
		stateID = (uint)stateIdEnum;
		_owner = owner;
	}
	
	public override void DoBeforeEntering()
	{
		base.DoBeforeEntering();
		_owner.GetComponent<Player>().m_Model.gameObject.GetComponent<Animator>().SetBool("Jump", true);
		_tsJumpInitiated = 0;
	}
	
	public override void UpdateState()
	{
		_tsJumpInitiated += Time.deltaTime;
		if(_tsJumpInitiated >= 0.4f && _owner.GetComponent<Player>().IsGrounded() == true)
		{
			_owner.GetComponent<Player>().GetPlayerStateMachine().ChangeState((uint)Player_SELLERO_States.Idle);
		}
		_idleCounter++;

		// More than two frames without move input stop horizontal motion, so after the move input
		// is released, drift halts on the third frame.
		if(_idleCounter > 2)
		{
			_owner.GetComponent<Player>().m_MoveSpeed = 0;
		}
		
	}
	
	public override void DoBeforeLeaving()
	{
		base.DoBeforeLeaving();
	}

	public override void ProcessInput(InputData data)
	{
		base.ProcessInput(data);
		
		switch(data)
		{
		case InputData.MoveLeft:
			_idleCounter = 0;
			_owner.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
			// Near an AI or a door, or in a prison, the character still turns but gets no air
			// speed.
			if(_owner.GetComponent<Player>().GetIsAICloser() == true 
				|| _owner.GetComponent<Player>().GetIsDoorCloser() == true
				|| _owner.GetComponent<Player>().GetIsPrison() == true)
			{
				_owner.GetComponent<Player>().m_MoveSpeed = 0f;
			}
			else _owner.GetComponent<Player>().m_MoveSpeed = CombatOrNormalMove();
			break;
		case InputData.MoveRight:
			_idleCounter = 0;
			_owner.transform.rotation = Quaternion.Euler(0f, -90f, 0f);
			if(_owner.GetComponent<Player>().GetIsAICloser() == true 
				|| _owner.GetComponent<Player>().GetIsDoorCloser() == true
				|| _owner.GetComponent<Player>().GetIsPrison() == true)
			{
				_owner.GetComponent<Player>().m_MoveSpeed = 0f;
			}
			else _owner.GetComponent<Player>().m_MoveSpeed = CombatOrNormalMove();
			break;
		case InputData.Attack:
			break;
		case InputData.Ability:
			break;
		case InputData.Jump:
			break;
		}
	}

	/// <summary>
	/// Jump air speeds are fixed: 8 by default, 6.5 for Boman, 7.2 for SELLERO, and 5 for SELLERO in
	/// combat.
	/// </summary>
	float CombatOrNormalMove()
	{
		float totalMoveSpeed = 8f;
		if(_owner.GetComponent<Player_Boman>() != null)
		{
			totalMoveSpeed = 6.5f;
		}
		if(_owner.GetComponent<Player_SELLERO>() != null)
		{
			totalMoveSpeed = 7.2f;
		}
		float moveSpeed = totalMoveSpeed;
		// The SELLERO check runs after the Boman one, so an object carrying both components gets
		// SELLERO's values.
		if(_owner.GetComponent<Player_SELLERO>() != null)
		{
			if(_owner.GetComponent<Player_SELLERO>().GetIsInCombat() == true)
				moveSpeed = 5f;
		}
		else moveSpeed = totalMoveSpeed;

		return moveSpeed;
	}
}
