using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the states of a player or an enemy; the first state added is the current one.
/// </summary>
public class StateMachine
{
	private List<FSMState> _states = new List<FSMState>();
	private FSMState _currentState;
	private uint _previousState;

	public FSMState CurrentState
	{
		get { return _currentState; }
	}

	public uint StateID
	{
		get { return _currentState.stateID; }
	}

	public uint PreviousState
	{
		get { return _previousState; }
	}

	public void AddState(FSMState state)
	{
		_states.Add(state);
		if(_currentState == null)
		{
			_currentState = state;
			_previousState = state.stateID;
		}
	}

	/// <summary>
	/// Leaves the current state and enters the one with this ID; asking for the current state
	/// changes nothing.
	/// </summary>
	public void ChangeState(uint id)
	{
		if(_currentState != null && _currentState.stateID == id)
			return;

		FSMState next = _states.Find(s => s.stateID == id);
		if(next == null)
		{
			Debug.LogError("StateMachine has no state " + id);
			return;
		}
		_previousState = _currentState.stateID;
		_currentState.DoBeforeLeaving();
		_currentState = next;
		_currentState.DoBeforeEntering();
	}

	public void Update()
	{
		_currentState.UpdateState();
	}

	public void ProcessInput(InputData data)
	{
		_currentState.ProcessInput(data);
	}
}
