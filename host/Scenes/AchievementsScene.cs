namespace Host {
	// achievements: not built yet.
	static class AchievementsScene {
		// Registers the scene and its prefabs.
		public static void Register() {
		}
	}
}
