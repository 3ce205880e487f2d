using UnityEngine;

/// <summary>
/// A stretch of a level the player respawns in. Its obstacles and enemy spawners are its children.
/// </summary>
public class Zone : MonoBehaviour
{
	public int m_ZoneID;
	public GameObject m_ZoneStart;

	/// <summary>
	/// Puts the zone's obstacles and spawners back as they were when the player entered it.
	/// </summary>
	public void ResetZone()
	{
		gameObject.BroadcastMessage("ResetObstacle", null, SendMessageOptions.DontRequireReceiver);
		gameObject.BroadcastMessage("ResetEnemySpawner", null, SendMessageOptions.DontRequireReceiver);
	}
}
