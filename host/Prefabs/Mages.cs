using UnityEngine;

namespace Host {
	// Resources/Mages: each mage's sprite atlas (mage_01..mage_06, a UIAtlas) that MageLoaderGame and MageMenuItem load.
	// Sound clips under Mages/ are blank placeholders that Resources.Load makes by itself.
	static class Mages {
		public static void Register() {
			for (int i = 1; i <= 6; i++) {
				string name = "mage_0" + i;
				Engine.RegisterPrefab("Mages/" + name, () => {
					GameObject atlas = new GameObject(name);
					atlas.AddComponent<UIAtlas>();
					return atlas;
				});
			}
		}
	}
}
