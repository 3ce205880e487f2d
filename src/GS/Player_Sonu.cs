/*
 * Sets up the Sonu player: Sonu's lock-pick, hack, bomb and move-speed values are read from the
 * parent PlayerGroup before base setup runs. A saved string then decides between the two textures
 * and whether the action times are shortened. Each frame runs the base update and then the state
 * machine. Input is ignored and speed zeroed until _tsSpawnedInNextFloor exceeds 2.
 */
using UnityEngine;

namespace GS
{
    public class Player_Sonu : Player
    {
        private void Start()
        {
            m_thisPlayerID = PlayerID.SONU;
            _currLockPickTime = transform.parent.gameObject.GetComponent<PlayerGroup>().m_LockPickTimes.m_Sonu;
            _currHackTime = transform.parent.gameObject.GetComponent<PlayerGroup>().m_HackingTimes.m_Sonu;
            _currBombTime = transform.parent.gameObject.GetComponent<PlayerGroup>().m_BombingTimes.m_Sonu;
			_maxMoveSpeed = transform.parent.gameObject.GetComponent<PlayerGroup> ().m_MoveSpeeds.m_Sonu;
			base.Start ();
			string CharCode = SingleTon<SaveManager>.Instance.GetString ("JaggernautJag");
			if (CharCode == "JJBought") 
			{
				_NormalMat.mainTexture = m_PlayerTex[1]; 
				_currLockPickTime -= (_currLockPickTime * 25 / 100);
				_currHackTime -= (_currHackTime * 25 / 100);
				// Sonu's upgrade cuts bombing by only 15%, against 25% for the other two times; a
				// bomb time of 20 becomes 20 - 3 = 17.
				_currBombTime -= (_currBombTime * 15 / 100);
				m_PlayerUpgraded = true;
			}
			else 
			{
				_NormalMat.mainTexture = m_PlayerTex[0]; 
			}
        }

        private void Update()
        {
            base.Update();
            if (_playerSM != null)
                _playerSM.Update();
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

        protected override void OnTriggerStay(Collider other)
        {
            base.OnTriggerStay(other);
        }

        protected override void OnTriggerExit(Collider other)
        {
            base.OnTriggerExit(other);
        }

		public void PlaySFX(PlayerSFXIDs id)
		{
			transform.parent.gameObject.SendMessage ("PlaySFX", id);
		}
    }
}
