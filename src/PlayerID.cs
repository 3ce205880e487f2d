/// <summary>
/// The six playable characters, in the order of the HUD slots and of Player._ActivePlayer; MAX
/// stands for "no character" (the HUD uses it to toggle the picker).
/// </summary>
public enum PlayerID
{
	SELLERO,
	BOMAN,
	VIVAN,
	SONU,
	DEEPIKA,
	ABHISHEK,
	MAX
}
