namespace Host {
	// challenges: not built yet.
	static class ChallengesScene {
		// Registers the scene and its prefabs.
		public static void Register() {
		}
	}
}
