// Stand-in for the Prime31 Google in-app billing plug-in: no store here, so a purchase answers unpaid (cancelled).
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Prime31
{
	/// <summary>
	/// Each call raises its GoogleIABManager event at once, on the caller's thread: init always
	/// reports billing as supported, the inventory lists no purchases and empty prices, a purchase
	/// awaits verification only when paid is set, and consuming always succeeds.
	/// </summary>
	public static class GoogleIAB
	{
		const int UserCancelledCode = 1;

		// Paid purchases, for the tests only (through InternalsVisibleTo).
		internal static bool paid;

		public static void init(string key)
		{
			GoogleIABManager.BillingSupported();
		}

		public static void queryInventory(string[] skus)
		{
			List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
			foreach (string sku in skus) infos.Add(new GoogleSkuInfo { productId = sku, price = "" });
			GoogleIABManager.InventoryQueried(new List<GooglePurchase>(), infos);
		}

		public static void purchaseProduct(string sku)
		{
			if (paid) GoogleIABManager.Purchased(JsonConvert.SerializeObject(new { productId = sku }), "stand-in-signature");
			else GoogleIABManager.PurchaseFailed("User cancelled the purchase", UserCancelledCode);
		}

		public static void consumeProduct(string sku)
		{
			GoogleIABManager.Consumed(new GooglePurchase { productId = sku });
		}
	}

	public static class GoogleIABManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void BillingSupported() { billingSupportedEvent?.Invoke(); }
		internal static void InventoryQueried(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(purchases, skus); }
		internal static void Purchased(string purchaseJson, string signature) { purchaseCompleteAwaitingVerificationEvent?.Invoke(purchaseJson, signature); }
		internal static void PurchaseFailed(string error, int errorCode) { purchaseFailedEvent?.Invoke(error, errorCode); }
		internal static void Consumed(GooglePurchase purchase) { consumePurchaseSucceededEvent?.Invoke(purchase); }
	}

	public class GooglePurchase
	{
		public string productId;
		public string originalJson;
		public string signature;
	}

	public class GoogleSkuInfo
	{
		public string productId;
		public string price;
	}

	public static class Utils
	{
		public static void logObject(object obj)
		{
			Debug.Log(JsonConvert.SerializeObject(obj));
		}
	}
}
