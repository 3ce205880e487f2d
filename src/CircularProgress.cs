using UnityEngine;

/// <summary>
/// The circular progress bar of the download panel: the ring's material cuts away the part of the
/// circle not yet done.
/// </summary>
public class CircularProgress : MonoBehaviour
{
	/// <summary>Shows progress (0 to 1) as the lit part of the ring.</summary>
	public void Apply(float progress)
	{
		GetComponent<Renderer>().material.SetFloat("_Cutoff", 1f - Mathf.Clamp01(progress));
	}
}
