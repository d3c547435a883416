namespace Host {
	// upgrades and upgrades_challenge: not built yet.
	static class UpgradesScene {
		// Registers the scene and its prefabs.
		public static void Register() {
		}
	}
}
