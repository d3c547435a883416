using UnityEngine;

namespace Host {
	// The cashshop scene's repeated parts: a product (CashShopItem with its name, price and buy sprite) and a
	// free-coins reward button (ButtonRewardsOpenPage with its reward amount and claimed tick).
	static class CashShopPrefabs {
		public static CashShopItem Item(GameObject parent, string name, CashShopSKU.CashShopItemType type, CashShopItemArray shop) {
			CashShopItem item = Ui.Add<CashShopItem>(parent, name);
			item.item = type;
			item.cashShopItemArray = shop;
			item.itemNameLabel = Ui.Label(item.gameObject, "Name");
			item.priceLabel = Ui.Label(item.gameObject, "Price");
			item.buyButton = Ui.Sprite(item.gameObject, "Buy", "shop_button_buy");
			return item;
		}

		public static ButtonRewardsOpenPage Reward(GameObject parent, string name, ButtonRewardsOpenPage.PageType type) {
			ButtonRewardsOpenPage button = Ui.Add<ButtonRewardsOpenPage>(parent, name);
			button.pageType = type;
			if (type == ButtonRewardsOpenPage.PageType.TalkTimeRewards)
				button.gameObject.AddComponent<CashShopTTRIcon>().icon = Ui.Sprite(button.gameObject, "Icon", "shop_icon_ttr").gameObject;
			button.rewardsInfo = Ui.Child(button.gameObject, "Reward");
			button.rewardAmount = Ui.Label(button.rewardsInfo, "Amount");
			button.tickInfo = Ui.Sprite(button.gameObject, "Tick", "shop_tick").gameObject;
			return button;
		}
	}
}
