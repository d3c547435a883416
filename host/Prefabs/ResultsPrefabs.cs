using UnityEngine;

namespace Host {
	// Prefabs of the results scene under Resources/Prefabs/Classic: the flying coin (ParticleCoin) and a row of the
	// challenge opponent selector (ChallengeSelectionItemNode with its ButtonSendChallenge). The dialogs it shows
	// (DialogModal_Achievement, DialogModal_Mage, DialogModal_SingleButton2) are in Dialogs.cs.
	static class ResultsPrefabs {
		public static void Register() {
			Engine.RegisterPrefab("Prefabs/Classic/PartCoin", PartCoin);
			Engine.RegisterPrefab("Prefabs/Classic/ChallengeSelectionItemNode", ChallengeSelectionItemNode);
		}

		static GameObject PartCoin() {
			GameObject root = new GameObject("PartCoin");
			ParticleCoin coin = root.AddComponent<ParticleCoin>();
			coin.sprite = Ui.Sprite(root, "Coin", "coin");
			return root;
		}

		static GameObject ChallengeSelectionItemNode() {
			GameObject root = new GameObject("ChallengeSelectionItemNode");
			ChallengeSelectionItemNode node = root.AddComponent<ChallengeSelectionItemNode>();
			UISprite background = Ui.Sprite(root, "Background", "challenge_row_bg");
			node.image = ResultsScene.Picture(root, "Picture");
			node.nameLabel = Ui.Label(root, "Name");
			ButtonSendChallenge send = Ui.Add<ButtonSendChallenge>(root, "Send");
			Ui.Label(send.gameObject, "Label", "Challenge");
			send.challengeSelector = node;
			send.background = background;
			return root;
		}
	}
}
