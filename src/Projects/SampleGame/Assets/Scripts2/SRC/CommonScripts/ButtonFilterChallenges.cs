/*
 * Challenge-board tab button that switches the notification panel to its board type, then dims the
 * other tabs and highlights its own.
 */
using UnityEngine;

public class ButtonFilterChallenges : MonoBehaviour {

	public ChallengeType boardType;
	public ChallengesNotificationPanel challengePanel;

	public GameObject[] otherButtons;
	public UISprite tabBackground;
	public UISprite[] tabBackgroundOthers;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void OnClick() {
		challengePanel.setPanel(boardType);

		for (int i = 0; i < otherButtons.Length; i++) {
			// GetComponentInChildren takes the first UISprite and UILabel it finds, checking the
			// object itself first, so only one of each per button is dimmed. Other buttons get
			// icon alpha 0.4 and label alpha 0.9.
			UISprite icon = otherButtons[i].GetComponentInChildren<UISprite>();
			UILabel label = otherButtons[i].GetComponentInChildren<UILabel>();

			icon.alpha = 0.4f;
			label.alpha = 0.9f;

			// MarkAsChanged makes NGUI redraw the widget with its new alpha.
			icon.MarkAsChanged();
			label.MarkAsChanged();
		}

		for (int i = 0; i < tabBackgroundOthers.Length; i++) {
			tabBackgroundOthers[i].color = new Color(0.71f, 0.71f, 0.71f, 1.0f);
		}

		tabBackground.color = Color.white;

		UISprite selfIcon = gameObject.GetComponentInChildren<UISprite>();
		UILabel selfLabel = gameObject.GetComponentInChildren<UILabel>();

		selfIcon.alpha = 1.0f;
		selfLabel.alpha = 1.0f;

		selfIcon.MarkAsChanged();
		selfLabel.MarkAsChanged();
	}
}
