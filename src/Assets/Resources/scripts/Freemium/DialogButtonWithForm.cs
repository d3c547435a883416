/*
 * Form submit button. OnClick requires every input to be non-blank and the trimmed nickname in the
 * first field to be at least 4 characters, showing a message and stopping otherwise. It then
 * stores the nickname, plus a phone number from the second field when there is one, and the store
 * callback presses the start button.
 */
using UnityEngine;

public class DialogButtonWithForm : MonoBehaviour {
	
	public GameObject parent;
	public ButtonSplashStart startButton;
	public UIInput[] inputField;
	protected string nickname;

	protected void Start () {
		
	}
	
	protected void Update () {
		
	}
	
	public void OnClick () {
		if(!isInputValid()) {
			DialogManager.Instance.showMessage("Sorry!", "Please fill up all fields in order to proceed!");
			return;
		}

		if(!isInputConforming()) {
			DialogManager.Instance.showMessage("Sorry!", "Your nickname has to be 4 characters or more.");
			return;
		}

		nickname = string.Copy(inputField[0].text.Trim());
		string phone = null;

		if(inputField.Length > 1) {
			phone = string.Copy(inputField[1].text.Trim());
		}
		SocialNetworkManager.Instance.storePhoneNumberInfo(phone, nickname, onStorePhoneNumber);
	}

	public bool isInputValid() {
		for(int i=0; i<inputField.Length; i++) {
			if(inputField[i].text == null || string.Compare(inputField[i].text.Trim(), string.Empty) == 0) {
				return false;
			}
		}
		return true;
	}

	public bool isInputConforming() {
		// Needs at least one field. "  abc " trims to 3 characters and fails.
		if(inputField[0].text.Trim().Length < 4) {
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Does the same steps whether isSuccess is true or false, and takes the first name from the
	/// saved player data.
	/// </summary>
	protected void onStorePhoneNumber(bool isSuccess) {
		GamesSDKNamespace.GamesSDK.setFirstName(PlayerDataManager.Instance.playerData.accountNickname);
		PluginHandler.Instance.DelayedStart(null);
		startButton.OnClick();
	}
	
}
