/*
 * Handles SELLERO's animation-side actions. It toggles the four limb attack colliders with a swipe
 * sound and attaches the hack device, bomb and teaser gun to hand nodes at fixed local offsets. It
 * also toggles the gun's laser child and, when animations finish, returns the parent Player's
 * state machine to Idle or passes completion to the current state. Start fetches the hack device
 * and bomb from the PlayerGroup two levels up, so Start must run before any spawn or
 * DisableInteract call.
 */
using UnityEngine;

namespace GS
{
    public class Player_SELLERO_Model : MonoBehaviour
    {
        public Transform m_LHandCollider;
        public Transform m_RHandCollider;
        public Transform m_LLegCollider;
        public Transform m_RLegCollider;
        public Transform m_HandNode;
		public Transform m_RHandNode;
        private Transform _hackDevice;
		private Transform _bomb;
		public Transform _teaserGun;
		/// <summary>
		/// These are fixed local position and Euler rotation offsets that place each attached
		/// object relative to the hand node it is parented to.
		/// </summary>
		private Vector3 _teaserGunPos = new Vector3(0.05782577f, 0.3345394f, 0.09611248f);
		private Vector3 _teaserGunRot = new Vector3 (19.79916f, 72.97134f, 12.95247f);
		private Vector3 _hackDevicePos = new Vector3(-0.2390145f, 0.1672458f, 0.008994089f);
		private Vector3 _hackDeviceRot = new Vector3(327.4395f, 92.87647f, 70.96934f);
		private Vector3 _bombPos = new Vector3(0.07349687f, -0.1714537f, -0.1223857f);
		private Vector3 _bombRot = new Vector3(330.5298f, 136.5311f, 71.70396f);
		private Vector3 _bombScale = new Vector3 (-0.7068857f, 0.7609982f, 0.706886f);

		private void Start()
		{
			_hackDevice = transform.parent.parent.GetComponent<PlayerGroup> ().GetHackDevice ();
			_bomb = transform.parent.parent.GetComponent<PlayerGroup> ().GetBomb ();
		}

        private void Update()
        {
        }

        private void Attack1CompleteEvent(float val)
        {
        }

        private void EnableAttackCollider(string colName)
        {
			// The swipe sound plays before the switch, so it plays even when colName matches none
			// of the four names and no collider is enabled.
			if (transform.parent.gameObject.GetComponent<Player_SELLERO> ()!=null)
				transform.parent.gameObject.GetComponent<Player_SELLERO> ().PlaySFX (PlayerSFXIDs.AttackSwipe);
            switch (colName)
            {
                case "L_Hand":
                    m_LHandCollider.gameObject.SetActive(true);
                    break;
                case "R_Hand":
                    m_RHandCollider.gameObject.SetActive(true);
                    break;
                case "L_Leg":
                    m_LLegCollider.gameObject.SetActive(true);
                    break;
                case "R_Leg":
                    m_RLegCollider.gameObject.SetActive(true);
                    break;
            }
        }

        private void DisableAttackCollider(string colName)
        {
            // Unlike the enable path, this plays no sound, and names outside the four cases do
            // nothing.
            switch (colName)
            {
                case "L_Hand":
                    m_LHandCollider.gameObject.SetActive(false);
                    break;
                case "R_Hand":
                    m_RHandCollider.gameObject.SetActive(false);
                    break;
                case "L_Leg":
                    m_LLegCollider.gameObject.SetActive(false);
                    break;
                case "R_Leg":
                    m_RLegCollider.gameObject.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// Clears the hit flag and puts the state machine back to Idle once the hit reaction
        /// ends.
        /// </summary>
        private void GetHitOnCompleted()
        {
            gameObject.GetComponent<Animator>().SetInteger("GetHit", 0);
            transform.parent.gameObject.GetComponent<Player>().GetPlayerStateMachine().ChangeState((uint)Player_SELLERO_States.Idle);
        }

        private void JumpTranslationStart()
        {
            gameObject.GetComponent<Animator>().SetBool("Jump", false);
            transform.parent.gameObject.GetComponent<Player>().SetJumpTranslation();
        }

        public void SpawnHackDevice()
        {
			Quaternion rot = Quaternion.identity;
			// The stored Euler angles are turned into a quaternion and applied as local rotation.
			// The device therefore keeps a fixed pose relative to the hand rather than copying the
			// hand's world rotation.
			rot.eulerAngles = _hackDeviceRot;
            _hackDevice.gameObject.SetActive(true);
            _hackDevice.parent = m_HandNode;
            _hackDevice.localPosition = _hackDevicePos;
			_hackDevice.localRotation = rot;
        }

		public void SpawnBomb()
		{
			Quaternion rot = Quaternion.identity;
			rot.eulerAngles = _bombRot;
			_bomb.gameObject.SetActive(true);
			// The bomb goes to the right-hand node, while the hack device and teaser gun share
			// m_HandNode.
			_bomb.parent = m_RHandNode;
			_bomb.localPosition = _bombPos;
			_bomb.localRotation = rot;
		}

        private void DisableInteract()
        {
            gameObject.GetComponent<Animator>().SetBool("Hacking", false);
            gameObject.GetComponent<Animator>().SetBool("Bombing", false);
            gameObject.GetComponent<Animator>().SetBool("LockPick", false);
            // Both props are hidden but stay parented to the hand nodes; the next spawn call
            // re-parents and repositions them anyway.
            _hackDevice.gameObject.SetActive(false);
			_bomb.gameObject.SetActive(false);
        }

		private void TeaserShootCompleted()
		{
			transform.parent.gameObject.GetComponent<Player>().GetPlayerStateMachine().ChangeState((uint)Player_SELLERO_States.Idle);
		}

		public void AttachTeaserGun()
		{
			Quaternion rot = Quaternion.identity;
			rot.eulerAngles = _teaserGunRot;
			_teaserGun.gameObject.SetActive(true);
			_teaserGun.parent = m_HandNode;
			_teaserGun.localPosition = _teaserGunPos;
			_teaserGun.localRotation = rot;
		}

		private void IntermediateIdleComplete()
		{
			// Unlike TeaserShootCompleted, which forces Idle, this leaves the next step to the
			// current state's AnimCompleteEvents.
			transform.parent.gameObject.GetComponent<Player> ().GetPlayerStateMachine ().CurrentState.AnimCompleteEvents ();
		}

		public void HideTeaserGun()
		{
			_teaserGun.gameObject.SetActive (false);
		}

		private void ActivateTeaserShot()
		{
			// The gun must have a child named TaserGunLaser. Otherwise the lookup yields null and
			// reading its gameObject fails.
			_teaserGun.FindChild ("TaserGunLaser").gameObject.SetActive (true);
		}

		private void DeactivateTeaserShot()
		{
			_teaserGun.FindChild ("TaserGunLaser").gameObject.SetActive (false);
		}
    }
}
