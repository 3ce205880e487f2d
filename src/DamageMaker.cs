using UnityEngine;

/// <summary>
/// A trigger that hurts the player it touches (an enemy's punch, a flame); m_Damage is set by its
/// owner.
/// </summary>
public class DamageMaker : MonoBehaviour
{
	public float m_Damage;
	public AttackPart m_AttackPart = AttackPart.STOMACH;

	void OnTriggerEnter(Collider other)
	{
		if(other.tag.Contains("Player") && other is CharacterController)
		{
			other.GetComponent<GS.Player>().ApplyDamage(m_Damage, m_AttackPart);
		}
	}
}
