/*
 * Shooting state: entering fires the Animator TeaserShoot trigger, and each frame keeps move speed
 * at zero. Move input only turns the character, and no input here changes state.
 */
using UnityEngine;
using GS;

public class PlayerSELLERO_Teaser : FSMState 
{
	GameObject 					_owner;					

	public PlayerSELLERO_Teaser(Player_SELLERO_States stateIdEnum, GameObject owner)
	{
		stateID = (uint)stateIdEnum;
		_owner = owner;
	}
	
	public override void DoBeforeEntering()
	{
		base.DoBeforeEntering();
		_owner.GetComponent<Player>().m_Model.gameObject.GetComponent<Animator>().SetTrigger("TeaserShoot");
	}
	
	public override void UpdateState()
	{
		_owner.GetComponent<Player>().m_MoveSpeed = 0;
	}
	
	public override void DoBeforeLeaving()
	{
		base.DoBeforeLeaving();
	}
	
	public override void ProcessInput(InputData data)
	{
		base.ProcessInput(data);
		
		if(data == InputData.MoveLeft)
		{
			_owner.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		}
		else if(data == InputData.MoveRight)
		{
			_owner.transform.rotation = Quaternion.Euler(0f, -90f, 0f);
		}
		else if(data == InputData.Attack)
		{
		}
		else if(data == InputData.Jump)
		{
		}
	}
}
