using UnityEngine;

/// <summary>
/// Edges of a perspective camera's view on the plane z = depth, as offsets from the camera position.
/// </summary>
public static class CamBounds
{
	public struct Bounds
	{
		public float m_LeftEnd;
		public float m_RightEnd;
		public float m_TopEnd;
	}

	public static Bounds GetPrespectiveCamBounds(Camera cam, float depth)
	{
		float distance = Mathf.Abs(depth - cam.transform.position.z);
		float halfHeight = distance * Mathf.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad);
		float halfWidth = halfHeight * cam.aspect;

		Bounds bounds = new Bounds();
		bounds.m_LeftEnd = -halfWidth;
		bounds.m_RightEnd = halfWidth;
		// Counted downward (screen rows run from the top): the one caller, BarrelRainMiniGame, drops its
		// barrels from cam.y - 2 * m_TopEnd, which must be above the view.
		bounds.m_TopEnd = -halfHeight;
		return bounds;
	}
}
