using UnityEngine;

namespace Host {
	// The first-game tutorial's prefabs (Resources/Prefabs/Classic) that TutorialManager instantiates: the essence
	// screens, the mask (a piece over each of the 16 tiles, 4 fillers around the board, one over the timer), the
	// pointers, Shera's three faces and her speech bubble (MascotSpeechController).
	static class TutorialPrefabs {
		public static void Register() {
			Sprite("TutorialImagery_Essence01", "tutorial_essence_01");
			Sprite("TutorialImagery_Essence02", "tutorial_essence_02");
			Sprite("TutorialPointerArrow", "tutorial_arrow");
			Sprite("TutorialPointerFinger", "tutorial_finger");
			Sprite("Mascot_Default", "mascot_default");
			Sprite("Mascot_Happy", "mascot_happy");
			Sprite("Mascot_Sad", "mascot_sad");
			Engine.RegisterPrefab("Prefabs/Classic/TutorialMask", () => {
				GameObject root = new GameObject("TutorialMask");
				TutorialMask mask = root.AddComponent<TutorialMask>();
				mask.timerMask = Ui.Sprite(root, "TimerMask", "tutorial_mask").gameObject;
				for (int i = 0; i < mask.filler.Length; i++) mask.filler[i] = Ui.Sprite(root, "Filler" + (i + 1), "tutorial_mask").gameObject;
				for (int i = 0; i < mask.maskNode.Length; i++) mask.maskNode[i] = Ui.Sprite(root, "Mask" + i, "tutorial_mask").gameObject;
				return root;
			});
			Engine.RegisterPrefab("Prefabs/Classic/MascotSpeech_01", () => {
				GameObject root = new GameObject("MascotSpeech_01");
				MascotSpeechController speech = root.AddComponent<MascotSpeechController>();
				speech.background = Ui.Sprite(root, "Background", "speech_background");
				speech.mascotDefault = Ui.Sprite(root, "MascotDefault", "mascot_default");
				speech.mascotHappy = Ui.Sprite(root, "MascotHappy", "mascot_happy");
				speech.mascotSad = Ui.Sprite(root, "MascotSad", "mascot_sad");
				speech.mascotPoint = Ui.Sprite(root, "MascotPoint", "mascot_point");
				speech.speechLabel = Ui.Label(root, "Speech");
				return root;
			});
		}

		static void Sprite(string name, string spriteName) {
			Engine.RegisterPrefab("Prefabs/Classic/" + name, () => {
				GameObject go = new GameObject(name);
				go.AddComponent<UISprite>().spriteName = spriteName;
				return go;
			});
		}
	}
}
