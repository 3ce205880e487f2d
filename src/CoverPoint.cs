/*
 * Tracks whether a cover spot in the shooting mini game is open, assigned to a spawned enemy, or
 * occupied by it, so spawners only send enemies to open spots. A spawner assigns an enemy through
 * AssignedTo, and the trigger switches the spot to occupied once that same enemy stands in it.
 * Update reopens the spot and drops the enemy from the manager's list when it dies.
 */
using UnityEngine;

public class CoverPoint : MonoBehaviour
{
	public enum CurrentState
	{
		eCS_ASSIGNED,
		eCS_OCCUPIED,
		eCS_OPEN
	}
	
	public enum CoverType
	{
		eCT_LEFT,
		eCT_RIGHT
	}
	
	public CurrentState m_CurrentState = CurrentState.eCS_OPEN;
	public CoverType    m_CoverType;
	
	private EnemyAI _occupiedAI;
	private EnemyAI _assignedTo;
	
	private ShootingRangeManager _shootingManager;
	
	public EnemyAI AssignedTo
	{
		get
		{
			return _assignedTo;
		}
		
		// Assigning always marks the spot as taken, which makes IsFree false for later spawns.
		set
		{
			_assignedTo = value;
			m_CurrentState = CurrentState.eCS_ASSIGNED;
		}
	}
	
	void Start ()
	{
		_shootingManager = FindObjectOfType(typeof(ShootingRangeManager)) as ShootingRangeManager;
	}
	
	public bool IsFree ()
	{
		return (m_CurrentState == CurrentState.eCS_OPEN);
	}
	
	void Update ()
	{
		// No state changes happen until the mini game has started.
		if(!_shootingManager.StartMiniGame)
		{
			return;
		}
		
		switch (m_CurrentState)
		{
		case CurrentState.eCS_ASSIGNED:
			if(AssignedTo && AssignedTo.IsDead())
			{
				m_CurrentState = CurrentState.eCS_OPEN;
			
				if(_shootingManager.m_Enemies.Contains(AssignedTo))
				{
					_shootingManager.m_Enemies.Remove(AssignedTo);
				}
			}
			break;
					
		// Enemies spawn with zero vision and combat range, so they only see and fight once they
		// reach their cover.
		case CurrentState.eCS_OCCUPIED:
			if(_occupiedAI)
			{
				_occupiedAI.m_VisionProps.m_Range = 100.0f;
				_occupiedAI.m_CombatProps.m_CombatAreaRange = 100.0f;
				if(_occupiedAI.IsDead())
				{
					if(_shootingManager.m_Enemies.Contains(AssignedTo))
					{
						_shootingManager.m_Enemies.Remove(AssignedTo);
					}
					
					_occupiedAI = null;
					m_CurrentState = CurrentState.eCS_OPEN;
				}
			}
			break;
		}
	}
	
	void OnTriggerStay (Collider other)
	{
		if(other.tag.Contains("Enemy") && AssignedTo == other.GetComponent<EnemyAI>())
		{
			_occupiedAI = other.GetComponent<EnemyAI>();
			m_CurrentState = CurrentState.eCS_OCCUPIED;
		}
	}
}
