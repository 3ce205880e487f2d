using UnityEngine;

/// <summary>
/// Extension of GameObject and Transform classes, to access ScreenPosition feature thru GameObject and Transform componnets.
/// </summary>
public static class ScreenPlacementExtension
{
	#region GameObject

	/// <summary>
	/// Set the given object to the given screen position.
	/// </summary>
	/// <param name="target"> Object to place.</param>
	/// <param name="position"> ScreenPosition to set the object.</param>
	public static void ScreenPlacement(this GameObject target, ScreenPosition position)
	{
		// Overloads without a camera use Camera.main, which is null when no camera is tagged
		// MainCamera, and placement then throws. Overloads without an offset pass Vector2.zero.
		target.transform.DoScreenPlacement(position, Vector2.zero, Camera.main);
	}

	/// <summary>
	/// Set the given object to the given screen position.
	/// </summary>
	/// <param name="target"> Object to place.</param>
	/// <param name="position"> ScreenPosition to set the object.</param>
	/// <param name="renderingCamera"> Camera to use.</param>
	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Camera renderingCamera)
	{
		target.transform.DoScreenPlacement(position, Vector2.zero, renderingCamera);
	}

	/// <summary>
	/// Set the given object to the given screen position.
	/// </summary>
	/// <param name="target"> Object to place.</param>
	/// <param name="position"> ScreenPosition to set the object.</param>
	/// <param name="pixelsFromEdge">Number of pixels to bring the object from selected screen edge. (X is horizontal distance and Y is vertical)</param>
	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge)
	{
		target.transform.DoScreenPlacement(position, pixelsFromEdge, Camera.main);
	}

	/// <summary>
	/// Set the given object to the given screen position.
	/// </summary>
	/// <param name="target"> Object to place.</param>
	/// <param name="position"> ScreenPosition to set the object.</param>
	/// <param name="renderingCamera"> Camera to use.</param>
	/// <param name="pixelsFromEdge">Number of pixels to bring the object from selected screen edge. (X is horizontal distance and Y is vertical)</param>
	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge,
		Camera renderingCamera)
	{
        target.transform.DoScreenPlacement(position, pixelsFromEdge, renderingCamera);
    }

	#endregion

	#region Transform

	/// <summary>
	/// Set the given object to the given screen position.
	/// </summary>
	/// <param name="target"> Object to place.</param>
	/// <param name="position"> ScreenPosition to set the object.</param>
	public static void ScreenPlacement(this Transform target, ScreenPosition position)
	{
		// The Transform overloads mirror the GameObject ones and end in the same method.
		target.transform.DoScreenPlacement(position, Vector2.zero, Camera.main);
	}

	/// <summary>
	/// Set the given object to the given screen position.
	/// </summary>
	/// <param name="target"> Object to place.</param>
	/// <param name="position"> ScreenPosition to set the object.</param>
	/// <param name="renderingCamera"> Camera to use.</param>
	public static void ScreenPlacement(this Transform target, ScreenPosition position, Camera renderingCamera)
	{
		target.transform.DoScreenPlacement(position, Vector2.zero, renderingCamera);
	}

	/// <summary>
	/// Set the given object to the given screen position.
	/// </summary>
	/// <param name="target"> Object to place.</param>
	/// <param name="position"> ScreenPosition to set the object.</param>
	/// <param name="pixelsFromEdge">Number of pixels to bring the object from selected screen edge. (X is horizontal distance and Y is vertical)</param>
	public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge)
	{
		target.transform.DoScreenPlacement(position, pixelsFromEdge, Camera.main);
	}

	/// <summary>
	/// Set the given object to the given screen position.
	/// </summary>
	/// <param name="target"> Object to place.</param>
	/// <param name="position"> ScreenPosition to set the object.</param>
	/// <param name="renderingCamera"> Camera to use.</param>
	/// <param name="pixelsFromEdge">Number of pixels to bring the object from selected screen edge. (X is horizontal distance and Y is vertical)</param>
	public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge,
		Camera renderingCamera)
	{
		target.transform.DoScreenPlacement(position, pixelsFromEdge, renderingCamera);
	}

	#endregion

	#region Generic Transformation Method

    /// <summary>
    /// Maps a screen anchor plus a pixel offset to world space and moves the target there. Edge
    /// offsets point inward; for middle anchors X moves right and Y moves down.
    /// </summary>
    private static void DoScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera)
    {
        var dynamicPosition = Vector3.zero;
        // The depth passed to ScreenToWorldPoint is the Z distance from camera to target, so the
        // target keeps its Z; a camera at z -10 and a target at 0 give 10. This equals view depth
        // only when the camera faces along world Z.
        var z = -renderingCamera.transform.position.z + target.position.z;

        switch (position)
        {
            case ScreenPosition.UpperLeft:
                // Screen pixels start at the lower-left corner, so upper anchors subtract Y from
                // Screen.height.
                dynamicPosition = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, z));
                break;
            case ScreenPosition.UpperMiddle:
                // Screen.width / 2 is integer division, so a width of 1081 centres at 540.
                dynamicPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, z));
                break;
            case ScreenPosition.UpperRight:
                // Right anchors subtract X from Screen.width; on 1920x1080 with an offset of (20,
                // 30) this gives pixel (1900, 1050).
                dynamicPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, z));
                break;
            case ScreenPosition.Left:
                dynamicPosition = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, z));
                break;
            case ScreenPosition.Middle:
                dynamicPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, z));
                break;
            case ScreenPosition.Right:
                dynamicPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, z));
                break;
            case ScreenPosition.LowerLeft:
                dynamicPosition = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, pixelsFromEdge.y, z));
                break;
            case ScreenPosition.LowerMiddle:
                dynamicPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x, pixelsFromEdge.y, z));
                break;
            case ScreenPosition.LowerRight:
                dynamicPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, pixelsFromEdge.y, z));
                break;
        }
        // A ScreenPosition not matched above leaves Vector3.zero, so the target moves to the world
        // origin.
        target.transform.position = dynamicPosition;        
    }

	#endregion
}
