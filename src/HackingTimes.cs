using UnityEngine;

/// <summary>
/// Hacking seconds for each character; Vivan is the fast hacker.
/// </summary>
[System.Serializable] public class HackingTimes
{
	public float m_SELLERO 		= 3.0f;
	public float m_Boman	= 3.0f;
	public float m_Vivan	= 1.0f;
	public float m_Sonu		= 3.0f;
	public float m_Deepika	= 3.0f;
	public float m_Abishek	= 3.0f;
}
