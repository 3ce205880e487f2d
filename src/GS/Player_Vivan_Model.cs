/*
 * Handles Vivan's animation-side actions. It clears the Jump flag and starts the parent Player's
 * jump movement. During an interaction it shows the PlayerGroup's hack device in the hand, and
 * afterwards it hides the device and clears the Hacking, Bombing and LockPick flags.
 */
using UnityEngine;

namespace GS
{
    public class Player_Vivan_Model : MonoBehaviour
    {
        public Transform m_HandNode;
        private Transform _hackDevice;

		private void Start()
		{
			_hackDevice = transform.parent.parent.GetComponent<PlayerGroup> ().GetHackDevice ();
		}

        private void Update()
        {
        }

        private void JumpTranslationStart()
        {
            gameObject.GetComponent<Animator>().SetBool("Jump", false);
            transform.parent.gameObject.GetComponent<Player>().SetJumpTranslation();
        }

        private void SpawnHackDevice()
        {
            _hackDevice.gameObject.SetActive(true);
            _hackDevice.parent = m_HandNode;
            _hackDevice.localPosition = Vector3.zero;
            // The device sits at the hand's origin with the hand's world rotation copied once,
            // then follows the hand as its child.
            _hackDevice.rotation = m_HandNode.rotation;
        }

        private void DisableInteract()
        {
            gameObject.GetComponent<Animator>().SetBool("Hacking", false);
            gameObject.GetComponent<Animator>().SetBool("Bombing", false);
            gameObject.GetComponent<Animator>().SetBool("LockPick", false);
            _hackDevice.gameObject.SetActive(false);
        }
    }
}
