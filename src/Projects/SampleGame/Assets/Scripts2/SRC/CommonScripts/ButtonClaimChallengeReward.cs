/*
 * Pays out a finished challenge: WIN gives 1000 coins, LOST 500 and DRAW 750, while any other
 * state gives an empty title and 0 coins. It shows the award, adds the coins and refreshes the
 * menu-bar wallet. It then marks the challenge EXPIRED, saves and hides its own object.
 */
using UnityEngine;

public class ButtonClaimChallengeReward : MonoBehaviour {

	public ChallengeEntryNode challengeEntryNode;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void OnClick() {
		string status = string.Empty;
		int coins = 0;

		switch (challengeEntryNode.getChallengeData().state) {
		case ChallengeState.WIN:
			status = "Challenge Won!";
			coins = 1000;
			break;
		case ChallengeState.LOST:
			status = "Challenge Lost!";
			coins = 500;
			break;
		case ChallengeState.DRAW:
			status = "Challenge Tied";
			coins = 750;
			break;
		}

		DialogManager.Instance.showCoinsAward(status, "You've been awarded [F7B346]" + coins + " Coins[-]!");
		PlayerDataManager.Instance.playerData.coins += coins;
		GameHelper.Instance.updateCoinWalletOnMenuBar();

		challengeEntryNode.getChallengeData().setState(ChallengeState.EXPIRED);
		PlayerDataManager.Instance.savePlayerData();
		gameObject.SetActive(false);
	}
}
