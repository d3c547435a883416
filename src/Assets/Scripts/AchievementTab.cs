/*
 * Shows one achievement's tile: Awake caches from AchievementsManager whether it is unlocked, and
 * Start applies the matching look and fills the title and description labels.
 */
using UnityEngine;

public class AchievementTab : MonoBehaviour {

	public AchievementId achievement;
	public UISprite backgroundFrame;
	public UISprite iconSprite;
	public UISprite tickSprite;
	public UILabel headerLabel;
	public UILabel descriptionLabel;

	public bool isUnlocked;

	// Use this for initialization
	void Awake() {
		// Read in Awake so isUnlocked is set before any Start runs, since AchievementTracker
		// counts this field in its own Start.
		isUnlocked = AchievementsManager.Instance.checkStatus(achievement);
	}

	// Use this for initialization
	void Start () {
		updateStatus(isUnlocked);
		updateLabels();
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// True gives the unlocked look (tick on, full-colour icon, opaque frame). False keeps the same
	/// icon but tints it black at 0.21 alpha and fades the frame to 0.4.
	/// </summary>
	public void updateStatus(bool isVisible) {
		if (isVisible) {
			tickSprite.spriteName = "shopitem_selected";
			tickSprite.MakePixelPerfect();

			iconSprite.spriteName = AchievementsManager.getAchievementIcon(achievement);
			iconSprite.color = Color.white;
			iconSprite.MakePixelPerfect();

			backgroundFrame.alpha = 1f;
		}
		else {
			tickSprite.spriteName = "shopitem_selected_off";
			tickSprite.MakePixelPerfect();

			iconSprite.spriteName = AchievementsManager.getAchievementIcon(achievement);
			iconSprite.color = new Color(0f, 0f, 0f, 0.21f);
			iconSprite.MakePixelPerfect();

			backgroundFrame.alpha = 0.4f;
		}
	}

	public void updateLabels() {
		headerLabel.text = AchievementsManager.getAchievementTitle(achievement);
		descriptionLabel.text = AchievementsManager.getAchievementDescription(achievement);
	}
}
