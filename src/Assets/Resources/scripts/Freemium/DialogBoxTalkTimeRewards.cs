/*
 * Talk time reward dialog. setInfo shows the talk time shop icon at a fixed 151 by 151 size and
 * lays out the caller's title and body with the icon between them. The background centers on the
 * content bounds and the button container hangs below it; no sound plays and no player data
 * changes.
 */
using UnityEngine;

public class DialogBoxTalkTimeRewards : DialogBox {
	
	public UISprite icon;
	public float iconHeight;
	public float iconYOffset;
	public float bodyYOffset;
	
	void Start () {
		
	}
	
	void Update () {
	
	}
	
	public void setInfo(string title, string body) {
		icon.spriteName = "SHOP_ICON_TALKTIME";

		// Uses a fixed size instead of MakePixelPerfect, so iconHeight in updateInfo derives from
		// 151 whatever the sprite's native size.
		icon.width = 151;
		icon.height = 151;

		updateInfo(title, body);
	}
	
	public override void updateInfo (string titleStr, string bodyStr) {
		titleLabel.text = titleStr;
		bodyLabel.text = bodyStr;
		
		bodyHeight = bodyLabel.localSize.y;
		iconHeight = icon.localSize.y;
		titleHeight = titleLabel.localSize.y;
		
		// At scale 1, with body 100, icon 151, title 40 and padding 20, the background is 371
		// high, the icon center sits at the body center plus 145.5 and the title at plus 261.
		background.height = (int)(bodyHeight + titleHeight + iconHeight + (bodyVerticalPadding*4));
		
		Vector3 iconPosition = icon.transform.localPosition;
		iconPosition.y = bodyLabel.transform.localPosition.y + (bodyHeight * 0.5f) + (iconHeight * 0.5f) + bodyVerticalPadding;
		icon.transform.localPosition = iconPosition;
		
		Vector3 titlePosition = titleLabel.transform.localPosition;
		titlePosition.y = bodyLabel.transform.localPosition.y + (bodyHeight * 0.5f) + iconHeight + (titleHeight * 0.5f) + bodyVerticalPadding + bodyVerticalPadding;
		titleLabel.transform.localPosition = titlePosition;
		
		Bounds contentContainerBounds = NGUIMath.CalculateRelativeWidgetBounds(contentContainer);		
		Vector3 backgroundPosition = background.transform.localPosition;
		backgroundPosition.y = contentContainerBounds.center.y;
		background.transform.localPosition = backgroundPosition;
		
		Bounds contentContainerBounds2 = NGUIMath.CalculateRelativeWidgetBounds(buttonContainer);		
		Vector3 contentContainerSize = Vector3.Scale(contentContainerBounds2.size, buttonContainer.localScale);
		buttonsHeight = contentContainerSize.y;
		Vector3 contentContainerPos = buttonContainer.localPosition;
		contentContainerPos.y = background.transform.localPosition.y - (background.height * 0.5f) - (buttonsHeight * 0.25f);
		buttonContainer.gameObject.transform.localPosition = contentContainerPos;
	}
	
}
