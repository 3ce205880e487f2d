/*
 * Teleports any collider whose tag contains "Player" to a spawn point when it enters, flips its
 * facing between 90 and -90 degrees about Y, and sends it a SpwanedInNextFloor message.
 */
using UnityEngine;

public class SpawnNextFloorTrigger : MonoBehaviour {
	
	public Transform m_SpawnPos;
	
	// Use this for initialization
	void Awake () {
		if(m_SpawnPos == null)
			m_SpawnPos = transform.FindChild("PutThisPointWhereToSpawn");
	}
	
	void OnTriggerEnter (Collider other) 
	{
		if((other.tag.Contains("Player")))
		{
		    other.transform.position = new Vector3(m_SpawnPos.position.x,m_SpawnPos.position.y,m_SpawnPos.position.z);
		
		// eulerAngles reports -90 as 270, so every facing other than about 90 becomes 90.
		if(Mathf.Approximately(other.transform.rotation.eulerAngles.y, 90))
			other.transform.rotation = Quaternion.Euler(0, -90f, 0);
		else
			other.transform.rotation = Quaternion.Euler(0, 90f, 0); 
		
		other.transform.gameObject.SendMessage("SpwanedInNextFloor");

		}
	}
}
