using UnityEngine;

namespace Host {
	// presplash: the first scene, three logos in turn, then "splash".
	static class PresplashScene {
		public static void Build() {
			GameObject root = new GameObject("Presplash");
			PresplashManager manager = root.AddComponent<PresplashManager>();
			manager.sceneToLoad = "splash";
			manager.obj1 = Logo(root, "Logo1", "logo_publisher", true);
			manager.obj2 = Logo(root, "Logo2", "logo_developer", false);
			manager.gameSplash = Logo(root, "GameSplash", "game_splash", false);
		}

		static GameObject Logo(GameObject parent, string name, string spriteName, bool active) {
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			go.AddComponent<UISprite>().spriteName = spriteName;
			go.SetActive(active);
			return go;
		}
	}
}
