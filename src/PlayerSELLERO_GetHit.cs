/*
 * Hit-reaction state: entering plays the GetHit sound through the parent PlayerGroup, and each
 * frame holds move speed at zero. All input is ignored, so this state never changes state by
 * itself.
 */
using UnityEngine;
using GS;

public class PlayerSELLERO_GetHit : FSMState 
{
	GameObject 					_owner;					

	public PlayerSELLERO_GetHit(Player_SELLERO_States stateIdEnum, GameObject owner)
	{
		stateID = (uint)stateIdEnum;
		_owner = owner;
	}
	
	public override void DoBeforeEntering()
	{
		base.DoBeforeEntering();
		_owner.transform.parent.gameObject.GetComponent<PlayerGroup>().PlaySFX(PlayerSFXIDs.GetHit);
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
	}
}
