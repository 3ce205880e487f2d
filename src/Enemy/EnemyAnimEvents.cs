/*
 * Receives animation events from an enemy's model and forwards them to the EnemyAI on a parent
 * object. It handles death cleanup, switching punch hit boxes on and off, footstep audio, and
 * firing a bullet with a brief muzzle flash. The EnemyAI is looked up on first use and then
 * cached, and the handlers also reach into shared singletons and objects found by name.
 */
using System.Collections;
using UnityEngine;
using GS;

namespace Enemy
{
    public class EnemyAnimEvents : MonoBehaviour
    {
        private EnemyAI _enemy;
        public EnemyAI Enemy
        {
            get
            {
                if(_enemy == null)
                {
                    _enemy = GetComponentInParent<EnemyAI>();
                }
                return _enemy;
            }
        }
        void Start()
        {
        }
        void Update()
        {
           
        }

        public void AfterDeath()
        {
            Debug.Log("Enemy after death");
            SingleTon<EnemyManager>.Instance.UnRegisterEnemy(Enemy);
            // Destroy is deferred to the end of the frame, so the lines below can still read
            // Enemy. The enemy has already been dropped from EnemyManager's lists at this point.
            Destroy(Enemy.gameObject);
            SingleTon<PlayerLastSighting>.Instance.m_Position = SingleTon<PlayerLastSighting>.Instance.m_ResetPos;
            GameObject.Find("ProgressManager").GetComponent<ProgressManager>().IncrementKills();

            GameObject player = GameObject.Find("Players").GetComponent<PlayerGroup>().m_ActivePlayer;
            // Kills made while the player named "Player_SELLERO" is active are also counted
            // separately.
            if(player.name == "Player_SELLERO")
            {
                GameObject.Find("ProgressManager").GetComponent<ProgressManager>().m_SELLEROKills++;
            }
        }

        /// <summary>
        /// Animation events pass an int, so 1 turns every punch hit box on and any other value
        /// turns them off. EnemyAI also forces them off whenever no Combo state is playing.
        /// </summary>
        public void EnableDamageTrigger(int value)
        {
            if(Enemy.m_PunchDamageTriggers.Count > 0)
            {
                foreach(BoxCollider damageTrigger in Enemy.m_PunchDamageTriggers)
                {
                    damageTrigger.enabled = value == 1 ? true : false;
                }
            }
        }

        public void FootDown()
        {
            SingleTon<AudioManager>.Instance.Play(Enemy.m_SFXs.m_FootStep, Enemy.transform, true);
        }

        public void ShowMozzleFlash()
        {
            GameObject mozzleFlash = GlobalHelper.FindChildGameObject(Enemy.transform, "MozzleFlash", true);
            GameObject bulletPrefab = Enemy.m_CombatProps.m_BulletPrefab;
            // The damage is written onto the prefab itself before Instantiate, so the spawned
            // bullet copies the value current at this shot.
            bulletPrefab.GetComponent<Bullet>().m_Damage = Enemy.GetComponent<AIDamageValues>().GetRespectedDamageValue();

            Quaternion bulletRot = Quaternion.Euler(new Vector3(0, 0, -90));
            if (Enemy.IsShootingRangeAI)
            {
                bulletRot = Quaternion.Euler(new Vector3(0, 90, 90));
            }
            // The bullet spawns one unit ahead of the muzzle along the enemy's facing and is given
            // that same facing as its direction, whatever rotation was chosen above.
            GameObject newBullet = Instantiate(bulletPrefab, mozzleFlash.transform.position + Enemy.transform.forward.normalized, bulletRot) as GameObject;
            newBullet.GetComponent<Bullet>().m_Direction = Enemy.transform.forward.normalized;
            SingleTon<AudioManager>.Instance.Play(Enemy.m_SFXs.m_PistolFire, Enemy.transform, true);

            Debug.Log(mozzleFlash.name);
            mozzleFlash.SetActive(true);
            StartCoroutine(DisableObjectAfter(0.1f, mozzleFlash));
        }
        
        IEnumerator DisableObjectAfter(float secs, GameObject obj)
        {
            yield return new WaitForSeconds(secs);
            obj.SetActive(false);
        }
    }
}
