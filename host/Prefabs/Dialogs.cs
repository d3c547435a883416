using UnityEngine;

namespace Host {
	// The dialog prefabs of Resources/Prefabs/Classic that DialogManager instantiates: a DialogBox (or subclass) with
	// its labels, background and button container, and one or two DialogButtons ("Button1" = index 0, "Button2" = 1).
	static class Dialogs {
		public static void Register() {
			Dual<DialogBox>("DialogModal_DualButtons2");
			Dual<DialogBoxMage>("DialogModal_MageDual");
			Dual<DialogBoxCashShopItem>("DialogModal_CashShopItem");
			Dual<DialogBoxChallenge>("DialogModal_Challenge");
			Single<DialogBox>("DialogModal_SingleButton2", "OK");
			Single<DialogBoxMage>("DialogModal_Mage", "OK");
			Single<DialogBoxAchievement>("DialogModal_Achievement", "OK");
			Single<DialogBoxBoosterUnlocked>("DialogModal_BoosterUnlocked", "OK");
			Single<DialogBoxCoins>("DialogModal_Coins", "OK");
		}

		static void Dual<T>(string name) where T : DialogBox {
			Engine.RegisterPrefab("Prefabs/Classic/" + name, () => Build<T>(name, "No", "Yes"));
		}

		static void Single<T>(string name, string buttonText) where T : DialogBox {
			Engine.RegisterPrefab("Prefabs/Classic/" + name, () => Build<T>(name, buttonText));
		}

		static GameObject Build<T>(string name, params string[] buttonTexts) where T : DialogBox {
			GameObject root = new GameObject(name);
			T box = Ui.Add<T>(root, "DialogBox");
			box.titleLabel = Ui.Label(box.gameObject, "Title");
			box.bodyLabel = Ui.Label(box.gameObject, "Body");
			box.background = Ui.Sprite(box.gameObject, "Background", "dialog_bg");
			box.contentContainer = Ui.Child(box.gameObject, "Content").transform;
			box.buttonContainer = Ui.Child(box.gameObject, "Buttons").transform;
			box.button = new DialogButton[buttonTexts.Length];
			for (int i = 0; i < buttonTexts.Length; i++) {
				DialogButton button = Ui.Add<DialogButton>(box.buttonContainer.gameObject, "Button" + (i + 1));
				button.parent = box;
				button.buttonText = buttonTexts[i];
				button.buttonIndex = i;
				button.buttonLabel = Ui.Label(button.gameObject, "Label");
				button.buttonBackground = Ui.Sprite(button.gameObject, "Background", "button_bg");
				box.button[i] = button;
			}
			foreach (string field in new[] { "icon", "iconSub" }) {
				System.Reflection.FieldInfo info = typeof(T).GetField(field);
				if (info != null) info.SetValue(box, Ui.Sprite(box.gameObject, char.ToUpper(field[0]) + field.Substring(1)));
			}
			DialogBoxMage mage = box as DialogBoxMage;
			if (mage != null) {
				mage.mageLoader = Ui.Add<MageLoaderGame>(box.gameObject, "Mage");
				mage.mageLoader.mageSprite = mage.mageLoader.gameObject.AddComponent<UISprite>();
				mage.mageLoader.mageAnimation = mage.mageLoader.gameObject.AddComponent<Animation>();
			}
			return root;
		}
	}
}
