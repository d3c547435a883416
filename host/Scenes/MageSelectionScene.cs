namespace Host {
	// mage_selection: not built yet.
	static class MageSelectionScene {
		// Registers the scene and its prefabs.
		public static void Register() {
		}
	}
}
