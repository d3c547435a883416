namespace Host {
	// gameclassic: not built yet.
	static class GameClassicScene {
		// Registers the scene and its prefabs.
		public static void Register() {
		}
	}
}
