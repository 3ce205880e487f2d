using UnityEngine;

/// <summary>
/// The comic panels shown between levels; while it is active and enabled the HUD and the tutorial
/// pop-ups wait.
/// </summary>
public class ComicPanelManager : MonoBehaviour
{
}
