using UnityEngine;

namespace Host {
	// The challenge prefabs: a row of the challenges list (Prefabs/Classic/ChallengeEntryNode: both players' name,
	// score and picture, the timer, the received bar with Accept and Decline, the sent bar with the result and Claim).
	static class ChallengePrefabs {
		public static void Register() {
			Engine.RegisterPrefab("Prefabs/Classic/ChallengeEntryNode", EntryNode);
		}

		static GameObject EntryNode() {
			GameObject root = new GameObject("ChallengeEntryNode");
			ChallengeEntryNode node = root.AddComponent<ChallengeEntryNode>();
			GameObject player1 = Ui.Child(root, "Player1");
			node.nameLabel01 = Ui.Label(player1, "Name");
			node.scoreLabel01 = Ui.Label(player1, "Score", "0");
			node.image01 = Picture(player1);
			GameObject player2 = Ui.Child(root, "Player2");
			node.nameLabel02 = Ui.Label(player2, "Name");
			node.scoreLabel02 = Ui.Label(player2, "Score", "0");
			node.image02 = Picture(player2);
			node.timerLabel = Ui.Label(root, "Timer");

			node.infoBarReceived = Ui.Child(root, "Received");
			AcceptCancel(node, "Accept", ButtonChallengeAcceptCancel.ButtonIntent.ACCEPT);
			AcceptCancel(node, "Decline", ButtonChallengeAcceptCancel.ButtonIntent.CANCEL);

			node.infoBarSent = Ui.Child(root, "Sent");
			node.statusLabel01 = Ui.Label(node.infoBarSent, "Result1");
			node.statusLabel02 = Ui.Label(node.infoBarSent, "Result2");
			node.statusLabelOverall = Ui.Label(node.infoBarSent, "Status");
			node.rewardClaimButton = Ui.Add<ButtonClaimChallengeReward>(node.infoBarSent, "Claim");
			node.rewardClaimButton.challengeEntryNode = node;
			Ui.Label(node.rewardClaimButton.gameObject, "Label", "CLAIM");
			return root;
		}

		// A player's picture: NetworkImage shows it on the UITexture of the same object.
		static NetworkImage Picture(GameObject parent) {
			GameObject picture = Ui.Child(parent, "Picture");
			picture.AddComponent<UITexture>();
			return picture.AddComponent<NetworkImage>();
		}

		static void AcceptCancel(ChallengeEntryNode node, string name, ButtonChallengeAcceptCancel.ButtonIntent intent) {
			ButtonChallengeAcceptCancel button = Ui.Add<ButtonChallengeAcceptCancel>(node.infoBarReceived, name);
			button.challengeNode = node;
			button.buttonIntent = intent;
			if (intent == ButtonChallengeAcceptCancel.ButtonIntent.ACCEPT) button.scene = "upgrades_challenge";
			Ui.Label(button.gameObject, "Label", name.ToUpper());
		}
	}
}
