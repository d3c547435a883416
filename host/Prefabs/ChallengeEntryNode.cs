using UnityEngine;

namespace Host {
	// The challenge prefabs: a row of the challenges list (Prefabs/Classic/ChallengeEntryNode: both players' name,
	// score and picture, the timer, the received bar with Accept and Decline, the sent bar with the result and Claim)
	// and the dialog that announces a challenge or its result (Prefabs/Classic/DialogModal_Challenge).
	static class ChallengePrefabs {
		public static void Register() {
			Engine.RegisterPrefab("Prefabs/Classic/ChallengeEntryNode", EntryNode);
			Engine.RegisterPrefab("Prefabs/Classic/DialogModal_Challenge", ChallengeDialog);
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

		// DialogBoxChallenge: the dual-button dialog with an icon (and its sub-icon) above the title.
		static GameObject ChallengeDialog() {
			GameObject root = new GameObject("DialogModal_Challenge");
			DialogBoxChallenge box = Ui.Add<DialogBoxChallenge>(root, "DialogBox");
			box.titleLabel = Ui.Label(box.gameObject, "Title");
			box.bodyLabel = Ui.Label(box.gameObject, "Body");
			box.background = Ui.Sprite(box.gameObject, "Background", "dialog_bg");
			box.icon = Ui.Sprite(box.gameObject, "Icon", "dialog_icon_challenge");
			box.iconSub = Ui.Sprite(box.gameObject, "IconSub", "dialog_icon_challenge_sub");
			box.contentContainer = Ui.Child(box.gameObject, "Content").transform;
			box.buttonContainer = Ui.Child(box.gameObject, "Buttons").transform;
			string[] texts = { "Later", "View" };
			box.button = new DialogButton[texts.Length];
			for (int i = 0; i < texts.Length; i++) {
				DialogButton button = Ui.Add<DialogButton>(box.buttonContainer.gameObject, "Button" + (i + 1));
				button.parent = box;
				button.buttonText = texts[i];
				button.buttonIndex = i;
				button.buttonLabel = Ui.Label(button.gameObject, "Label");
				button.buttonBackground = Ui.Sprite(button.gameObject, "Background", "button_bg");
				box.button[i] = button;
			}
			return root;
		}
	}
}
