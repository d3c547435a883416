using UnityEngine;

namespace Host {
	// Small builders the scene and prefab builders share: named children, labels, sprites, the anchors every menu scene has.
	static class Ui {
		public static GameObject Child(GameObject parent, string name) {
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent.transform;
			return go;
		}

		public static T Add<T>(GameObject parent, string name) where T : Component {
			return Child(parent, name).AddComponent<T>();
		}

		public static UILabel Label(GameObject parent, string name, string text = "") {
			UILabel label = Add<UILabel>(parent, name);
			label.text = text;
			return label;
		}

		public static UISprite Sprite(GameObject parent, string name, string spriteName = "") {
			UISprite sprite = Add<UISprite>(parent, name);
			sprite.spriteName = spriteName;
			return sprite;
		}

		// The object tagged "Modal" that DialogManager puts its dialogs under.
		public static GameObject Modal(GameObject parent, string tag = "Modal") {
			GameObject modal = Child(parent, tag);
			modal.tag = tag;
			return modal;
		}

		// The coin wallet of the menu bar (tag VoltsBalanceDisplay).
		public static MenuBarVolts Wallet(GameObject parent) {
			GameObject wallet = Child(parent, "Wallet");
			wallet.tag = "VoltsBalanceDisplay";
			MenuBarVolts volts = wallet.AddComponent<MenuBarVolts>();
			volts.voltsLabel = Label(wallet, "Coins");
			return volts;
		}

		// A button that loads a scene (ButtonGoToScene or a subclass).
		public static T SceneButton<T>(GameObject parent, string name, string scene) where T : ButtonGoToScene {
			T button = Add<T>(parent, name);
			button.scene = scene;
			return button;
		}
	}
}
