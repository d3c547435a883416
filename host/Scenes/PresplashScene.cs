using UnityEngine;

namespace Host {
	// presplash: the first scene, three logos in turn, then "splash"; it holds the game's AudioBank, which keeps itself
	// across loads (AudioBank.Start) and which AudioManager.getAudioBank finds. Its clips are blank placeholders.
	static class PresplashScene {
		public static void Build() {
			GameObject root = new GameObject("Presplash");
			PresplashManager manager = root.AddComponent<PresplashManager>();
			manager.sceneToLoad = "splash";
			manager.obj1 = Logo(root, "Logo1", "logo_publisher", true);
			manager.obj2 = Logo(root, "Logo2", "logo_developer", false);
			manager.gameSplash = Logo(root, "GameSplash", "game_splash", false);
			Bank(new GameObject("AudioBank").AddComponent<AudioBank>());
		}

		static void Bank(AudioBank bank) {
			foreach (System.Reflection.FieldInfo field in typeof(AudioBank).GetFields()) {
				if (field.FieldType == typeof(AudioClip)) {
					field.SetValue(bank, Clip(field.Name));
				} else if (field.FieldType == typeof(AudioClip[])) {
					AudioClip[] clips = (AudioClip[])field.GetValue(bank);
					for (int i = 0; i < clips.Length; i++) clips[i] = Clip(field.Name + "_" + (i + 1));
				}
			}
		}

		static AudioClip Clip(string name) {
			return (AudioClip)Resources.Load("Audio/" + name, typeof(AudioClip));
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
