// Stand-in for the InMobi Unity plugin (InMobiAds.Api): InMobiPlugin and InterstitialAd with its events.
// A load gets an ad only when a test has called InMobiHost.Fill; a shown ad is dismissed only by a
// test's InMobiHost.Dismiss.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace InMobiAds.Api
{
	public class AdLoadFailedEventArgs : EventArgs { public string Error { get; set; } }

	public class InMobiPlugin
	{
		public InMobiPlugin(string accountId) { InMobiHost.AccountId = accountId; }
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
			else OnAdLoadFailed?.Invoke(this, new AdLoadFailedEventArgs { Error = "No fill" });
		}
		public bool isReady() { return m_Ready; }
		public void Show()
		{
			if (!m_Ready) { OnAdDisplayFailed?.Invoke(this, EventArgs.Empty); return; }
			m_Ready = false;
			InMobiHost.Shown.Add(m_PlacementId);
			InMobiHost.s_Open = this;
			OnAdDisplayed?.Invoke(this, EventArgs.Empty);
		}
		internal void Dismiss() { OnAdDismissed?.Invoke(this, EventArgs.Empty); }
	}

	/// <summary>Stand-in only: whether InMobi has ads to serve, and the player dismissing the one shown.</summary>
	public static class InMobiHost
	{
		internal static bool s_Fill;
		internal static InterstitialAd s_Open;
		public static string AccountId { get; internal set; }
		public static readonly List<string> Requests = new List<string>();
		public static readonly List<string> Shown = new List<string>();
		static InMobiHost() { Host.ResetHooks += () => { s_Fill = false; s_Open = null; AccountId = null; Requests.Clear(); Shown.Clear(); }; }
		public static void Fill() { s_Fill = true; }
		public static void Dismiss() { var ad = s_Open; s_Open = null; ad?.Dismiss(); }
	}
}
