using UnityEngine;

namespace Host {
	// mage_selection: the list of mages (MageSelectorTable fills its grid with MageMenuItem rows), the wallet, the
	// dialogs' Modal anchor, and the way back (to upgrades, or to upgrades_challenge when the challenge flow opened it).
	// The root is tagged "Scene Root": FtueLevelUp finds the MageSelectorTable under it.
	static class MageSelectionScene {
		// Registers the scene and its prefabs.
		public static void Register() {
			Engine.RegisterScene("mage_selection", Build);
			MageMenuItemPrefab.Register();
			FtuePrefabs.Register();
		}

		static void Build() {
			GameObject root = new GameObject("MageSelection");
			root.tag = "Scene Root";
			MenuBarVolts wallet = Ui.Wallet(root);
			wallet.voltsLabel.text = "0";

			MageSelectorTable selector = Ui.Add<MageSelectorTable>(root, "MageSelectorTable");
			selector.table = Ui.Add<UIGrid>(selector.gameObject, "Grid");
			ButtonGoToScene back = Ui.SceneButton<ButtonGoToScene>(root, "Back", "upgrades");
			ButtonGoToScene backChallenge = Ui.SceneButton<ButtonGoToScene>(root, "BackToChallenge", "upgrades_challenge");
			back.gameObject.AddComponent<UISprite>().spriteName = "button_back";
			backChallenge.gameObject.AddComponent<UISprite>().spriteName = "button_back";
			backChallenge.gameObject.SetActive(false);
			selector.objToHideForChallenge = new GameObject[] { back.gameObject };
			selector.objToShowForChallenge = new GameObject[] { backChallenge.gameObject };

			Ui.Modal(root);
		}
	}
}
