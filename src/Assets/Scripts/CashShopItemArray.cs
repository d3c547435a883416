/*
 * Shows the shop list once the store has loaded products. Start either reuses an already
 * initialized store at once, or shows the loading message and waits for the init callback. On
 * success the table appears and each listed item gets its price from the store. On failure the
 * status label shows the message and both the table and the loading message are hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class CashShopItemArray : MonoBehaviour {

	public GameObject cashShopLoadingMessage;
	public GameObject cashShopTable;
	public UILabel cashShopLabel;
	public List<CashShopItem> storeItemList;

	// Use this for initialization
	void Start () {
		if (CashShopManagerGooglePlay.Instance.isInitialized()) {
			toggleCashShopTable(true);
			toggleStatusMessage(false, string.Empty);
			onInitComplete(true, "Products loaded from cache.");
		}
		else {
			toggleCashShopTable(false);
			toggleStatusMessage(false, string.Empty);
			CashShopManagerGooglePlay.Instance.initWithCallback(onInitComplete);
		}
	}

	// Update is called once per frame
	void Update () {
	}

	public void toggleStatusMessage(bool isVisible, string message = "") {
		try {
			cashShopLabel.gameObject.SetActive(isVisible);
			cashShopLabel.text = message;
		} catch (System.NullReferenceException) {
			GameHelper.LogError("CashShop array is null (Error 9001)");
		}
	}

	/// <summary>
	/// This overload always shows exactly one of the table and the loading message. The two-flag
	/// overload below sets them independently, which onInitComplete uses to hide both.
	/// </summary>
	public void toggleCashShopTable(bool isVisible) {
		try {
			if (isVisible) {
				cashShopLoadingMessage.SetActive(false);
				cashShopTable.SetActive(true);
			} else {
				cashShopLoadingMessage.SetActive(true);
				cashShopTable.SetActive(false);
			}
		} catch (System.NullReferenceException) {
			GameHelper.LogError("CashShop array is null (Error 9001)");
		}
	}

	public void toggleCashShopTable(bool isCashShopVisible, bool isLoadingMessageVisible) {
		try {
			cashShopTable.SetActive(isCashShopVisible);
			cashShopLoadingMessage.SetActive(isLoadingMessageVisible);
		} catch (System.NullReferenceException) {
			GameHelper.LogError("CashShop array is null (Error 9001)");
		}
	}

	public void onInitComplete(bool isSuccess, string message) {
		try {
			if (isSuccess) {
				AnalyticsManager.Instance.LogEvent("payment_open");
				
				toggleStatusMessage(false, string.Empty);
				toggleCashShopTable(true);
	
				foreach (CashShopItem item in storeItemList) {
					string price = CashShopManagerGooglePlay.Instance.getProductInfoFromIdentifier(CashShopSKU.getIdentifier(item.item), "price");
					// A null price keeps the label's current text.
					if (price != null) { item.updatePriceLabel(price); }
				}
			} else {
				toggleStatusMessage(true, message);
				toggleCashShopTable(false, false);
			}
		} catch (System.NullReferenceException) {
			GameHelper.LogError("CashShop array is null (Error 9001)");
		}
	}

	/// <summary>
	/// Re-runs init on every listed item so owned states follow the player data, as after a
	/// restore.
	/// </summary>
	public void refreshItems() {
		foreach (CashShopItem item in storeItemList) {
			item.init();
		}
	}
}
