// Stand-in for the Prime31 Google In-App Billing plugin (GoogleIAB): billing is supported, the store has the game's five
// products, and nothing is ever paid: every purchase fails unless a test sets its own switch TestPurchasesSucceed.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIAB {
	// Test-only switch: when true, purchases succeed (and the bought product is owned until consumed).
	// Nothing but a test sets it; Engine.Reset clears it.
	public static bool TestPurchasesSucceed;

	static List<GooglePurchase> owned = new List<GooglePurchase>();

	static Dictionary<string, string> prices = new Dictionary<string, string>() {
		{ "3000_coin_bundle", "$0.99" },
		{ "10000_coin_bundle", "$2.99" },
		{ "40000_coin_bundle", "$9.99" },
		{ "triple_coin_booster", "$1.99" },
		{ "daily_coin_bonus", "$2.99" }
	};

	static GoogleIAB() {
		Engine.OnReset += () => {
			TestPurchasesSucceed = false;
			owned.Clear();
		};
	}

	public static void init(string publicKey) {
		GoogleIABManager.billingSupported();
	}

	public static void queryInventory(string[] skus) {
		List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
		foreach (string sku in skus) {
			if (!prices.ContainsKey(sku)) continue;	// the store answers only for the products it has
			GoogleSkuInfo info = new GoogleSkuInfo();
			info.productId = sku;
			info.title = sku;
			info.description = sku;
			info.price = prices[sku];
			infos.Add(info);
		}
		GoogleIABManager.queryInventorySucceeded(new List<GooglePurchase>(owned), infos);
	}

	public static void purchaseProduct(string sku) {
		if (!TestPurchasesSucceed) {
			GoogleIABManager.purchaseFailed("stand-in: not purchased");
			return;
		}
		GooglePurchase purchase = new GooglePurchase();
		purchase.productId = sku;
		purchase.purchaseState = GooglePurchase.GooglePurchaseState.Purchased;
		owned.Add(purchase);
		GoogleIABManager.purchaseSucceeded(purchase);
	}

	public static void consumeProduct(string sku) {
		GooglePurchase purchase = owned.Find(p => p.productId == sku);
		if (purchase == null) {
			GoogleIABManager.consumePurchaseFailed("stand-in: " + sku + " is not owned");
			return;
		}
		owned.Remove(purchase);
		GoogleIABManager.consumePurchaseSucceeded(purchase);
	}
}
