/*
 * Character script for Abhishek. Start copies this character's timings and maximum speed from the
 * parent PlayerGroup, runs the shared Player setup, then applies the purchased upgrade when
 * SaveManager returns NNBought for the NanduNotorious key. Update drives the state machine each
 * frame, and input reaches it only once _tsSpawnedInNextFloor exceeds 2.
 */
using UnityEngine;
using GS;

public class Player_Abhishek: Player 
{
	//------------------------------------------------------------------
	// Use this for initialization
	void Start () 
	{
		m_thisPlayerID = PlayerID.ABHISHEK;
		// Set before base.Start, so anything base.Start reads from these fields gets the base
		// values; the discount below comes afterwards.
		_currLockPickTime 		= transform.parent.gameObject.GetComponent<PlayerGroup>().m_LockPickTimes.m_Abishek;
		_currHackTime 			= transform.parent.gameObject.GetComponent<PlayerGroup>().m_HackingTimes.m_Abishek;
		_currBombTime 			= transform.parent.gameObject.GetComponent<PlayerGroup>().m_BombingTimes.m_Abishek;
		_maxMoveSpeed 			= transform.parent.gameObject.GetComponent<PlayerGroup>().m_MoveSpeeds.m_Abishek;
		base.Start();

		string purchaseItemInfo = SaveManager.Instance.GetString( "NanduNotorious" );
		if ( purchaseItemInfo == "NNBought" )
		{
			_NormalMat.mainTexture = m_PlayerTex[1];
			// Each duration loses a quarter: lock pick 2.7 becomes 2.025, and hack and bomb 3
			// become 2.25. The move speed is not discounted.
			_currLockPickTime 		-= _currLockPickTime * 25 / 100;
			_currHackTime 			-= _currHackTime * 25 / 100;
			_currBombTime 			-= _currBombTime * 25 / 100;
			m_PlayerUpgraded = true;
		}
		else
		{
			_NormalMat.mainTexture = m_PlayerTex[0];
		}
    }

	//------------------------------------------------------------------
	// Update is called once per frame
	void Update () 
	{
		base.Update();
		if(_playerSM != null)
		{
			_playerSM.Update();
		}
	}

	//------------------------------------------------------------------
	void ProcessInput(InputData data)
	{
		if (_playerSM != null) 
		{
			// Until then, input is dropped and the character is held still.
			if(_tsSpawnedInNextFloor > 2f)
			{
				_playerSM.ProcessInput(data);
			}
			else
			{
				m_MoveSpeed = 0;
			}
		}
	}

	//------------------------------------------------------------------
	protected override void OnTriggerStay (Collider other)
	{	
		base.OnTriggerStay (other);
	}
	
	//------------------------------------------------------------------
	protected override void OnTriggerExit (Collider other)
	{
		base.OnTriggerExit (other);
	}

	//------------------------------------------------------------------
	public void PlaySFX(PlayerSFXIDs id)
	{
		// Forwards to the parent object's PlaySFX, which is PlayerGroup.PlaySFX when the parent
		// carries that component.
		transform.parent.gameObject.SendMessage("PlaySFX",id);
	}
}
