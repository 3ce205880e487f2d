/// <summary>
/// What the HUD buttons send to the active player (SendMessage "ProcessInput").
/// </summary>
public enum InputData
{
	Idle,
	MoveLeft,
	MoveRight,
	Ability,
	Attack,
	Jump,
	Shoot
}
