/*
 * Gathers tag strings as constants so every comparison uses one spelling. Each value must match a
 * tag defined in the Unity project.
 */
using UnityEngine;

public class Tags
{
	public const string Player					= "Player";
	public const string Enemy					= "Enemy";
	public const string Alarm					= "Alarm";
	public const string Player_SELLERO				= "Player_SELLERO";
	public const string Player_Boman			= "Player_Boman";
	public const string Player_Vivan				= "Player_Vivan";
	public const string Player_Sonu				= "Player_Sonu";
	public const string Player_Abishek			= "Player_Abishek";
	public const string Player_Deepika			= "Player_Deepika";
	public const string HUD						= "HUD";
	public const string PlayerSpawnPoint		= "PlayerSpawnPoint";
	public const string Players					= "Players";
	public const string AICoverPoint			= "AICoverPoint";
	/// <summary>
	/// The constant name is plural, but its value is the singular "MovingPlatform".
	/// </summary>
	public const string MovingPlatforms			= "MovingPlatform";
}
