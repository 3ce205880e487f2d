/*
 * Collects every active object tagged PlayerSpawnPoint in Awake, and on request picks the spawn
 * point that is level with a given player.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerSpawning : SingleTon<PlayerSpawning> 
{
	private Vector3 				_spawnPoint;
	public List<Transform> 			m_SpawnPoints 						= new List<Transform> ();
	
	//------------------------------------------------------------------
	void Awake () 
	{
		GameObject[] spawnPointsGroup 	= GameObject.FindGameObjectsWithTag ("PlayerSpawnPoint");
		foreach (GameObject spawnPointParentObj in spawnPointsGroup)
		{
			m_SpawnPoints.Add (spawnPointParentObj.transform);
		}
	}
	
	//------------------------------------------------------------------
	public Vector3 GetSpawnPoint(Transform player)
	{
		// With no spawn points, returns zero. Otherwise a point matches when the player's offset
		// along its local up lies strictly between -2 and 2: for a point at height 10 with world
		// up, a player at 11.5 matches and one at 13 does not. The last match in the list wins,
		// and with no match the previously returned point, zero at first, is returned again.
		Vector3 distance 					= Vector3.zero;
		if (m_SpawnPoints.Count == 0)
		{
			return distance;
		}
		foreach (Transform spawnPoint in m_SpawnPoints)
		{
			distance 						= player.position - spawnPoint.position;
			float offsetOnLocalUp 			= Vector3.Dot(spawnPoint.up, distance);
			if (offsetOnLocalUp > -2f && offsetOnLocalUp < 2f)
			{
				_spawnPoint 				= spawnPoint.position;
			}
		}
		return _spawnPoint;
	}
}
