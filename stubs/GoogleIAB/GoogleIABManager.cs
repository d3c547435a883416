// Stand-in for the Prime31 Google In-App Billing plugin's event manager (GoogleIABManager): its events come on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIABManager {
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	static GoogleIABManager() {
		// a fresh app has no listeners (objects destroyed by Engine.Reset never unsubscribe)
		Engine.OnReset += () => {
			billingSupportedEvent = null;
			billingNotSupportedEvent = null;
			queryInventorySucceededEvent = null;
			queryInventoryFailedEvent = null;
			purchaseSucceededEvent = null;
			purchaseFailedEvent = null;
			consumePurchaseSucceededEvent = null;
			consumePurchaseFailedEvent = null;
		};
	}

	internal static void billingSupported() {
		Engine.NextFrame(() => { if (billingSupportedEvent != null) billingSupportedEvent(); });
	}

	internal static void queryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) {
		Engine.NextFrame(() => { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus); });
	}

	internal static void purchaseSucceeded(GooglePurchase purchase) {
		Engine.NextFrame(() => { if (purchaseSucceededEvent != null) purchaseSucceededEvent(purchase); });
	}

	internal static void purchaseFailed(string error) {
		Engine.NextFrame(() => { if (purchaseFailedEvent != null) purchaseFailedEvent(error); });
	}

	internal static void consumePurchaseSucceeded(GooglePurchase purchase) {
		Engine.NextFrame(() => { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(purchase); });
	}

	internal static void consumePurchaseFailed(string error) {
		Engine.NextFrame(() => { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error); });
	}
}
