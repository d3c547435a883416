using UnityEngine;

namespace Host {
	// splash: SplashManager starts the plugins and shows "Start" (Google sign-in, then rankings, or gameloader for a
	// new player) once Leanplum has started; "PlayAsGuest" goes to rankings; the Modal anchor for the Exit dialog.
	static class SplashScene {
		// Registers the scene.
		public static void Register() {
			Engine.RegisterScene("splash", Build);
		}

		static void Build() {
			GameObject root = new GameObject("Splash");
			Ui.Sprite(root, "Background", "game_splash");
			SplashManager manager = root.AddComponent<SplashManager>();
			ButtonSplashStart start = Ui.SceneButton<ButtonSplashStart>(root, "Start", "rankings");
			start.sceneForNewPlayer = "gameloader";
			Ui.Label(start.gameObject, "Label", "Tap to start");
			manager.startButton = start.gameObject;
			Ui.Label(Ui.SceneButton<ButtonPlayAsGuest>(root, "PlayAsGuest", "rankings").gameObject, "Label", "Play as guest");
			Ui.Modal(root);
		}
	}
}
