using System;
using System.Collections.Generic;
using System.IO;
using LeanplumSDK;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace MagicTemple.Tests {
	public class UpgradesTests : GameTest {
		static readonly string[] Boosters = { "TimeBooster", "GemBooster", "ComboBooster", "HeadStart", "FinalSurge", "TemplesBlessing" };

		// What splash leaves behind (its Leanplum prices, the GameHelper that handles the back key), the player's coins, then the scene.
		static PlayerDataManager Open(string scene, int coins, bool allBoostersUnlocked = false) {
			PlayerDataManager pdm = PlayerDataManager.Instance;
			pdm.lpBoosterPricingTime = Var<int>.Define("Price - Time Booster", 800);
			pdm.lpBoosterPricingGem = Var<int>.Define("Price - Gem Booster", 1000);
			pdm.lpBoosterPricingCombo = Var<int>.Define("Price - Combo Booster", 1200);
			pdm.lpBoosterPricingHeadstart = Var<int>.Define("Price - Head Start Booster", 800);
			pdm.lpBoosterPricingFinalSurge = Var<int>.Define("Price - Final Surge Booster", 500);
			pdm.lpBoosterPricingTemplesBlessing = Var<int>.Define("Price - Temple's Blessing Booster", 500);
			_ = GameHelper.Instance;
			pdm.playerData.coins = coins;
			if (allBoostersUnlocked) {
				PlayerData data = pdm.playerData;
				data.boosterAvailableTime = data.boosterAvailableGemEffect = data.boosterAvailableCombo = true;
				data.boosterAvailableHeadStart = data.boosterAvailableFinalSurge = data.boosterAvailableTempleBlessing = true;
			}
			pdm.savePlayerData();
			Engine.LoadScene(scene);
			Run("wait 0.5");
			return pdm;
		}

		static string Text(string path) => Engine.Find(path).GetComponent<UILabel>().text;
		static PlayerData Saved() => DataManager.Load<PlayerData>("playerData");
		bool AskedFor(string scene) => Output.Contains("scene: " + scene);

		[Fact]
		public void ShowsEachBoosterWithItsPriceAndLockAndTheSelectedMage() {
			Open("upgrades", 100);
			Assert.Equal("Time Booster", Text("TimeBooster/Title"));
			Assert.Equal("Grants 10 seconds of additional game time", Text("TimeBooster/Description"));
			Assert.Equal("800", Text("TimeBooster/Cost"));
			Assert.Equal("[F7B346]Get [FFFFFF]Toffee[-] to Level 3[-]", Text("TimeBooster/Locked/LockInfo"));
			Assert.Equal("1200", Text("ComboBooster/Cost"));
			Assert.Equal("[F7B346]Win [FFFFFF]0/15 challenges[-] to unlock[-]", Text("TemplesBlessing/Locked/LockInfo"));
			Assert.Null(Engine.Find("TimeBooster/Unlocked"));
			Assert.Equal("Speedo", Text("Mage/Name"));
			Assert.Equal("Level 1", Text("Mage/Level"));
			Assert.Equal("100", Text("Wallet/Coins"));
			Assert.Equal("0/6", Text("Selection/Count"));
		}

		[Fact]
		public void PickingAndDroppingBoostersCountsThemAndRollsTheWallet() {
			Open("upgrades", 3000, true);
			Run("click TimeBooster", "click FinalSurge", "wait 1");
			Assert.Equal("2/6", Text("Selection/Count"));
			Assert.Equal("1700", Text("Wallet/Coins"));
			Assert.Equal("booster_button_toggle_on", Engine.Find("TimeBooster/Unlocked/Tick").GetComponent<UISprite>().spriteName);
			Assert.Equal(1f, Engine.Find("TimeBooster/Unlocked/Frame").GetComponent<UISprite>().alpha);
			Run("click TimeBooster", "wait 1");
			Assert.Equal("1/6", Text("Selection/Count"));
			Assert.Equal("2500", Text("Wallet/Coins"));
			Assert.Equal("booster_button_toggle_off", Engine.Find("TimeBooster/Unlocked/Tick").GetComponent<UISprite>().spriteName);
			Assert.Equal(3000, Saved().coins);
		}

		[Fact]
		public void WithoutEnoughCoinsTheShopIsOfferedAndYesOpensIt() {
			Open("upgrades", 600, true);
			Run("click GemBooster", "wait 0.5");
			Assert.Equal("Not enough Coins!", Text("DialogModal_DualButtons2(Clone)/DialogBox/Title"));
			Assert.Equal("0/6", Text("Selection/Count"));
			Run("click Buttons/Button2", "wait 1");
			Assert.True(AskedFor("cashshop"));
		}

		[Fact]
		public void PlayPaysEveryChosenBoosterSetsThemForTheRoundAndLoadsGameloader() {
			PlayerDataManager pdm = Open("upgrades", 6000, true);
			foreach (string booster in Boosters) Run("click " + booster);
			Run("click ComboBooster", "wait 1", "click Play", "wait 1");
			Assert.Equal(6000 - 3600, Saved().coins);
			Assert.Equal(new[] { ShopItemType.TimeBooster, ShopItemType.PowerupDurationBooster, ShopItemType.HeadstartBooster,
				ShopItemType.HurrahBooster, ShopItemType.FusionFrenzyBooster }, new List<ShopItemType>(pdm.tempSelectedBoosters.Keys).ToArray());
			Assert.True(AskedFor("gameloader"));
		}

		[Fact]
		public void MenuButtonsOpenTheirScenesAndABadgeGoesOnceClicked() {
			Open("upgrades", 100);
			Assert.NotNull(Engine.Find("Shop/MenuBadge"));
			Run("click Shop", "wait 1");
			Assert.True(AskedFor("cashshop"));
			Engine.LoadScene("upgrades");
			Run("wait 0.5");
			Assert.Null(Engine.Find("Shop/MenuBadge"));
			Assert.NotNull(Engine.Find("Achievements/MenuBadge"));
			Assert.Equal(1, Saved().alertBadgeCashShop);
			foreach (string[] button in new[] { new[] { "Mages", "mage_selection" }, new[] { "Achievements", "achievements" }, new[] { "Settings", "settings" } }) {
				Engine.LoadScene("upgrades");
				Run("click " + button[0], "wait 1");
				Assert.True(AskedFor(button[1]), button[1]);
			}
		}

		[Fact]
		public void BackKeyGoesToRankingsAndFromTheChallengeScreenToChallenges() {
			Open("upgrades", 100);
			Run("back", "wait 1");
			Assert.True(AskedFor("rankings"));
			Open("upgrades_challenge", 100);
			Run("back", "wait 1");
			Assert.True(AskedFor("challenges"));
		}

		[Fact]
		public void BoostersUnlockByMageLevelsFriendsAndChallengesWonAndStayUnlocked() {
			PlayerDataManager pdm = PlayerDataManager.Instance;
			pdm.playerData.ftueTracker = 7;
			pdm.playerData.playerMageData.Add(new MageCustomData(2) { currentLevel = 3, isUnlocked = true });
			pdm.playerData.playerMageData.Add(new MageCustomData(6) { currentLevel = 9, isUnlocked = true });
			pdm.playerData.challengeWonLifetime = 3;
			pdm.tempCurrentFriendsWithApp = new List<GPGScore> { new GPGScore(), new GPGScore(), new GPGScore(), new GPGScore() };
			Open("upgrades", 5000);
			foreach (string booster in new[] { "TimeBooster", "GemBooster", "HeadStart" }) Assert.NotNull(Engine.Find(booster + "/Unlocked"));
			foreach (string booster in new[] { "ComboBooster", "FinalSurge", "TemplesBlessing" }) Assert.NotNull(Engine.Find(booster + "/Locked"));
			Assert.Equal("[F7B346]Win [FFFFFF]3/15 challenges[-] to unlock[-]", Text("TemplesBlessing/Locked/LockInfo"));
			Run("click FinalSurge", "wait 1");
			Assert.Equal("0/6", Text("Selection/Count"));
			PlayerData saved = Saved();
			Assert.True(saved.boosterAvailableTime && saved.boosterAvailableGemEffect && saved.boosterAvailableHeadStart);
			Assert.False(saved.boosterAvailableCombo || saved.boosterAvailableFinalSurge);
		}

		[Fact]
		public void ABoosterThatBecameAvailableIsAnnouncedOnTheFirstVisitOnly() {
			PlayerDataManager.Instance.playerData.challengeWonLifetime = 3;
			Open("upgrades", 100);
			Assert.Equal("Booster Unlocked!", Text("DialogModal_BoosterUnlocked/DialogBox/Title"));
			Assert.Contains("You've unlocked [F7B346]Head Start[-]", Text("DialogModal_BoosterUnlocked/DialogBox/Body"));
			Run("click DialogModal_BoosterUnlocked/DialogBox/Buttons/Button1");
			Open("upgrades", 100);
			Assert.DoesNotContain("Booster Unlocked!", Show());
		}

		[Theory]
		[InlineData(5, true)]
		[InlineData(4, false)]
		public void TheComboBoosterUnlocksWithFiveFriendsOnTheFriendsBoard(int friends, bool unlocked) {
			JArray players = new JArray();
			for (int i = 1; i <= friends; i++)
				players.Add(new JObject { { "googleId", "g" + i }, { "name", "Friend " + i }, { "friend", true }, { "scores", new JObject { { "YOUR_LEADERBOARD_ID", i * 1000 } } } });
			JObject local = new JObject { { "googleId", "g0" }, { "name", "Ravi" }, { "scores", new JObject { { "YOUR_LEADERBOARD_ID", 2500 } } } };
			string file = Path.Combine(Application.persistentDataPath, "players.json");
			File.WriteAllText(file, new JObject { { "local", local }, { "players", players } }.ToString());
			string before = Environment.GetEnvironmentVariable("MAGICTEMPLE_PLAYERS");
			Environment.SetEnvironmentVariable("MAGICTEMPLE_PLAYERS", file);
			PlayGameServices.authenticate();
			PlayerDataManager.Instance.playerData.googleId = "g0";
			RankingsRetrieverAsync.Instance.getRankingsAsync(true);	// the Friends board, as the rankings load it
			Environment.SetEnvironmentVariable("MAGICTEMPLE_PLAYERS", before);
			Open("upgrades", 100);
			Assert.Equal(unlocked, Engine.Find("ComboBooster/Unlocked") != null);
			Assert.Equal(unlocked, Saved().boosterAvailableCombo);
		}

		[Fact]
		public void TheChallengeScreenClearsTheChallengeFlagAndItsMageButtonSetsIt() {
			PlayerDataManager pdm = PlayerDataManager.Instance;
			pdm.isChallengeModeMageSelectTrigger = true;
			Open("upgrades_challenge", 100);
			Assert.False(pdm.isChallengeModeMageSelectTrigger);
			Run("click Mages", "wait 1");
			Assert.True(pdm.isChallengeModeMageSelectTrigger);
			Assert.True(AskedFor("mage_selection"));
		}
	}
}
