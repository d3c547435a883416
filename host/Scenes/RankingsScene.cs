namespace Host {
	// rankings: not built yet.
	static class RankingsScene {
		// Registers the scene and its prefabs.
		public static void Register() {
		}
	}
}
