using UnityEngine;
using Xunit;

namespace MagicTemple.Tests {
	public class AchievementsTests : GameTest {
		// The player's saved data as earlier scenes left it, then the scene.
		static void Open(System.Action<PlayerData> setUp) {
			PlayerDataManager pdm = PlayerDataManager.Instance;
			_ = GameHelper.Instance;
			setUp(pdm.playerData);
			pdm.savePlayerData();
			Engine.LoadScene("achievements");
			Run("wait 0.5");
		}

		static string Text(string path) => Engine.Find(path).GetComponent<UILabel>().text;
		static UISprite Sprite(string path) => Engine.Find(path).GetComponent<UISprite>();

		[Fact]
		public void ListsEachAchievementTicksTheUnlockedOnesAndCountsThem() {
			Open(data => {
				data.achievementScoreTier1 = true;
				data.achievementChallengeWonTier1 = true;
				data.playerMageData.Add(new MageCustomData(1) { currentLevel = 3, isUnlocked = true });
			});
			Assert.Equal("Score Master 1", Text("KEY_SCORE_TIER1/Title"));
			Assert.Equal("Score 100000 in one game.", Text("KEY_SCORE_TIER1/Description"));
			Assert.Equal("shopitem_selected", Sprite("KEY_SCORE_TIER1/Tick").spriteName);
			Assert.Equal("achievement_bronze", Sprite("KEY_SCORE_TIER1/Icon").spriteName);
			Assert.Equal(Color.white, Sprite("KEY_SCORE_TIER1/Icon").color);
			Assert.Equal(1f, Sprite("KEY_SCORE_TIER1/Frame").alpha);

			Assert.Equal("Score Master 2", Text("KEY_SCORE_TIER2/Title"));
			Assert.Equal("shopitem_selected_off", Sprite("KEY_SCORE_TIER2/Tick").spriteName);
			Assert.Equal(new Color(0f, 0f, 0f, 0.21f), Sprite("KEY_SCORE_TIER2/Icon").color);
			Assert.Equal(0.4f, Sprite("KEY_SCORE_TIER2/Frame").alpha);

			// a mage level counts from the mage's saved level, with no flag of its own
			Assert.Equal("shopitem_selected", Sprite("KEY_MAGE_PARIS_LEVEL_TIER1/Tick").spriteName);
			Assert.Equal("3/62", Text("Tracker/Count"));
		}

		[Fact]
		public void BackKeyGoesToUpgrades() {
			Open(data => { });
			Assert.Equal("0/62", Text("Tracker/Count"));
			Run("back", "wait 1");
			Assert.Contains("scene: upgrades", Output);
		}
	}
}
