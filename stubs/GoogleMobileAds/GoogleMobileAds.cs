// Stand-in for the Google Mobile Ads (AdMob) Unity plugin, namespace GoogleMobileAds.Api: banners,
// interstitials and rewarded video. No network: a load fills only for ad units a test named through
// AdMobHost.Fill; a shown interstitial or video ends only when a test calls AdMobHost.Close/FinishVideo.
// Results come back through the plugin's own events.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center }
	public enum Gender { Unknown, Male, Female }

	public class AdSize
	{
		public int Width { get; private set; }
		public int Height { get; private set; }
		public AdSize(int width, int height) { Width = width; Height = height; }
		public static readonly AdSize Banner = new AdSize(320, 50);
		public static readonly AdSize IABBanner = new AdSize(468, 60);
		public override string ToString() { return Width + "x" + Height; }
	}

	public class AdRequest
	{
		public const string TestDeviceSimulator = "SIMULATOR";

		// what a request asks for (test devices, keywords, targeting) changes nothing here: no ad server reads it
		public class Builder
		{
			readonly AdRequest m_Request = new AdRequest();
			public Builder AddTestDevice(string deviceId) { return this; }
			public Builder AddKeyword(string keyword) { return this; }
			public Builder SetGender(Gender gender) { return this; }
			public Builder SetBirthday(DateTime birthday) { return this; }
			public Builder TagForChildDirectedTreatment(bool tag) { return this; }
			public Builder AddExtra(string key, string value) { return this; }
			public AdRequest Build() { return m_Request; }
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs { public string Message { get; set; } }
	public class Reward : EventArgs { }

	/// <summary>Common part of the three ad kinds: one ad unit, its load state and its events.</summary>
	public abstract class AdBase
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;
		internal string m_AdUnitId;
		internal bool m_Loaded, m_Destroyed;

		internal void Load(string kind, AdRequest request)
		{
			AdMobHost.Requests.Add(kind + ":" + m_AdUnitId);
			m_Loaded = !m_Destroyed && AdMobHost.Fills(m_AdUnitId);
			if (m_Loaded) OnAdLoaded?.Invoke(this, EventArgs.Empty);
			else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
		}
		internal bool Open(string kind)
		{
			if (!m_Loaded || m_Destroyed) return false;
			AdMobHost.Shown.Add(kind + ":" + m_AdUnitId);
			AdMobHost.s_Open.Add(this);
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			return true;
		}
		internal void RaiseClosed() { OnAdClosed?.Invoke(this, EventArgs.Empty); }
	}

	public class BannerView : AdBase
	{
		public bool IsShowing { get; private set; }
		public AdSize Size { get; private set; }
		public AdPosition Position { get; private set; }
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { m_AdUnitId = adUnitId; Size = adSize; Position = position; AdMobHost.Banners.Add(this); }
		public void LoadAd(AdRequest request) { Load("Banner", request); }
		public void Show() { if (m_Loaded && !m_Destroyed) IsShowing = true; }
		public void Hide() { IsShowing = false; }
		public void Destroy() { IsShowing = false; m_Destroyed = true; m_Loaded = false; }
	}

	public class InterstitialAd : AdBase
	{
		public InterstitialAd(string adUnitId) { m_AdUnitId = adUnitId; }
		public void LoadAd(AdRequest request) { Load("Interstitial", request); }
		public bool IsLoaded() { return m_Loaded && !m_Destroyed; }
		/// <summary>An ad is shown once: it is no longer loaded after Show.</summary>
		public void Show() { if (Open("Interstitial")) m_Loaded = false; }
		public void Destroy() { m_Destroyed = true; m_Loaded = false; }
	}

	public class RewardBasedVideoAd : AdBase
	{
		public event EventHandler<Reward> OnAdRewarded;
		internal static RewardBasedVideoAd s_Instance;
		public static RewardBasedVideoAd Instance { get { return s_Instance ?? (s_Instance = new RewardBasedVideoAd()); } }
		public void LoadAd(AdRequest request, string adUnitId) { m_AdUnitId = adUnitId; Load("RewardedVideo", request); }
		public bool IsLoaded() { return m_Loaded; }
		public void Show() { if (Open("RewardedVideo")) m_Loaded = false; }
		internal void RaiseRewarded(Reward reward) { OnAdRewarded?.Invoke(this, reward); }
	}

	/// <summary>Stand-in only: what the ad server holds and what the player does with a shown ad (tests and the example).</summary>
	public static class AdMobHost
	{
		static bool s_FillAll;
		static readonly HashSet<string> s_Filled = new HashSet<string>();
		internal static readonly List<AdBase> s_Open = new List<AdBase>();
		/// <summary>Every load asked for ("Banner:unit", "Interstitial:unit", "RewardedVideo:unit") and every ad shown.</summary>
		public static readonly List<string> Requests = new List<string>();
		public static readonly List<string> Shown = new List<string>();
		public static readonly List<BannerView> Banners = new List<BannerView>();

		static AdMobHost() { Host.ResetHooks += Reset; }
		static void Reset()
		{
			s_FillAll = false; s_Filled.Clear(); s_Open.Clear(); Requests.Clear(); Shown.Clear(); Banners.Clear();
			RewardBasedVideoAd.s_Instance = null;
		}
		/// <summary>Later loads of these ad units (of every unit when none is named) get an ad.</summary>
		public static void Fill(params string[] adUnitIds)
		{
			if (adUnitIds.Length == 0) s_FillAll = true;
			s_Filled.UnionWith(adUnitIds);
		}
		internal static bool Fills(string adUnitId) { return s_FillAll || s_Filled.Contains(adUnitId); }
		/// <summary>The player closes the ads on screen (interstitials and videos): OnAdClosed.</summary>
		public static void Close()
		{
			foreach (var ad in s_Open.ToArray()) { s_Open.Remove(ad); ad.RaiseClosed(); }
		}
		/// <summary>The rewarded video on screen plays to its end: OnAdRewarded, then OnAdClosed.</summary>
		public static void FinishVideo()
		{
			foreach (var ad in s_Open.ToArray())
				if (ad is RewardBasedVideoAd v) { s_Open.Remove(v); v.RaiseRewarded(new Reward()); v.RaiseClosed(); }
		}
	}
}
