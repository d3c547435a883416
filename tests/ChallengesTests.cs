using System;
using System.IO;
using LeanplumSDK;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace MagicTemple.Tests {
	public class ChallengesTests : GameTest, IDisposable {
		const string Me = "8100001", Maria = "8100231";
		const string Received = "Magic Temple 2 - Challenge Received!", Answered = "Magic Temple 2 - Challenge Accepted!";
		readonly string players = Environment.GetEnvironmentVariable("MAGICTEMPLE_PLAYERS");

		// The test's players file: the local player, Maria, and the messages (title, custom_message) waiting for the local player.
		static void Players(params (string title, string custom)[] messages) {
			JArray waiting = new JArray();
			foreach (var m in messages)
				waiting.Add(new JObject { { "username", m.title }, { "mtype", "CUSTOM" }, { "generic_message", m.title == Received ?
					"You've been challenged by Maria Santos." : "Maria Santos lost the challenge." }, { "type", "broadcast" }, { "custom_message", m.custom } });
			JObject file = new JObject {
				{ "local", new JObject { { "googleId", "g1" }, { "sdkId", Me }, { "name", "Ravi" } } },
				{ "players", new JArray { new JObject { { "googleId", "g2" }, { "sdkId", Maria }, { "name", "Maria Santos" } } } },
				{ "messages", waiting } };
			string path = Path.Combine(Application.persistentDataPath, "players.json");
			File.WriteAllText(path, file.ToString());
			Environment.SetEnvironmentVariable("MAGICTEMPLE_PLAYERS", path);
		}

		// A challenge from Maria (user1) to the local player, sent that many hours ago.
		static (string, string) FromMaria(int score, double hoursAgo = 1) => (Received, "type:challenge,id:667_0,source:f,user1:" + Maria +
			",name1:Maria Santos,score1:" + score + ",pic1:,user2:" + Me + ",name2:Ravi,score2:0,pic2:,timestamp:" + Stamp(hoursAgo));

		static string Stamp(double hoursAgo) => DateTime.UtcNow.AddHours(-hoursAgo).ToString("MM/dd/yyyy-HH.mm.ss");

		// What splash does: the SDK id an earlier login saved, the Leanplum defaults, the periodic message check, the SDK start.
		static void StartServices() {
			PlayerDataManager pdm = PlayerDataManager.Instance;
			pdm.playerData.bsbId = Me;
			pdm.savePlayerData();
			pdm.lpChallengeLimitPerResetCycle = Var<int>.Define("Challenge Limit Per Reset Cycle", 5);
			GameHelper.Instance.getNotification();
			PluginHandler.Instance.DelayedStart(null);
		}

		// The challenge has come in, and the player opened the list from its dialog ("View").
		static void OpenWithChallengeFromMaria() {
			Players(FromMaria(15320));
			StartServices();
			Engine.LoadScene("challenges");
			Run("wait 1", "click DialogBox/Buttons/Button2", "wait 1");
		}

		static PlayerData Saved() => DataManager.Load<PlayerData>("playerData");

		static bool Shows(string path, string text) => Show().Contains(path + "  label: " + text + "\n");

		bool AskedFor(string scene) => Output.Contains("scene: " + scene + "\n");

		[Fact]
		public void ChallengeWaitingInThePlayersFileArrivesAndShowsUnderReceived() {
			Players(FromMaria(15320));
			StartServices();
			Engine.LoadScene("challenges");
			Run("wait 1");
			Assert.True(Shows("Panel/Message", "No challenge received."));
			Assert.True(Shows("DialogModal_Challenge(Clone)/DialogBox/Title", Received));
			Assert.True(Shows("DialogBox/Body", "You've been challenged by Maria Santos."));
			Assert.True(Shows("Buttons/Button2/Label", "VIEW"));
			Run("click DialogBox/Buttons/Button2", "wait 1");
			Assert.True(Shows("Rows/ChallengeEntryNode(Clone)/Player2/Name", "Maria Santos"));
			Assert.True(Shows("ChallengeEntryNode(Clone)/Player2/Score", "15320"));
			Assert.Contains("ChallengeEntryNode(Clone)/Timer  label: Expires in [FFC21F]20[-] h [FFC21F]59[-] m", Show());
			Assert.Contains("ChallengeEntryNode(Clone)/Received/Accept/Label", Show());
			Assert.DoesNotContain("Panel/Message", Show());
			Assert.Single(Saved().challengeData);
		}

		[Fact]
		public void TheSamplePlayersFilesChallengeIsAsOldOnAnyDay() {
			Environment.SetEnvironmentVariable("MAGICTEMPLE_PLAYERS", null);	// host/players.json: Maria's, sent 90 minutes ago
			StartServices();
			Engine.LoadScene("challenges");
			Run("wait 1", "click DialogBox/Buttons/Button2", "wait 1");
			Assert.Contains("ChallengeEntryNode(Clone)/Timer  label: Expires in [FFC21F]20[-] h [FFC21F]29[-] m", Show());
		}

		[Fact]
		public void ChallengeSentLaterArrivesWithThePeriodicCheck() {
			Players();
			StartServices();
			Engine.LoadScene("challenges");
			Run("wait 1");
			Players(FromMaria(15320));
			Run("wait 80");
			Assert.DoesNotContain("DialogBox", Show());
			Run("wait 10");
			Assert.True(Shows("DialogBox/Title", Received));
		}

		[Fact]
		public void AcceptingKeepsTheChallengeForTheRoundAndAsksForUpgradesChallenge() {
			OpenWithChallengeFromMaria();
			Run("click Accept", "wait 1");
			ChallengeData inPlay = PlayerDataManager.Instance.currentChallengeInPlay;
			Assert.Equal(Maria, inPlay.opponentCyrivoId);
			Assert.Equal(15320, inPlay.opponentScore);
			Assert.True(AskedFor("upgrades_challenge"));
		}

		[Fact]
		public void AcceptingAChallengeThatExpiredMeanwhileDropsItInstead() {
			OpenWithChallengeFromMaria();
			PlayerDataManager.Instance.playerData.challengeData[0].timestamp = DateTime.UtcNow.AddHours(-23);	// the clock went on
			Run("click Accept", "wait 1");
			Assert.True(Shows("DialogBox/Title", "Challenge Expired"));
			Assert.True(Shows("DialogBox/Body", "Sorry this challenge has expired. Try playing another one!"));
			Assert.DoesNotContain("ChallengeEntryNode", Show());
			Assert.Null(PlayerDataManager.Instance.currentChallengeInPlay);
			Assert.False(AskedFor("upgrades_challenge"));
		}

		[Fact]
		public void ChallengeOlderThan22HoursIsNotListed() {
			Players(FromMaria(15320, 23));
			StartServices();
			Engine.LoadScene("challenges");
			Run("wait 1", "click DialogBox/Buttons/Button2", "wait 1");
			Assert.True(Shows("Panel/Message", "No challenge received."));
			Assert.DoesNotContain("ChallengeEntryNode", Show());
		}

		[Fact]
		public void DecliningDropsTheChallengeAndItStaysGoneAfterARestart() {
			OpenWithChallengeFromMaria();
			Run("click Decline", "wait 0.1");
			Assert.DoesNotContain("ChallengeEntryNode", Show());
			Assert.Empty(Saved().challengeData);

			Engine.Reset();	// the app is closed and started again
			StartServices();
			Engine.LoadScene("challenges");
			Run("wait 1");
			Assert.True(Shows("Panel/Message", "No challenge received."));
			Assert.DoesNotContain("DialogBox", Show());
		}

		// A challenge the player sent Maria after a round of 5000 points (as results keeps it), and her answer.
		static void SentToMariaAndAnswered(int herScore) {
			ChallengePotentialOpponentData maria = new ChallengePotentialOpponentData { cyrivoId = Maria, userName = "Maria Santos" };
			ChallengeData sent = ChallengeManager.Instance.createChallengeSend(5000, ChallengeOpponentType.Friend, maria);
			Players((Answered, "type:challenge,id:" + sent.challengeId + ",source:f,user1:" + Me + ",name1:Ravi,score1:5000,pic1:,user2:" +
				Maria + ",name2:Maria Santos,score2:" + herScore + ",pic2:,timestamp:" + Stamp(1)));
			StartServices();
		}

		[Fact]
		public void ClaimingAnAnsweredChallengePaysItsCoinsOnceAndSavesThem() {
			SentToMariaAndAnswered(4000);
			Engine.LoadScene("challenges");
			Run("wait 1");
			Assert.True(Shows("DialogBox/Title", Answered));
			Run("click DialogBox/Buttons/Button1", "click Tabs/Sent", "wait 0.1");
			Assert.True(Shows("Sent/Result1", "WON"));
			Assert.True(Shows("Sent/Result2", "LOST"));
			Assert.True(Shows("Player2/Score", "4000"));
			Assert.True(Shows("ChallengeEntryNode(Clone)/Timer", "Challenge Completed"));
			Run("click Claim", "wait 2");
			Assert.True(Shows("DialogBox/Title", "Challenge Won!"));
			Assert.True(Shows("DialogBox/Body", "You've been awarded [F7B346]1000 Coins[-]!"));
			Assert.DoesNotContain("Sent/Claim", Show());
			Assert.True(Shows("Wallet/Coins", "1100"));
			Assert.Equal(1100, Saved().coins);

			Engine.Reset();	// the app is closed and started again
			Engine.LoadScene("challenges");
			Run("wait 0.1", "click Tabs/Sent", "wait 0.1");
			Assert.True(Shows("Panel/Message", "No challenge sent."));
			Assert.Equal(1100, Saved().coins);
		}

		[Fact]
		public void SentTabShowsAWaitingChallengeWithoutClaimAndReceivedTabOnlyReceivedOnes() {
			SentToMariaAndAnswered(4000);
			Players();	// no answer yet
			Engine.LoadScene("challenges");
			Run("wait 1");
			Assert.True(Shows("Panel/Message", "No challenge received."));
			Run("click Tabs/Sent", "wait 0.1");
			Assert.True(Shows("Sent/Status", "WAITING FOR OPPONENT"));
			Assert.True(Shows("Player1/Score", "5000"));
			Assert.DoesNotContain("Sent/Claim", Show());
			Assert.Contains("Timer  label: Expires in", Show());
			Run("click Tabs/Received", "wait 0.1");
			Assert.DoesNotContain("ChallengeEntryNode", Show());
		}

		[Fact]
		public void InfoShowsTheDailyLimitPerOpponent() {
			Players();
			StartServices();
			Engine.LoadScene("challenges");
			Run("click Info", "wait 0.1");
			Assert.True(Shows("DialogBox/Title", "Challenge Info"));
			Assert.Contains("You can also send up to [FFC21F]5[-] challenges per opponent daily!", Show());
		}

		[Fact]
		public void BackKeyClosesADialogFirstThenGoesToRankings() {
			Players();
			StartServices();
			Engine.LoadScene("challenges");
			Run("click Info", "wait 0.1", "back", "wait 1");
			Assert.DoesNotContain("DialogBox", Show());
			Assert.False(AskedFor("rankings"));
			Run("back", "wait 1");
			Assert.True(AskedFor("rankings"));
		}

		public new void Dispose() {
			Environment.SetEnvironmentVariable("MAGICTEMPLE_PLAYERS", players);
			base.Dispose();
		}
	}
}
