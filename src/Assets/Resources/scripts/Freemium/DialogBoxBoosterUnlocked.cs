/*
 * Booster-unlocked dialog. setInfo maps a shop item type to an icon sprite and a display name,
 * builds the congratulation text, and lays out the title, icon and body upward from the body
 * label, with a taller background than the other icon dialogs. The achievement sound plays at the
 * end of each layout and can be stopped through the stored AudioSource.
 */
using UnityEngine;

public class DialogBoxBoosterUnlocked : DialogBox {
	
	public UISprite icon;
	public float iconHeight;
	public float iconYOffset;
	public float bodyYOffset;
	
	void Start () {
		
	}
	
	void Update () {
	
	}
	
	public void setInfo(ShopItemType item) {
		string boosterName = string.Empty;

		// The sprite is cleared first, so any type not listed in the switch shows no icon and an
		// empty booster name in the body.
		icon.spriteName = string.Empty;

		switch(item) {
		case ShopItemType.TimeBooster:
			icon.spriteName = "booster_1";
			boosterName = "Time Booster";
			break;
		case ShopItemType.PowerupDurationBooster:
			icon.spriteName = "booster_2";
			boosterName = "Gem Booster";
			break;
		case ShopItemType.ComboWindowBooster:
			icon.spriteName = "booster_3";
			boosterName = "Combo Booster";
			break;
		case ShopItemType.HeadstartBooster:
			icon.spriteName = "booster_4";
			boosterName = "Head Start";
			break;
		case ShopItemType.HurrahBooster:
			icon.spriteName = "booster_5";
			boosterName = "Final Surge";
			break;
		case ShopItemType.FusionFrenzyBooster:
			icon.spriteName = "booster_6";
			boosterName = "Temple's Blessing";
			break;
		default:
			break;
		}
		icon.MakePixelPerfect();

		string titleStr = "Booster Unlocked!";
		// The name sits inside NGUI color markup: the [F7B346] tag opens it and [-] closes it.
		string bodyStr = "Congratulations!\nYou've unlocked [F7B346]" + boosterName + "[-].\nYou can now use it in your game!";
		
		updateInfo(titleStr, bodyStr);
		
	}
	
	public override void updateInfo (string titleStr, string bodyStr) {
		titleLabel.text = titleStr;
		bodyLabel.text = bodyStr;
		
		bodyHeight = bodyLabel.localSize.y;
		iconHeight = icon.localSize.y;
		titleHeight = titleLabel.localSize.y;
		
		// Padding is counted ten times here against four in the sibling dialogs. With body 100,
		// title 40, icon 60 and padding 20, the background is 400 high, the icon sits 90 and the
		// title 150 above the body's center, each step using half a padding.
		background.height = (int)(bodyHeight + titleHeight + iconHeight + (bodyVerticalPadding*10));
		
		Vector3 iconPosition = icon.transform.localPosition;
		iconPosition.y = bodyLabel.transform.localPosition.y + (bodyHeight * 0.5f) + (iconHeight * 0.5f) + (bodyVerticalPadding * 0.5f);
		icon.transform.localPosition = iconPosition;
		
		Vector3 titlePosition = titleLabel.transform.localPosition;
		titlePosition.y = bodyLabel.transform.localPosition.y + (bodyHeight * 0.5f) + iconHeight + (titleHeight * 0.5f) + (bodyVerticalPadding * 0.5f) + (bodyVerticalPadding * 0.5f);
		titleLabel.transform.localPosition = titlePosition;
		
		Bounds contentContainerBounds = NGUIMath.CalculateRelativeWidgetBounds(contentContainer);		
		Vector3 backgroundPosition = background.transform.localPosition;
		backgroundPosition.y = contentContainerBounds.center.y;
		background.transform.localPosition = backgroundPosition;
		
		// Measured after the background moves, since the button container is placed a quarter of
		// its height below the background's new bottom edge.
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
