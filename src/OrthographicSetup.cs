using UnityEngine;

/// <summary>
/// Set your camera to orthographic and adjust it's size to fit screen pixel sizes (tu combine with ScreenPlacementExtension)
/// </summary>
public class OrthographicSetup : MonoBehaviour
{
	void Awake ()
	{
		Debug.LogWarning("Camera set to orthographic and it's size adjusted to closer match pixel usage (FYI this is NOT neccesary for using ScreenPlacement, you can even use a perspective camera).");
		GetComponent<Camera>().orthographic = true;
		// Half the screen height makes one world unit one pixel tall; integer division gives 1081
		// px a size of 540.
		GetComponent<Camera>().orthographicSize = Screen.height / 2;
	}
}
