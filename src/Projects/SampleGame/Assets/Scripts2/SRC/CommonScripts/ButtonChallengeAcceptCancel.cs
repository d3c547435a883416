/*
 * Handles the accept and cancel buttons on a challenge row, chosen by buttonIntent. Accepting an
 * unexpired challenge stores it as the player's challenge in play and then runs the inherited
 * click handling. An expired or cancelled challenge is removed through ChallengeManager, its row
 * object is destroyed and the notification grid is laid out again. Any exception is caught and
 * logged.
 */
using UnityEngine;

public class ButtonChallengeAcceptCancel : ButtonGoToScene {

	public ChallengeEntryNode challengeNode;
	
	public ButtonIntent buttonIntent;
	public enum ButtonIntent {
		ACCEPT,
		CANCEL
	}

	public ChallengesNotificationPanel challengePanel;

	// Use this for initialization
	void Start () {
		GameObject obj = GameObject.FindGameObjectWithTag("ChallengeNotificationPanel");
		if (obj != null) {
			challengePanel = obj.GetComponent<ChallengesNotificationPanel>();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public override void OnClick () {
		try {

			PlayerDataManager p = PlayerDataManager.Instance;
			
			switch (buttonIntent) {
			case ButtonIntent.ACCEPT:

				if (!ChallengeManager.Instance.isChallengeExpired(challengeNode.getChallengeData())) {
					// Set before the base click so that whatever the base click starts can read
					// the chosen challenge.
					p.currentChallengeInPlay = challengeNode.getChallengeData();

					base.OnClick();
			
				} else {
					ChallengeManager.removeChallenge(challengeNode.getChallengeData());
					Destroy(challengeNode.gameObject);
					DialogManager.Instance.showMessage("Challenge Expired", "Sorry this challenge has expired. Try playing another one!");

					if (challengePanel != null) {
						challengePanel.grid.Reposition();
					}
				}
				break;
			case ButtonIntent.CANCEL:
				ChallengeManager.removeChallenge(challengeNode.getChallengeData());
				p.savePlayerData();
				Destroy(challengeNode.gameObject);

				if (challengePanel != null) {
					challengePanel.grid.Reposition();
				}
				break;
			}
		} catch (System.Exception ex) {
			GameHelper.LogError("ButtonChallengeAcceptCancel error: " + ex.Message);
		}
	}
	
}
