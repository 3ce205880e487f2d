using UnityEngine;

/// <summary>
/// Lock-pick seconds for each character; Boman is the fast picker at 1 s.
/// </summary>
[System.Serializable] public class LockPickTimes
{
	// Times for lock picking for each player
	public float m_SELLERO 		= 3.0f;
	public float m_Boman	= 1.0f;
	public float m_Vivan	= 3.0f;
	public float m_Sonu		= 3.0f;
	public float m_Deepika	= 3.0f;
	public float m_Abishek	= 3.0f;
}
