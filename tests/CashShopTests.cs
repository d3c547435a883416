using Host;
using LeanplumSDK;
using UnityEngine;
using Xunit;

namespace MagicTemple.Tests {
	public class CashShopTests : GameTest {
		// The player comes in with 100 coins after splash started billing, and the shop has loaded its products.
		static void OpenShop() {
			CashShopManagerGooglePlay.Instance.startup();
			Engine.LoadScene("cashshop");
			Run("wait 1");
		}

		static PlayerData Saved() => DataManager.Load<PlayerData>("playerData");

		static bool Shows(string path, string text) => Show().Contains(path + "  label: " + text + "\n");

		[Fact]
		public void ShowsLoadingThenEachProductsNameAndPriceFromBilling() {
			CashShopManagerGooglePlay.Instance.startup();
			Engine.LoadScene("cashshop");
			Run("wait 0.01");
			Assert.True(Shows("Shop/Loading", "Loading..."));
			Assert.DoesNotContain("Items/", Show());
			Run("wait 1");
			string screen = Show();
			Assert.DoesNotContain("Shop/Loading", screen);
			Assert.Contains("Items/Coins3000/Name  label: 3000\n", screen);
			Assert.Contains("Items/Coins3000/Price  label: $0.99\n", screen);
			Assert.Contains("Items/Coins40000/Price  label: $9.99\n", screen);
			Assert.Contains("Items/CoinBooster/Name  label: Coin Booster\n", screen);
			Assert.Contains("Items/CoinPot/Name  label: Endless Coin Pot\n", screen);
			Assert.Contains("Items/CoinPot/Price  label: $2.99\n", screen);
			Assert.Contains("Items/CoinPot/Buy  sprite: shop_button_buy\n", screen);
		}

		[Fact]
		public void UnpaidCoinBundleShowsPurchaseFailedAndAddsNoCoins() {
			OpenShop();
			Run("click Coins10000");
			Assert.True(Shows("SystemModal", "Talking to server..."));
			Run("wait 0.5");
			Assert.True(Shows("DialogBox/Title", "Purchase Failed"));
			Assert.True(Shows("DialogBox/Body", "Your purchase was unsuccessful. Try again later?"));
			Assert.DoesNotContain("SystemModal", Show());
			Assert.Equal(100, Saved().coins);
			Assert.True(Shows("Wallet/Coins", "100"));
		}

		[Fact]
		public void PaidCoinBundleCreditsTheCoinsAndSavesThem() {
			OpenShop();
			GoogleIAB.TestPurchasesSucceed = true;
			Run("click Coins3000", "wait 2");
			Assert.True(Shows("DialogBox/Title", "Success!"));
			Assert.True(Shows("DialogBox/Body", "You have successfully purchased \\n[FFC21F]3000 Coins[-]!"));
			Assert.Equal(3100, Saved().coins);
			Assert.True(Shows("Wallet/Coins", "3100"));
		}

		[Fact]
		public void CoinBoosterAsksFirstThenUnpaidOffersRestore() {
			OpenShop();
			Run("click CoinBooster", "wait 0.1");
			Assert.True(Shows("DialogModal_CashShopItem(Clone)/DialogBox/Title", "Coin Booster"));
			Assert.Contains("DialogBox/Icon  sprite: SHOP_ICON_x3\n", Show());
			Run("click DialogBox/Buttons/Button2", "wait 0.5");
			Assert.True(Shows("DialogBox/Title", "Purchase Failed"));
			Assert.True(Shows("DialogBox/Body", "Your purchase was unsuccessful. If you have purchased the [F7B346]Coin Booster[-] previously, try restoring your purchase!"));
			Assert.True(Shows("Buttons/Button1/Label", "CLOSE"));
			Assert.True(Shows("Buttons/Button2/Label", "RESTORE"));
			Assert.False(Saved().coinMultiplier1);
		}

		[Fact]
		public void NoOnTheConfirmDialogBuysNothing() {
			OpenShop();
			Run("click CoinPot", "wait 0.1");
			Assert.True(Shows("DialogBox/Title", "Endless Coin Pot"));
			Run("click DialogBox/Buttons/Button1", "wait 0.5");
			Assert.DoesNotContain("DialogBox", Show());
			Assert.DoesNotContain("payment_start", Output);
		}

		[Fact]
		public void RestoreFromTheFailureDialogTalksToServerThenReportsRestored() {
			OpenShop();
			Run("click CoinPot", "wait 0.1", "click DialogBox/Buttons/Button2", "wait 0.5", "click DialogBox/Buttons/Button2");
			Assert.True(Shows("SystemModal", "Talking to server..."));
			Run("wait 0.5");
			Assert.True(Shows("DialogBox/Title", "Purchases Restored"));
			Assert.True(Shows("DialogBox/Body", "All non-consumable purchases successfully restored!"));
			Assert.DoesNotContain("SystemModal", Show());
			Assert.Contains("Items/CoinPot/Buy  sprite: shop_button_buy\n", Show());
		}

		[Fact]
		public void PaidCoinBoosterIsOwnedSavedAndCannotBeBoughtAgain() {
			OpenShop();
			GoogleIAB.TestPurchasesSucceed = true;
			Run("click CoinBooster", "wait 0.1", "click DialogBox/Buttons/Button2", "wait 0.5");
			Assert.True(Shows("DialogBox/Body", "You have successfully purchased \\n[FFC21F]Coin Booster[-]!"));
			Assert.True(Saved().coinMultiplier1);
			Run("click DialogBox/Buttons/Button1", "wait 0.1", "click CoinBooster", "wait 0.1");
			string screen = Show();
			Assert.Contains("Items/CoinBooster/Buy  sprite: shop_button_bought\n", screen);
			Assert.DoesNotContain("Items/CoinBooster/Price", screen);
			Assert.DoesNotContain("DialogBox", screen);
		}

		[Fact]
		public void LikingThePageOpensItAndPays500CoinsOnce() {
			OpenShop();
			Run("click LikePage");
			Assert.Contains("OpenURL: https://www.facebook.com/MagicTemple2", Output);
			Assert.Equal(600, Saved().coins);
			Assert.Equal(1, Saved().isActionGameFBPageLiked);
			Run("wait 1.6");
			Assert.True(Shows("DialogBox/Title", "Thanks!"));
			Assert.Contains("LikePage/Tick  sprite:", Show());
			Assert.DoesNotContain("LikePage/Reward", Show());
			Run("wait 2", "click DialogBox/Buttons/Button1", "click LikePage", "wait 0.1");
			Assert.True(Shows("DialogBox/Title", "Reward Claimed!"));
			Assert.Equal(600, Saved().coins);
			Assert.True(Shows("Wallet/Coins", "600"));
		}

		[Fact]
		public void TalkTimeRewardsShowsOnlyInIndiaWhenEnabledAndOpensTheOfferwall() {
			PlayerDataManager pdm = PlayerDataManager.Instance;
			pdm.playerData.countryCode = "in";
			pdm.savePlayerData();
			pdm.lpShowTTR = Var<bool>.Define("Show TTR Offerwall", false);
			OpenShop();
			Assert.DoesNotContain("TalkTimeRewards", Show());
			Assert.Equal(520, Engine.Find("FreeCoins/Frame").GetComponent<UISprite>().width);

			pdm.lpShowTTR = Var<bool>.Define("Show TTR Offerwall", true);	// as the Leanplum server would set it
			OpenShop();
			Assert.True(Shows("TalkTimeRewards/Reward/Amount", "Free"));
			Assert.Equal(690, Engine.Find("FreeCoins/Frame").GetComponent<UISprite>().width);
			Run("click TalkTimeRewards");
			Assert.Single(Saved().socialUsersIdInvited);
			Assert.Equal(100, Saved().coins);
		}

		[Fact]
		public void ArrowsMoveTheShopAPageAndStopAtTheEnds() {
			const float page = 300f;	// the scene's page width: one product a page
			OpenShop();
			Transform view = Engine.Find("ScrollView").transform;
			Run("click ArrowLeft");
			Assert.Equal(0f, view.localPosition.x, 3);
			Run("click ArrowRight");
			Assert.Equal(-page, view.localPosition.x, 3);
			Assert.Contains("Shop/ScrollView  scroll: -300\n", Show());
			Run("click ArrowRight", "click ArrowLeft");
			Assert.Equal(-page, view.localPosition.x, 3);
			Run("click ArrowRight", "click ArrowRight", "click ArrowRight", "click ArrowRight");
			Assert.Equal(-4 * page, view.localPosition.x, 3);
		}

		[Fact]
		public void BackKeyClosesADialogFirstThenGoesToUpgrades() {
			OpenShop();
			Run("click Coins3000", "wait 0.5", "back", "wait 1");
			Assert.DoesNotContain("DialogBox", Show());
			Assert.False(AskedForUpgrades());
			Run("back", "wait 1");
			Assert.True(AskedForUpgrades());
		}

		bool AskedForUpgrades() => Output.Contains("scene: upgrades");
	}
}
