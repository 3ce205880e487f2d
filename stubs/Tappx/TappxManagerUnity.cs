// Stand-in for the Tappx Unity plugin's TappxManagerUnity component (static instance set when added,
// loadInterstitial, interstitialShow). No interstitial ever loads, so none is shown.
using System.Collections.Generic;
using UnityEngine;

public class TappxManagerUnity : MonoBehaviour
{
	public static TappxManagerUnity instance;
	/// <summary>Stand-in only: loads asked for.</summary>
	public static readonly List<string> Calls = new List<string>();
	static TappxManagerUnity() { Host.ResetHooks += () => { Calls.Clear(); instance = null; }; }

	void Awake() { instance = this; }

	public void loadInterstitial(bool autoShowWhenReady) { Calls.Add("loadInterstitial"); }

	public void interstitialShow() { }
}
