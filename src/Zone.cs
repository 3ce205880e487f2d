using UnityEngine;

/// <summary>
/// A stretch of a level the player respawns in. Its obstacles and enemy spawners are its children.
/// </summary>
public class Zone : MonoBehaviour
{
	public int m_ZoneID;
	public GameObject m_ZoneStart;

	/// <summary>
	/// The zone the player's controller enters becomes his group's current zone.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.tag.Contains("Player") && other is CharacterController)
		{
			other.GetComponentInParent<PlayerGroup>().CurrentZone = this;
		}
	}

	/// <summary>
	/// Puts the zone's obstacles and spawners back as they were when the player entered it.
	/// </summary>
	public void ResetZone()
	{
		gameObject.BroadcastMessage("ResetObstacle", null, SendMessageOptions.DontRequireReceiver);
		gameObject.BroadcastMessage("ResetEnemySpawner", null, SendMessageOptions.DontRequireReceiver);
	}
}
