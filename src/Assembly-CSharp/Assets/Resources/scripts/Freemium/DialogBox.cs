/*
 * Base NGUI dialog that writes a title and body into two labels, resizes a background sprite to
 * fit them, and places the button container under it. Subclasses override updateInfo with their
 * own layout and override the sound hooks; Start lays the box out once from the title and body
 * fields.
 */
using UnityEngine;

public class DialogBox : MonoBehaviour {

	public string title;
	public string body;
	public UILabel titleLabel;
	public UILabel bodyLabel;
	public UISprite background;
	public Transform contentContainer;
	public Transform buttonContainer;
	public DialogButton[] button;
	public float bodyVerticalPadding = 20f;
	public float backgroundYScaleFactor = 1.0f;
	public float titleHeight;
	public float bodyHeight;
	public float buttonsHeight;
	public float titleYOffset;
	public float buttonsYOffset;

	protected AudioSource audioSource;

	void Start () {
		updateInfo(title, body);
	}
	
	void Update () {
		
	}
	
	/// <summary>
	/// Heights are read from the labels after their text is set, so the text must be assigned
	/// first. With body 100, title 40 and padding 20, the background is 240 high and the title sits
	/// 80 above the body's center.
	/// </summary>
	public virtual void updateInfo (string titleStr, string bodyStr) {
		titleLabel.text = titleStr;
		bodyLabel.text = bodyStr;
		
		bodyHeight = bodyLabel.localSize.y;
		titleHeight = titleLabel.localSize.y;
		
		background.height = (int)(bodyHeight + titleHeight + bodyVerticalPadding * 5);
		
		Vector3 titlePosition = titleLabel.transform.localPosition;
		titlePosition.y = bodyLabel.transform.localPosition.y + (bodyHeight * 0.5f) + (titleHeight * 0.5f) + (bodyVerticalPadding * 0.5f);
		titleLabel.transform.localPosition = titlePosition;
		
		Bounds contentContainerBounds = NGUIMath.CalculateRelativeWidgetBounds(buttonContainer);		
		Vector3 contentContainerSize = Vector3.Scale(contentContainerBounds.size, buttonContainer.localScale);
		buttonsHeight = contentContainerSize.y;
		Vector3 contentContainerPos = buttonContainer.localPosition;
		// Drops the buttons a quarter of their scaled height below the background's bottom edge,
		// so this step must come after the background height is set.
		contentContainerPos.y = background.transform.localPosition.y - (background.height * 0.5f) - (buttonsHeight * 0.25f);
		buttonContainer.gameObject.transform.localPosition = contentContainerPos;
	}
	
	public virtual void playSoundEffect () {
		
	}
	
	public virtual void stopSoundEffect () {
		
	}
	
}
