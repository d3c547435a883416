/*
 * Opens the opponent selector when isClose is false and closes it otherwise; opening refreshes the
 * panel after a short wait.
 */
using UnityEngine;
using System.Collections;

public class ButtonShowOpponentSelector : MonoBehaviour {

	public GameObject opponentSelector;
	public ChallengesSelectorPanel challengeSelectorPanel;
	public bool isClose = false;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void OnClick() {
		if (!isClose) {
			StartCoroutine(showChallengeSelector());
		} else {
			opponentSelector.SetActive(false);
		}
	}
	
	private IEnumerator showChallengeSelector() {
		opponentSelector.SetActive(true);
		
		// WaitForSeconds counts scaled time, so with timeScale at 0 the refresh never runs.
		yield return new WaitForSeconds(0.1f);
		
		challengeSelectorPanel.setPanel(challengeSelectorPanel.currentPanelViewType);
	}
}
