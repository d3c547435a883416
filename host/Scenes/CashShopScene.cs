namespace Host {
	// cashshop: not built yet.
	static class CashShopScene {
		// Registers the scene and its prefabs.
		public static void Register() {
		}
	}
}
