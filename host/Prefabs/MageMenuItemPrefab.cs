using UnityEngine;

namespace Host {
	// Resources/Prefabs/Classic/MageMenuItem: one row of the mage list. The root holds MageMenuItem and its Animation;
	// the portrait and its selection frame are always there; "Unrevealed" holds the label saying what reveals the
	// mage; "Revealed" holds name, level, description, the MAX banner (hidden until max level), the cost and the
	// buttons: Select (ButtonSelectMage) or its Tick, Unlock (ButtonUnlockMage) and LevelUp (ButtonLevelUpMage).
	static class MageMenuItemPrefab {
		public static void Register() {
			Engine.RegisterPrefab("Prefabs/Classic/MageMenuItem", Build);
		}

		static GameObject Build() {
			GameObject root = new GameObject("MageMenuItem");
			MageMenuItem item = root.AddComponent<MageMenuItem>();
			item.animation = root.AddComponent<Animation>();
			item.magePortrait = Ui.Sprite(root, "Portrait", "portrait_a");
			item.selectedPortraitFrame = Ui.Sprite(root, "PortraitFrame", "portrait_frame_selected").gameObject;

			item.lockedObj = Ui.Child(root, "Unrevealed");
			item.lockedLabel = Ui.Label(item.lockedObj, "Reveal");

			GameObject revealed = Ui.Child(root, "Revealed");
			item.unlockedObj = revealed;
			item.mageName = Ui.Label(revealed, "Name");
			item.mageLevel = Ui.Label(revealed, "Level");
			item.mageDesc = Ui.Label(revealed, "Description");
			item.maxLevelBanner = Ui.Sprite(revealed, "MaxLevel", "banner_max").gameObject;
			item.maxLevelBanner.SetActive(false);
			item.mageLevelCost = Ui.Label(revealed, "Cost");

			ButtonSelectMage select = Ui.Add<ButtonSelectMage>(revealed, "Select");
			select.mageMenuItem = item;
			item.selectButton = select.gameObject;
			item.selectButtonSprite = select.gameObject.AddComponent<UISprite>();
			item.selectButtonSprite.spriteName = "button_orange1";
			item.selectButtonLabel = Ui.Label(select.gameObject, "Label", "Select");
			item.selectButtonTick = Ui.Sprite(revealed, "Tick", "icon_tick").gameObject;

			ButtonUnlockMage unlock = Ui.Add<ButtonUnlockMage>(revealed, "Unlock");
			unlock.mageMenuItem = item;
			Ui.Label(unlock.gameObject, "Label", "Unlock");
			item.ctaButtonUnlock = unlock.gameObject;

			ButtonLevelUpMage levelUp = Ui.Add<ButtonLevelUpMage>(revealed, "LevelUp");
			levelUp.mageMenuItem = item;
			Ui.Label(levelUp.gameObject, "Label", "Level Up");
			item.ctaButtonLevelUp = levelUp.gameObject;
			return root;
		}
	}
}
