/*
 * Holds compile-time string constants for advertising unit and account identifiers, grouped into
 * Android-only identifiers and identifiers shared across platforms.
 */
using UnityEngine;

namespace Privador
{
	public class AdConsts
	{
		#region Android
		// Interstitial 
		public const string adMobInterstitialAndroidID = "YOUR_ADMOB_INTERSTITIAL_ANDROID_ID";
		
		// Banner
		public const string adMobBannerAndroidID       = "YOUR_ADMOB_BANNER_ANDROID_ID";

		// Splash
		public const string adMobSplashAndroidID       = "YOUR_ADMOB_SPLASH_ANDROID_ID";

		// Rewarded
		public const string adMobRewardVideoAndroidID  = "YOUR_ADMOB_REWARDED_VIDEO_ANDROID_ID";
		#endregion
		
		#region Common
		
		/// <summary>
		/// Because these are const, their values are copied into each piece of code that reads them
		/// when that code is compiled.
		/// </summary>
		public const string inMobiAccountId = "YOUR_INMOBI_ACCOUNT_ID";
		
		public const string inMobiInterstitialAndroidID = "YOUR_INMOBI_INTERSTITIAL_ANDROID_ID";
		#endregion
	}
}
