using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using LeanplumSDK;
using UnityEngine;
using Xunit;

namespace MagicTemple.Tests {
	// Scenes results and positionswap, and sending a challenge from results.
	public class ResultsTests : GameTest {
		const string LocalGoogleId = "104518932716540298113";	// the local player of host/players.json

		// A returning player (past the FTUE) with 1000 coins, started as splash starts: Leanplum vars defined, Games SDK
		// logged in (it delivers the players file's waiting challenge from Maria Santos).
		static PlayerDataManager Player(int ftueTracker = 7) {
			PlayerDataManager pdm = PlayerDataManager.Instance;
			pdm.lpGameRewardCoinFactor = Var<float>.Define("Coin Earnings Factor", 500f);
			pdm.lpGameRewardCoinCap = Var<float>.Define("Coin Earning Cap", 2500f);
			pdm.lpChallengeLimitPerResetCycle = Var<int>.Define("Challenge Limit Per Reset Cycle", 5);
			pdm.playerData.ftueTracker = ftueTracker;
			pdm.playerData.coins = 1000;
			pdm.playerData.accountNickname = "Ravi Kumar";
			pdm.savePlayerData();
			MageManager.Instance.checkSelectedMageNotEmpty();
			PluginHandler.Instance.DelayedStart(null);
			Run("wait 0.2");
			return pdm;
		}

		// The round as ClassicGame leaves it at game over: ended after its minute.
		static GameStats Round(int score) {
			GameStats stats = new GameStats();
			stats.gameState = GameState.Ended;
			stats.score = score;
			stats.highestComboCount = 12;
			stats.totalTimePlayed = 60.5f;
			stats.totalMatches = 48;
			return stats;
		}

		// What ClassicGame.goToResults does after the final fade.
		static void EndRound(PlayerDataManager pdm, GameStats stats) {
			pdm.tempGameStats = stats;
			PositionSwapData swap = PositionSwap.showPositionSwap(stats.score);
			pdm.tempPositionSwapData = swap.isSwapTriggered ? swap : null;
			Engine.LoadScene(swap.isSwapTriggered ? "positionswap" : "results");
		}

		// Signed in to Play Games (googleId saved as the sign-in buttons do), friends board loaded as the rankings do.
		static void SignedInWithFriends(PlayerDataManager pdm) {
			PlayGameServices.authenticate();
			pdm.playerData.googleId = LocalGoogleId;
			RankingsRetrieverAsync.Instance.getRankingsAsync(true);
			Run("wait 0.1");
		}

		static string Label(string path) => Engine.Find(path).GetComponent<UILabel>().text;
		static string Sprite(string path) => Engine.Find(path).GetComponent<UISprite>().spriteName;
		static PlayerData Saved() => DataManager.Load<PlayerData>("playerData");
		bool AskedFor(string scene) => Output.Contains("scene: " + scene);

		[Fact]
		public void ShowsTheRoundAndCreditsItsCoinsToTheWallet() {
			PlayerDataManager pdm = Player();
			EndRound(pdm, Round(20100));
			Run("wait 0.2");
			Assert.Equal("12", Label("NormalResult/Combo"));
			Assert.Equal("1:00", Label("NormalResult/Time"));
			Assert.Equal("48", Label("NormalResult/Matches"));
			Assert.Equal(1091, Saved().coins);	// 50 + 20100 / 500
			Assert.Equal("1000", Label("Wallet/Coins"));
			Run("wait 4");
			Assert.Equal("20100", Label("NormalResult/Score"));
			Assert.Equal("91", Label("NormalResult/CoinsEarned"));
			Assert.Equal("1091", Label("Wallet/Coins"));
		}

		[Fact]
		public void ANewHighScoreIsSavedShownAndEntersMyBest() {
			PlayerDataManager pdm = Player();
			pdm.playerData.highscore = 15000;
			for (int i = 1; i <= 10; i++) pdm.playerData.localHighscores.Add(new MyBestScore { score = i * 1000 });
			EndRound(pdm, Round(20100));
			Run("wait 0.2");
			Assert.Null(Engine.Find("HighscoreBanner"));
			Run("wait 1.5");
			Assert.Equal("results_highscore", Sprite("HighscoreBanner"));
			PlayerData saved = Saved();
			Assert.Equal(20100, saved.highscore);
			Assert.Equal(20100, saved.highscoreThisTournament);
			Assert.Equal(10, saved.localHighscores.Count);
			Assert.Equal(20100, saved.localHighscores[0].score);
			Assert.Equal(2000, saved.localHighscores[9].score);
		}

		[Fact]
		public void AnAchievementFromTheFourthGamePaysItsReward() {
			PlayerDataManager pdm = Player();
			pdm.playerData.achievementLifetimeGames = 3;
			EndRound(pdm, Round(100000));
			Run("wait 3.5");
			Assert.Null(Engine.Find("Modal/DialogModal_Achievement"));
			Run("wait 0.5");
			Assert.Equal("Achievement Unlocked!", Label("DialogModal_Achievement/DialogBox/Title"));
			Assert.Contains("Score Master 1", Label("DialogModal_Achievement/DialogBox/Body"));
			Assert.Equal(1000 + 250 + 100, Saved().coins);
			Run("wait 1.5");
			Assert.Equal("1350", Label("Wallet/Coins"));
		}

		[Fact]
		public void QuitAtResultsSendsTheGameToTheBackgroundOnceSoTheGamePlayedIsSaved() {
			PlayerDataManager pdm = Player();
			EndRound(pdm, Round(3000));
			Run("wait 4");
			Assert.Equal(1, pdm.playerData.achievementLifetimeGames);
			Assert.Equal(1, Saved().achievementLifetimeGames);	// counted and saved at once by results
			pdm.playerData.achievementLifetimeGames = 2;	// not saved yet
			Run("quit");
			Assert.Equal(2, Saved().achievementLifetimeGames);
			pdm.playerData.achievementLifetimeGames = 3;
			Run("quit");	// already in the background: not sent there again
			Assert.Equal(2, Saved().achievementLifetimeGames);
		}

		[Fact]
		public void TheFirstGameUnlocksAMageAndGoesToMageSelection() {
			PlayerDataManager pdm = Player(ftueTracker: 0);
			EndRound(pdm, Round(3000));
			Run("wait 0.2");
			Assert.Equal(2200, Saved().coins);	// 1200 for the first game
			Assert.Equal(1, Saved().ftueTracker);
			Run("wait 4.5");
			Assert.Equal("New Mage Unlocked!", Label("DialogModal_Mage/DialogBox/Title"));
			Run("click DialogModal_Mage/DialogBox/Buttons/Button1", "wait 0.6");
			Assert.True(AskedFor("mage_selection"));
		}

		[Fact]
		public void ShareSharesThroughPlayGames() {
			EndRound(Player(), Round(20100));
			Run("wait 0.2", "click Share", "wait 0.1");
			Assert.Equal("Share Successful!", Label("Modal/DialogModal_SingleButton2/DialogBox/Title"));
		}

		[Fact]
		public void OvertakingAFriendShowsThePositionSwapThenTheResults() {
			PlayerDataManager pdm = Player();
			SignedInWithFriends(pdm);
			EndRound(pdm, Round(13000));	// +9% for 3 active friends: 14170 passes Priya's 12750
			Run("wait 0.2");
			Assert.Equal("Ravi Kumar", Label("Me/Name"));
			Assert.Equal("rank_medal_3", Sprite("Me/Medal"));
			Assert.Equal("Priya Nair", Label("Them/Name"));
			Assert.Equal("rank_medal_2", Sprite("Them/Medal"));
			Run("wait 2");
			Assert.Equal("14170", Label("Me/Score"));
			Assert.Equal("rank_medal_2", Sprite("Me/Medal"));
			Assert.Equal("rank_medal_3", Sprite("Them/Medal"));
			Run("click Continue", "wait 0.6");
			Assert.Equal("results", Application.loadedLevelName);
		}

		// The round's score goes to the board the friends' one is read from: back in rankings the player leads it.
		[Fact]
		public void AfterOvertakingFriendsTheFriendsBoardInRankingsShowsTheNewScore() {
			PlayerDataManager pdm = Player();
			pdm.playerData.lastTournamentRewardInfoModalDateTime = DateTime.Now;	// the weekly info popup already seen
			SignedInWithFriends(pdm);
			EndRound(pdm, Round(20000));	// +9%: 21800 passes Maria's 18450
			Run("wait 0.2", "click Continue", "wait 0.6", "click Done", "wait 1", "back", "wait 1");
			Assert.Equal("rankings", Application.loadedLevelName);
			Assert.Equal("Ravi Kumar 21800", Label("LeaderboardFriends/Grid/le_0000001/Name") + " " + Label("LeaderboardFriends/Grid/le_0000001/Score"));
		}

		[Fact]
		public void MoreInfoBringsInTheDetailsAndHidesItsButton() {
			EndRound(Player(), Round(20100));
			Run("wait 0.2", "click MoreInfo", "wait 0.1");
			Assert.True(Engine.Find("ResultsPanel").GetComponent<Animation>().IsPlaying("resultsmoreinfo_panel_appear"));
			Assert.Null(Engine.Find("MoreInfo"));
		}

		[Fact]
		public void BackClosesTheOpponentSelectorThenGoesToUpgrades() {
			EndRound(Player(), Round(20100));
			Run("wait 0.2", "click Challenge", "wait 0.2");
			Assert.Contains("Sign in with Google", Label("ChallengeSelector/Login/Text"));
			Run("back", "wait 0.6");
			Assert.Null(Engine.Find("ChallengeSelector"));
			Assert.False(AskedFor("upgrades"));
			Run("back", "wait 0.6");
			Assert.True(AskedFor("upgrades"));
		}

		[Fact]
		public void SendingAChallengeToAFriendKeepsItAndLeavesHimTheMessage() {
			PlayerDataManager pdm = Player();
			EndRound(pdm, Round(20100));
			Run("wait 0.2", "click Challenge", "wait 0.2", "click SignIn", "wait 0.2");
			Assert.Equal(new[] { "Arjun Mehta", "Maria Santos", "Priya Nair" }, RowNames());
			SendTo("Maria Santos");
			Run("wait 0.1");
			Assert.Equal("Challenge Sent", Label("Modal/DialogModal_SingleButton2/DialogBox/Title"));
			ChallengeData sent = Assert.Single(Saved().challengeData, c => c.challengeType == ChallengeType.Sent);
			Assert.Equal("8100231", sent.opponentCyrivoId);
			Assert.Equal(20100, sent.myScore);
			Assert.Contains("sendGcmMsg(Ravi Kumar", Output);
			Assert.Contains("You've been challenged by Ravi Kumar.", Output);
		}

		// Two sent this week, the first expired and was dropped: the next one sent gets an id of its own.
		[Fact]
		public void AChallengeSentAfterAnEarlierOneWasDroppedGetsANewId() {
			PlayerDataManager pdm = Player();
			string week = TournamentChecker.GetTournamentIDFromDateTime(DateTime.UtcNow) + "_";
			ChallengeData second = new ChallengeData(ChallengeType.Sent, ChallengeOpponentType.Global, week + "1", DateTime.UtcNow.AddHours(-2));
			second.setOpponentInfo("8100457", "Jose Reyes", 0, null);
			pdm.playerData.challengeData.Add(second);
			pdm.playerData.challengeStatSentLifetime = 2;
			EndRound(pdm, Round(20100));
			Run("wait 0.2", "click Challenge", "wait 0.2", "click SignIn", "wait 0.2");
			SendTo("Maria Santos");
			Assert.Equal(new[] { week + "1", week + "2" }, Saved().challengeData.FindAll(c => c.challengeType == ChallengeType.Sent).ConvertAll(c => c.challengeId));
		}

		[Fact]
		public void GlobalListsOtherPlayersButNotOneAlreadyWaitingOnAChallenge() {
			PlayerDataManager pdm = Player();
			EndRound(pdm, Round(20100));
			Run("wait 0.2", "click Challenge", "wait 0.2", "click GlobalTab", "wait 0.1");
			Assert.Equal("Select player to challenge!", Label("ChallengeSelector/SubHeader"));
			Assert.Equal(5, RowNames().Count);
			SendTo("Jose Reyes");
			Run("click Close", "click Challenge", "wait 0.3");
			Assert.DoesNotContain("Jose Reyes", RowNames());
			Assert.Equal(4, RowNames().Count);
		}

		[Fact]
		public void CoinsAreCappedThenTripledByTheCoinBooster() {
			PlayerDataManager pdm = Player();
			pdm.playerData.coinMultiplier1 = true;
			EndRound(pdm, Round(2000000));
			Run("wait 3");
			Assert.Equal(1000 + 2500 * 3, Saved().coins);
			Assert.Equal("7500", Label("NormalResult/CoinsEarned"));
		}

		[Fact]
		public void AnAcceptedChallengeShowsItsOutcomeAndAnswersTheChallenger() {
			PlayerDataManager pdm = Player();
			pdm.currentChallengeInPlay = Assert.Single(pdm.playerData.challengeData);	// accepted in challenges
			EndRound(pdm, Round(20100));
			Run("wait 0.2");
			Assert.Equal("CHALLENGE WON!", Label("ChallengeResult/Header"));
			Assert.Null(Engine.Find("NormalResult"));
			Assert.Equal(1000 + 1000 + 91 + 500, Saved().coins);	// won, the round, Duel Master 1
			Assert.Empty(Saved().challengeData);
			Assert.Contains("Ravi Kumar won the challenge.", Output);
			Run("wait 5");
			Assert.Equal("20100", Label("Player1/Score"));
			Assert.Equal("15320", Label("Player2/Score"));
			Assert.Equal("1000", Label("ChallengeResult/ChallengeCoins"));
		}

		[Fact]
		public void TheAnswerToAnAcceptedChallengeFinishesItOnTheChallengersPhone() {
			PlayerDataManager pdm = Player();
			pdm.currentChallengeInPlay = Assert.Single(pdm.playerData.challengeData);	// Maria's 667_0 (15320), accepted
			EndRound(pdm, Round(20100));
			Run("wait 0.2");

			// Maria's phone, on the same Games SDK: her challenge 667_0 to the player is waiting for his answer.
			string players = Environment.GetEnvironmentVariable("MAGICTEMPLE_PLAYERS"), maria = Path.Combine(Application.persistentDataPath, "maria.json");
			File.WriteAllText(maria, "{\"local\":{\"sdkId\":\"8100231\",\"name\":\"Maria Santos\"}}");
			Environment.SetEnvironmentVariable("MAGICTEMPLE_PLAYERS", maria);
			try {
				Engine.Reset();
				File.Delete(Path.Combine(Application.persistentDataPath, "playerprefs.json"));
				typeof(GamesSDKNamespace.GamesSDK).GetField("isInitialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
				ChallengeData sent = new ChallengeData(ChallengeType.Sent, ChallengeOpponentType.Friend, "667_0", DateTime.UtcNow.AddHours(-1));
				sent.setMyInfo("8100231", "Maria Santos", 15320, null);
				sent.setOpponentInfo("8100001", "Ravi Kumar", 0, null);
				PlayerDataManager.Instance.playerData.challengeData.Add(sent);
				Engine.LoadScene("challenges");
				PluginHandler.Instance.DelayedStart(null);
				Run("wait 0.5", "click DialogBox/Buttons/Button1", "click Tabs/Sent", "wait 0.1");
				Assert.Equal("LOST", Label("Sent/Result1"));
				Assert.Equal("20100", Label("Player2/Score"));
			} finally {
				Environment.SetEnvironmentVariable("MAGICTEMPLE_PLAYERS", players);
			}
		}

		List<string> RowNames() {
			List<string> names = new List<string>();
			foreach (ChallengeSelectionItemNode row in Engine.Find("ChallengeSelector/Grid").GetComponentsInChildren<ChallengeSelectionItemNode>())
				names.Add(row.nameLabel.text);
			names.Sort();
			return names;
		}

		// The player taps "Challenge" on that player's row.
		static void SendTo(string name) {
			foreach (ChallengeSelectionItemNode row in Engine.Find("ChallengeSelector/Grid").GetComponentsInChildren<ChallengeSelectionItemNode>())
				if (row.nameLabel.text == name) row.transform.Find("Send").gameObject.SendMessage("OnClick");
		}
	}
}
