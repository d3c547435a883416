/*
 * Starts a Google Play Games sign-in from the challenge selector and handles the result. OnClick
 * logs an analytics event and calls authenticate. The outcome arrives later through GPGManager
 * events, which the handlers receive only while this object is enabled. On success it stores the
 * player's id and nickname, saves, registers the id and switches the selector to the Friend panel.
 * On failure it logs the error and shows a dialog.
 */
using UnityEngine;

public class ButtonLoginGPGSChallengeSelector : MonoBehaviour {

	public ChallengesSelectorPanel challengeSelector;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	
	public void OnClick() {
		googleLogin();
	}
	
	
	private void googleLogin() {
		AnalyticsManager.Instance.LogEvent("login_start_gpgs");
		PlayGameServices.authenticate();
	}
	
	
	protected void OnEnable() {
		// Listens to all the PlayGameServices events.
		GPGManager.authenticationSucceededEvent 	+= authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent 		+= authenticationFailedEvent;
	}
	
	/// <summary>
	/// Unsubscribing keeps a disabled or destroyed button from receiving later sign-in results.
	/// </summary>
	protected void OnDisable() {
		// Remove all event handlers
		GPGManager.authenticationSucceededEvent 	-= authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent 		-= authenticationFailedEvent;
	}
	
	private void authenticationSucceededEvent(string param) {
		
		AnalyticsManager.Instance.LogEvent("login_end_gpgs");
		
		PlayerDataManager p = PlayerDataManager.Instance;
		
		p.playerData.googleId = param;
		GPGPlayerInfo playerInfo = PlayGameServices.getLocalPlayerInfo();
		if (playerInfo != null) {
			p.playerData.accountNickname = playerInfo.name;
		}
		p.savePlayerData();
		
		if (!string.IsNullOrEmpty(p.playerData.googleId)) {
			GamesSDKNamespace.GamesSDK.registerGPlusId(p.playerData.googleId);
		}

		// Now set it over.
		challengeSelector.setPanel(ChallengeOpponentType.Friend);
	}
	
	private void authenticationFailedEvent(string error) {
		GameHelper.LogError("GPGS Login Error: " + error);
		
		DialogManager.Instance.showMessage("Login error", "Oops! Login was unsuccessful. Check your network connection and try again later!");
	}
}
