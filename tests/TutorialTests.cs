using Host;
using UnityEngine;
using Xunit;

namespace MagicTemple.Tests {
	// The first-game tutorial in gameclassic: Shera's speech, three guided matches, the essence screens, then the round.
	public class TutorialTests : GameTest {
		static PlayerDataManager Pdm => PlayerDataManager.Instance;
		static ClassicGame Round => GameObject.FindGameObjectWithTag("Scene Root").GetComponent<ClassicGame>();
		static string Text(string path) => Engine.Find(path).GetComponent<UILabel>().text;

		static void Start(int ftueTracker, bool revisit = false) {
			Pdm.playerData.ftueTracker = ftueTracker;
			Pdm.savePlayerData();
			Pdm.tempRevisitTutorial = revisit;
			Engine.LoadScene("gameclassic");
			Run("wait 0.5");
		}

		[Fact]
		public void ANewPlayersFirstRoundIsTheTutorialThenThe60sRound() {
			Start(0);
			Assert.Equal("Hi! I'm Shera, Guardian of the Magic Temple.", Text("MascotSpeech_01/Speech"));
			Run("click Tutorial");
			Assert.StartsWith("The temple holds great elemental magic!", Text("MascotSpeech_01/Speech"));
			Run("click Tutorial");
			Assert.Equal("Are you ready? Let's go!", Text("MascotSpeech_01/Speech"));
			Run("click Tutorial");
			Assert.Equal("Match Gems of the same icon AND color!", Text("Instructions/Text"));
			Vector3 tile9 = Engine.Find("UI/Main").transform.InverseTransformPoint(Engine.Find("Tile9").transform.position);
			Assert.Equal(tile9.x, Engine.Find("TutorialPointerFinger").transform.localPosition.x, 2);
			Run("tap Tile12", "tap Tile4");
			Assert.Equal(new[] { -1, -1 }, Round.selectedTiles);
			Run("tap Tile9", "tap Tile12");
			Assert.Equal("Great! Let's try again!", Text("Instructions/Text"));
			Run("tap Tile2", "tap Tile14");
			Assert.StartsWith("Matching Gems give you temporary", Text("Instructions/Text"));
			Run("tap Tile0", "tap Tile14", "wait 1");
			Assert.Equal(700, Round.gameStats.score);
			Assert.Equal(-1000f, Engine.Find("TutorialPointerFinger").transform.localPosition.x);	// put away, no longer bouncing
			Assert.NotNull(Engine.Find("TutorialImagery_Essence01"));
			Run("click Tutorial", "click Tutorial");
			Assert.NotNull(Engine.Find("TutorialImagery_Essence02"));
			Assert.Equal("Tap to continue", Text("Instructions/Action"));
			Run("click Tutorial");
			Assert.Equal("You have [FFD01F]60 seconds[-]. Good luck, wizard!", Text("Instructions/Text"));
			Assert.Equal((GameState.Tutorial, 60f), (Round.gameStats.gameState, Round.gameStats.timer));
			Run("click Tutorial", "wait 2.5");
			Assert.Null(Engine.Find("Tutorial"));
			Assert.StartsWith("57:", Text("Timer"));
			Run("wait 63");
			Assert.Contains("scene: results", Output);
			Assert.True(Pdm.tempGameStats.score >= 700);
		}

		// From the settings' tips button a returning player gets the tutorial again: no pause, the clock stays.
		[Fact]
		public void TheTipsButtonsRevisitRunsTheTutorialWithoutPauseOrClock() {
			Start(1, true);
			Assert.Equal("Hi! I'm Shera, Guardian of the Magic Temple.", Text("MascotSpeech_01/Speech"));
			Assert.Null(Engine.Find("PauseButton"));
			Run("back", "wait 2");
			Assert.Equal((GameState.Tutorial, 60f), (Round.gameStats.gameState, Round.gameStats.timer));
		}
	}
}
