/*
 * Sets up the Deepika player the same way as the other characters: timings and speed come from the
 * parent PlayerGroup, then base setup runs. A check on a saved string then picks the texture and
 * cuts all three action times by 25%. Update runs the base update and then the state machine.
 * Input is withheld and move speed zeroed until _tsSpawnedInNextFloor exceeds 2.
 */
using UnityEngine;

namespace GS
{
    public class Player_Deepika : Player
    {
        private void Start()
        {
            m_thisPlayerID = PlayerID.DEEPIKA;
            _currLockPickTime = transform.parent.gameObject.GetComponent<PlayerGroup>().m_LockPickTimes.m_Deepika;
            _currHackTime = transform.parent.gameObject.GetComponent<PlayerGroup>().m_HackingTimes.m_Deepika;
            _currBombTime = transform.parent.gameObject.GetComponent<PlayerGroup>().m_BombingTimes.m_Deepika;
			_maxMoveSpeed = transform.parent.gameObject.GetComponent<PlayerGroup> ().m_MoveSpeeds.m_Deepika;
			base.Start ();
			string CharCode = SingleTon<SaveManager>.Instance.GetString ("MarvellousMohini");
			if (CharCode == "MMBought") 
			{
				_NormalMat.mainTexture = m_PlayerTex[1]; 
				// With the upgrade, a lock-pick time of 20 becomes 20 - 20*25/100 = 15. Without
				// it, the values are used unchanged and the first texture is applied.
				_currLockPickTime -= (_currLockPickTime * 25 / 100);
				_currHackTime -= (_currHackTime * 25 / 100);
				_currBombTime -= (_currBombTime * 25 / 100);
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
                    _playerSM.ProcessInput(data);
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
