using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Google Play billing wrapper kept across scenes. Flow: startup reports billing support, init
/// queries inventory, then products are bought or purchases restored.
/// </summary>
public class CashShopManagerGooglePlay : MonoBehaviour {

	#region Instance stuff

	private static CashShopManagerGooglePlay instance = null;
	
	/// <summary>
	/// First access creates a persistent GameObject. AddComponent runs Awake, which registers the
	/// new component as the instance.
	/// </summary>
	public static CashShopManagerGooglePlay Instance {
		get {
			if (instance == null) {
				var go = new GameObject();
				instance = go.AddComponent<CashShopManagerGooglePlay>();
				go.name = "singleton_cashshopmanagergoogleplay";
				DontDestroyOnLoad(go);
			}

			return instance;
		}
	}
	
	#endregion

	/// <summary>
	/// Whether the IAB is supported or not.
	/// </summary>
	private bool isBillingSupported;
	
	/// <summary>
	/// Billing error message.
	/// </summary>
	private string billingStatusMessage;
	
	/// <summary>
	/// Determines if the product info has been fetched.
	/// </summary>
	private bool isManagerInitialized;
	
	/// <summary>
	/// Determines if there's at least 1 purchase data in the user's history.
	/// </summary>
	private bool isPurchaseHistoryAvailable;
	
	/// <summary>
	/// Determines if user has requested to restore purchases.
	/// </summary>
	private bool isRestorePurchasesInitiated;
	
	/// <summary>
	/// Stores all product list in the store, which can be used to obtain items information such as price and description.
	/// </summary>
	private List<GoogleSkuInfo> storeProductsList;
	
	/// <summary>
	/// Toggles a device busy state. Prevents further IAP requests if this is done async.
	/// </summary>
	private bool isAsyncOperation;
	

	/// <summary>
	/// Callback to broadcast when a shop has initialized properly.
	/// </summary>
	private Action<bool, string> onShopInitComplete;
	
	/// <summary>
	/// Callback to broadcast when a product has been purchased.
	/// </summary>
	private Action<bool, string> onProductPurchaseComplete;
	
	/// <summary>
	/// Callback to broadcast when purchase restoration successfully completes.
	/// </summary>
	private Action<bool, string> onProductRestoreComplete;


	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake() {
		// A second copy, such as one placed in a scene after the singleton exists, destroys its
		// own GameObject. This keeps a single set of billing event handlers.
		if (instance) {
			Destroy(gameObject);
			return;
		}

		instance = this;
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Billing events are bound only while enabled. Results that arrive while disabled are not
	/// handled here.
	/// </summary>
	private void OnEnable() {
		bindCallbacks();
	}
	
	private void OnDisable() {
		unbindCallbacks();
	}


	/// <summary>
	/// Starts up this shop.
	/// </summary>
	public void startup() {
		// The answer arrives later through the billing supported or not-supported events. Until
		// then isBillingSupported stays false and init will not query.
		GoogleIAB.init("YOUR_GOOGLE_PLAY_LICENSE_KEY");
	}
		
	/// <summary>
	/// Initialize this instance.
	/// </summary>
	public void init() {
		// Only one inventory query runs at a time. initWithCallback has already replaced the
		// callback, so a pending result goes to the newest one.
		if (isAsyncOperation) return;
		
		// Without billing support, a dialog appears only for a restore request. A plain init
		// returns silently and never fires its callback.
		if (isBillingSupported) {
			GoogleIAB.queryInventory(CashShopSKU.CashShopSKUIdentifier);
			isAsyncOperation = true;
		} else if (isRestorePurchasesInitiated) {
			DialogManager.Instance.showMessage("Billing Unsupported", "Billing is not supported. (Reason: " + billingStatusMessage + ")");
			isRestorePurchasesInitiated = false;
		}
	}
	
	/// <summary>
	/// Initializes this instance to a callback.
	/// </summary>
	/// <param name='callback'>
	/// Callback.
	/// </param>
	public void initWithCallback(Action<bool, string> callback) {
		// Only one init callback is kept. It stays set after firing and is replaced by the next
		// call.
		onShopInitComplete = callback;
		init();
	}
	
	/// <summary>
	/// Determines whether this instance is initialized.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is initialized; otherwise, <c>false</c>.
	/// </returns>
	public bool isInitialized() {
		return isManagerInitialized;
	}
	
	/// <summary>
	/// Determines whether this instance contains purchase history.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance contains purchase history; otherwise, <c>false</c>.
	/// </returns>
	public bool containPurchaseHistory() {
		return isPurchaseHistoryAvailable;
	}
	
	/// <summary>
	/// Gets the product info from identifier.
	/// </summary>
	/// <returns>
	/// The product info from identifier.
	/// </returns>
	/// <param name='identifier'>
	/// Identifier.
	/// </param>
	/// <param name='infoKey'>
	/// Info key.
	/// </param>
	public string getProductInfoFromIdentifier(string identifier, string infoKey) {
		// The list is null until an inventory query succeeds. An unknown id or infoKey also
		// returns null.
		if (storeProductsList == null) return null;
		GoogleSkuInfo temp = null;
		
		foreach (GoogleSkuInfo product in storeProductsList) {
			// Takes the first product whose id compares equal, case-sensitively.
			if (string.Compare(product.productId, identifier) == 0) {
				temp = product;
				break;
			}
		}
		
		if (temp != null) {
			switch (infoKey) {
				case "productIdentifier": return temp.productId;
				case "description": return temp.description;
				case "price": return temp.price;
				case "title": return temp.title;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Purchases a product.
	/// </summary>
	/// <param name='item'>
	/// Item.
	/// </param>
	public bool purchaseProduct(CashShopSKU.CashShopItemType item) {
		// true only means billing is supported. It does not mean a purchase request was started.
		if (!isBillingSupported) {
			DialogManager.Instance.showMessage("Billing Unsupported", "Billing is not supported. (Reason: " + billingStatusMessage + ")");
			return false;
		}
		
		
		if (storeProductsList != null && storeProductsList.Count > 0) {
			GoogleIAB.purchaseProduct(CashShopSKU.getIdentifier(item));
		} else {
			DialogManager.Instance.showMessage("Loading Info", "The device is still fetching shop items. Try again later?");
		}
		
		SystemModalManager.Instance.showMessage("Talking to server...");
		
		return true;
	}
	
	/// <summary>
	/// Purchases a product with a callback on completion.
	/// </summary>
	/// <param name='item'>
	/// Item.
	/// </param>
	/// <param name='callback'>
	/// Callback.
	/// </param>
	public bool purchaseProductWithCallback(CashShopSKU.CashShopItemType item, Action<bool, string> callback) {
		// The callback stays set after use. Later purchases without a callback still report to the
		// last one given.
		onProductPurchaseComplete = callback;
		return purchaseProduct(item);
	}
	
	
	/// <summary>
	/// Restores the purchases. Can be done async.
	/// </summary>
	/// <param name="callback">Callback.</param>
	public void restorePurchases(Action<bool, string> callback = null) {
		// A restore is an init with this flag set. onProductListSuccess sees the flag and replays
		// the purchase history.
		SystemModalManager.Instance.showMessage("Talking to server...");
		
		isRestorePurchasesInitiated = true;
		
		onProductRestoreComplete = callback;
		
		// onRestorePurchasesComplete stays as the init callback afterwards, so later successful
		// init results also reach it.
		initWithCallback(onRestorePurchasesComplete);
	}
	
	private void onRestorePurchasesComplete(bool isSuccess, string message) {
		
		// Closes the modal opened by restorePurchases.
		SystemModalManager.Instance.deleteMessage();
		
		if (!isSuccess) {
			DialogManager.Instance.showMessage("Restore Purchases", "An error occurred while retrieving your purchase history. Try again later?\n\n(" + message + ")");
		} else {
			DialogManager.Instance.showMessage("Purchases Restored", "All non-consumable purchases successfully restored!");
		}
		
		
		// Fire callback if there is one.
		if (onProductRestoreComplete != null) onProductRestoreComplete(isSuccess, message);
	}

	/// <summary>
	/// Binds the callbacks. Must be called before this instance invokes any callback.
	/// </summary>
	public void bindCallbacks() {
		// Each call adds one handler per event. OnEnable and OnDisable pair the calls; binding
		// twice without unbinding makes every handler run twice.
		GoogleIABManager.billingSupportedEvent 			+= onBillingSupported;
		GoogleIABManager.billingNotSupportedEvent 		+= onBillingNotSupported;
		GoogleIABManager.queryInventorySucceededEvent 	+= onProductListSuccess;
		GoogleIABManager.queryInventoryFailedEvent 		+= onProductListFailure;
		
		GoogleIABManager.purchaseSucceededEvent 		+= onPurchaseSuccessful;
		GoogleIABManager.purchaseFailedEvent 			+= onPurchaseFailure;
		GoogleIABManager.consumePurchaseSucceededEvent 	+= onConsumePurchaseSuccessful;
		GoogleIABManager.consumePurchaseFailedEvent 	+= onConsumePurchaseFailure;
	}
	
	/// <summary>
	/// Unbinds the callbacks.
	/// </summary>
	public void unbindCallbacks() {
		GoogleIABManager.billingSupportedEvent 			-= onBillingSupported;
		GoogleIABManager.billingNotSupportedEvent 		-= onBillingNotSupported;
		GoogleIABManager.queryInventorySucceededEvent 	-= onProductListSuccess;
		GoogleIABManager.queryInventoryFailedEvent 		-= onProductListFailure;
		
		GoogleIABManager.purchaseSucceededEvent 		-= onPurchaseSuccessful;
		GoogleIABManager.purchaseFailedEvent 			-= onPurchaseFailure;
		GoogleIABManager.consumePurchaseSucceededEvent 	-= onConsumePurchaseSuccessful;
		GoogleIABManager.consumePurchaseFailedEvent 	-= onConsumePurchaseFailure;
	}
	
	/// <summary>
	/// Called when billing is supported.
	/// </summary>
	public void onBillingSupported() {
		// Clearing the reason keeps a stale message out of later unsupported dialogs.
		isBillingSupported = true;
		billingStatusMessage = null;
	}
	
	/// <summary>
	/// Called when billing has failed to retrieve properly.
	/// </summary>
	/// <param name='message'>
	/// Message.
	/// </param>
	public void onBillingNotSupported(string message) {
		isBillingSupported = false;
		billingStatusMessage = message;
	}
	
	/// <summary>
	/// Gets the billing status message.
	/// </summary>
	/// <returns>
	/// The billing status message.
	/// </returns>
	public string getBillingStatusMessage() {
		return billingStatusMessage;
	}
	
	/// <summary>
	/// Performs a restore on all eligible items by the user.
	/// </summary>
	/// <param name="purchaseHistory">Purchase history.</param>
	private void doRestorePurchases(List<GooglePurchase> purchaseHistory) {
		// Only the two non-consumable ids are restored. Any other product in the history is
		// ignored.
		SystemModalManager.Instance.deleteMessage();

		PlayerDataManager p = PlayerDataManager.Instance;

		foreach (GooglePurchase purchase in purchaseHistory) {
			// Every matching history entry sets its flag and shows its own dialog, so a duplicate
			// entry shows two dialogs.
			if (string.Compare(purchase.productId, "triple_coin_booster") == 0) {
				p.playerData.coinMultiplier1 = true;
				p.savePlayerData();
				
				string itemDisplayName = "Coin Booster";
				p.savePlayerData();

				DialogManager.Instance.showMessage("Success!", "You have successfully restored \n[FFC21F]" + itemDisplayName + "[-]!");
			
			} else if (string.Compare(purchase.productId, "daily_coin_bonus") == 0) {
				p.playerData.dailyCoinBox = true;
				p.savePlayerData();
				
				string itemDisplayName = "Endless Coin Pot";
				p.savePlayerData();
				
				DialogManager.Instance.showMessage("Success!", "You have successfully restored \n[FFC21F]" + itemDisplayName + "[-]!");
			}

		}
	}
	
	/// <summary>
	/// Called when product list is successfully obtained.
	/// </summary>
	/// <param name='purchaseHistory'>
	/// Purchase history.
	/// </param>
	/// <param name='productList'>
	/// Product list.
	/// </param>
	public void onProductListSuccess(List<GooglePurchase> purchaseHistory, List<GoogleSkuInfo> productList) {
		// The busy flag is cleared first, so a callback fired below can start another init.
		isAsyncOperation = false;
		storeProductsList = productList;
		isManagerInitialized = true;
		
		// This flag is only ever set to true, never cleared.
		if (purchaseHistory != null && purchaseHistory.Count > 0) {
			isPurchaseHistoryAvailable = true;
		}
		
		// Restore purchases if there's any
		if (isRestorePurchasesInitiated) {
			doRestorePurchases(purchaseHistory);
			// Cleared after restoring, so later inventory queries do not restore again.
			isRestorePurchasesInitiated = false;
		}
		
		
		// Fire callback if there is one.
		if (onShopInitComplete != null) onShopInitComplete(true, string.Empty);
	}
	
	/// <summary>
	/// Called when product info fetch has failed for some reason.
	/// </summary>
	/// <param name='message'>
	/// Message.
	/// </param>
	public void onProductListFailure(string message) {
		isAsyncOperation = false;
		
		// Fire callback if there is one.
		if (onShopInitComplete != null) onShopInitComplete(false, "Shop items cannot be fetched.");
	}
	
	/// <summary>
	/// Called when a purchase is completed successfully.
	/// </summary>
	/// <param name='transaction'>
	/// Purchase.
	/// </param>
	public void onPurchaseSuccessful(GooglePurchase transaction) {
		// Canceled and refunded states take the failure path and grant nothing.
		if (transaction.purchaseState == GooglePurchase.GooglePurchaseState.Canceled) {
			onPurchaseFailure("The purchase has been canceled.");
		} else if (transaction.purchaseState == GooglePurchase.GooglePurchaseState.Refunded) {
			onPurchaseFailure("The purchase has been refunded.");
		} else {
			
			PlayerDataManager p = PlayerDataManager.Instance;
			
			// The price comes from the cached product list as text. For example, "0.99" adds 0.99;
			// text that fails to parse leaves itemCost at 0.
			string tempPriceString = getProductInfoFromIdentifier(transaction.productId, "price");
			float itemCost = 0.0f;
			float.TryParse(tempPriceString, NumberStyles.Any, CultureInfo.InvariantCulture, out itemCost);
			
			p.playerData.totalAmountSpent += itemCost;
			GameHelper.Log(" >>>>>>> Price Spend this time: " + itemCost + "  |   Price spend total: " + p.playerData.totalAmountSpent);
			
			string itemDisplayName = string.Empty;
			
			// The two non-consumables are granted here directly. Every other id is consumed first
			// and credited in onConsumePurchaseSuccessful.
			if (string.Compare(transaction.productId, "triple_coin_booster") == 0) {
				SystemModalManager.Instance.deleteMessage();
				
				itemDisplayName = "Coin Booster";
				p.playerData.coinMultiplier1 = true;
				p.savePlayerData();
				DialogManager.Instance.showMessage("Success!", "You have successfully purchased \n[FFC21F]" + itemDisplayName + "[-]!");

				// Fire callback if there is one.
				if (onProductPurchaseComplete != null) onProductPurchaseComplete(true, "Successfully purchased " + itemDisplayName + ".");
	
			} else if (string.Compare(transaction.productId, "daily_coin_bonus") == 0) {
				SystemModalManager.Instance.deleteMessage();
				
				itemDisplayName = "Endless Coin Pot";
				p.playerData.dailyCoinBox = true;
				p.savePlayerData();

				DialogManager.Instance.showMessage("Success!", "You have successfully purchased \n[FFC21F]" + itemDisplayName + "[-]!");

				// Fire callback if there is one.
				if (onProductPurchaseComplete != null) onProductPurchaseComplete(true, "Successfully purchased " + itemDisplayName + ".");
				
			} else {
				// Consume the purchase.
				GoogleIAB.consumeProduct(transaction.productId);
			}
				
		}
	}
	
	/// <summary>
	/// Called when an error occurs while purchasing.
	/// </summary>
	public void onPurchaseFailure(string message) {
		SystemModalManager.Instance.deleteMessage();
		
		// Fire callback if there is one.
		if (onProductPurchaseComplete != null) onProductPurchaseComplete(false, message);
	}
	
	
	/// <summary>
	/// Consume was successful.
	/// </summary>
	/// <param name="transaction">Transaction.</param>
	public void onConsumePurchaseSuccessful(GooglePurchase transaction) {
		SystemModalManager.Instance.deleteMessage();
				
		// An id not listed here credits nothing and fires no callback, though the modal is still
		// cleared.
		switch (transaction.productId) {
		case "3000_coin_bundle":
			creditVolts(3000, 3000 + " Coins");
			
			break;
			
		case "10000_coin_bundle":
			creditVolts(10000, 10000 + " Coins");
			
			break;
			
		case "40000_coin_bundle":
			creditVolts(40000, 40000 + " Coins");
			
			break;
		}
	}
	
	/// <summary>
	/// Consume was successful but purchase was unfortunately unsuccessful.
	/// </summary>
	/// <param name="message">Message.</param>
	public void onConsumePurchaseFailure(string message) {
		// Routes to purchase failure, so the purchase callback receives false.
		onPurchaseFailure(message);
	}
	
	/// <summary>
	/// Adds creditAmt to coins and saves before refreshing the wallet and firing the callback. For
	/// example, 10000_coin_bundle adds 10000 coins.
	/// </summary>
	private void creditVolts(int creditAmt, string itemDisplayName) {
		
		PlayerDataManager p = PlayerDataManager.Instance;
		
		p.playerData.coins += creditAmt;
		
		p.savePlayerData();
		
		DialogManager.Instance.showMessage("Success!", "You have successfully purchased \n[FFC21F]" + itemDisplayName + "[-]!");
		GameHelper.Instance.updateCoinWalletOnMenuBar();

		// Fire callback if there is one.
		if (onProductPurchaseComplete != null) onProductPurchaseComplete(true, "Successfully purchased " + itemDisplayName + ".");
	}

}
