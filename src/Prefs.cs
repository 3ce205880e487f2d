/*
 * Holds string keys for sound settings, diamond and star totals, per-level entries and completion
 * flags, characters, items, level objectives, tutorials and awarded coins. Being const, each value
 * is compiled into the code that references it, so a changed value needs that code rebuilt.
 */
using UnityEngine;

public class Prefs
{
	// Preference Keys
	public const string m_SFX					= "SFX";
	public const string m_Music					= "MUSIC";
	/// <summary>
	/// The name and the stored string differ, so look for "TotalDiamonds" when searching by value.
	/// </summary>
	public const string m_DiamondScore			= "TotalDiamonds";
	public const string m_PlayedBefore			= "PlayedBefore";
	public const string m_TotalStars			= "TotalStars";
	/// <summary>
	/// Each of the eight levels has a plain key here, a Complete key below and three Objective keys
	/// further down.
	/// </summary>
	public const string m_Level1				= "Level1";
	public const string m_Level2				= "Level2";
	public const string m_Level3				= "Level3";
	public const string m_Level4				= "Level4";
	public const string m_Level5				= "Level5";
	public const string m_Level6				= "Level6";
	public const string m_Level7				= "Level7";
	public const string m_Level8				= "Level8";
	public const string m_Level1Complete		= "Level1Complete";
	public const string m_Level2Complete		= "Level2Complete";
	public const string m_Level3Complete		= "Level3Complete";
	public const string m_Level4Complete		= "Level4Complete";
	public const string m_Level5Complete		= "Level5Complete";
	public const string m_Level6Complete		= "Level6Complete";
	public const string m_Level7Complete		= "Level7Complete";
	public const string m_Level8Complete		= "Level8Complete";
	/// <summary>
	/// There are six numbered character keys here and six named character keys below.
	/// </summary>
	public const string m_Char0					= "Char0";
	public const string m_Char1					= "Char1";
	public const string m_Char2					= "Char2";
	public const string m_Char3					= "Char3";
	public const string m_Char4					= "Char4";
	public const string m_Char5					= "Char5";
	/// <summary>
	/// Every value in this class is distinct. A duplicate string would make two constants refer to
	/// the same stored entry.
	/// </summary>
	public const string m_HealthPack			= "HealthPack";
	public const string m_TaserGun				= "TaserGun";
	public const string m_Shield				= "Shield";
	public const string m_CharlieChampion		= "CharlieChampion";
	public const string m_RowdyRohan			= "RowdyRohan";
	public const string m_TerrificTammy			= "TerrificTammy";
	public const string m_JaggernautJag			= "JaggernautJag";
	public const string m_MarvellousMohini		= "MarvellousMohini";
	public const string m_NanduNotorious		= "NanduNotorious";
	
	/// <summary>
	/// The names shorten Objective to Obj, but the stored strings spell it out. For example,
	/// m_Level3Obj2 is "Level3Objective2".
	/// </summary>
	public const string m_Level1Obj1			="Level1Objective1";
	public const string m_Level1Obj2			="Level1Objective2";
	public const string m_Level1Obj3			="Level1Objective3";
	public const string m_Level2Obj1			="Level2Objective1";
	public const string m_Level2Obj2			="Level2Objective2";
	public const string m_Level2Obj3			="Level2Objective3";
	public const string m_Level3Obj1			="Level3Objective1";
	public const string m_Level3Obj2			="Level3Objective2";
	public const string m_Level3Obj3			="Level3Objective3";
	public const string m_Level4Obj1			="Level4Objective1";
	public const string m_Level4Obj2			="Level4Objective2";
	public const string m_Level4Obj3			="Level4Objective3";
	public const string m_Level5Obj1			="Level5Objective1";
	public const string m_Level5Obj2			="Level5Objective2";
	public const string m_Level5Obj3			="Level5Objective3";
	public const string m_Level6Obj1			="Level6Objective1";
	public const string m_Level6Obj2			="Level6Objective2";
	public const string m_Level6Obj3			="Level6Objective3";
	public const string m_Level7Obj1			="Level7Objective1";
	public const string m_Level7Obj2			="Level7Objective2";
	public const string m_Level7Obj3			="Level7Objective3";
	public const string m_Level8Obj1			="Level8Objective1";
	public const string m_Level8Obj2			="Level8Objective2";
	public const string m_Level8Obj3			="Level8Objective3";

	public const string m_Bank1Tutorial			="Bank1Tutorial";
	public const string m_Bank2Tutorial			="Bank2Tutorial";

	/// <summary>
	/// The name says points, but the key string is "AwardedBonusCoins".
	/// </summary>
	public const string m_AwardedPoints			="AwardedBonusCoins";
}
