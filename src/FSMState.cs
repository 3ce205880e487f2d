/// <summary>
/// One state of a StateMachine, keyed by stateID (an enum value cast to uint).
/// </summary>
public abstract class FSMState
{
	public uint stateID;

	public virtual void DoBeforeEntering() { }

	public virtual void DoBeforeLeaving() { }

	public virtual void UpdateState() { }

	public virtual void ProcessInput(InputData data) { }

	/// <summary>
	/// Sent by the model when an animation of this state has played to its end.
	/// </summary>
	public virtual void AnimCompleteEvents() { }
}
