using System.Collections.Generic;
using UnityEngine;

namespace Host {
	// cashshop: the coin shop. Five products in a paged scroll view (CashShopItemArray asks billing for their prices),
	// the arrows that flick its pages, the free-coins panel (like, follow, review, Talk Time Rewards), the wallet and
	// the Modal anchor. The back key (GameHelper) leads to "upgrades".
	static class CashShopScene {
		// One product a page: the arrows move the scroll view by this much.
		public const float PageWidth = 300f;

		// Registers the scene.
		public static void Register() {
			Engine.RegisterScene("cashshop", Build);
		}

		static void Build() {
			GameObject root = new GameObject("CashShop");
			Ui.Wallet(root);

			CashShopItemArray shop = Ui.Add<CashShopItemArray>(root, "Shop");
			shop.cashShopLoadingMessage = Ui.Label(shop.gameObject, "Loading", "Loading...").gameObject;
			shop.cashShopLabel = Ui.Label(shop.gameObject, "Status");

			UIScrollView scrollView = Ui.Add<UIScrollView>(shop.gameObject, "ScrollView");
			UIGrid table = Ui.Add<UIGrid>(scrollView.gameObject, "Items");
			table.cellWidth = PageWidth;
			table.gameObject.AddComponent<UICenterOnChild>();
			shop.cashShopTable = table.gameObject;
			shop.storeItemList = new List<CashShopItem>();
			string[] names = { "Coins3000", "Coins10000", "Coins40000", "CoinBooster", "CoinPot" };
			for (int i = 0; i < names.Length; i++) {
				CashShopItem item = CashShopPrefabs.Item(table.gameObject, names[i], (CashShopSKU.CashShopItemType)i, shop);
				item.transform.localPosition = new Vector3(PageWidth * i, 0f, 0f);
				shop.storeItemList.Add(item);
			}
			Arrow(shop.gameObject, "ArrowLeft", scrollView, false);
			Arrow(shop.gameObject, "ArrowRight", scrollView, true);

			FreeCoinsItemArray freeCoins = Ui.Add<FreeCoinsItemArray>(root, "FreeCoins");
			freeCoins.freeCoinsBackgroundFrame = Ui.Sprite(freeCoins.gameObject, "Frame", "menu_frame");
			freeCoins.freeCoinsTable = Ui.Add<UITable>(freeCoins.gameObject, "Table");
			GameObject items = freeCoins.freeCoinsTable.gameObject;
			CashShopPrefabs.Reward(items, "LikePage", ButtonRewardsOpenPage.PageType.FacebookGame);
			CashShopPrefabs.Reward(items, "Follow", ButtonRewardsOpenPage.PageType.TwitterGame);
			CashShopPrefabs.Reward(items, "Review", ButtonRewardsOpenPage.PageType.Rate);
			freeCoins.talkTimeRewardsItem = CashShopPrefabs.Reward(items, "TalkTimeRewards", ButtonRewardsOpenPage.PageType.TalkTimeRewards).gameObject;

			Ui.Modal(root);
		}

		static void Arrow(GameObject parent, string name, UIScrollView dragPanel, bool isForward) {
			ButtonScrollViewFlick arrow = Ui.Add<ButtonScrollViewFlick>(parent, name);
			arrow.dragPanel = dragPanel;
			arrow.isForward = isForward;
			arrow.widthPerPage = PageWidth;
		}
	}
}
