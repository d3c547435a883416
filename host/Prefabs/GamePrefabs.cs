using UnityEngine;

namespace Host {
	// The round's prefabs. Pools (PoolManager loads a pool's prefab under its name): the tiles Tile_<Colour>_<level>
	// (a tk2dSprite ClassicGame keeps as the tile's block), the regeneration frames Frame and FrameGreen, the fusion
	// effects FusionEffect_*. Resources/Prefabs/Classic: EndGameExplosion, FloatyText (a UILabel in its children) and
	// DebugConsoleLine (a UILabel on its root).
	static class GamePrefabs {
		public static void Register() {
			foreach (string colour in new[] { "Blue", "Green", "Red" })
				for (int level = 1; level <= 3; level++)
					Sprite2D("Tile_" + colour + "_" + level);
			Sprite2D("Frame");
			Sprite2D("FrameGreen");
			foreach (string effect in new[] { "StarRed", "StarGreen", "StarBlue", "Normal", "Combo_1", "Combo_2", "Combo_3", "Combo_4" })
				Effect("FusionEffect_" + effect);
			Effect("Prefabs/Classic/EndGameExplosion");
			Engine.RegisterPrefab("Prefabs/Classic/FloatyText", () => {
				GameObject floaty = new GameObject("FloatyText");
				Ui.Label(floaty, "Label");
				return floaty;
			});
			Engine.RegisterPrefab("Prefabs/Classic/DebugConsoleLine", () => {
				GameObject line = new GameObject("DebugConsoleLine");
				line.AddComponent<UILabel>();
				return line;
			});
		}

		static void Sprite2D(string name) {
			Engine.RegisterPrefab(name, () => {
				GameObject go = new GameObject(name);
				go.AddComponent<tk2dSprite>();
				return go;
			});
		}

		// A burst of particles (nothing despawns it: it stays where it played).
		static void Effect(string path) {
			string name = path.Substring(path.LastIndexOf('/') + 1);
			Engine.RegisterPrefab(path, () => {
				GameObject go = new GameObject(name);
				go.AddComponent<ParticleSystem>();
				return go;
			});
		}
	}
}
