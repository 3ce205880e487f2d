/*
 * Attack state for the Boman character. Entering sets the Attack and AttackShoot animator bools
 * and plays the laser sound. While the state is active it holds m_MoveSpeed at 0 and, only while
 * AttackShoot reads false, counts idle time, going back to Idle after 2 s. Move input turns the
 * character and, once more than 0.1 s has passed without shooting, switches to Run at speed 5.
 * Attack input replays the sound and restarts the count.
 */
using UnityEngine;
using GS;

public class PlayerBoman_Attack : FSMState
{
	float _tsAttackInput;

	GameObject _owner;

	/// <summary>
	/// The owner must carry both Player and Player_Boman components, since the methods below fetch
	/// both on each call.
	/// </summary>
	public PlayerBoman_Attack(Player_SELLERO_States stateIdEnum, GameObject owner)
	{
		stateID = (uint)stateIdEnum;
		_owner = owner;
	}

	public override void DoBeforeEntering ()
	{
		base.DoBeforeEntering();

		_tsAttackInput = 0.0f;
		_owner.GetComponent<Player>().m_Model.gameObject.GetComponent<Animator>().SetBool("Attack", true);
		_owner.GetComponent<Player>().m_Model.gameObject.GetComponent<Animator>().SetBool("AttackShoot", true);
		_owner.GetComponent<Player_Boman>().PlaySFX(PlayerSFXIDs.Laser);
	}

	public override void UpdateState ()
	{
		_owner.GetComponent<Player>().m_MoveSpeed = 0.0f;

		// after certain amount of time without shooting switch to idle
		if(!_owner.GetComponent<Player>().m_Model.gameObject.GetComponent<Animator>().GetBool("AttackShoot"))
		{
			_tsAttackInput = _tsAttackInput + Time.deltaTime;
		}
		// Idle time only grows while AttackShoot is false, so continuous shooting keeps the state
		// active.
		if(_tsAttackInput > 2.0f )
		{
			_owner.GetComponent<Player>().GetPlayerStateMachine().ChangeState((uint)Player_SELLERO_States.Idle);
			_owner.GetComponent<Player>().m_MoveSpeed = 0.0f;
		}
	}

	public override void DoBeforeLeaving ()
	{
		base.DoBeforeLeaving();
		_owner.GetComponent<Player>().m_Model.gameObject.GetComponent<Animator>().SetBool("Attack", false);
	}

	public override  void ProcessInput(InputData data)
	{
		base.ProcessInput(data);
		if(data == InputData.MoveLeft)
		{
			// Rotation 90 is the facing that Player mirrors with a negative model scale.
			_owner.transform.rotation = Quaternion.Euler(0, 90, 0);	// the angle is the direction facing
			// if shooting cannot move, just walk with gun away
			if(_tsAttackInput > 0.1f)
			{
				_owner.GetComponent<Player>().GetPlayerStateMachine().ChangeState((uint)Player_SELLERO_States.Run);
				_owner.GetComponent<Player>().m_MoveSpeed = 5.0f;
			}
		}
		else if(data == InputData.MoveRight)
		{
			_owner.transform.rotation = Quaternion.Euler(0, -90, 0);
			// if shooting cannot move, just walk with gun away
			if(_tsAttackInput > 0.1f)
			{
				_owner.GetComponent<Player>().GetPlayerStateMachine().ChangeState((uint)Player_SELLERO_States.Run);
				_owner.GetComponent<Player>().m_MoveSpeed = 5.0f;
			}
		}
		else if(data == InputData.Attack)
		{
			// reset timer
			_owner.GetComponent<Player_Boman>().PlaySFX(PlayerSFXIDs.Laser);
			_tsAttackInput = 0.0f;
			_owner.GetComponent<Player>().m_Model.gameObject.GetComponent<Animator>().SetBool("AttackShoot", true);
		}
	}
}
