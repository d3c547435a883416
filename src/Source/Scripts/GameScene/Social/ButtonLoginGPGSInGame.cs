/*
 * An in-game Google Play Games sign-in button for a leaderboard panel. OnClick logs an analytics
 * event and starts authentication. While the button is enabled it listens for GPGManager's success
 * and failure events. On success it stores and saves the player id and nickname, and registers the
 * id with GamesSDK when it is non-empty. It then refreshes the friends board when
 * isSocialLeaderboard is set, and the global board otherwise.
 */
using UnityEngine;

public class ButtonLoginGPGSInGame : MonoBehaviour {
	
	public bool isSocialLeaderboard;
	public LeaderboardFriends leaderboardFriends;
	public LeaderboardGlobal leaderboardGlobal;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OnClick() {
		login();
	}
	
	private void login() {
		AnalyticsManager.Instance.LogEvent("login_start_gpgs");
		PlayGameServices.authenticate();
	}


	/// <summary>
	/// Because the handlers are attached only while enabled, a disabled button does not react to
	/// the result of an authentication it started.
	/// </summary>
	public void OnEnable() {
		GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent += authenticationFailedEvent;
	}
	
	public void OnDisable() {
		GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
	}

	void authenticationSucceededEvent(string param) {
		AnalyticsManager.Instance.LogEvent("login_end_gpgs");

		PlayerDataManager pdm = PlayerDataManager.Instance;
		
		// The id is saved before the empty check, so an empty result is still stored and
		// persisted.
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

		if (isSocialLeaderboard) {
			leaderboardFriends.refresh(true);
		} else {
			leaderboardGlobal.refresh();
		}
	}
	
	void authenticationFailedEvent(string error) {
		GameHelper.LogError("GPGS Login Error: "+error);
		DialogManager.Instance.showMessage("Login error", "Oops! Login was unsuccessful. Check your network connection and try again later!");
	}
}
