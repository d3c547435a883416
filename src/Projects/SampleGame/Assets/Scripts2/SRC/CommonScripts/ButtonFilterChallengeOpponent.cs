/*
 * Opponent-type tab button. On click it switches the selector panel to its type, highlights itself
 * and dims the other tabs. Other icons and labels drop to 0.4 alpha and other tabs turn grey
 * (0.7); its own icon and label return to full alpha and its tab to white. The subheader text
 * depends on whether the type is Friend.
 */
using UnityEngine;

public class ButtonFilterChallengeOpponent : MonoBehaviour {

	public ChallengeOpponentType opponentType;
	public ChallengesSelectorPanel selectorPanel;

	public UISprite myIcon;
	public UILabel myLabel;
	public UISprite myTab;
	
	public UISprite[] otherIcons;
	public UILabel[] otherLabels;
	public UISprite[] otherTabs;

	public UILabel subHeader;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void OnClick() {
		selectorPanel.setPanel(opponentType);

		for (int i = 0; i < otherIcons.Length; i++) {
			otherIcons[i].alpha = 0.4f;
		}
		for (int i = 0; i < otherLabels.Length; i++) {
			otherLabels[i].alpha = 0.4f;
		}
		for (int i = 0; i < otherTabs.Length; i++) {
			otherTabs[i].color = new Color(0.7f, 0.7f, 0.7f, 1.0f);
		}

		myIcon.alpha = 1.0f;
		myLabel.alpha = 1.0f;
		myTab.color = Color.white;
		
		if (opponentType == ChallengeOpponentType.Friend) {
			subHeader.text = "Friends you can challenge today";
		} else {
			subHeader.text = "Select player to challenge!";
		}
	}
}
