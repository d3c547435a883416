using UnityEngine;

namespace Host {
	// settings: SettingsManager with its options table (sound and music switches, Google sign-in/out, tips, credits) and
	// the restore-purchases row it shows only when billing has purchase history; the Modal anchor.
	// credits: the app's version label (LabelAppVersion); the back key returns to settings.
	static class SettingsScene {
		// Registers the scenes.
		public static void Register() {
			Engine.RegisterScene("settings", Build);
			Engine.RegisterScene("credits", BuildCredits);
		}

		static void Build() {
			GameObject root = new GameObject("Settings");
			Ui.Label(root, "Title", "Settings");
			SettingsManager manager = root.AddComponent<SettingsManager>();

			GameObject restore = Ui.Child(root, "RestoreTable");
			Ui.Label(Ui.Add<ButtonRestorePurchases>(restore, "RestorePurchases").gameObject, "Label", "Restore Purchases");
			manager.restorePurchasesTable = restore;

			GameObject options = Ui.Child(root, "OptionsTable");
			Switch(options, "Sound", ButtonSettingsSoundMusic.ToggleType.Sound);
			Switch(options, "Music", ButtonSettingsSoundMusic.ToggleType.Music);
			Google(options);
			ButtonShowTips tips = Ui.Add<ButtonShowTips>(options, "Tips");
			tips.scene = "gameloader";
			Ui.Label(tips.gameObject, "Label", "Tips");
			Ui.Label(Ui.SceneButton<ButtonGoToScene>(options, "Credits", "credits").gameObject, "Label", "Credits");
			manager.mainOptionsTable = options;

			Ui.Modal(root);
		}

		static void Switch(GameObject parent, string name, ButtonSettingsSoundMusic.ToggleType type) {
			ButtonSettingsSoundMusic button = Ui.Add<ButtonSettingsSoundMusic>(parent, name);
			button.toggleType = type;
			Ui.Label(button.gameObject, "Label", name);
			button.sprite = Ui.Sprite(button.gameObject, "Switch", "OPTION_SWITCH_ON");
		}

		// The Google+ row: "Sign in" while signed out; the player's name and "Sign out" while signed in.
		static void Google(GameObject parent) {
			ButtonSettingsGPGS button = Ui.Add<ButtonSettingsGPGS>(parent, "Google");
			button.loginObj = Ui.Child(button.gameObject, "Login");
			Ui.Label(button.loginObj, "Label", "Sign in");
			button.logoutObj = Ui.Child(button.gameObject, "Logout");
			Ui.Label(button.logoutObj, "Label", "Sign out");
			button.nameLabel = Ui.Label(button.logoutObj, "Name");
		}

		static void BuildCredits() {
			GameObject root = new GameObject("Credits");
			Ui.Label(root, "Title", "Credits");
			Ui.Label(root, "Version").gameObject.AddComponent<LabelAppVersion>();
			Ui.Modal(root);
		}
	}
}
