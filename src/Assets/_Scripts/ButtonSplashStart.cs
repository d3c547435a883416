/*
 * Splash start button that first authenticates with Google Play Games, then continues with the
 * inherited ButtonGoToScene click whether login succeeds or fails. On success it stores the
 * player's id and nickname, saves them, and links the id to the games SDK when a PluginHandler
 * login is active. Its scene choice sends players whose ftueTracker is zero or less to
 * sceneForNewPlayer.
 */
using UnityEngine;

public class ButtonSplashStart : ButtonGoToScene {
	
	public string sceneForNewPlayer;

	/// <summary>
	/// These subscriptions are paired with the removals in OnDisable, so a disabled or destroyed
	/// button stops receiving authentication events.
	/// </summary>
	protected void OnEnable()
	{
		GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent += authenticationFailedEvent;
	}
	
	protected void OnDisable()
	{
		GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
	}

	// Start with google play authentication first
	public override void OnClick() {

		AnalyticsManager.Instance.LogEvent("login_start_gpgs");

		PlayGameServices.authenticate();
	}

	// Go to scene depending on player progress
	protected override void goToScene() {
	
		if(PlayerDataManager.Instance.playerData.ftueTracker <= 0){
			Application.LoadLevel(sceneForNewPlayer);
		}else{
			Application.LoadLevel(scene);
		}

	}

	private void authenticationSucceededEvent(string param)
	{
		AnalyticsManager.Instance.LogEvent("login_end_gpgs");

		PlayerDataManager pdm = PlayerDataManager.Instance;

		pdm.playerData.googleId = param;
		GPGPlayerInfo playerInfo = PlayGameServices.getLocalPlayerInfo();
		if (playerInfo != null)
		{
			pdm.playerData.accountNickname = playerInfo.name;
		}
		pdm.savePlayerData();

		GameHelper.Log(" SplashStart.authenticationSucceededEvent. User's G+ Id is: " + param);

		if (!string.IsNullOrEmpty(pdm.playerData.googleId) && PluginHandler.Instance.isLoggedIn)
		{
			// link the Google id to the games SDK account
			GamesSDKNamespace.GamesSDK.registerGPlusId(pdm.playerData.googleId);
		}

		base.OnClick();
	}

	private void authenticationFailedEvent(string error)
	{
		GameHelper.LogError("GPGS Login Error: "+error);
		base.OnClick();
	}
}
