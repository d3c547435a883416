/*
 * Achievement-unlocked dialog. setInfo looks up the achievement's reward, icon and title, credits
 * the reward to the player's coins, and lays out the title, icon and body stacked upward from the
 * body label. Each layout ends by playing the achievement sound, and the returned AudioSource is
 * kept so stopSoundEffect can cut it off.
 */
using UnityEngine;

public class DialogBoxAchievement : DialogBox {
	
	public UISprite icon;
	public float iconHeight;
	public float iconYOffset;
	public float bodyYOffset;
	
	void Start () {
		
	}
	
	void Update () {
	
	}
	
	public void setInfo(AchievementId aId) {
		int reward = AchievementsManager.getAchievementReward(aId);
		
		icon.spriteName = AchievementsManager.getAchievementIcon(aId);
		// MakePixelPerfect runs before updateInfo so the icon height read there matches the new
		// sprite.
		icon.MakePixelPerfect();

		string titleStr = "Achievement Unlocked!";
		string bodyStr = "Congratulations!\nYou've unlocked the achievement\n[F7B346]"+AchievementsManager.getAchievementTitle(aId)+"[-]\n\nYou've been awarded [F7B346]"+reward+" coins[-]!";

		// Apply rewards
		PlayerDataManager.Instance.playerData.coins += reward;
		// Refreshes the wallet after the coins change. The credit happens on every setInfo call,
		// so a second call for the same achievement pays again.
		GameHelper.Instance.updateCoinWalletOnMenuBar();

		updateInfo(titleStr, bodyStr);
		
	}
	
	public override void updateInfo (string titleStr, string bodyStr) {
		titleLabel.text = titleStr;
		bodyLabel.text = bodyStr;
		
		bodyHeight = bodyLabel.localSize.y;
		iconHeight = icon.localSize.y;
		titleHeight = titleLabel.localSize.y;
		
		// Example with body 100, title 40, icon 60 and padding 20: the background is 280 high, the
		// icon center is 100 above the body's center and the title center is 170 above it.
		background.height = (int)(bodyHeight + titleHeight + iconHeight + (bodyVerticalPadding*4));
		
		Vector3 iconPosition = icon.transform.localPosition;
		iconPosition.y = bodyLabel.transform.localPosition.y + (bodyHeight * 0.5f) + (iconHeight * 0.5f) + bodyVerticalPadding;
		icon.transform.localPosition = iconPosition;
		
		Vector3 titlePosition = titleLabel.transform.localPosition;
		titlePosition.y = bodyLabel.transform.localPosition.y + (bodyHeight * 0.5f) + iconHeight + (titleHeight * 0.5f) + bodyVerticalPadding + bodyVerticalPadding;
		titleLabel.transform.localPosition = titlePosition;
		
		Bounds contentContainerBounds = NGUIMath.CalculateRelativeWidgetBounds(contentContainer);		
		Vector3 backgroundPosition = background.transform.localPosition;
		// The background is centered on contentContainer's bounds, which are measured after the
		// moves above.
		backgroundPosition.y = contentContainerBounds.center.y;
		background.transform.localPosition = backgroundPosition;
		
		Bounds contentContainerBounds2 = NGUIMath.CalculateRelativeWidgetBounds(buttonContainer);		
		Vector3 contentContainerSize = Vector3.Scale(contentContainerBounds2.size, buttonContainer.localScale);
		buttonsHeight = contentContainerSize.y;
		Vector3 contentContainerPos = buttonContainer.localPosition;
		contentContainerPos.y = background.transform.localPosition.y - (background.height * 0.5f) - (buttonsHeight * 0.25f);
		buttonContainer.gameObject.transform.localPosition = contentContainerPos;
		
		playSoundEffect();
		
	}
	
	public override void playSoundEffect () {
		audioSource = AudioManager.playOneShot(AudioManager.Instance.getAudioBank().achievementUnlocked);
	}
	
	public override void stopSoundEffect () {
		if(audioSource != null) {
			audioSource.Stop();
		}
	}
	
}
