/*
 * Handles Boman's animation-side actions. It casts a forward ray that damages objects tagged
 * Enemy, shows and hides the m_lr visual, re-parents the PlayerGroup's hack device into the hand,
 * and clears Animator flags when actions finish. The model must sit two levels below the
 * PlayerGroup, because Start looks the device up through the grandparent.
 */
using UnityEngine;

namespace GS
{
    public class Player_Boman_Model : MonoBehaviour
    {
        public GameObject m_lr;
        public Transform m_HandNode;
        private Transform _hackDevice;

		private void Start()
		{
			_hackDevice = transform.parent.parent.GetComponent<PlayerGroup> ().GetHackDevice ();
		}

        private void Update()
        {
            // Hides the visual on any frame the Attack flag is off, so it cannot linger after an
            // attack is interrupted.
            if (gameObject.GetComponent<Animator>().GetBool("Attack") == false && m_lr!=null)
            {
                m_lr.SetActive(false);
            }
        }

        private void ShootAnimComplete()
        {
            gameObject.GetComponent<Animator>().SetBool("AttackShoot", false);
            if (m_lr != null)
            {
                m_lr.SetActive(false);
            }
        }

        private void Shoot()
        {
            Vector3 fwd = transform.TransformDirection(Vector3.forward);
            RaycastHit hit;
            // The ray starts 1.5 units above the pivot along local up and reaches 30 units. Only
            // the first collider hit is checked, and the visual is shown whether or not anything
            // was hit.
            if (Physics.Raycast(transform.position + (transform.up * 1.5f), fwd, out hit, 30))
            {
                Debug.Log("Ray hitting Something");
                if (hit.collider.gameObject.tag == "Enemy") 
                {
                    Debug.Log("Ray hitting AI");
                    //Do Damage
                    hit.collider.gameObject.SendMessage("DoDamage", 50);
                }
            }
            if (m_lr != null)
            {
                m_lr.SetActive(true);
            }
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
