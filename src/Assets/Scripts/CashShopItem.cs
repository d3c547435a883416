/*
 * Drives one cash-shop row. init sets the label and owned state from the item type: the three
 * bundles are never shown as owned, while the booster and coin pot follow flags in player data.
 * Clicking an owned row does nothing. The booster and coin pot ask for confirmation first, and
 * bundles are bought at once. Every purchase result ends with init, so the row reflects the flags
 * after the attempt.
 */
using UnityEngine;

public class CashShopItem : MonoBehaviour {

	public CashShopItemArray cashShopItemArray;
	public CashShopSKU.CashShopItemType item;
	public UILabel itemNameLabel;
	public UILabel priceLabel;
	public UISprite buyButton;

	public bool isOwned;

	// Use this for initialization
	public virtual void Start () {
		init();
	}

	// Update is called once per frame
	void Update () {
	}

	public void init() {
		
		PlayerDataManager PDM = PlayerDataManager.Instance;
		switch (item) {
		case CashShopSKU.CashShopItemType.VoltBundle1:
			itemNameLabel.text = (3000).ToString();
			updateOwnStatus(false);
			break;
		case CashShopSKU.CashShopItemType.VoltBundle2:
			itemNameLabel.text = (10000).ToString();
			updateOwnStatus(false);
			break;
		case CashShopSKU.CashShopItemType.VoltBundle3:
			itemNameLabel.text = (40000).ToString();
			updateOwnStatus(false);
			break;
		case CashShopSKU.CashShopItemType.VoltBooster1:
			itemNameLabel.text = "Coin Booster";
			updateOwnStatus(PDM.playerData.coinMultiplier1);
			break;
		case CashShopSKU.CashShopItemType.DailyVoltsDispatcher:
			itemNameLabel.text = "Endless Coin Pot";
			updateOwnStatus(PDM.playerData.dailyCoinBox);
			break;
		}
	}

	void updateOwnStatus(bool isPurchased) {
		isOwned = isPurchased;
		if (isOwned) {
			buyButton.spriteName = "shop_button_bought";
			priceLabel.gameObject.SetActive(false);
		} else {
			buyButton.spriteName = "shop_button_buy";
			priceLabel.gameObject.SetActive(true);
		}
	}

	public void updatePriceLabel(string priceStr) {
		priceLabel.text = priceStr;
	}

	void doPurchaseItem() {
		AnalyticsManager.Instance.LogEvent("payment_start (" + itemNameLabel.text + ")");
		CashShopManagerGooglePlay.Instance.purchaseProductWithCallback(item, onPurchaseEnded);
	}

	void onItemDialogClicked(int buttonIndex, string buttonText) {
        // Only button index 1 continues. The dialogs opened in OnClick pass "Yes" as their second
        // label.
        if (buttonIndex == 1) {
			doPurchaseItem();
		}
	}

	void onRestorePurchaseClicked(int buttonIndex, string buttonText) {
		if (buttonIndex == 1) {
			CashShopManagerGooglePlay.Instance.restorePurchases(onPurchaseRestored);
		}
	}

	/// <summary>
	/// A restore can change several rows at once, so the whole array is refreshed when it is set,
	/// whether or not the restore succeeded.
	/// </summary>
	void onPurchaseRestored(bool isSuccess, string message) {
		if (cashShopItemArray != null) {
			cashShopItemArray.refreshItems();
		}
	}

	void onPurchaseEnded(bool isSuccess, string message) {
		// Only the two owned-once items offer a restore button on failure; a failed bundle
		// purchase gets a plain retry message.
		if (!isSuccess) {
			switch (item) {
			case CashShopSKU.CashShopItemType.VoltBooster1 :
			case CashShopSKU.CashShopItemType.DailyVoltsDispatcher :
				DialogManager.Instance.showMessageDualButtons("Purchase Failed", "Your purchase was unsuccessful. If you have purchased the [F7B346]" + itemNameLabel.text + "[-] previously, try restoring your purchase!", "Close", "Restore", onRestorePurchaseClicked);
				break;
			default:
				DialogManager.Instance.showMessage("Purchase Failed", "Your purchase was unsuccessful. Try again later?");
				break;
			}
		} else {
			GameHelper.Instance.updateBSBLogStats();
			AnalyticsManager.Instance.LogEvent("payment_end (" + itemNameLabel.text + ")");
		}
		// Runs on success and failure alike and reloads the label and owned state.
		init();
	}

	public virtual void OnClick() {
		// An owned booster or coin pot ignores clicks. Bundles are never marked owned, so they can
		// always be bought again.
		if (isOwned) { return; }
		switch (item) {
		case CashShopSKU.CashShopItemType.VoltBooster1 :
			DialogManager.Instance.showMessageDualButtonsCashShop(CashShopSKU.CashShopItemType.VoltBooster1, "No", "Yes", onItemDialogClicked);
			break;
		case CashShopSKU.CashShopItemType.DailyVoltsDispatcher:
			DialogManager.Instance.showMessageDualButtonsCashShop(CashShopSKU.CashShopItemType.DailyVoltsDispatcher, "No", "Yes", onItemDialogClicked);
			break;
		default:
			doPurchaseItem();
			break;
		}
	}
}
