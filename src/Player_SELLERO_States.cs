/// <summary>
/// IDs of the player states every character registers in its state machine.
/// </summary>
public enum Player_SELLERO_States
{
	Idle,
	Run,
	Jump,
	Attack,
	GetHit,
	Teaser
}
