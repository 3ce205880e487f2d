/*
 * Looks up the damage for an enemy type; the first matching entry wins, upgraded players deal 25%
 * more, and unmatched types deal 10.
 */
using UnityEngine;
using GS;

public class PlayerDamageValues : MonoBehaviour
{
	[System.Serializable] public class PDamageValues
	{
		public Enemy.EnemyTypes m_TypeOfEnemy;
		public int				m_Damage;
	};

	public PDamageValues[] m_DamageValues;

	public int GetRespectedDamageValue(Enemy.EnemyTypes typeOfAI)
	{
		foreach (PDamageValues lValues in m_DamageValues) 
		{
			if(typeOfAI == lValues.m_TypeOfEnemy)
			{
				int dmg = lValues.m_Damage;
				if(gameObject.GetComponent<Player>().m_PlayerUpgraded)
				{
					// Integer division: 10 becomes 12 and 3 stays 3.
					dmg += (dmg * 25) / 100;	//  25% more damage
				}
				return dmg;
			}
		}
		// default
		return 10;
	}
}
