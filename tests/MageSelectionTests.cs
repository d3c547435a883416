using System.Linq;
using UnityEngine;
using Xunit;

namespace MagicTemple.Tests {
	public class MageSelectionTests : GameTest {
		const string Dialog = "DialogBox/";

		// Saved player data as earlier scenes leave it (mages: id, level, unlocked), the selected mage picked as the
		// upgrades screen does (MageManager.checkSelectedMageNotEmpty), then the screen opened and its first frame run.
		static PlayerData Open(int ftue, int coins, int selected, params (int id, int level, bool unlocked)[] mages) {
			PlayerDataManager pdm = PlayerDataManager.Instance;
			PlayerData data = pdm.playerData;
			data.ftueTracker = ftue;
			data.coins = coins;
			data.playerSelectedMage = selected;
			foreach (var m in mages) data.playerMageData.Add(new MageCustomData(m.id) { currentLevel = m.level, isUnlocked = m.unlocked });
			pdm.savePlayerData();
			MageManager.Instance.checkSelectedMageNotEmpty();
			Engine.LoadScene("mage_selection");
			Run("wait 0.1");
			return data;
		}

		static PlayerData Saved => DataManager.Load<PlayerData>("playerData");
		static MageCustomData SavedMage(int id) => Saved.playerMageData.Find(m => m.mageId == id);
		static GameObject Find(string path) => Engine.Find(path);
		static string Text(string path) => Find(path).GetComponent<UILabel>().text;
		static string Row(int id) => "MageMenuItem_" + id + "/";
		static bool Ticked(int id) => Find(Row(id) + "Revealed/Tick") != null;
		bool AskedFor(string scene) => Output.Contains("scene: " + scene);

		[Fact]
		public void ListsEveryMageOfTheLibraryRevealedOrWithWhatRevealsItAndTicksTheSelectedOne() {
			Open(7, 100, 2, (1, 3, true), (2, 3, true), (3, 4, false));
			Assert.Equal(6, Find("Grid").transform.childCount);
			Assert.Equal("[F7B346]Level 3[-] [FFFFFF](MAX)[-]", Text(Row(1) + "Revealed/Level"));
			Assert.NotNull(Find(Row(1) + "Revealed/MaxLevel"));
			Assert.Equal("Twiggy", Text(Row(3) + "Revealed/Name"));
			Assert.Equal("Additional [E5A31E]20[-] x combo for every match during Fire Essence", Text(Row(3) + "Revealed/Description"));
			Assert.Equal("5000", Text(Row(3) + "Revealed/Cost"));
			Assert.NotNull(Find(Row(3) + "Revealed/Unlock"));
			Assert.Null(Find(Row(3) + "Revealed/LevelUp"));
			Assert.Null(Find(Row(4) + "Revealed"));
			Assert.Equal("[F7B346]Get [FFFFFF]Twiggy[-] to level 10 to reveal![-]", Text(Row(4) + "Unrevealed/Reveal"));
			Assert.True(Ticked(2));
			Assert.False(Ticked(1));
		}

		[Fact]
		public void SelectingAsksFirstWhenLeavingALeaderboardMageAndSavesTheChoice() {
			Open(7, 100, 3, (1, 3, true), (2, 3, true), (3, 4, true));
			Run("click " + Row(2) + "Revealed/Select", "wait 0.1");
			Assert.Equal("Switch Mage?", Text(Dialog + "Title"));
			Assert.Equal(3, Saved.playerSelectedMage);
			Run("click Button2", "wait 0.1");
			Assert.Equal(2, Saved.playerSelectedMage);
			Assert.True(Ticked(2));
			Assert.False(Ticked(3));
			Run("click " + Row(1) + "Revealed/Select", "wait 0.1");
			Assert.Null(Find("DialogBox"));
			Assert.Equal(1, Saved.playerSelectedMage);
		}

		[Fact]
		public void UnlockingTakesTheCoinsUnlocksTheMageAndOffersToEquipIt() {
			Open(7, 6000, 2, (1, 3, true), (2, 3, true));
			Run("click " + Row(3) + "Revealed/Unlock", "wait 0.1");
			Assert.Equal("Do you want to unlock Twiggy for 5000 coins?", Text(Dialog + "Body"));
			Run("click Button2", "wait 1.5");
			Assert.Equal(1000, Saved.coins);
			Assert.True(SavedMage(3).isUnlocked);
			Assert.Equal("1000", Text("Wallet/Coins"));
			Assert.NotNull(Find(Row(3) + "Revealed/LevelUp"));
			Assert.Equal("New Mage Unlocked!", Text(Dialog + "Title"));
			Assert.Equal("Congratulations! Equip [F7B346]Twiggy[-] & take part in its leaderboard now?", Text(Dialog + "Body"));
			Run("click Button2", "wait 0.1");
			Assert.Equal(3, Saved.playerSelectedMage);
			Assert.True(Ticked(3));
		}

		[Fact]
		public void WithoutEnoughCoinsUnlockingOffersTheShop() {
			Open(7, 999, 1, (1, 3, true));
			Run("click " + Row(2) + "Revealed/Unlock", "wait 0.1");
			Assert.Equal("Not enough Coins!", Text(Dialog + "Title"));
			Run("click Button1", "wait 1");
			Assert.False(AskedFor("cashshop"));
			Run("click " + Row(2) + "Revealed/Unlock", "wait 0.1", "click Button2", "wait 1");
			Assert.True(AskedFor("cashshop"));
			Assert.False(SavedMage(2)?.isUnlocked ?? false);
			Assert.Equal(999, Saved.coins);
		}

		[Fact]
		public void LevellingUpTakesTheCoinsRaisesTheLevelAndAtTheThresholdAwardsAnAchievement() {
			PlayerDataManager.Instance.playerData.mageRevealNotified.Add(2);
			Open(7, 250, 1, (1, 2, true));
			Run("click " + Row(1) + "Revealed/LevelUp", "wait 0.1");
			Assert.Equal("Do you want to level up [F7B346]Speedo[-] for 200 coins?", Text(Dialog + "Body"));
			Run("click Button2", "wait 0.1");
			Assert.Equal(3, SavedMage(1).currentLevel);
			Assert.Equal(50, Saved.coins);
			Assert.Equal("[F7B346]Speedo[-] is now Level 3!", Text(Dialog + "Body"));
			Run("click Button1", "wait 0.1");
			Assert.Contains("Speedo Master 1", Text(Dialog + "Body"));
			Run("click Button1", "wait 0.1");
			Assert.Null(Find("DialogBox"));
			Run("click " + Row(1) + "Revealed/LevelUp", "wait 0.1");
			Assert.Null(Find("DialogBox"));
			Assert.Equal(3, SavedMage(1).currentLevel);
		}

		[Fact]
		public void LevellingTheRequiredMageRevealsTheNextMages() {
			PlayerData data = Open(7, 4500, 3, (1, 3, true), (2, 3, true), (3, 9, true));
			Run("click " + Row(3) + "Revealed/LevelUp", "wait 0.1", "click Button2", "wait 0.1", "click Button1", "wait 0.1");
			Assert.Contains("Twiggy Master 1", Text(Dialog + "Body"));
			Run("click Button1", "wait 0.1");
			Assert.Equal(new[] { 4, 5, 6 }, data.mageRevealNotified.OrderBy(id => id));
			foreach (string mage in new[] { "Ashera", "Jakala", "Pegu" }) {
				Assert.Equal("Mage Revealed!", Text(Dialog + "Title"));
				Assert.Equal("[F7B346]" + mage + "[-] has been revealed!", Text(Dialog + "Body"));
				Run("click Button1", "wait 0.1");
			}
			Assert.Null(Find("DialogBox"));
			Assert.Equal("Pegu", Text(Row(4) + "Revealed/Name"));
			Assert.NotNull(Find(Row(6) + "Revealed/Unlock"));
		}

		[Fact]
		public void TheFirstWalkthroughGivesAFreeLevelUpAndSavesTheNextStep() {
			Open(1, 300, 1);
			Assert.Equal(1, Find("Grid").transform.childCount);
			UIWidget[] steps = Find("Ftue_Step01").GetComponent<FtueStepList>().ftueStep;
			Assert.Equal(new[] { 1f, 0f, 0f }, steps.Select(s => s.alpha));
			Run("click Ftue_Step01/Step1/Next", "wait 0.5");
			Assert.Equal(new[] { 0f, 1f, 0f }, steps.Select(s => s.alpha));
			Run("click Ftue_Step01/Step2/LevelUp", "wait 0.1");
			Assert.Equal("[F7B346]Speedo[-] is now Level 2!", Text(Dialog + "Body"));
			Assert.Equal(2, SavedMage(1).currentLevel);
			Assert.Equal(300, Saved.coins);
			Run("click Button1", "wait 0.5", "click Ftue_Step01/Step3/Next", "wait 0.1");
			Assert.Null(Find("Ftue_Step01"));
			Assert.Equal(2, Saved.ftueTracker);
		}

		[Fact]
		public void MaxingSpeedoInTheWalkthroughRevealsToffeeAndShowsTheSecondWalkthrough() {
			Open(2, 300, 1, (1, 2, true));
			Run("click " + Row(1) + "Revealed/LevelUp", "wait 0.1", "click Button2", "wait 0.1", "click Button1", "wait 0.1", "click Button1", "wait 0.1");
			Assert.Equal("[F7B346]Toffee[-] has been revealed!", Text(Dialog + "Body"));
			Assert.Equal(3, Find("Grid").transform.childCount);
			Run("click Button1", "wait 0.1");
			Run("click Ftue_Step02/Step1/Next", "wait 0.5", "click Ftue_Step02/Step2/Next", "wait 0.1");
			Assert.Null(Find("Ftue_Step02"));
			Assert.Equal(4, Saved.ftueTracker);
		}

		[Fact]
		public void MaxingToffeeInTheWalkthroughRevealsTwiggyAndOpensTheWholeLibrary() {
			PlayerDataManager.Instance.playerData.mageRevealNotified.Add(2);
			PlayerData data = Open(4, 400, 2, (1, 3, true), (2, 2, true));
			Assert.Equal(3, Find("Grid").transform.childCount);
			Run("click " + Row(2) + "Revealed/LevelUp", "wait 0.1", "click Button2", "wait 0.1", "click Button1", "wait 0.1", "click Button1", "wait 0.1");
			Assert.Equal("[F7B346]Twiggy[-] has been revealed!", Text(Dialog + "Body"));
			Assert.Equal(6, data.ftueTracker);
			Assert.Equal(6, Find("Grid").transform.childCount);
		}

		[Fact]
		public void BackClosesAnOpenDialogFirstThenReturnsToUpgrades() {
			Open(7, 100, 1);
			Run("click " + Row(1) + "Revealed/LevelUp", "wait 0.1", "back", "wait 1");
			Assert.Null(Find("DialogBox"));
			Assert.False(AskedFor("upgrades"));
			Run("back", "wait 1");
			Assert.True(AskedFor("upgrades"));
		}

		[Fact]
		public void OpenedFromTheChallengeFlowBackReturnsToItsUpgrades() {
			PlayerDataManager.Instance.isChallengeModeMageSelectTrigger = true;
			Open(7, 100, 1);
			Assert.Null(Find("MageSelection/Back"));
			Assert.NotNull(Find("MageSelection/BackToChallenge"));
			Run("back", "wait 1");
			Assert.True(AskedFor("upgrades_challenge"));
			Assert.False(PlayerDataManager.Instance.isChallengeModeMageSelectTrigger);
		}
	}
}
