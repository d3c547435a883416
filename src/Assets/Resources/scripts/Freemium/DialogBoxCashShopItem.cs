/*
 * Shop item dialog. setInfo picks an icon, a title and a description for one of two cash shop item
 * types, sizes the icon to its sprite, and lays out the title, icon and body upward from the body
 * label. Unlike the reward dialogs it plays no sound and changes no player data.
 */
using UnityEngine;

public class DialogBoxCashShopItem : DialogBox {
	
	public UISprite icon;
	public float iconHeight;
	public float iconYOffset;
	public float bodyYOffset;
	
	void Start () {
		
	}
	
	void Update () {
	
	}
	
	public void setInfo(CashShopSKU.CashShopItemType cId) {
		string itemTitle = string.Empty;
		string body = string.Empty;

		// Only two types are handled. For any other type the icon keeps its previous sprite and
		// the title and body stay empty.
		switch (cId) {
		case CashShopSKU.CashShopItemType.VoltBooster1:
			icon.spriteName = "SHOP_ICON_x3";
			itemTitle = "Coin Booster";
			body = "The Coin Booster gives you "+3+" times more Coins earned from games!";
			break;
		case CashShopSKU.CashShopItemType.DailyVoltsDispatcher:
			icon.spriteName = "SHOP_ICON_BOX";
			itemTitle = "Endless Coin Pot";
			body = "The Endless Coin Pot grants "+10000+" Coins daily! No more worries of not enough coins - forever!";
			break;
		}

		// Runs before updateInfo so the icon's height is read from the newly chosen sprite.
		icon.MakePixelPerfect();
		
		updateInfo(itemTitle, body);
	}
	
	public override void updateInfo (string titleStr, string bodyStr) {
		titleLabel.text = titleStr;
		bodyLabel.text = bodyStr;
		
		bodyHeight = bodyLabel.localSize.y;
		iconHeight = icon.localSize.y;
		titleHeight = titleLabel.localSize.y;
		
		// With body 100, title 40, icon 60 and padding 20, the background is 280 high; the icon
		// centers 100 and the title 170 above the body's center.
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
		
		// Runs last because it reads the background's new height and position.
		Bounds contentContainerBounds2 = NGUIMath.CalculateRelativeWidgetBounds(buttonContainer);		
		Vector3 contentContainerSize = Vector3.Scale(contentContainerBounds2.size, buttonContainer.localScale);
		buttonsHeight = contentContainerSize.y;
		Vector3 contentContainerPos = buttonContainer.localPosition;
		contentContainerPos.y = background.transform.localPosition.y - (background.height * 0.5f) - (buttonsHeight * 0.25f);
		buttonContainer.gameObject.transform.localPosition = contentContainerPos;
	}
	
}
