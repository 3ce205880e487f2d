// Stand-in for Unity Ads (UnityEngine.Advertisements): Advertisement.IsReady/Show with ShowOptions.
// No placement is ready unless a test names it in UnityAdsHost.Ready; a shown video ends only when a
// test calls UnityAdsHost.Finish, which hands the result to ShowOptions.resultCallback.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		/// <summary>The placement that IsReady()/Show() without a placement use.</summary>
		public const string DefaultPlacement = "video";
		public static bool isShowing { get { return UnityAdsHost.s_Showing != null; } }
		public static bool IsReady() { return IsReady(DefaultPlacement); }
		public static bool IsReady(string placementId) { return !isShowing && UnityAdsHost.Ready.Contains(placementId ?? DefaultPlacement); }
		public static void Show() { Show(DefaultPlacement, null); }
		public static void Show(string placementId, ShowOptions showOptions)
		{
			placementId = placementId ?? DefaultPlacement;
			if (!IsReady(placementId)) { showOptions?.resultCallback?.Invoke(ShowResult.Failed); return; }
			UnityAdsHost.Shown.Add(placementId);
			UnityAdsHost.s_Showing = showOptions ?? new ShowOptions();
		}
	}

	/// <summary>Stand-in only: which placements have a video, and how the one on screen ends.</summary>
	public static class UnityAdsHost
	{
		internal static ShowOptions s_Showing;
		public static readonly HashSet<string> Ready = new HashSet<string>();
		public static readonly List<string> Shown = new List<string>();
		static UnityAdsHost() { Host.ResetHooks += () => { Ready.Clear(); Shown.Clear(); s_Showing = null; }; }
		/// <summary>The video on screen ends with this result (given to its resultCallback).</summary>
		public static void Finish(ShowResult result)
		{
			var options = s_Showing;
			s_Showing = null;
			options?.resultCallback?.Invoke(result);
		}
	}
}
