/*
 * Gives a glass prison an endurance of 100 that drops by 20 for each entering collider named
 * R_LegCollider, R_HandCollider or L_HandCollider. Each such hit spawns punch and glass particle
 * effects at the collider's position.
 */
using UnityEngine;

namespace GS
{
    public class PrisonGlassManager : MonoBehaviour
    {
        float _glassEndurance = 100f;

        void Start()
        {

        }

        void Update()
        {

        }

        void OnTriggerEnter(Collider Obj)
        {
            string ColliderName = Obj.gameObject.name;
            if (ColliderName == "R_LegCollider" || ColliderName == "R_HandCollider"||ColliderName=="L_HandCollider")
            {
                GameObject PunchFX = (GameObject)Instantiate(Resources.Load("PunchPFX", typeof(GameObject)), Obj.transform.position, Quaternion.identity);
                GameObject GlassEffect = (GameObject)Instantiate(Resources.Load("GlassPFX", typeof(GameObject)), Obj.transform.position, Quaternion.identity);
                _glassEndurance -= 20f;
                // Five qualifying hits take 100 to 0 and destroy the glass; other collider names
                // cause no damage and no effects.
                if (_glassEndurance <= 0f)
                {
                    // No exit trigger fires for a destroyed collider, so the puncher is told.
                    Obj.gameObject.SendMessageUpwards("GlassDestroyed", SendMessageOptions.DontRequireReceiver);
                    Destroy(gameObject);
                }
            }
        }

        void OnDestroy()
        {
        }
    }
}
