/*
 * A settings toggle for Google Play Games sign-in. A click signs out when SocialNetworkManager
 * reports a signed-in user, and starts authentication otherwise. updateLabel uses the same check
 * to show either the login or the logout object, and shows the player's name while signed in.
 * Authentication results arrive through GPGManager events, which are attached only while the
 * button is enabled.
 */
using UnityEngine;

public class ButtonSettingsGPGS : MonoBehaviour {
	public UILabel nameLabel;
	public GameObject loginObj;
	public GameObject logoutObj;

	void Start() {
		updateLabel();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	protected void OnEnable() {
		GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent += authenticationFailedEvent;
	}

	protected void OnDisable() {
		GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
	}

	void OnClick() {
		if (SocialNetworkManager.Instance.isGPGSignedIn()) {
			googleLogout();
		} else {
			googleLogin();
		}
	}

	/// <summary>
	/// nameLabel is written only when player info is available; otherwise it keeps its old text.
	/// </summary>
	public void updateLabel() {
		if (SocialNetworkManager.Instance.isGPGSignedIn()) {
			loginObj.SetActive(false);
			logoutObj.SetActive(true);
			
			GPGPlayerInfo playerInfo = PlayGameServices.getLocalPlayerInfo();
			if (playerInfo != null) {
				nameLabel.text = playerInfo.name;
			}
		}
		else {
			loginObj.SetActive(true);
			logoutObj.SetActive(false);
		}
	}
	
	/// <summary>
	/// Sign-out clears and saves the stored googleId and empties the cached active-friends list
	/// when it exists. It then shows a confirmation and updates the label.
	/// </summary>
	void googleLogout() {
		PlayGameServices.signOut();
		
		PlayerDataManager.Instance.playerData.googleId = null;
		PlayerDataManager.Instance.savePlayerData();
		if (PlayerDataManager.Instance.tempCurrentActiveFriends != null) {
			PlayerDataManager.Instance.tempCurrentActiveFriends.Clear();
		}
		DialogManager.Instance.showMessage("Google+", "You have been successfully logged out.");
		updateLabel();
	}
	
	void googleLogin() {
		AnalyticsManager.Instance.LogEvent("login_start_gpgs");
		PlayGameServices.authenticate();
	}

	/// <summary>
	/// Handles success the same way as the in-game login button, but finishes by updating this
	/// button's label instead of refreshing a leaderboard.
	/// </summary>
	void authenticationSucceededEvent(string param) {
		AnalyticsManager.Instance.LogEvent("login_end_gpgs");
		
		PlayerDataManager pdm = PlayerDataManager.Instance;

		pdm.playerData.googleId = param;
		GPGPlayerInfo playerInfo = PlayGameServices.getLocalPlayerInfo();
		if (playerInfo != null) {
			pdm.playerData.accountNickname = playerInfo.name;
		}

		pdm.savePlayerData();

		if (!string.IsNullOrEmpty(pdm.playerData.googleId)) {
			// Register Google Plus Id
			GamesSDKNamespace.GamesSDK.registerGPlusId(pdm.playerData.googleId);
		}

		updateLabel();
	}
	
	void authenticationFailedEvent(string error) {
		GameHelper.LogError("GPGS Login Error: "+error);
		DialogManager.Instance.showMessage("Login error", "Oops! Login was unsuccessful. Check your network connection and try again later!");
	}
}
