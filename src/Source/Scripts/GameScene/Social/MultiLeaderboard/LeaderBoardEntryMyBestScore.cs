/*
 * One row of the personal-best leaderboard. Every label and the medal sprite are optional, and
 * updateInfo skips any that are unassigned.
 */
using UnityEngine;

public class LeaderBoardEntryMyBestScore : MonoBehaviour {
	public UILabel scoreLabel;
	public UILabel comboLabel;
	public UILabel timeLabel;
	public UILabel positionLabel;

	public UISprite medalSprite;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void updateInfo(int currScore, int combo, string timePlayed, string rankPos, bool alternateBackgroundColor =  false, string medalImage = null) {
		if (scoreLabel != null) {
			scoreLabel.text = currScore.ToString();
		}

		if (comboLabel != null) {
			comboLabel.text = combo.ToString();
		}

		if (timeLabel != null) {
			timeLabel.text = timePlayed;
		}

		if (positionLabel != null) {
			positionLabel.text = rankPos;
		}

		// A medal name replaces the rank number: the medal sprite is shown and the position label
		// is hidden. With a null medal name, the sprite is hidden and the rank number is shown.
		if (medalImage != null) {
			if (medalSprite != null) {
				medalSprite.spriteName = medalImage;
				medalSprite.MakePixelPerfect();
				medalSprite.gameObject.SetActive(true);
			}
			if (positionLabel != null) {
				positionLabel.gameObject.SetActive(false);
			}
		}
		else {
			if (medalSprite != null) {
				medalSprite.gameObject.SetActive(false);
			}
			if (positionLabel != null) {
				positionLabel.gameObject.SetActive(true);
			}
		}
	}
}
