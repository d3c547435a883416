using Host;
using Xunit;

namespace MagicTemple.Tests {
	public class PresplashTests : GameTest {
		[Fact]
		public void ShowsItsLogosInTurnAndAsksForSplashAfterItsTimers() {
			Game.Boot();
			AssertOnlyLogo("Logo1");
			Run("wait 1");
			AssertOnlyLogo("Logo1");
			Run("wait 2");
			AssertOnlyLogo("Logo2");
			Run("wait 1.1");
			AssertOnlyLogo("GameSplash");
			Assert.False(AskedForSplash());
			Run("wait 0.3");
			Assert.True(AskedForSplash());
		}

		static void AssertOnlyLogo(string logo) {
			string screen = Show();
			Assert.StartsWith("scene: presplash\n", screen);
			foreach (string name in new[] { "Logo1", "Logo2", "GameSplash" }) {
				Assert.Equal(name == logo, screen.Contains("Presplash/" + name + "  sprite:"));
			}
		}

		bool AskedForSplash() => Output.Contains("scene: splash");
	}
}
