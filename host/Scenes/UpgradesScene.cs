using UnityEngine;

namespace Host {
	// upgrades and upgrades_challenge: the boosters to pick before a round (six ShopItemBoosters, their
	// SelectedBoosterManager and the Play button that pays them), the selected mage's panel, the coin wallet and the
	// menu buttons (mage selection, shop, achievements, settings; the last three with their "new" badge).
	// upgrades_challenge is the same screen reached from a challenge: an UpgradesChallengeManager, and its mage button
	// marks the mage selection as the challenge's.
	static class UpgradesScene {
		// Registers the scenes and their prefabs.
		public static void Register() {
			Engine.RegisterScene("upgrades", () => Build(false));
			Engine.RegisterScene("upgrades_challenge", () => Build(true));
			MenuBadgePrefab.Register();
		}

		// The boosters in the order of the screen, with their object names.
		static readonly ShopItemType[] boosters = {
			ShopItemType.TimeBooster, ShopItemType.PowerupDurationBooster, ShopItemType.ComboWindowBooster,
			ShopItemType.HeadstartBooster, ShopItemType.HurrahBooster, ShopItemType.FusionFrenzyBooster
		};
		static readonly string[] boosterNames = { "TimeBooster", "GemBooster", "ComboBooster", "HeadStart", "FinalSurge", "TemplesBlessing" };

		static void Build(bool challenge) {
			GameObject root = new GameObject(challenge ? "UpgradesChallenge" : "Upgrades");
			if (challenge) root.AddComponent<UpgradesChallengeManager>();
			Ui.Modal(root);
			Ui.Wallet(root);

			GameObject boosterPanel = Ui.Child(root, "Boosters");
			SelectedBoosterManager selection = Ui.Add<SelectedBoosterManager>(boosterPanel, "Selection");
			selection.header = Ui.Label(selection.gameObject, "Count");
			for (int i = 0; i < boosters.Length; i++) Booster(boosterPanel, boosterNames[i], boosters[i], selection);

			GameObject play = Ui.Child(root, "Play");
			play.AddComponent<SelectedBoosterConfirm>().boosterSelectionManager = selection;
			play.AddComponent<ButtonGoToScene>().scene = "gameloader";

			MagePanel(root);

			GameObject menu = Ui.Child(root, "Menu");
			if (challenge) Ui.SceneButton<ButtonGoToSceneChallengeSelectMage>(menu, "Mages", "mage_selection");
			else Ui.SceneButton<ButtonGoToScene>(menu, "Mages", "mage_selection");
			Badge(Ui.SceneButton<ButtonGoToScene>(menu, "Shop", "cashshop"), MenuBadge.BadgeType.CashShop);
			Badge(Ui.SceneButton<ButtonGoToScene>(menu, "Achievements", "achievements"), MenuBadge.BadgeType.Achievements);
			Badge(Ui.SceneButton<ButtonGoToScene>(menu, "Settings", "settings"), MenuBadge.BadgeType.Settings);
		}

		// One booster: its labels, the lock node (what unlocks it) and the unlock node (icon, tick, selection frame).
		static void Booster(GameObject parent, string name, ShopItemType type, SelectedBoosterManager selection) {
			ShopItemBooster booster = Ui.Add<ShopItemBooster>(parent, name);
			GameObject go = booster.gameObject;
			booster.item = type;
			booster.boosterManager = selection;
			booster.headerLabel = Ui.Label(go, "Title");
			booster.descLabel = Ui.Label(go, "Description");
			booster.costLabel = Ui.Label(go, "Cost");

			booster.lockObjNode = Ui.Child(go, "Locked");
			Ui.Sprite(booster.lockObjNode, "LockIcon", "booster_locked");
			booster.lockInfoLabel = Ui.Label(booster.lockObjNode, "LockInfo");

			booster.unlockObjNode = Ui.Child(go, "Unlocked");
			booster.boosterIcon = Ui.Sprite(booster.unlockObjNode, "Icon");
			booster.tickIcon = Ui.Sprite(booster.unlockObjNode, "Tick", "booster_button_toggle_off");
			booster.backgroundFrame = Ui.Sprite(booster.unlockObjNode, "Frame", "booster_frame_selected");
		}

		// The selected mage: name, level, ability and the portrait that MageLoaderGame loads.
		static void MagePanel(GameObject parent) {
			MageLoaderMenu panel = Ui.Add<MageLoaderMenu>(parent, "Mage");
			GameObject go = panel.gameObject;
			panel.mageName = Ui.Label(go, "Name");
			panel.mageLevel = Ui.Label(go, "Level");
			panel.mageDesc = Ui.Label(go, "Description");
			panel.mageLoader = Ui.Add<MageLoaderGame>(go, "Portrait");
			panel.mageLoader.mageSprite = panel.mageLoader.gameObject.AddComponent<UISprite>();
			panel.mageLoader.mageAnimation = panel.mageLoader.gameObject.AddComponent<Animation>();
		}

		static void Badge(ButtonGoToScene button, MenuBadge.BadgeType type) {
			button.gameObject.AddComponent<MenuBadge>().badgeType = type;
		}
	}
}
