using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using LeanplumSDK;
using UnityEngine;
using Xunit;

namespace MagicTemple.Tests {
	public class RankingsTests : GameTest {
		const string LocalId = "104518932716540298113";	// the local player of host/players.json

		// A returning player as splash leaves him: saved data, splash's Leanplum variables, signed in or not.
		static PlayerData Returning(bool signedIn, Action<PlayerData> set = null) {
			PlayerDataManager pdm = PlayerDataManager.Instance;
			PlayerData data = pdm.playerData;
			data.ftueTracker = 7;
			data.lastTournamentRewardInfoModalDateTime = DateTime.Now;	// the weekly info popup already seen
			if (signedIn) {
				PlayGameServices.authenticate();
				data.googleId = LocalId;
			}
			if (set != null) set(data);
			pdm.savePlayerData();
			pdm.lpTournamentRewardClaimInfoString = Var<string>.Define("Tournament Reward Info Message", "Claim your rewards once the Weekly Tournament ends every Sunday! Go make your mark on the Leaderboards!");
			pdm.lpShowTournamentRewardClaimInfo = Var<bool>.Define("Show Tournament Reward Info", true);
			pdm.lpFriendActiveBonusRankingsInfoString = Var<string>.Define("FAB Info (Rankings)", "<friendcount>/<maxfriendcount> Active Friends<n>Score and Gold <h>+<percentage_val>%</h>");
			Run("wait 0.1");
			return data;
		}

		static void Open(params string[] commands) {
			Engine.LoadScene("rankings");
			Run("wait 0.5");
			Run(commands);
		}

		static PlayerData Saved() => DataManager.Load<PlayerData>("playerData");

		// Twiggy (mage 3, the first with a leaderboard) revealed by the Turtle's level 3; unlocked or not
		static void RevealTwiggy(PlayerData d, bool unlocked) {
			d.playerMageData = new List<MageCustomData> { new MageCustomData(2) { isUnlocked = true, currentLevel = 3 }, new MageCustomData(3) { isUnlocked = unlocked } };
		}

		static string Text(string path) => Engine.Find(path)?.GetComponent<UILabel>().text;

		static string Sprite(string path) => Engine.Find(path)?.GetComponent<UISprite>().spriteName;

		// "name score" of each row of a board, top down, with its rank or medal
		static List<string> Rows(string board) {
			List<string> rows = new List<string>();
			for (int rank = 1; Engine.Find(board + "/Grid/le_" + rank.ToString("D7")) != null; rank++) {
				string row = board + "/Grid/le_" + rank.ToString("D7");
				rows.Add((Sprite(row + "/Medal") ?? Text(row + "/Position")) + " " + Text(row + "/Name") + " " + Text(row + "/Score"));
			}
			return rows;
		}

		static TimeSpan TimeLeft() {
			int[] n = Regex.Matches(Text("TournamentTimer/TimeLeft"), @"\](\d+)\[").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
			return new TimeSpan(n[0], n[1], n[2], n[3]);
		}

		bool AskedFor(string scene) => Output.Contains("scene: " + scene);

		[Fact]
		public void WeeklyTournamentCountsDownFromTheServerClockAndANewWeekResetsTheWeeksBest() {
			int week = TournamentChecker.GetTournamentIDFromDateTime(DateTime.UtcNow);
			Returning(false, d => { d.tournamentId = week - 1; d.highscoreThisTournament = 5000; d.playerGlobalRank = 3; d.playerFriendsRank = 2; });
			Open("wait 1");
			TimeSpan expected = TournamentChecker.GetTournamentInfoFromID(week).tournamentEnd - DateTime.UtcNow;
			TimeSpan left = TimeLeft();
			Assert.InRange((expected - left).TotalSeconds, -3, 5);
			Run("wait 3");
			Assert.InRange((left - TimeLeft()).TotalSeconds, 2, 4);
			PlayerData saved = Saved();
			Assert.Equal(new[] { week, week - 1, 0, 0, 0 }, new[] { saved.tournamentId, saved.prevTournamentId, saved.highscoreThisTournament, saved.playerGlobalRank, saved.playerFriendsRank });
			Assert.True(saved.showTournamentResults && saved.isTournamentRewardsUnclaimed);
		}

		[Fact]
		public void FriendsBoardListsThePlayerAndHisFriendsByScoreWithMedalsAndTheActiveFriendsBonus() {
			Returning(true);
			Open("wait 0.5");
			Assert.Equal(new[] { "rank_medal_1 Maria Santos 18450", "rank_medal_2 Priya Nair 12750", "rank_medal_3 Ravi Kumar 9800", "4 Arjun Mehta 7600" }, Rows("LeaderboardFriends"));
			Assert.Equal("3/5 Active Friends\nScore and Gold [F7B346]+9%[-]", Text("FriendBonus/Label"));
			Assert.Equal(new[] { 3, 3 }, new[] { Saved().playerFriendsRank, Saved().friendCount });
			Assert.Contains("The Famous 1", Text("DialogModal_Achievement/DialogBox/Body"));
			Assert.Null(Engine.Find("LeaderboardFriends/LoginMessage"));
		}

		[Fact]
		public void SignInFromTheFriendsBoardSavesTheGoogleIdAndLoadsTheBoard() {
			Returning(false);
			PluginHandler.Instance.DelayedStart(null);	// the Games SDK as splash starts it
			Run("wait 1");
			Open();
			Assert.Contains("Sign in", Text("LeaderboardFriends/LoginMessage/Label"));
			Assert.Empty(Rows("LeaderboardFriends"));
			Run("click SignIn", "wait 0.5");
			Assert.Equal(LocalId, Saved().googleId);
			Assert.Equal("Ravi Kumar", Saved().accountNickname);
			Assert.Equal(4, Rows("LeaderboardFriends").Count);
			Assert.Null(Engine.Find("LeaderboardFriends/LoginMessage"));
		}

		[Fact]
		public void SignInFromTheGlobalBoardLoadsTheGlobalBoard() {
			Returning(false, d => RevealTwiggy(d, false));
			PluginHandler.Instance.DelayedStart(null);
			Run("wait 1");
			Open("click TabGlobal", "wait 0.5");
			Assert.NotNull(Engine.Find("LeaderboardGlobal/LoginMessage"));
			Run("click SignIn", "wait 0.5");
			Assert.Equal(4, Rows("LeaderboardGlobal").Count);
			Assert.Null(Engine.Find("LeaderboardFriends"));
		}

		[Fact]
		public void GlobalBoardShowsTheSelectedMagesWeekAndThePlayersOwnRow() {
			Returning(true, d => { RevealTwiggy(d, true); d.playerSelectedMage = 3; });
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_MAGE_03", 20000);	// as results submits it
			Open("click TabGlobal", "wait 0.5");
			Assert.Equal("Twiggy Leaderboard", Text("LeaderboardGlobal/Title/Label"));
			Assert.Equal(new[] { "rank_medal_1 Jose Reyes 25300", "rank_medal_2 Ravi Kumar 20000", "rank_medal_3 Maria Santos 18450", "4 Arjun Mehta 7600", "5 Liam Carter 5400" }, Rows("LeaderboardGlobal"));
			Assert.Equal("rank_medal_2 Ravi Kumar", Sprite("PlayerPane/LeaderBoardEntryPictureLarge/Medal") + " " + Text("PlayerPane/LeaderBoardEntryPictureLarge/Name"));
			Assert.Null(Engine.Find("JoinLeaderboard"));
			Assert.Equal(2, Saved().playerGlobalRank);
		}

		[Fact]
		public void GlobalBoardAsksToUnlockMagesWithoutARevealedBoardAndOffersToJoinAnotherMagesBoard() {
			Returning(true);	// only the first mage: no board revealed
			Open("click TabGlobal", "wait 0.5");
			Assert.Equal("Try unlocking more mages to view the leaderboards", Text("LeaderboardGlobal/Info"));
			Assert.Null(Engine.Find("LeaderboardGlobal/Title"));
			Assert.Null(Engine.Find("PlayerPane"));

			Engine.Reset();
			Returning(true, d => RevealTwiggy(d, false));
			Open("click TabGlobal", "wait 0.5");
			Assert.Equal("Twiggy Leaderboard", Text("LeaderboardGlobal/Title/Label"));
			Assert.Equal("Unlock Twiggy to join", Text("JoinLeaderboard/Label"));
			Run("click JoinLeaderboard", "wait 0.6");
			Assert.True(AskedFor("mage_selection"));

			Engine.Reset();
			Returning(true, d => RevealTwiggy(d, true));
			Open("click TabGlobal", "wait 0.5");
			Assert.Equal("Join the Twiggy Leaderboard", Text("JoinLeaderboard/Label"));
			Run("click JoinLeaderboard", "wait 0.5");
			Assert.Equal(3, Saved().playerSelectedMage);
			Assert.Null(Engine.Find("JoinLeaderboard"));
			Assert.NotNull(Engine.Find("PlayerPane/Empty"));	// no score on Twiggy's board yet
		}

		[Fact]
		public void MyBestShowsTheNoScoresMessageThenTheLocalTopScoresWithComboAndTime() {
			PlayerData data = Returning(false);
			Open("click TabMyBest", "wait 0.5");
			Assert.Equal("You don't have any recorded scores currently!", Text("LeaderboardMyBest/Info"));
			Assert.Null(Engine.Find("TournamentTimer"));

			foreach (int[] game in new[] { new[] { 1200, 4, 65 }, new[] { 8800, 12, 125 }, new[] { 4300, 7, 90 }, new[] { 300, 1, 30 } }) {
				data.localHighscores.Add(new MyBestScore { score = game[0], comboCount = game[1], timePlayed = game[2] });	// as results records them
			}
			PlayerDataManager.Instance.savePlayerData();
			Open("click TabMyBest", "wait 0.5");
			List<string> rows = new List<string>();
			foreach (LeaderBoardEntryMyBestScore e in Engine.Find("LeaderboardMyBest/Grid").GetComponentsInChildren<LeaderBoardEntryMyBestScore>()) {
				string place = e.medalSprite.gameObject.activeSelf ? e.medalSprite.spriteName : e.positionLabel.text;
				rows.Add(place + " " + e.scoreLabel.text + " " + e.comboLabel.text + " " + e.timeLabel.text);
			}
			Assert.Equal(new[] { "rank_medal_1 8800 12 2:05", "rank_medal_2 4300 7 1:30", "rank_medal_3 1200 4 1:05", "4 300 1 0:30" }, rows);
		}

		[Fact]
		public void TournamentRewardInfoShowsOnTheFirstVisitThenOnceAWeek() {
			PlayerData data = Returning(false, d => d.lastTournamentRewardInfoModalDateTime = new DateTime(1901, 1, 1));
			Open();
			Assert.Equal("Tournament Rewards", Text("DialogModal_SingleButton2/DialogBox/Title"));
			Run("click DialogModal_SingleButton2/DialogBox/Buttons/Button1", "wait 0.5");
			Open();
			Assert.Null(Engine.Find("DialogModal_SingleButton2"));

			data.lastTournamentRewardInfoModalDateTime = DateTime.Now.AddDays(-8);
			PlayerDataManager.Instance.savePlayerData();
			Open();
			Assert.Equal("Tournament Rewards", Text("DialogModal_SingleButton2/DialogBox/Title"));
			Assert.True(Saved().lastTournamentRewardInfoModalDateTime > DateTime.Now.AddMinutes(-1));
		}

		[Fact]
		public void NavigationButtonsAskForTheirScenesAndBackGoesToSplash() {
			Returning(false);
			foreach (string[] button in new[] { new[] { "Play", "upgrades" }, new[] { "Challenges", "challenges" }, new[] { "Settings", "settings" }, new[] { "Shop", "cashshop" } }) {
				Open("click " + button[0], "wait 0.6");
				Assert.True(AskedFor(button[1]), button[0]);
			}
			Open("back", "wait 0.6");
			Assert.True(AskedFor("splash"));
		}
	}
}
