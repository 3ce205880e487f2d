using UnityEngine;

/// <summary>
/// Marks the tappable bonus-level entry; the HUD teleports the player to "BonusLevelSpawn" when it
/// is tapped and disables this script and its collider so it works once.
/// </summary>
public class BonusLevel_Entry : MonoBehaviour
{
}
