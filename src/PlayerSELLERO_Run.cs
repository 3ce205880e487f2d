/*
 * Running state. Move input turns the character and sets its speed to the Player's maximum unless
 * something blocks the way. Attack, Jump and Shoot switch to their states, Ability starts a door,
 * hack or wall interaction, and any other input returns to Idle with speed zero. As in Idle, the
 * lock-pick, hacking and bombing flags are set only when the Ability input differs from the
 * previous input.
 */
using UnityEngine;
using GS;

public class PlayerSELLERO_Run : FSMState 
{
	GameObject 					_owner;
	int 						_sinceEnteredThisState			= 0;

	/// <summary>
	/// Starts as MoveLeft, so the first Ability input after construction counts as new. There is no
	/// frame-based reset, and the value is kept across exits and re-entries, so it changes only
	/// when input arrives.
	/// </summary>
	InputData 					_prevData						= InputData.MoveLeft;

	public PlayerSELLERO_Run(Player_SELLERO_States stateIdEnum, GameObject owner)
	{
		stateID = (uint)stateIdEnum;
		_owner = owner;
	}
	
	public override void DoBeforeEntering()
	{
		base.DoBeforeEntering();
		_sinceEnteredThisState = 0;
	} 
	
	public override void UpdateState()
	{
		_sinceEnteredThisState++;
	}
	
	public override void DoBeforeLeaving()
	{
		base.DoBeforeLeaving();
	}
	
	public override void ProcessInput(InputData data)
	{
		base.ProcessInput(data);
		{
            if (data == InputData.MoveLeft)
            {
                _owner.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
                // Movement is refused near an AI, near a door, inside a wall area or while the
                // Hacking flag is up; the character still turns, but its speed is set to zero.
                bool canMove = true;
                if (_owner.GetComponent<Player>().GetIsAICloser() == true) canMove = false;
                if (_owner.GetComponent<Player>().GetIsDoorCloser() == true) canMove = false;
                if (_owner.GetComponent<Player>().GetIsInWallArea() == true) canMove = false;
                if (_owner.GetComponent<Player>().m_Model.gameObject.GetComponent<Animator>().GetBool("Hacking") == true) canMove = false;
                if (canMove == false)
                {
                    _owner.GetComponent<Player>().m_MoveSpeed = 0;
                }
                else _owner.GetComponent<Player>().SetMaxMoveSpeed();
            }
            else if (data == InputData.MoveRight)
            {
                _owner.transform.rotation = Quaternion.Euler(0f, -90f, 0f);
                bool canMove = true;
                if (_owner.GetComponent<Player>().GetIsAICloser() == true) canMove = false;
                if (_owner.GetComponent<Player>().GetIsDoorCloser() == true) canMove = false;
                if (_owner.GetComponent<Player>().GetIsInWallArea() == true) canMove = false;
                if (_owner.GetComponent<Player>().m_Model.gameObject.GetComponent<Animator>().GetBool("Hacking") == true) canMove = false;

                if (canMove == false)
                {
                    _owner.GetComponent<Player>().m_MoveSpeed = 0;
                }
                else _owner.GetComponent<Player>().SetMaxMoveSpeed();
            }
            else if (data == InputData.Attack)
            {
                _owner.GetComponent<Player>().GetPlayerStateMachine().ChangeState((uint)Player_SELLERO_States.Attack);
            }
            else if (data == InputData.Ability)
            {
                // Same priority as Idle: door, then hack area, then wall area. Interact is called
                // on each Ability input.
                if (_owner.GetComponent<Player>().GetIsDoorCloser() == true)
                {
                    _owner.GetComponent<Player>().Interact("Door");
                    if (_prevData != data)
                        _owner.GetComponent<Player>().m_Model.gameObject.GetComponent<Animator>().SetBool("LockPick", true);
                }
                else if (_owner.GetComponent<Player>().GetIsInHackArea() == true)
                {
                    _owner.GetComponent<Player>().Interact("Hack");
                    if (_prevData != data)
                    {
                        Debug.Log("Setting Hacking true");
                        _owner.GetComponent<Player>().m_Model.gameObject.GetComponent<Animator>().SetBool("Hacking", true);
                    }
                }
                else if (_owner.GetComponent<Player>().GetIsInWallArea() == true)
                {
                    _owner.GetComponent<Player>().Interact("Wall");
                    if (_prevData != data)
                        _owner.GetComponent<Player>().m_Model.gameObject.GetComponent<Animator>().SetBool("Bombing", true);
                }
            }
            else if (data == InputData.Jump)
            {
                _owner.GetComponent<Player>().GetPlayerStateMachine().ChangeState((uint)Player_SELLERO_States.Jump);
            }
            else if (data == InputData.Shoot)
            {
                _owner.GetComponent<Player>().GetPlayerStateMachine().ChangeState((uint)Player_SELLERO_States.Teaser);
            }
            else
            {
                // Any input not listed above, such as InputData.Idle, ends the run and stops the
                // character.
                _owner.GetComponent<Player>().GetPlayerStateMachine().ChangeState((uint)Player_SELLERO_States.Idle);
                _owner.GetComponent<Player>().m_MoveSpeed = 0;
            }
        }
        // Stored for every input, including ones that just switched state.
        _prevData = data;
	}
}
