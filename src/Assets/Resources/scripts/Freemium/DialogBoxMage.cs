/*
 * Dialog that loads a mage into its loader, shows the mage's normal sprite state, and then sets
 * the title and body text without any layout.
 */
using UnityEngine;

public class DialogBoxMage : DialogBox {
	
	public MageLoaderGame mageLoader;
	
	void Start () {
		
	}
	
	void Update() {
	
	}
	
	public void setInfo(GameMage mage, string title, string body) {
		mageLoader.loadMage(mage);
		mageLoader.loadSprite(MageLoaderGame.SpriteState.Normal);
		
		updateInfo(title, body);
	}
	
	public override void updateInfo (string titleStr, string bodyStr) {
		titleLabel.text = titleStr;
		bodyLabel.text = bodyStr;
	}
	
}
