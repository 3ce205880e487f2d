/*
 * Sets up the Boman player. Lock-pick, hack, bomb and move-speed values come from the PlayerGroup
 * on the parent object, then base setup runs. If a saved string matches, the second texture is
 * used and the action times are shortened. Each frame the base update runs before the state
 * machine, and input reaches the state machine only once _tsSpawnedInNextFloor exceeds 2.
 */
using UnityEngine;

namespace GS
{
    public class Player_Boman : Player
    {
        protected override void Start()
        {
            m_thisPlayerID = PlayerID.BOMAN;
            _currLockPickTime = transform.parent.gameObject.GetComponent<PlayerGroup>().m_LockPickTimes.m_Boman;
            _currHackTime = transform.parent.gameObject.GetComponent<PlayerGroup>().m_HackingTimes.m_Boman;
            _currBombTime = transform.parent.gameObject.GetComponent<PlayerGroup>().m_BombingTimes.m_Boman;
			_maxMoveSpeed = transform.parent.gameObject.GetComponent<PlayerGroup> ().m_MoveSpeeds.m_Boman;
			base.Start ();
			if (SingleTon<SaveManager>.Instance.GetString("TerrificTammy") == "TTBought") 
			{
				_NormalMat.mainTexture = m_PlayerTex[1]; 
				// The upgrade cuts lock-picking by 15% and hacking and bombing by 25%. For
				// example, a hack time of 20 becomes 20 - 20*25/100 = 15.
				_currLockPickTime -= (_currLockPickTime * 15 / 100);
				_currHackTime -= (_currHackTime * 25 / 100);
				_currBombTime -= (_currBombTime * 25 / 100);
				m_PlayerUpgraded = true;
			}
			else 
			{
				_NormalMat.mainTexture = m_PlayerTex[0]; 
			}
        }

		protected override void Update ()
		{
			base.Update ();
			if (_playerSM != null)
				_playerSM.Update ();
		}

        //Input Process
        private void ProcessInput(InputData data)
        {
			if (_playerSM != null) 
			{
				if (_tsSpawnedInNextFloor > 2f)
					_playerSM.ProcessInput (data);
				else
					m_MoveSpeed = 0;
			}
        }



		public void PlaySFX(PlayerSFXIDs id)
		{
			transform.parent.gameObject.SendMessage ("PlaySFX", id);
		}
    }
}
