using UnityEngine;

namespace Host {
	// challenges: the player's challenges. ChallengesNotificationPanel (tag ChallengeNotificationPanel) lists the
	// received ones (Accept leads to "upgrades_challenge", Decline drops it) or the sent ones (Claim pays a finished
	// one), with the tabs that switch between them (ButtonFilterChallenges), the info button (ButtonChallengeInfo),
	// the challenges-won counter, the tournament timer, the wallet and the Modal anchor. Rows are the prefab
	// Prefabs/Classic/ChallengeEntryNode (Prefabs/ChallengePrefabs.cs). The back key (GameHelper) leads to "rankings".
	static class ChallengesScene {
		// Registers the scene and its prefabs.
		public static void Register() {
			Engine.RegisterScene("challenges", Build);
			ChallengePrefabs.Register();
		}

		static void Build() {
			GameObject root = new GameObject("Challenges");
			Ui.Wallet(root);

			GameObject panelObj = Ui.Child(root, "Panel");
			panelObj.tag = "ChallengeNotificationPanel";
			ChallengesNotificationPanel panel = panelObj.AddComponent<ChallengesNotificationPanel>();
			panel.scrollPanel = Ui.Add<UIPanel>(panelObj, "ScrollView");
			panel.scrollView = panel.scrollPanel.gameObject.AddComponent<UIScrollView>();
			panel.grid = Ui.Add<UITable>(panel.scrollPanel.gameObject, "Rows");
			panel.loadingMessage = Ui.Label(panelObj, "Loading", "Loading...").gameObject;
			panel.generalInfoLabel = Ui.Label(panelObj, "Message");
			panel.challengeWonCounter = Ui.Label(panelObj, "Won");
			panel.tournamentTimerNode = Ui.Child(panelObj, "Tournament");
			panel.tournamentTimePrefixLabel = Ui.Label(panel.tournamentTimerNode, "Prefix", "Tournament ends in");
			panel.tournamentTimeLabel = Ui.Label(panel.tournamentTimerNode, "Time");

			GameObject tabs = Ui.Child(root, "Tabs");
			ButtonFilterChallenges received = Tab(tabs, "Received", ChallengeType.Received, panel);
			ButtonFilterChallenges sent = Tab(tabs, "Sent", ChallengeType.Sent, panel);
			received.otherButtons = new[] { sent.gameObject };
			received.tabBackgroundOthers = new[] { sent.tabBackground };
			sent.otherButtons = new[] { received.gameObject };
			sent.tabBackgroundOthers = new[] { received.tabBackground };

			GameObject info = Ui.Child(root, "Info");
			info.AddComponent<ButtonChallengeInfo>();
			Ui.Sprite(info, "Icon", "button_info");

			Ui.Modal(root);
		}

		// A tab: its button (icon and label, which it dims or lights) and its background.
		static ButtonFilterChallenges Tab(GameObject parent, string name, ChallengeType type, ChallengesNotificationPanel panel) {
			ButtonFilterChallenges button = Ui.Add<ButtonFilterChallenges>(parent, name);
			button.boardType = type;
			button.challengePanel = panel;
			Ui.Sprite(button.gameObject, "Icon", "challenge_tab_" + name.ToLower());
			Ui.Label(button.gameObject, "Label", name);
			button.tabBackground = Ui.Sprite(parent, name + "Tab", "tab_bg");
			return button;
		}
	}
}
