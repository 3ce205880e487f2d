// Stand-in for Prime31's Google In-App Billing plugin (Prime31.GoogleIAB, GoogleIABManager events,
// GooglePurchase). No store: a purchase answers unpaid through purchaseFailedEvent, unless a test
// has called GoogleIAB.PayNextPurchase; then purchaseSucceededEvent carries the purchase.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class GooglePurchase
	{
		public string productId;
	}

	public static class GoogleIABManager
	{
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		static GoogleIABManager() { Host.ResetHooks += () => { purchaseSucceededEvent = null; purchaseFailedEvent = null; }; }
		internal static void Succeeded(GooglePurchase p) { purchaseSucceededEvent?.Invoke(p); }
		internal static void Failed(string error, int response) { purchaseFailedEvent?.Invoke(error, response); }
	}

	public static class GoogleIAB
	{
		/// <summary>Google Play's billing response code for a purchase the user did not pay (cancelled).</summary>
		public const int BILLING_RESPONSE_RESULT_USER_CANCELED = 1;
		static bool s_PayNext;
		/// <summary>Stand-in only: every product asked for.</summary>
		public static readonly List<string> Purchases = new List<string>();
		static GoogleIAB() { Host.ResetHooks += () => { s_PayNext = false; Purchases.Clear(); }; }
		/// <summary>Stand-in only: the player pays for the next purchase.</summary>
		public static void PayNextPurchase() { s_PayNext = true; }

		public static void purchaseProduct(string sku) { purchaseProduct(sku, ""); }
		public static void purchaseProduct(string sku, string developerPayload)
		{
			Purchases.Add(sku);
			Debug.Log("GoogleIAB purchaseProduct " + sku);
			if (!s_PayNext) { GoogleIABManager.Failed("User canceled", BILLING_RESPONSE_RESULT_USER_CANCELED); return; }
			s_PayNext = false;
			GoogleIABManager.Succeeded(new GooglePurchase { productId = sku });
		}
	}
}
