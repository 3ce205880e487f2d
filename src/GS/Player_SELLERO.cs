/*
 * Sets up SELLERO like the other characters and adds two flags: a combat flag and a glass-prison
 * flag. The prison flag is set while SELLERO stays in a trigger whose object name contains Prison
 * and that lies in front of it. It is cleared on leaving that trigger, on Reset, or when the glass
 * reports it was destroyed. Callers read the flags through GetIsInCombat and GetIsPrison.
 */
using UnityEngine;
using System;

namespace GS
{
    public class Player_SELLERO : Player
    {
        private bool _inCombatZone;
        private bool _glassPrison;

        protected override void Start()
        {
            m_thisPlayerID = PlayerID.SELLERO;
            _currLockPickTime = transform.parent.gameObject.GetComponent<PlayerGroup>().m_LockPickTimes.m_SELLERO;
            _currHackTime = transform.parent.gameObject.GetComponent<PlayerGroup>().m_HackingTimes.m_SELLERO;
            _currBombTime = transform.parent.gameObject.GetComponent<PlayerGroup>().m_BombingTimes.m_SELLERO;
			_maxMoveSpeed = transform.parent.gameObject.GetComponent<PlayerGroup> ().m_MoveSpeeds.m_SELLERO;
			base.Start ();
			string CharCode = SingleTon<SaveManager>.Instance.GetString ("CharlieChampion");
			if (CharCode == "CCBought") 
			{
				_NormalMat.mainTexture = m_PlayerTex[1]; 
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

        protected override void Update()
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

        public bool GetIsInCombat()
        {
            return _inCombatZone;
        }

        protected override void SetCombatMode(bool flag)
        {
            _inCombatZone = flag;
        }

        protected override void OnTriggerStay(Collider other)
        {
            base.OnTriggerStay(other);
            if (other.gameObject.name.Contains("Prison"))
            {
                Vector3 diff = other.transform.position - transform.position;
                // A positive dot product of the offset to the prison and the forward vector means
                // the prison is in front. A prison 2 units straight ahead gives 2, so the flag is
                // set; one 2 units behind gives -2 and clears it. Exactly sideways gives 0, which
                // also clears it.
                float dot_v = Vector3.Dot(diff, transform.forward);
                if (dot_v > 0)
                {
                    _glassPrison = true;
                }
                else
                {
                    _glassPrison = false;
                }
            }
        }

        protected override void OnTriggerExit(Collider other)
        {
            base.OnTriggerExit(other);
            if (other.gameObject.name.Contains("Prison"))
            {
                _glassPrison = false;
            }
        }

        public override bool GetIsPrison()
        {
            return _glassPrison;
        }

        /// <summary>
        /// Reached from PrisonGlassManager through SendMessageUpwards when the glass breaks,
        /// because the destroyed trigger sends no exit event to clear the flag.
        /// </summary>
        private void GlassDestroyed()
        {
            _glassPrison = false;
        }

        protected override void Reset()
        {
            base.Reset();
            _glassPrison = false;
            SetCombatMode(false);
        }

        void OnGUI()
        {
        }

		public void PlaySFX(PlayerSFXIDs id)
		{
			transform.parent.gameObject.SendMessage ("PlaySFX", id);
		}
    }
}
