/*
 * Spawns a fixed number of enemies for the shooting mini game and sends each to the nearest free
 * cover point. Spawners take turns through the manager's CurrentSpawnerIndex: only the spawner at
 * that index counts down its delay, and each spawn moves the index on. Spawning waits while no
 * cover point is free, and each spawned enemy is kept blind until it reaches cover.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MiniGameAISpawner : MonoBehaviour
{
	public Enemy.EnemyTypes m_TypeOfEnemy;
	public int m_Count;
	public GameObject m_AIPrefab;
	public float m_Delay;
	
	private int _counter = 0;
	private float _timer = 0;
	
	private ShootingRangeManager _shootingManager;
	private List<CoverPoint> _coverPoints = new List<CoverPoint>();
	
	public bool IsSpawnedEveryOne ()
	{
		return (_counter == m_Count);
	}
	
	void Start ()
	{
		// Cover points are collected once at start, so points added later are not used.
		GameObject[] objs = GameObject.FindGameObjectsWithTag("AICoverPoint");
		foreach(GameObject obj in objs)
		{
			_coverPoints.Add(obj.GetComponent<CoverPoint>());
		}	
		
		_shootingManager = FindObjectOfType(typeof(ShootingRangeManager)) as ShootingRangeManager;
		// Registration order sets the order of turns.
		_shootingManager.RegisterSpawner(this);
	}
	
	void Update ()
	{
		if(HUD3D._isGamePaused)
		{
			return;
		}
		
		// A finished spawner hands its turn on when it comes, so it never blocks the rotation.
		if(_counter == m_Count && _shootingManager.StartMiniGame && _shootingManager.Spawners[_shootingManager.CurrentSpawnerIndex] == this)
		{
			_shootingManager.CurrentSpawnerIndex ++;
			return;
		}
		
		if(!_shootingManager.StartMiniGame || _shootingManager.Spawners[_shootingManager.CurrentSpawnerIndex] != this)
		{
			return;
		}
		
		if(_coverPoints.Count == 0)
		{
			Debug.LogError("Cannot find any CoverPoints so cannot spawn AI. Please make sure you provide CoverPoints and tag them as AICoverPoint",this);
			return;
		}
		
		if(GetCoverPoint() == null)
		{
			Debug.Log ("None of the CoverPoints are free, Waiting for them.....");
			// The delay restarts from zero, so a full delay passes after a point frees up.
			_timer = 0;
			return;
		}
		
		_timer += Time.deltaTime;
		if(_timer > m_Delay)
		{		
			StartCoroutine("SpawnAI");
			_timer = 0;
		}
	}
	
	IEnumerator SpawnAI ()
	{		
		GameObject go = Instantiate(m_AIPrefab, transform.position, m_AIPrefab.transform.rotation) as GameObject;
		yield return new WaitForEndOfFrame();
		// The free point is looked up again after the frame wait; assigning it marks it taken, so
		// the next spawn picks another.
		CoverPoint cover = GetCoverPoint();
		go.GetComponentInChildren<Enemy.EnemySight>().m_PersonalLastSightingPos = cover.transform.position;
		cover.AssignedTo = go.GetComponent<EnemyAI>();
		go.GetComponent<EnemyAI>().IsShootingRangeAI = true;
		// Zero vision and combat ranges keep the enemy from engaging on the way; the cover point
		// raises them to 100 once the enemy is in it.
		go.GetComponent<EnemyAI>().m_VisionProps.m_Range    = 0.0f;
		go.GetComponent<EnemyAI>().m_CombatProps.m_CombatAreaRange = 0.0f;
		go.GetComponent<EnemyAI>().m_ChaseProps.m_ChaseSpeed = 6.0f;
		go.GetComponent<EnemyAI>().m_CombatProps.m_ShootDelay= 0.75f;
		// Adding the enemy to the manager's list keeps the game from ending until this enemy dies.
		_shootingManager.m_Enemies.Add(go.GetComponent<EnemyAI>());
		
		_shootingManager.CurrentSpawnerIndex ++;
		_counter ++;		
	}
	
	CoverPoint GetCoverPoint ()
	{
		List<CoverPoint> freePoints = new List<CoverPoint>();
		foreach(CoverPoint point in _coverPoints)
		{
			if(point.IsFree())
			{
				freePoints.Add(point);
			}
		}
		
		if(freePoints.Count == 0)
		{
			return null;
		}
		
		if(freePoints.Count == 1)
		{
			return freePoints[0];
		}
		
		CoverPoint cover = null;
		// The nearer of each two neighbouring free points is kept if it is nearer than the one kept
		// so far, so the nearest free point wins; a single free point is returned directly above.
		for(int i = 0; i < freePoints.Count - 1; i++)
		{	
			if(Vector3.Distance(this.transform.position, freePoints[i].transform.position) < Vector3.Distance(this.transform.position, freePoints[i+1].transform.position))
			{
				if(cover == null)
					cover = freePoints[i];
				else
					cover = Vector3.Distance(cover.transform.position, this.transform.position) < Vector3.Distance(this.transform.position,freePoints[i].transform.position)? cover : freePoints[i];
			}
			else
			{
					if(cover == null)
					cover = freePoints[i + 1];
				else
					cover = Vector3.Distance(cover.transform.position, this.transform.position) < Vector3.Distance(this.transform.position,freePoints[i + 1].transform.position)? cover : freePoints[i + 1];
			}
		}
		
		return cover;
	}
	
	/// <summary>
	/// Reopens every cover point and zeroes the spawn count; the delay timer keeps its value.
	/// </summary>
	public void ResetSpawner ()
	{
		_counter = 0;
		
		foreach(CoverPoint point in _coverPoints)
		{
			point.m_CurrentState = CoverPoint.CurrentState.eCS_OPEN;
		}
	}
}
