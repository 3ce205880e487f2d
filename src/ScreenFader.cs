using UnityEngine;
using System.Collections;

/// <summary>
/// Full-screen GUITexture faded to a colour, e.g. to black while the player is teleported.
/// </summary>
[RequireComponent(typeof(GUITexture))]
public class ScreenFader : MonoBehaviour
{
	void Awake()
	{
		GetComponent<GUITexture>().pixelInset = new Rect(0, 0, Screen.width, Screen.height);
	}

	public IEnumerator Fade(float secs, Color target)
	{
		GUITexture screen = GetComponent<GUITexture>();
		Color start = screen.color;
		float t = 0f;
		while(t < secs)
		{
			t += Time.deltaTime;
			screen.color = Color.Lerp(start, target, t / secs);
			yield return null;
		}
		screen.color = target;
	}
}
