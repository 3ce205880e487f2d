// Stand-in for the InMobi Unity plugin (InMobiAds.Api): InMobiPlugin and InterstitialAd with its events.
// A load gets an ad only when a test has called InMobiHost.Fill; a shown ad is never dismissed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace InMobiAds.Api
{
	public class AdLoadFailedEventArgs : EventArgs { }

	public class InMobiPlugin
	{
		public InMobiPlugin(string accountId) { }
	}

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> OnAdLoadSucceeded;
		public event EventHandler<AdLoadFailedEventArgs> OnAdLoadFailed;
		public event EventHandler<EventArgs> OnAdReceived;
		public event EventHandler<EventArgs> OnAdDisplayed;
		public event EventHandler<EventArgs> OnAdDisplayFailed;
		public event EventHandler<EventArgs> OnAdDismissed;
		public event EventHandler<EventArgs> OnUserLeftApplication;
		readonly string m_PlacementId;
		bool m_Ready;

		public InterstitialAd(string placementId) { m_PlacementId = placementId; }
		public void LoadAd()
		{
			InMobiHost.Requests.Add(m_PlacementId);
			if (InMobiHost.s_Fill)
			{
				OnAdReceived?.Invoke(this, EventArgs.Empty);
				m_Ready = true;
				OnAdLoadSucceeded?.Invoke(this, EventArgs.Empty);
			}
			else OnAdLoadFailed?.Invoke(this, new AdLoadFailedEventArgs());
		}
		public bool isReady() { return m_Ready; }
		public void Show()
		{
			if (!m_Ready) { OnAdDisplayFailed?.Invoke(this, EventArgs.Empty); return; }
			m_Ready = false;
			InMobiHost.Shown.Add(m_PlacementId);
			OnAdDisplayed?.Invoke(this, EventArgs.Empty);
		}
	}

	/// <summary>Stand-in only: whether InMobi has ads to serve.</summary>
	public static class InMobiHost
	{
		internal static bool s_Fill;
		public static readonly List<string> Requests = new List<string>();
		public static readonly List<string> Shown = new List<string>();
		static InMobiHost() { Host.ResetHooks += () => { s_Fill = false; Requests.Clear(); Shown.Clear(); }; }
		public static void Fill() { s_Fill = true; }
	}
}
