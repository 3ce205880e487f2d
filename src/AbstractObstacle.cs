/*
 * Base for timed obstacles: an activator sets m_StartDelay and m_IsActivated, then runs Activate
 * or DeActivate, which by default just wait one frame; DoDamage applies m_DamageToPlayer to the
 * player's stomach.
 */
using UnityEngine;
using System.Collections;


public abstract class AbstractObstacle : MonoBehaviour
{
    public float m_DamageToPlayer;
    [HideInInspector]
    public float m_StartDelay;
    [HideInInspector]
    public bool m_IsActivated;
    public bool m_ActivateOnlyOnce;
    public abstract void ResetObstacle();

    public virtual IEnumerator Activate()
    {
        yield return null;
    }
    public virtual IEnumerator DeActivate()
    {
        yield return null;
    }

    public void DoDamage(GS.Player player)
    {

		player.ApplyDamage(m_DamageToPlayer,AttackPart.STOMACH);
    }

}
