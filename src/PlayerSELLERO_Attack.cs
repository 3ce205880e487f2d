/*
 * Short melee state. Entering sets the Animator Attack flag, each frame pins move speed to zero,
 * and after 0.3 seconds without a new attack input the state returns to Idle. Leaving clears the
 * flag and switches off the limb attack colliders.
 */
using UnityEngine;
using GS;

public class PlayerSELLERO_Attack : FSMState 
{
	GameObject 					_owner;					

	float 						_tsAttackInput;
	
	public PlayerSELLERO_Attack(Player_SELLERO_States stateIdEnum, GameObject owner)
	{
		stateID = (uint)stateIdEnum;
		_owner = owner;
	}
	
	public override void DoBeforeEntering()
	{
		base.DoBeforeEntering();
		_tsAttackInput = 0;
		_owner.GetComponent<Player>().m_Model.gameObject.GetComponent<Animator>().SetBool("Attack", true);
	}
	
	public override void UpdateState()
	{
		_owner.GetComponent<Player>().m_MoveSpeed = 0;
		// An Attack input resets this timer in ProcessInput; a press 0.25 seconds in keeps the
		// state for 0.3 seconds more, counted from that press.
		_tsAttackInput += Time.deltaTime;
		if(_tsAttackInput > 0.3f)
		{
			_owner.GetComponent<Player>().GetPlayerStateMachine().ChangeState((uint)Player_SELLERO_States.Idle);
			_owner.GetComponent<Player>().m_MoveSpeed = 0;
		}
	}
	
	public override void DoBeforeLeaving()
	{
		base.DoBeforeLeaving();
		_owner.GetComponent<Player>().m_Model.gameObject.GetComponent<Animator>().SetBool("Attack", false);
		// Sent for all four limbs on every exit, so no limb collider stays enabled, whatever point
		// of the swing the state is left at.
		_owner.GetComponent<Player>().m_Model.gameObject.SendMessage("DisableAttackCollider", "L_Hand");
		_owner.GetComponent<Player>().m_Model.gameObject.SendMessage("DisableAttackCollider", "R_Hand");
		_owner.GetComponent<Player>().m_Model.gameObject.SendMessage("DisableAttackCollider", "L_Leg");
		_owner.GetComponent<Player>().m_Model.gameObject.SendMessage("DisableAttackCollider", "R_Leg");
	}
	
	public override void ProcessInput(InputData data)
	{
		base.ProcessInput(data);
		
		if(data == InputData.MoveLeft)
		{
			// During an attack, move input turns the character: left faces 90 degrees, right -90.
			_owner.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
			if(_tsAttackInput > 0.5f)
			{
				_owner.GetComponent<Player>().GetPlayerStateMachine().ChangeState((uint)Player_SELLERO_States.Idle);
				_owner.GetComponent<Player>().m_MoveSpeed = 0;
			}
		}
		else if(data == InputData.MoveRight)
		{
			_owner.transform.rotation = Quaternion.Euler(0f, -90f, 0f);
			if(_tsAttackInput > 0.5f)
			{
				_owner.GetComponent<Player>().GetPlayerStateMachine().ChangeState((uint)Player_SELLERO_States.Idle);
				_owner.GetComponent<Player>().m_MoveSpeed = 0;
			}
		}
		else if(data == InputData.Attack)
		{
			_tsAttackInput = 0f;
		}
		else if(data == InputData.Jump)
		{
		}
	}
}
