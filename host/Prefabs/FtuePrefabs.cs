using UnityEngine;

namespace Host {
	// Resources/Prefabs/Classic/FTUE: the mage screen's walkthrough overlays, put under the Modal anchor.
	// Each is a FtueStepList whose steps (UISprite panels, faded in and out by alpha) hold the step's button:
	// "Next" (FtueButtonShowNext) or, in Ftue_Step01, "LevelUp" (FtueLevelUp: Speedo's free level-up), with a
	// bobbing finger (FtueFinger) over the button to press. After the last step the overlay goes and ftueTracker
	// goes up by one (1 -> 2 for Ftue_Step01, 3 -> 4 for Ftue_Step02).
	static class FtuePrefabs {
		public static void Register() {
			Engine.RegisterPrefab("Prefabs/Classic/FTUE/Ftue_Step01", () => Build("Ftue_Step01", "Next", "LevelUp", "Next"));
			Engine.RegisterPrefab("Prefabs/Classic/FTUE/Ftue_Step02", () => Build("Ftue_Step02", "Next", "Next"));
		}

		static GameObject Build(string name, params string[] buttons) {
			GameObject root = new GameObject(name);
			FtueStepList list = root.AddComponent<FtueStepList>();
			list.ftueStep = new UIWidget[buttons.Length];
			for (int i = 0; i < buttons.Length; i++) {
				UISprite step = Ui.Sprite(root, "Step" + (i + 1), name.ToLowerInvariant() + "_" + (i + 1));
				list.ftueStep[i] = step;
				if (buttons[i] == "LevelUp") Ui.Add<FtueLevelUp>(step.gameObject, "LevelUp").ftueStepList = list;
				else Ui.Add<FtueButtonShowNext>(step.gameObject, "Next").ftueStepList = list;
				Ui.Add<FtueFinger>(step.gameObject, "Finger").gameObject.AddComponent<UISprite>().spriteName = "ftue_finger";
			}
			return root;
		}
	}
}
