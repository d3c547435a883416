using System;
using System.IO;
using Host;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace MagicTemple.Tests {
	// Base of the menu scenes' tests: the app started from presplash (its AudioBank) to splash, where the plugins start,
	// with no message waiting for the player (a waiting challenge would open its own dialog on splash) unless a test adds one.
	public abstract class MenuTest : GameTest, IDisposable {
		readonly string players = Path.GetTempFileName();
		readonly string playersBefore = Environment.GetEnvironmentVariable("MAGICTEMPLE_PLAYERS");

		protected MenuTest() {
			Players(false);
			Environment.SetEnvironmentVariable("MAGICTEMPLE_PLAYERS", players);
		}

		void IDisposable.Dispose() {
			Environment.SetEnvironmentVariable("MAGICTEMPLE_PLAYERS", playersBefore);
			File.Delete(players);
			Dispose();
		}

		protected void Players(bool withMessages) {
			JObject data = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "players.json")));
			if (!withMessages) data["messages"] = new JArray();
			File.WriteAllText(players, data.ToString());
		}

		// From the start: presplash and splash, until Start shows.
		protected static void Splash() {
			Game.Boot();
			Run("wait 4.4");
		}

		// Real HTTP to the stand-in server (the country look-up): frames go on until it has answered (5 s at most).
		protected static void Until(Func<bool> done) {
			for (DateTime end = DateTime.Now.AddSeconds(5); !done() && DateTime.Now < end; System.Threading.Thread.Sleep(5)) Engine.Step();
		}

		protected static PlayerData Saved() => DataManager.Load<PlayerData>("playerData");

		protected bool Asked(string scene) => Output.Contains("scene: " + scene);
	}

	public class SplashTests : MenuTest {
		[Fact]
		public void OpeningStartsThePluginsAndShowsStartOnceLeanplumHasStarted() {
			Game.Boot();
			while (Application.loadedLevelName != "splash") Engine.Step();
			Engine.Step();
			Assert.Null(Engine.Find("Start"));
			Engine.Step();
			Assert.NotNull(Engine.Find("Start"));
			Assert.Contains("[Analytics] loading_start", Output);
			Until(() => Saved().countryCode != null);
			Assert.Equal("in", Saved().countryCode);
			Assert.Equal(1, Saved().totalLifeTimePlaySession);
			Assert.Equal("bgmMenu", AudioManager.Instance.getAudioBank().bgmMenu.name);
		}

		[Theory]
		[InlineData(0, "gameloader")]
		[InlineData(1, "rankings")]
		public void StartSignsInWithGoogleAndGoesOnByProgress(int ftueTracker, string scene) {
			PlayerDataManager.Instance.playerData.ftueTracker = ftueTracker;
			PlayerDataManager.Instance.savePlayerData();
			Splash();
			Run("click Start", "wait 1");
			Assert.Equal("104518932716540298113", Saved().googleId);
			Assert.Equal("Ravi Kumar", Saved().accountNickname);
			Assert.True(Asked(scene));
		}

		[Fact]
		public void PlayAsGuestGoesToRankingsWithoutSigningIn() {
			Splash();
			Run("click PlayAsGuest", "wait 1");
			Assert.True(Asked("rankings"));
			Assert.False(PlayGameServices.isSignedIn());
			Assert.True(string.IsNullOrEmpty(Saved().googleId));
		}

		[Fact]
		public void BackKeyAsksToExitNoKeepsTheGameYesQuits() {
			Splash();
			Run("back", "wait 0.1");
			Assert.Contains("DialogBox/Title  label: Exit", Show());
			Run("click Button1", "wait 0.1");
			Assert.DoesNotContain("label: Exit", Show());
			Assert.False(Engine.QuitRequested);
			Run("back", "click Button2");
			Assert.True(Engine.QuitRequested);
			Assert.Equal(3, Saved().localReminderNotificationId.Count);
			Run("quit");	// the game quit itself: the host doesn't send it to the background
			Assert.Equal(new[] { 1, 2, 3 }, Saved().localReminderNotificationId);
		}

		[Fact]
		public void BackgroundSavesPausesMusicAndSchedulesRemindersReturnResumesAndFetchesMessages() {
			Splash();
			AudioSource music = AudioManager.Instance.GetComponent<AudioSource>();
			// the menu music plays, as the settings' music switch or the results screen start it
			AudioManager.Instance.playBGM(AudioManager.Instance.getAudioBank().bgmMenu, 0.8f, true);
			Assert.True(music.isPlaying);
			Run("pause");
			Assert.False(music.isPlaying);
			Assert.True(DateTime.Now - Saved().lastPlayedDateTime < TimeSpan.FromMinutes(1));
			Assert.Equal(new[] { 1, 2, 3 }, Saved().localReminderNotificationId);
			Run("pause");
			Assert.Contains("[Notification 3] removed", Output);
			Assert.Equal(new[] { 4, 5, 6 }, Saved().localReminderNotificationId);
			Players(true);
			Run("resume", "wait 0.1");
			Assert.True(music.isPlaying);
			Assert.Contains(Saved().challengeData, c => c.challengeId == "667_0" && c.opponentName == "Maria Santos");
		}

		[Fact]
		public void TwoWaitingChallengesViewOnTheTopOneThenBackOnChallengesLoadsRankings() {
			Players(true);
			string file = Environment.GetEnvironmentVariable("MAGICTEMPLE_PLAYERS");
			JObject data = JObject.Parse(File.ReadAllText(file));
			JToken second = data["messages"][0].DeepClone();
			second["custom_message"] = second["custom_message"].ToString().Replace("667_0", "668_0").Replace("Maria Santos", "Liam Carter");
			((JArray)data["messages"]).Add(second);
			File.WriteAllText(file, data.ToString());
			Splash();
			Run("wait 0.1", "click Button2", "wait 1");
			Assert.Equal(2, Show().Split("ChallengeEntryNode(Clone)/Player2/Name").Length - 1);
			Run("back", "wait 1");
			Assert.True(Asked("rankings"));
		}
	}
}
