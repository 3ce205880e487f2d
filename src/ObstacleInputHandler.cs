/*
 * Tracks a player working at a disable area, driven by its owner calling Update once per frame.
 * SetInTriggerVar and DisableObstacle have to be called each frame to keep their state; once the
 * calls stop, the counters in Update reset it.
 */
using UnityEngine;
using GS;

public class ObstacleInputHandler 
{
	public float _currDisableTime;

	private bool _inTheTrigger;
	private int _resetCounterT;
	private float _disablingTimer;
	private int _disablingTimerReset;
	private GameObject _obstacleObj;
	private GameObject _owner;

	public ObstacleInputHandler(GameObject owner, float currDisableTime)
	{
		_owner = owner;
		_currDisableTime = currDisableTime;
	}


	void Start () 
	{
	
	}
	
	public void Update () {
	if(_inTheTrigger)
		{
			_resetCounterT++;
		// More than 8 Updates without SetInTriggerVar count as leaving, and the symbol animation
		// stops.
		if(_resetCounterT > 8)
			{
				_inTheTrigger = false;
				_resetCounterT = 0;
				_obstacleObj.GetComponent<DisableAreaTrigger>().SetAnimateSymbol(false,1.0f);
			}

		}

	if(_disablingTimer > 0)
		{
			_disablingTimerReset++;
		// If DisableObstacle goes uncalled for more than 5 Updates, the progress is dropped, the
		// symbol animation restarts, and ability input and interaction are turned off.
		if(_disablingTimerReset > 5)
			{
				_disablingTimer = 0;
				_disablingTimerReset = 0;
				_obstacleObj.GetComponent<DisableAreaTrigger>().SetAnimateSymbol(true,1.0f);
				GameObject.FindGameObjectWithTag("HUD").GetComponent<HUD3D>().DisableAbilityInput();
				_owner.GetComponent<Player>().m_Model.gameObject.SendMessage("DisableInteract");

            }
		}
	}

	public void SetInTriggerVar(GameObject obj)
	{
		_obstacleObj = obj;
		if(!_inTheTrigger)
		{
		  _obstacleObj.GetComponent<DisableAreaTrigger>().SetAnimateSymbol(true, 1.0f);
		}
		_inTheTrigger = true;
		_resetCounterT = 0;
    }

	public bool GetIsInTrigger()
	{
		return _inTheTrigger;
	}

	public void DisableObstacle()
	{
			_disablingTimer += Time.deltaTime;
			_disablingTimerReset = 0;
			// Ratio of time left: 1.5 seconds spent out of 3 gives 0.5. SetInTriggerVar must have
			// set _obstacleObj before this runs.
			var normalizedRatio = 1.0f - (_disablingTimer/_currDisableTime);
			_obstacleObj.GetComponent<DisableAreaTrigger>().SetAnimateSymbol(false,normalizedRatio);
			if(_disablingTimer >= _currDisableTime)
			{
				// Once the total reaches _currDisableTime, the area is unlocked and the timer is
				// cleared.
				_obstacleObj.GetComponent<DisableAreaTrigger>().Unlock();
				_disablingTimer = 0;
				_disablingTimerReset = 0;
				_obstacleObj.GetComponent<DisableAreaTrigger>().SetAnimateSymbol(false,normalizedRatio);
			GameObject.FindGameObjectWithTag("HUD").GetComponent<HUD3D>().DisableAbilityInput();
                _owner.GetComponent<Player>().m_Model.gameObject.SendMessage("DisableInteract");
            }
	}
}
