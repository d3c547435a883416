using System;
using UnityEngine;
using StandIns;

namespace Host {
	// Registers every scene (Scenes/, one class a scene) and prefab (Prefabs/), sets up the settings, loads the first scene.
	public static class Game {
		static bool registered;
		static bool serverStarted;

		// Once a process: scene and prefab registry, "scene: NAME" on each load, the stand-in server.
		public static void Register() {
			if (registered) return;
			registered = true;
			Engine.SceneLoaded += name => Console.WriteLine("scene: " + name);

			Engine.RegisterScene("presplash", PresplashScene.Build);

			Dialogs.Register();
			Mages.Register();
			SplashScene.Register();
			GameLoaderScene.Register();
			GameClassicScene.Register();
			ResultsScene.Register();
			MageSelectionScene.Register();
			UpgradesScene.Register();
			CashShopScene.Register();
			AchievementsScene.Register();
			RankingsScene.Register();
			ChallengesScene.Register();
			SettingsScene.Register();

			if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("MAGICTEMPLE_SERVER"))) {
				Environment.SetEnvironmentVariable("MAGICTEMPLE_SERVER", StandInServer.Start());
				serverStarted = true;
			}
		}

		public static void Boot() {
			Register();
			Engine.LoadScene("presplash");
		}

		public static void Stop() {
			if (serverStarted) StandInServer.Stop();
		}
	}
}
