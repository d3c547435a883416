namespace Host {
	// settings and credits: not built yet.
	static class SettingsScene {
		// Registers the scene and its prefabs.
		public static void Register() {
		}
	}
}
