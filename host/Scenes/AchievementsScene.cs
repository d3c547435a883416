using System;
using UnityEngine;

namespace Host {
	// achievements: a table of AchievementTabs, one for each achievement (named after its AchievementId), and the
	// AchievementTracker's "unlocked/total" counter over that table.
	static class AchievementsScene {
		// Registers the scene.
		public static void Register() {
			Engine.RegisterScene("achievements", Build);
		}

		static void Build() {
			GameObject root = new GameObject("Achievements");
			Ui.Modal(root);
			GameObject table = Ui.Child(root, "Table");
			foreach (AchievementId id in Enum.GetValues(typeof(AchievementId))) {
				if (id != AchievementId.KEY_NULL) Tab(table, id);
			}
			AchievementTracker tracker = Ui.Add<AchievementTracker>(root, "Tracker");
			tracker.trackerLabel = Ui.Label(tracker.gameObject, "Count");
			tracker.achievementTable = table;
		}

		// One achievement: its frame, icon, tick, title and description.
		static void Tab(GameObject table, AchievementId id) {
			AchievementTab tab = Ui.Add<AchievementTab>(table, id.ToString());
			GameObject go = tab.gameObject;
			tab.achievement = id;
			tab.backgroundFrame = Ui.Sprite(go, "Frame", "achievement_frame");
			tab.iconSprite = Ui.Sprite(go, "Icon");
			tab.tickSprite = Ui.Sprite(go, "Tick");
			tab.headerLabel = Ui.Label(go, "Title");
			tab.descriptionLabel = Ui.Label(go, "Description");
		}
	}
}
