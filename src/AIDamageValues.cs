/*
 * Picks the damage this enemy deals by matching table entries against the player ID of the Player
 * on its EnemyAI's m_Player.
 */
using UnityEngine;
using GS;
[ExecuteInEditMode]
public class AIDamageValues : MonoBehaviour {

    [System.Serializable]
    public class DamageValues
    {
        public PlayerID m_Player;
        public int m_Damage;
    }
    public DamageValues[] m_DamageValues;

    EnemyAI _ai;

	void Start () 
    {
        _ai = GetComponent<EnemyAI>();
    }

    public int GetRespectedDamageValue()
    {
        foreach (DamageValues value in m_DamageValues)
        {
            if (value.m_Player == _ai.m_Player.GetComponent<Player>().m_thisPlayerID)
                return value.m_Damage;
        }
        // The first matching entry wins; with no match or an empty array the damage is 5.
        return 5;
    }
}
