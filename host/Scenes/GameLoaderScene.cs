namespace Host {
	// gameloader: not built yet.
	static class GameLoaderScene {
		// Registers the scene and its prefabs.
		public static void Register() {
		}
	}
}
