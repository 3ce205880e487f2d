/*
 * Standing state for SELLERO. Entering zeroes speed and raises the Animator InIdleState flag; each
 * frame may trigger one of two idle variations; input moves to Run, Attack, Jump or Teaser, or
 * starts a door, hack or wall interaction. _prevData makes the lock-pick, hacking and bombing
 * flags fire only on the first Ability input of a run. UpdateState forgets the last input after a
 * few frames without input, so a later press counts as new.
 */
using UnityEngine;
using GS;

public class PlayerSELLERO_Idle : FSMState 
{
	GameObject 				_owner;

	InputData				_prevData;
	/// <summary>
	/// Counts frames since the last input while _prevData is not Idle; ProcessInput zeroes it.
	/// </summary>
	int						_prevDataResetCnt				= 0;

	float 					_tsNormalIdlePlayed				= 0f;
	
	bool					_smIsInIDle						= false;

	public PlayerSELLERO_Idle(Player_SELLERO_States stateIdEnum, GameObject owner)
	{
		stateID = (uint)stateIdEnum;
		_owner = owner;
	}

	public override void DoBeforeEntering()
	{
		base.DoBeforeEntering();

		//----
		_owner.GetComponent<Player>().m_MoveSpeed = 0f;
		_tsNormalIdlePlayed = 0f;
		_owner.GetComponent<Player>().m_Model.gameObject.GetComponent<Animator>().SetBool("InIdleState", true);
		_smIsInIDle = false; //Safety for animation shows
		//---
	}

	public override void UpdateState()
	{
		if(_prevData != InputData.Idle)
			_prevDataResetCnt++;
		else _prevDataResetCnt = 0;

		// After six UpdateState calls with no input in between, the remembered input reverts to
		// Idle. Holding Ability keeps it at Ability, but releasing it for six frames lets the next
		// press set the animation flag again.
		if(_prevDataResetCnt > 5)
		{
			_prevData = InputData.Idle;
			_prevDataResetCnt = 0;
		}

        RandomizeIdle();

		//-- SAFETY CODE ---------------------------
		//-- (Ensure that the idle animation plays) 
		if(_smIsInIDle == false)
		{
            if (_owner.GetComponent<Player>().m_Model.gameObject.GetComponent<Animator>().GetBool("InIdleState") == false)
            {
                _owner.GetComponent<Player>().m_Model.gameObject.GetComponent<Animator>().SetBool("InIdleState", true);
            }
            else _smIsInIDle = true;
        }
        //-- SAFETY CODE ---------------------------
    }

    void RandomizeIdle()
    {
        _tsNormalIdlePlayed += Time.deltaTime;
        // The first variation fires after 10 seconds, and resetting to -2 puts later ones 12
        // seconds apart. Random.Range with int bounds excludes the upper bound, so rand is 1 or 2.
        if (_tsNormalIdlePlayed >= 10)
        {
            int rand = Random.Range(1, 3);
            if (rand == 1)
            {
                _owner.GetComponent<Player>().m_Model.gameObject.GetComponent<Animator>().SetTrigger("TriggerIdleVar1");
            }
            else
            {
                _owner.GetComponent<Player>().m_Model.gameObject.GetComponent<Animator>().SetTrigger("TriggerIdleVar2");
            }
            _tsNormalIdlePlayed = -2f;
        }
    }

    public override void DoBeforeLeaving()
	{
		base.DoBeforeLeaving();
		_owner.GetComponent<Player>().m_Model.gameObject.GetComponent<Animator>().SetBool("InIdleState", false);
	}

	public override void ProcessInput(InputData data)
	{
		base.ProcessInput(data);

		switch(data)
		{
		case InputData.MoveLeft:
			// While the Hacking flag is up, move input only turns the character and Idle is kept.
			if(_owner.GetComponent<Player>().m_Model.gameObject.GetComponent<Animator>().GetBool("Hacking") == false)
			{
				_owner.GetComponent<Player>().GetPlayerStateMachine().ChangeState((uint)Player_SELLERO_States.Run);
			}
			_owner.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
			break;
		case InputData.MoveRight:
			if(_owner.GetComponent<Player>().m_Model.gameObject.GetComponent<Animator>().GetBool("Hacking") == false)
			{
				_owner.GetComponent<Player>().GetPlayerStateMachine().ChangeState((uint)Player_SELLERO_States.Run);
			}
			_owner.transform.rotation = Quaternion.Euler(0f, -90f, 0f);
			break;
		case InputData.Attack:
			_owner.GetComponent<Player>().GetPlayerStateMachine().ChangeState((uint)Player_SELLERO_States.Attack);
			break;
		case InputData.Ability:
			// Door takes priority over hack area, which takes priority over wall area. Interact
			// runs on every Ability input, the animation flags only on the first.
			if(_owner.GetComponent<Player>().GetIsDoorCloser() == true)
			{
				_owner.GetComponent<Player>().Interact("Door");
				if(_prevData != InputData.Ability)
					_owner.GetComponent<Player>().m_Model.gameObject.GetComponent<Animator>().SetBool("LockPick", true);
			}
			else if(_owner.GetComponent<Player>().GetIsInHackArea() == true)
            {
				_owner.GetComponent<Player>().Interact("Hack");
				if(_prevData != InputData.Ability)
				{
					Debug.Log("Setting Hacking true from idle state");
					// The hack device is spawned only on that first input, together with the
					// Hacking flag.
					_owner.GetComponent<Player>().m_Model.GetComponent<Player_SELLERO_Model>().SpawnHackDevice();
					_owner.GetComponent<Player>().m_Model.gameObject.GetComponent<Animator>().SetBool("Hacking", true);
				}
			}
			else if(_owner.GetComponent<Player>().GetIsInWallArea() == true)
            {
				_owner.GetComponent<Player>().Interact("Wall");
				if(_prevData != InputData.Ability)
					_owner.GetComponent<Player>().m_Model.gameObject.GetComponent<Animator>().SetBool("Bombing", true);
			}
			break;
		case InputData.Jump:
			_owner.GetComponent<Player>().GetPlayerStateMachine().ChangeState((uint)Player_SELLERO_States.Jump);
			break;
		case InputData.Shoot:
			_owner.GetComponent<Player>().GetPlayerStateMachine().ChangeState((uint)Player_SELLERO_States.Teaser);
			break;
		}
		// Recorded after handling, so the checks above compare against the input before this one.
		_prevData = data;
		_prevDataResetCnt = 0;
	}
}
