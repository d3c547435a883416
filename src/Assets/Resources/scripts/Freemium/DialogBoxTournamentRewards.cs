/*
 * Tournament reward dialog that keeps the player's rank and coin reward and shows them as plain
 * text. For example, rank 3 and 500 coins give "You finished 3." and "+500", and both strings are
 * logged.
 */
using UnityEngine;

public class DialogBoxTournamentRewards : DialogBox {
	private int playerRank;
	private int coinsRewarded;
	
	void Start () {
		
	}
	
	void Update() {
	
	}

	public virtual void setInfo(int playerPosition, int coinsToBeRewarded) {
		playerRank = playerPosition;
		coinsRewarded = coinsToBeRewarded;

		updateInfo("You finished "+playerRank+".", "+"+coinsRewarded);
	}
	
	public virtual void updateInfo (string titleStr, string bodyStr) {
		GameHelper.Log(" >>> "+titleStr+" --- "+bodyStr);
		titleLabel.text = titleStr;
		bodyLabel.text = bodyStr;
	}
	
}
