namespace Host {
	// splash: not built yet.
	static class SplashScene {
		// Registers the scene and its prefabs.
		public static void Register() {
		}
	}
}
