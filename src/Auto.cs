using UnityEngine;

/// <summary>
/// Values that change by themselves over time (RoadBarrier swings its handle with Wave).
/// </summary>
public static class Auto
{
	/// <summary>A value swinging smoothly between min and max, speed radians of phase per second.</summary>
	public static float Wave(float speed, float min, float max)
	{
		return min + (max - min) * (Mathf.Sin(Time.time * speed) + 1.0f) * 0.5f;
	}
}
