/*
 * One row of a leaderboard with a profile picture. updateInfo stores the name, score and image URL
 * in public fields, fills whichever labels are assigned and loads the profile image. It also swaps
 * the rank number for a medal sprite when a medal name is given. When both a loader and a mage are
 * supplied, it loads that mage's mini portrait.
 */
using UnityEngine;

public class LeaderBoardEntryPicture : MonoBehaviour {
	public UILabel nameLabel;
	public UILabel scoreLabel;
	public UILabel positionLabel;
	public UISprite medalSprite;
	public NetworkImage networkImage;

	public string username;
	public int currScore;
	public string profileImgUrl;

	public MageLoaderGame mageLoader;

	public UIButton giftButton;

	// Use this for initialization
	void Start () { }
	
	// Update is called once per frame
	void Update () { }

	public void updateInfo(string userId, string usernameStr, int scoreCurr, string imageURL, string rankPos, bool alternateBackgroundColor =  false, string medalImage = null, GameMage mage = null) {
		username = usernameStr;
		// The score label is filled from this stored field, which equals scoreCurr.
		currScore = scoreCurr;
		profileImgUrl = imageURL;

		if (nameLabel != null) {
			nameLabel.text = usernameStr;
		}

		if (scoreLabel != null) {
			scoreLabel.text = currScore.ToString();
		}

		if (positionLabel != null) {
			positionLabel.text = rankPos;
		}

		if (networkImage != null) {
			networkImage.loadProfileImage(imageURL);
		}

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

		// Both the loader and the mage must be non-null. Otherwise any portrait loaded earlier
		// stays as it is.
		if (mageLoader != null && mage != null) {
			mageLoader.loadMage(mage);
			mageLoader.loadPortrait(MageLoaderGame.PortraitType.Mini);
		}
	}
}
