namespace Host {
	// results and positionswap: not built yet.
	static class ResultsScene {
		// Registers the scene and its prefabs.
		public static void Register() {
		}
	}
}
