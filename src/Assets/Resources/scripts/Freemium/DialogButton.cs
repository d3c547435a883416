/*
 * Dialog button that shows its text in upper case and, on click, passes its index and the
 * unchanged text to callback if one is set.
 */
using UnityEngine;

public class DialogButton : MonoBehaviour {
	
	public DialogBox parent;
	public string buttonText;
	public onDialogButtonClick callback;
	public UILabel buttonLabel;
	public UISprite buttonBackground;
	public int buttonIndex = 1;

	void Start () {
		buttonLabel.text = buttonText.ToUpper();
	}
	
	void Update () {
		
	}
	
	public void OnClick () {
		if(callback != null) {
			callback(buttonIndex, buttonText);
		}
	}
	
}
