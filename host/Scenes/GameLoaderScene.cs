using UnityEngine;

namespace Host {
	// gameloader: the tips screen before a round. GameLoader shows a tip and its picture, then loads "gameclassic".
	static class GameLoaderScene {
		// Registers the scene.
		public static void Register() {
			Engine.RegisterScene("gameloader", Build);
		}

		static void Build() {
			GameObject root = new GameObject("GameLoader");
			GameLoader loader = root.AddComponent<GameLoader>();
			loader.scene = "gameclassic";
			loader.tipsLabel = Ui.Label(root, "Tip");
			loader.tipsInfographic = Ui.Sprite(root, "TipPicture");
		}
	}
}
