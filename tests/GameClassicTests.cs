using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace MagicTemple.Tests {
	// The tips screen and a returning player's round (ftueTracker 1: Speedo, essences +15%), played with taps.
	public class GameClassicTests : GameTest {
		static PlayerDataManager Pdm => PlayerDataManager.Instance;
		static ClassicGame Round => GameObject.FindGameObjectWithTag("Scene Root").GetComponent<ClassicGame>();
		static GameStats Stats => Round.gameStats;
		static Tile TileAt(int i) => Round.getTileByGridID(i);
		static string Text(string path) => Engine.Find(path).GetComponent<UILabel>().text;

		// A returning player with these boosters; the round is played once its tiles are in.
		static void Play(params ShopItemType[] boosters) {
			Pdm.playerData.ftueTracker = 1;
			Pdm.playerData.highscore = 4321;
			Pdm.savePlayerData();
			Pdm.tempSelectedBoosters = boosters.ToDictionary(b => b, b => true);
			Engine.LoadScene("gameclassic");
			Run("wait 2.5");
		}

		// Two tiles of that level, of one colour (or of two), as the player picks them on the board.
		static int[] Pair(int level, bool sameColour = true, Tile.TileColor? colour = null) {
			for (int i = 0; i < 16; i++)
				for (int j = i + 1; j < 16; j++)
					if (TileAt(i).tileValue == level && TileAt(j).tileValue == level && (colour == null || TileAt(i).color == colour)
						&& (TileAt(i).color == TileAt(j).color) == sameColour) return new[] { i, j };
			return null;
		}

		static void Tap(int[] pair) => Run("tap Tile" + pair[0], "tap Tile" + pair[1]);

		static float TimerShown => float.Parse(Text("Timer").Replace(':', '.'), System.Globalization.CultureInfo.InvariantCulture);

		[Fact]
		public void TipsScreenShowsTheTipOfThePlayersGameCountThenLoadsTheRoundAfter2s() {
			Pdm.playerData.achievementLifetimeGames = 2;
			Engine.LoadScene("gameloader");
			Run("wait 1.9");
			Assert.Equal(AppConfig.LoadingTips[2], Text("Tip"));
			Assert.Contains("TipPicture  sprite: " + AppConfig.LoadingTipsInfographic[2], Show());
			Assert.DoesNotContain("scene: gameclassic", Output);
			Run("wait 0.2");
			Assert.Contains("scene: gameclassic", Output);
		}

		[Fact]
		public void TheRoundCounts60sDownAfterTheWarmUpAndShowsTheBestScore() {
			Play();
			Assert.Equal("Best [FFFFFF]4321[-]", Text("Best"));
			Assert.Equal("[FFFFFF]000000[-][F9F9F9]0[-]", Text("Score"));
			Assert.InRange(TimerShown, 58.4f, 58.6f);
			Assert.All(Enumerable.Range(0, 16), i => Assert.Equal(1, TileAt(i).tileValue));
			Run("wait 10");
			Assert.InRange(TimerShown, 48.4f, 48.6f);
		}

		[Fact]
		public void MatchingTwoTilesFusesThemScoresAndTheFirstGrowsBackAfter3s() {
			Play();
			int[] pair = Pair(1);
			Tile.TileColor colour = TileAt(pair[0]).color;
			Tap(pair);
			Run("wait 0.6");
			Assert.Equal("[FFFFFF]00000[-][F9F9F9]50[-]", Text("Score"));
			Assert.Equal(1, Stats.comboCount);
			Assert.Equal((colour, 2), (TileAt(pair[1]).color, TileAt(pair[1]).tileValue));
			Assert.Equal(-1, TileAt(pair[0]).tileValue);
			Tap(Pair(1));
			Assert.Equal(2, Stats.comboCount);
			Run("wait 2.5");
			Assert.Equal(1, TileAt(pair[0]).tileValue);
		}

		[Fact]
		public void AWrongPairJittersLocksTheGridThenUnlocksItAndBreaksTheCombo() {
			Play();
			Tap(Pair(1));
			int[] wrong = Pair(1, false);
			Tap(wrong);
			Assert.Equal(0, Stats.comboCount);
			Assert.Equal(0.7f, TileAt(wrong[0]).transform.localScale.x, 3);
			Assert.All(Enumerable.Range(0, 16), i => Assert.True(TileAt(i).isGridWideEventDisable));
			int other = Enumerable.Range(0, 16).First(i => !wrong.Contains(i) && TileAt(i).tileValue == 1);
			Run("tap Tile" + other);
			Assert.DoesNotContain(other, Round.selectedTiles);
			Run("wait 1");
			Assert.All(Enumerable.Range(0, 16), i => Assert.False(TileAt(i).isGridWideEventDisable));
			Assert.Equal(new[] { -1, -1 }, Round.selectedTiles);
			Assert.Equal(1f, TileAt(wrong[1]).transform.localScale.x, 3);
		}

		// Headstart gives 6 level-3 tiles: two of them share a colour. Each colour's essence has its own effect.
		[Fact]
		public void TwoLevel3TilesStartTheirColoursEssence() {
			Play(ShopItemType.HeadstartBooster);
			int[] stars = Pair(3);
			Tile.TileColor colour = TileAt(stars[0]).color;
			Tap(stars);
			UISlider orb = Engine.Find("Orb" + colour).GetComponent<UISlider>();
			Assert.True(orb.value > 0.99f);
			int[] pair = Pair(1);
			int score = Stats.score;
			Tap(pair);
			float timer = Stats.timer;
			Run("wait 1.1");
			if (colour == Tile.TileColor.Red) Assert.Equal(150, Stats.score - score);
			if (colour == Tile.TileColor.Blue) Assert.InRange(timer - Stats.timer, 0.7f, 0.8f);
			if (colour == Tile.TileColor.Green) Assert.Equal(1, TileAt(pair[0]).tileValue);
			else Assert.Equal(-1, TileAt(pair[0]).tileValue);
			Run("wait 7.5");
			Assert.Equal(0f, orb.value);
		}

		[Fact]
		public void BoostersAndTheMagesAbilityApply() {
			Play(ShopItemType.TimeBooster, ShopItemType.HeadstartBooster, ShopItemType.PowerupDurationBooster);
			Assert.InRange(TimerShown, 68.4f, 68.6f);
			Assert.Equal(6, Enumerable.Range(0, 16).Count(i => TileAt(i).tileValue == 3));
			int[] stars = Pair(3);
			Tap(stars);
			Assert.InRange(Stats.starOrbTimer[TileAt(stars[1]).color], 10.95f, 7 * 1.15f + 3);
		}

		[Fact]
		public void AtTimeUpTheLevel3TilesBlastThenTheResultsAreAskedForWithTheRound() {
			Play(ShopItemType.HeadstartBooster);
			Run("wait 58.6");
			Assert.Equal(GameState.Ended, Stats.gameState);
			Assert.NotNull(Engine.Find("Grid/EndGameExplosion"));
			Assert.DoesNotContain("results", Output);
			Run("wait 6");
			Assert.Contains("scene: results", Output);
			Assert.Equal(6 * 2000, Pdm.tempGameStats.score);
			Assert.Equal(GameState.Ended, Pdm.tempGameStats.gameState);
		}

		[Fact]
		public void PauseButtonBackKeyAndBackgroundPauseTheClockAndTheMusic() {
			AudioManager.Instance.getAudioBank().bgmGameplay2 = new AudioClip();
			Play();
			AudioSource music = AudioManager.Instance.GetComponent<AudioSource>();
			Run("click PauseButton", "wait 2");
			Assert.Contains("PauseMenu/Resume", Show());
			Assert.Equal(GameState.Paused, Stats.gameState);
			Assert.False(music.isPlaying);
			float timer = Stats.timer;
			Run("click Resume", "wait 1");
			Assert.InRange(timer - Stats.timer, 0.95f, 1.05f);
			Assert.True(music.isPlaying);
			Run("back", "wait 1");
			Assert.Equal(GameState.Paused, Stats.gameState);
			Run("back", "wait 1");
			Assert.Equal(GameState.Playing, Stats.gameState);
			Run("pause", "resume", "wait 1");
			Assert.Equal(GameState.Paused, Stats.gameState);
			Assert.NotNull(Engine.Find("PauseMenu"));
			Assert.False(music.isPlaying);
			Assert.DoesNotContain("music:", Show());
			Run("click Resume", "wait 1");
			Assert.Contains("singleton_audiomanager  music: ", Show());
		}

		[Fact]
		public void RestartDialogsYesStartsANewRound() {
			Play();
			Tap(Pair(1));
			Run("wait 1", "click PauseButton", "click Restart", "wait 0.1");
			Assert.Contains("label: Restart Game?", Show());
			Run("click Button2");
			Assert.Equal(GameState.Warmup, Stats.gameState);
			Run("wait 2.5");
			Assert.Equal("[FFFFFF]000000[-][F9F9F9]0[-]", Text("Score"));
			Assert.InRange(TimerShown, 58.4f, 58.6f);
			Assert.Null(Engine.Find("PauseMenu"));
		}

		[Fact]
		public void QuitDialogsYesGoesBackToRankings() {
			Play();
			Run("click PauseButton", "click Quit", "wait 0.1");
			Assert.Contains("label: Giving up already?", Show());
			Run("click Button1", "wait 0.6");
			Assert.DoesNotContain("rankings", Output);
			Run("click Quit", "click Button2", "wait 0.6");
			Assert.Contains("scene: rankings", Output);
			Assert.Equal(1f, Time.timeScale);
		}

		// Taps that must not count: the same tile twice (it is let go), a tap while paused.
		[Fact]
		public void ATileTappedTwiceIsLetGoAndTapsWhilePausedAreIgnored() {
			Play();
			Run("tap Tile3", "tap Tile3");
			Assert.Equal(new[] { -1, -1 }, Round.selectedTiles);
			Run("click PauseButton", "tap Tile3");
			Assert.Equal(new[] { -1, -1 }, Round.selectedTiles);
		}
	}
}
