/*
 * Sends a challenge to the opponent shown in its row, using the score from the selector panel's
 * gameStats and the panel's current view type. After sending, it records the opponent's cyrivoId
 * in a session list and in the saved player data, increments the lifetime sent count, saves, logs
 * the send and confirms with a dialog.
 */
using UnityEngine;

public class ButtonSendChallenge : MonoBehaviour {

	public ChallengesSelectorPanel selectorPanel;
	public ChallengeSelectionItemNode challengeSelector;
	public UISprite background;

	private bool isClicked = false;

	// Use this for initialization
	void Start () {
		// Looks the panel up by tag only when none was assigned in the inspector.
		if (selectorPanel == null) {
			GameObject obj = GameObject.FindGameObjectWithTag("ChallengeOpponentSelector");

			if (obj != null) {
				selectorPanel = obj.GetComponent<ChallengesSelectorPanel>();
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void OnClick() {
		// isClicked lets each row send at most once. If the panel or gameStats is missing, nothing
		// is sent and the flag stays false.
		if (isClicked) {
			return;
		}

		if (selectorPanel != null && selectorPanel.gameStats != null) {
			ChallengePotentialOpponentData opponent = challengeSelector.getChallengeOpponentData();
			ChallengeData data = ChallengeManager.Instance.createChallengeSend(selectorPanel.gameStats.score, selectorPanel.currentPanelViewType, opponent);

			ChallengeManager.Instance.sendChallengeNotification(data);

			if (PlayerDataManager.Instance.tempChallengeSendsExpendedBSBIds == null) {
				PlayerDataManager.Instance.tempChallengeSendsExpendedBSBIds = new System.Collections.Generic.List<string>();
			}
			PlayerDataManager.Instance.tempChallengeSendsExpendedBSBIds.Add(opponent.cyrivoId);
			
			background.alpha = 0.25f;

			isClicked = true;
			
			PlayerDataManager.Instance.playerData.challengeRoundSentAmount.Add(opponent.cyrivoId);
			PlayerDataManager.Instance.playerData.challengeStatSentLifetime++;
			
			PlayerDataManager.Instance.savePlayerData();

			AnalyticsManager.Instance.LogEvent("challenge_sent");

			DialogManager.Instance.showMessage("Challenge Sent", "You've sent a challenge to [F7B346]" + challengeSelector.getChallengeOpponentData().userName + "[-]!");

		}
	}
}
