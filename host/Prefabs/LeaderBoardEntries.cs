using UnityEngine;

namespace Host {
	// The rows of the rankings boards. Pool objects (PoolManager loads a pool's prefab under its pool name):
	// LeaderBoardEntryPictureSmall / LeaderBoardEntryTextOnlySmall (board rows, with or without the avatar) and
	// LeaderBoardEntryPictureLarge (the player's own row under the Global board): a LeaderBoardEntryPicture with its
	// position, name and score labels, the medal sprite (ranks 1-3) and the avatar (NetworkImage on a UITexture).
	// Prefab Prefabs/Classic/LeaderBoardEntryTextOnlyLocalScore: a My Best row (LeaderBoardEntryMyBestScore).
	static class LeaderBoardEntries {
		public static void Register() {
			Engine.RegisterPrefab("LeaderBoardEntryPictureSmall", () => Entry("LeaderBoardEntryPictureSmall", true));
			Engine.RegisterPrefab("LeaderBoardEntryTextOnlySmall", () => Entry("LeaderBoardEntryTextOnlySmall", false));
			Engine.RegisterPrefab("LeaderBoardEntryPictureLarge", () => Entry("LeaderBoardEntryPictureLarge", true));
			Engine.RegisterPrefab("Prefabs/Classic/LeaderBoardEntryTextOnlyLocalScore", LocalScore);
		}

		static GameObject Entry(string name, bool picture) {
			GameObject root = new GameObject(name);
			LeaderBoardEntryPicture entry = root.AddComponent<LeaderBoardEntryPicture>();
			Ui.Sprite(root, "Background", "leaderboard_entry_bg");
			entry.positionLabel = Ui.Label(root, "Position");
			entry.medalSprite = Ui.Sprite(root, "Medal");
			entry.medalSprite.gameObject.SetActive(false);
			if (picture) {
				GameObject avatar = Ui.Child(root, "Picture");
				avatar.AddComponent<UITexture>();
				entry.networkImage = avatar.AddComponent<NetworkImage>();
			}
			entry.nameLabel = Ui.Label(root, "Name");
			entry.scoreLabel = Ui.Label(root, "Score");
			return root;
		}

		static GameObject LocalScore() {
			GameObject root = new GameObject("LeaderBoardEntryTextOnlyLocalScore");
			LeaderBoardEntryMyBestScore entry = root.AddComponent<LeaderBoardEntryMyBestScore>();
			Ui.Sprite(root, "Background", "leaderboard_entry_bg");
			entry.positionLabel = Ui.Label(root, "Position");
			entry.medalSprite = Ui.Sprite(root, "Medal");
			entry.medalSprite.gameObject.SetActive(false);
			entry.scoreLabel = Ui.Label(root, "Score");
			entry.comboLabel = Ui.Label(root, "Combo");
			entry.timeLabel = Ui.Label(root, "Time");
			return root;
		}
	}
}
