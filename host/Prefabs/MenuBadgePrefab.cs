using UnityEngine;

namespace Host {
	// Resources/Prefabs/Classic/MenuBadge: the "new" mark that MenuBadge puts on a menu button while its flag is 0.
	static class MenuBadgePrefab {
		public static void Register() {
			Engine.RegisterPrefab("Prefabs/Classic/MenuBadge", () => {
				GameObject badge = new GameObject("MenuBadge");
				badge.AddComponent<UISprite>().spriteName = "menu_badge_new";
				return badge;
			});
		}
	}
}
