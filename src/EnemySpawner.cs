/*
 * Spawns enemies in waves once the alarm is on and the alarm manager has named this spawner, or at
 * any time when m_ForceSpawnAIs is set. Update spawns from the current wave, prunes dead enemies
 * from every wave, and releases the forced combat camera once all waves are cleared. Each spawn
 * loads the prefab for a randomly chosen entry's enemy type and places it just inside the left or
 * right edge of the camera view. A frame later it adds the components the enemy needs and records
 * it against the wave's counts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class EnemySpawner : MonoBehaviour 
{
	[Serializable]
	public class AIWave
	{
		public float m_SpawnDelay;
		
		public List<AI> m_ListOfAI;
		[HideInInspector]
		public List<EnemyAI> m_AIsInWave = new List<EnemyAI>();
		
		/// <summary>
		/// True once every entry has spawned its full count; a wave with no entries counts as done.
		/// </summary>
		public bool IsWaveSpawnDone()
		{
			int count = 0;
			foreach(AI ai in m_ListOfAI)
			{
				if(ai.IsMaxAICountReached())
				{
					count++;
				}
			}
			
			return (count == m_ListOfAI.Count);
		}
		public bool IsWaveCleared()
		{
			return (IsWaveSpawnDone() && (m_AIsInWave.Count == 0));
		}
		
		/// <summary>
		/// Removes at most one dead or destroyed enemy per call; the break leaves the loop before
		/// the changed list would be enumerated again, which would throw. Because this runs every
		/// frame, several deaths are pruned over several frames.
		/// </summary>
		public void ClearDeadEnemies()
		{
			if(IsWaveCleared())
			{
				return;
			}
			foreach(EnemyAI ai in m_AIsInWave)
			{
				if(ai == null || ai.Health <= 0)
				{
					m_AIsInWave.Remove(ai);
					break;
				}
			}
		}
		
		public void DestroyAll()
		{
			foreach(EnemyAI ai in m_AIsInWave)
			{
				SingleTon<EnemyManager>.Instance.UnRegisterEnemy(ai);
				GameObject.Destroy(ai.gameObject);
			}
			
			m_AIsInWave.Clear();
			
			foreach(AI ai in m_ListOfAI)
			{
				ai.Reset();
			}
		}
	}
	
	[Serializable]
	public class AI
	{
		public Enemy.EnemyTypes m_Type;
		public int m_Count;
		[HideInInspector]
		public int m_SpawnedCount = 0;
		
		public bool IsMaxAICountReached()
		{
			return (m_Count == m_SpawnedCount);
		}
		
		public void Reset()
		{
			m_SpawnedCount = 0;
		}
	}
	
	public enum SpawnPosition
	{
		eSP_BOTHSIDES,
		eSP_LEFTONLY,
		eSP_RIGHTONLY
	}
	
	public SpawnPosition m_SpawnPosition;
	public bool m_ForceSpawnAIs = false;
	private GameObject _aiPrefab;
	private int _currentWaveIndex = 0;
	
	public List<AIWave> m_NoOfWaves = new List<AIWave>();
	
	private int _currentAIIndex = 0;
	private float _timer = 0;
	
	private CameraManager _cameraManager;
	
	void Start ()
	{
		_cameraManager = Camera.main.GetComponent<CameraManager>();
	}
	
	void LoadAIModel ()
	{
		switch(m_NoOfWaves[_currentWaveIndex].m_ListOfAI[_currentAIIndex].m_Type)
		{
		case Enemy.EnemyTypes.eET_WATCHMEN:
			_aiPrefab = (Resources.Load("AI/Type_1_AI") as GameObject);
			break;
			
		case Enemy.EnemyTypes.eET_POLICE:
			_aiPrefab = (Resources.Load("AI/Type_2_AI") as GameObject);
			break;
			
		case Enemy.EnemyTypes.eET_BOUNCER:
			_aiPrefab = (Resources.Load("AI/Type_3_AI") as GameObject);
			break;
			
		case Enemy.EnemyTypes.eET_SECURITYGAURD:
			_aiPrefab = (Resources.Load("AI/Type_4_AI") as GameObject);
			break;
			
		case Enemy.EnemyTypes.eET_THUG:
			_aiPrefab = (Resources.Load("AI/Type_5_AI") as GameObject);
			break;
			
		case Enemy.EnemyTypes.eET_GANGSTER:
			_aiPrefab = (Resources.Load("AI/Type_6_AI") as GameObject);
			break;
		}
	}
	
	void Update ()
	{
		if(HUD3D._isGamePaused)
		{
			return;
		}
		
		if(m_NoOfWaves.Count == 0)
		{
			return;
		}
		
		if(!m_ForceSpawnAIs)
		{
			if(!SingleTon<AlarmManager>.Instance.AlarmOn)
			{
				return;
			}
			
			if(SingleTon<AlarmManager>.Instance.m_AISpawner != this || SingleTon<AlarmManager>.Instance.m_AISpawner == null)
			{
				return;
			}
			
			// While enemies are still to spawn, the camera is held in combat mode with no offset.
			if(!IsAllAIsSpawned())
			{
				_cameraManager.m_CombatCamOffset = Vector3.zero;
				_cameraManager.SetCombatModeForcefully = true;
			}
		}	
		
		SpawnWave();
		RemoveDeadEnemies();
		
		if(IsAllWavesCleared())
		{
			Camera.main.GetComponent<CameraManager>().SetCombatModeForcefully = false;
		}
	}
	
	void SpawnWave ()
	{
		if(!m_NoOfWaves[_currentWaveIndex].IsWaveSpawnDone())
		{
			// A random entry is picked every frame, and the delay timer only advances on frames
			// whose pick still has enemies left, so the wait grows as entries fill up.
			_currentAIIndex = UnityEngine.Random.Range(0, m_NoOfWaves[_currentWaveIndex].m_ListOfAI.Count);
			if(!m_NoOfWaves[_currentWaveIndex].m_ListOfAI[_currentAIIndex].IsMaxAICountReached())
			{
				_timer += Time.deltaTime;
				if(_timer >= m_NoOfWaves[_currentWaveIndex].m_SpawnDelay)
				{
					StartCoroutine("SpawnAI");
					_timer = 0;
				}
			}
		}
		else if(m_NoOfWaves[_currentWaveIndex].m_AIsInWave.Count <= 1 && _currentWaveIndex < (m_NoOfWaves.Count - 1))
		{
			// The next wave starts once the current one is fully spawned and has at most one enemy
			// left; the index stops at the last wave.
			_currentWaveIndex++;
		}
	}
	
	void RemoveDeadEnemies ()
	{
		foreach(AIWave wave in m_NoOfWaves)
		{
			wave.ClearDeadEnemies();
		}
	}
	
	public bool IsAllWavesCleared ()
	{
		int count = 0;
		foreach(AIWave wave in m_NoOfWaves)
		{
			if(wave.IsWaveCleared())
			{
				count ++;
			}
		}
		
		return (count == m_NoOfWaves.Count);
	}
	
	public bool IsAllAIsSpawned ()
	{
		int count = 0;
		foreach(AIWave wave in m_NoOfWaves)
		{
			if(wave.IsWaveSpawnDone())
			{
				count ++;
			}
		}
		
		return (count == m_NoOfWaves.Count);
	}
	
	Vector3 GetSpawnPoint ()
	{
		CamBounds.Bounds bounds = CamBounds.GetPrespectiveCamBounds(Camera.main, 1.0f);
		// Spawn points sit 5 units inside the camera's left and right view edges, at camera height
		// and a z of 1.
		Vector3 leftPoint = new Vector3(Camera.main.transform.position.x + bounds.m_LeftEnd + 5, Camera.main.transform.position.y, 1);
		Vector3 rightPopint = new Vector3(Camera.main.transform.position.x + bounds.m_RightEnd - 5, Camera.main.transform.position.y, 1);
		
		switch(m_SpawnPosition)
		{
		case SpawnPosition.eSP_BOTHSIDES:
			
			if(UnityEngine.Random.value <= 0.5f)
			{
				return leftPoint;
			}
			else
			{
				return rightPopint;
			}


		case SpawnPosition.eSP_LEFTONLY:
			
			return leftPoint;
			
		case SpawnPosition.eSP_RIGHTONLY:
			
			return rightPopint;
		}
		
		return Vector3.zero;
	}
	
	IEnumerator SpawnAI ()
	{
		LoadAIModel();
		GameObject spawndAI = Instantiate(_aiPrefab, GetSpawnPoint(), Quaternion.identity) as GameObject;
		yield return new WaitForEndOfFrame();
		CheckForRequiredComponents(spawndAI);
	}
	
	void CheckForRequiredComponents(GameObject ai)
	{
		EnemyAI eAI = GlobalHelper.GetOrAddComponent<EnemyAI>(ai.transform);
		// The enemy targets the active player and starts out with that player's position as its
		// sighting, so LocoMotion sends it straight to chase.
		eAI.m_Player = GameObject.FindGameObjectWithTag("Players").GetComponent<PlayerGroup>().m_ActivePlayer;
		eAI.GoToState(Enemy.EnemyStates.eS_LocoMotion);
		// The spawner's transform becomes the enemy's spawn point, which LocoMotion uses for its
		// fallback walk.
		eAI.m_SpawnPoint = transform;
		
		//Controller
		GlobalHelper.GetOrAddComponent<Enemy.AIController>(ai.transform);
		
		//Sight
		Enemy.EnemySight sight = GlobalHelper.GetOrAddComponent<Enemy.EnemySight>(ai.transform.FindChild("EnemySightTrigger"));
		sight.m_PersonalLastSightingPos = eAI.m_Player.transform.position;
		
		//RigidBody
		Rigidbody rigidBody = GlobalHelper.GetOrAddComponent<Rigidbody>(ai.transform);
		rigidBody.isKinematic = true;
		
		m_NoOfWaves[_currentWaveIndex].m_ListOfAI[_currentAIIndex].m_SpawnedCount++;
		m_NoOfWaves[_currentWaveIndex].m_AIsInWave.Add(eAI);
	}
	
	/// <summary>
	/// Destroys every spawned enemy, zeroes the spawn counts and returns to the first wave with the
	/// alarm off, so the waves can run again from the start.
	/// </summary>
	public void ResetEnemySpawner()
	{
		m_ForceSpawnAIs = false;
		foreach(AIWave wave in m_NoOfWaves)
		{
			wave.DestroyAll();
		}
		
		_currentAIIndex = 0;
		_currentWaveIndex = 0;
		Camera.main.GetComponent<CameraManager>().SetCombatModeForcefully = false;
		SingleTon<AlarmManager>.Instance.AlarmOn = false;
	}
}
