// Stand-in for the Prime31 Google billing and AdMob plug-ins (not the real plug-ins): billing
// answers unpaid and AdMob never has an interstitial ready.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class GooglePurchase
	{
		public string productId { get; private set; }
	}

	public class GoogleSkuInfo
	{
		public string productId { get; private set; }
		internal GoogleSkuInfo(string productId) { this.productId = productId; }
	}

	public static class GoogleIABManager
	{
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;

		static GoogleIABManager()
		{
			Engine.resetHooks.Add(() => { purchaseSucceededEvent = null; purchaseFailedEvent = null; queryInventorySucceededEvent = null; queryInventoryFailedEvent = null; });
		}

		internal static void QuerySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(purchases, skus); }
		internal static void PurchaseFailed(string error, int code) { purchaseFailedEvent?.Invoke(error, code); }
	}

	public static class GoogleIAB
	{
		public static void init(string publicKey) { }

		/// <summary>Nothing was ever bought here: no purchases, and the asked skus.</summary>
		public static void queryInventory(string[] skus)
		{
			var infos = new List<GoogleSkuInfo>();
			foreach (string sku in skus) infos.Add(new GoogleSkuInfo(sku));
			GoogleIABManager.QuerySucceeded(new List<GooglePurchase>(), infos);
		}

		public static void purchaseProduct(string sku)
		{
			Debug.Log("purchaseProduct " + sku + ": no billing here");
			// Fails at once with code 3 and never opens a purchase flow, unlike the real plug-in,
			// which starts the store's purchase.
			GoogleIABManager.PurchaseFailed("Billing is not available", 3);
		}
	}

	public static class Utils
	{
		public static void logObject(object obj)
		{
			if (obj is System.Collections.IEnumerable items)
				foreach (object item in items) Debug.Log(item);
			else Debug.Log(obj);
		}
	}

	public static class AdMobAndroid
	{
		public static void requestInterstital(string adUnitId) { Debug.Log("AdMobAndroid.requestInterstital " + adUnitId); }
		/// <summary>
		/// Always false here, whereas the real plug-in reports true once a requested interstitial
		/// has loaded.
		/// </summary>
		public static bool isInterstitalReady() { return false; }
		public static void displayInterstital() { Debug.Log("AdMobAndroid.displayInterstital: no ad here"); }
	}
}
