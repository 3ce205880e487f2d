// Stand-in for the Tappx Unity plugin's TappxManagerUnity component (static instance set when added,
// loadInterstitial, interstitialShow). An interstitial loads only after a test's TappxManagerUnity.Fill().
using System.Collections.Generic;
using UnityEngine;

public class TappxManagerUnity : MonoBehaviour
{
	public static TappxManagerUnity instance;
	static bool s_Fill;
	bool m_Loaded;
	/// <summary>Stand-in only: loads asked for and interstitials shown.</summary>
	public static readonly List<string> Calls = new List<string>();
	static TappxManagerUnity() { Host.ResetHooks += () => { s_Fill = false; Calls.Clear(); instance = null; }; }
	/// <summary>Stand-in only: later loads get an interstitial.</summary>
	public static void Fill() { s_Fill = true; }

	void Awake() { instance = this; }

	public void loadInterstitial(bool autoShowWhenReady)
	{
		Calls.Add("loadInterstitial");
		m_Loaded = s_Fill;
		if (m_Loaded && autoShowWhenReady) interstitialShow();
	}

	public void interstitialShow()
	{
		if (!m_Loaded) return;
		m_Loaded = false;
		Calls.Add("interstitialShow");
	}
}
