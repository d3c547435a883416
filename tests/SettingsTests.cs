using Host;
using UnityEngine;
using Xunit;

namespace MagicTemple.Tests {
	public class SettingsTests : MenuTest {
		// From splash to settings, as the settings button of upgrades loads it.
		static void Settings() {
			Splash();
			Application.LoadLevel("settings");
			Run("wait 0.1");
		}

		[Fact]
		public void SwitchesFlipTheirSpriteAndSavedSettingAndDriveMusicAndSound() {
			Settings();
			AudioSource music = AudioManager.Instance.GetComponent<AudioSource>();
			Run("click Music");
			Assert.Contains("Music/Switch  sprite: OPTION_SWITCH_OFF", Show());
			Assert.False(Saved().settingBGM);
			Assert.False(music.isPlaying);
			Run("click Music");
			Assert.Contains("Music/Switch  sprite: OPTION_SWITCH_ON", Show());
			Assert.True(Saved().settingBGM);
			Assert.True(music.isPlaying);
			Assert.Equal("bgmMenu", music.clip.name);
			Run("click Sound");
			Assert.Contains("Sound/Switch  sprite: OPTION_SWITCH_OFF", Show());
			Assert.False(Saved().settingSFX);
			Assert.Null(AudioManager.playOneShot(AudioManager.Instance.getAudioBank().matchError));
			Run("click Sound");
			Assert.True(Saved().settingSFX);
			Assert.NotNull(AudioManager.playOneShot(AudioManager.Instance.getAudioBank().matchError));
		}

		[Fact]
		public void GoogleButtonSignsInShowingTheNameAndSignsOut() {
			Settings();
			Assert.NotNull(Engine.Find("Google/Login"));
			Run("click Google", "wait 0.1");
			Assert.Contains("Google/Logout/Name  label: Ravi Kumar", Show());
			Assert.Equal("104518932716540298113", Saved().googleId);
			Run("click Google", "wait 0.1");
			Assert.Contains("DialogBox/Body  label: You have been successfully logged out.", Show());
			Assert.NotNull(Engine.Find("Google/Login"));
			Assert.Null(Engine.Find("Google/Logout"));
			Assert.Null(Saved().googleId);
			Assert.False(PlayGameServices.isSignedIn());
		}

		[Fact]
		public void RestoreRowShowsOnlyWithPurchaseHistoryAndRestores() {
			Settings();
			Assert.Null(Engine.Find("RestorePurchases"));
			Assert.Equal(206, Engine.Find("OptionsTable").transform.localPosition.y);
			// the player bought the Coin Booster in the cash shop, then lost the saved data
			GoogleIAB.TestPurchasesSucceed = true;
			CashShopManagerGooglePlay.Instance.init();
			Engine.Step();
			CashShopManagerGooglePlay.Instance.purchaseProduct(CashShopSKU.CashShopItemType.VoltBooster1);
			Engine.Step();
			PlayerDataManager.Instance.playerData.coinMultiplier1 = false;
			PlayerDataManager.Instance.savePlayerData();
			CashShopManagerGooglePlay.Instance.init();
			Engine.Step();
			Application.LoadLevel("settings");
			Run("wait 0.1");
			Assert.Equal(256, Engine.Find("OptionsTable").transform.localPosition.y);
			Run("click RestorePurchases", "wait 0.1");
			Assert.True(Saved().coinMultiplier1);
			Assert.Contains("DialogBox/Title  label: Purchases Restored", Show());
		}

		[Fact]
		public void TipsReplayTheTutorialThroughGameloader() {
			Settings();
			Run("click Tips", "wait 1");
			Assert.True(PlayerDataManager.Instance.tempRevisitTutorial);
			Assert.True(Asked("gameloader"));
		}

		[Fact]
		public void CreditsShowTheVersionAndBackKeyReturnsToSettingsThenUpgrades() {
			Settings();
			Run("click Credits", "wait 1");
			Assert.Contains("scene: credits\nCredits/Title  label: Credits\nCredits/Version  label: Version 1.0\n", Show());
			Run("back", "wait 1");
			Assert.Equal("settings", Application.loadedLevelName);
			Run("back", "wait 1");
			Assert.True(Asked("upgrades"));
		}
	}
}
