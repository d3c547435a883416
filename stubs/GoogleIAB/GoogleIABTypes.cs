// Stand-in for the Prime31 Google In-App Billing plugin's data types (GooglePurchase, GoogleSkuInfo).
using System;

public class GooglePurchase {
	public enum GooglePurchaseState {
		Purchased,
		Canceled,
		Refunded
	}

	public string productId;
	public GooglePurchaseState purchaseState;
}

public class GoogleSkuInfo {
	public string title;
	public string price;
	public string productId;
	public string description;
}
