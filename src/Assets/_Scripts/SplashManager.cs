/*
 * Runs the splash scene's startup: it loads player data, starts the ad and store plugins, defines
 * remote-tunable Leanplum variables, updates session statistics and logs the first-install
 * referrer. The start button stays hidden until the chain initLeanPlum, onLeanplumStarted,
 * autoBSBLogin, onBSBLoginComplete reaches its end. That chain waits for Leanplum to start, or
 * runs at once when the variables were already defined earlier in the process. Load time is
 * measured from Awake and flagged in analytics when it reaches 5 seconds.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LeanplumSDK;

public class SplashManager : MonoBehaviour {

	public GameObject startButton;
	public GameObject phoneLoginModal;
	public UILabel phoneLoginDescription;
	public GameObject phoneLoginGlobal;
	public GameObject phoneLoginIndia;

	private bool isLeanplumAction = false;
	
	PlayerDataManager pdm;
	/// <summary>
	/// Real time at Awake, used as the baseline for the 5-second slow-load check in
	/// onBSBLoginComplete.
	/// </summary>
	float timeSinceSceneStartup;
	
	void Awake () {
		timeSinceSceneStartup = Time.realtimeSinceStartup;
	}
	
	void Start () {
		// Hidden here and shown only by onBSBLoginComplete, so the player cannot start before
		// loading finishes.
		startButton.SetActive(false);
		
		//Load all progress data from storage
		pdm = PlayerDataManager.Instance;
		// pdm must be set before initLeanPlum and autoBSBLogin run, because both read it.
		pdm.getPlayerData();
		
		initPlugins();
		initLeanPlum();

		AnalyticsManager.Instance.LogEvent("loading_start");
		
		Holoville.HOTween.HOTween.Init(true,true,true);
		TextureBogusExtensions.Init();
		
		//Running all this time-sensitive code here instead of OnApplicationQuit
		//because Unity calls OnApplicationQuit illogically/too frequently.
		GameHelper.Instance.Update();
		GameHelper.Instance.updateUniqueSessionsByDay(-1);
		GameHelper.Instance.checkLongAbsenceReturnee();
		GameHelper.Instance.updateBSBLogStats();

		GameHelper.Instance.getNotification();
		// Counted and saved on each run of this scene's Start.
		pdm.playerData.totalLifeTimePlaySession++;
		pdm.savePlayerData();

		// Runs only until the flag is cleared and saved below, so the referrer is reported once
		// per install.
		if(pdm.playerData.isNewInstallCheckpoint1){
			AnalyticsManager.Instance.LogEvent("app_open_first");

			//get the install attribution data
			string adrefString = AdRefPlugin.getInstallReferrer();
		
			// A missing or empty referrer, and a referrer with no utm_source value, both become
			// "organic"; for "utm_source=abc&utm_medium=x" the event is "install_referrer (abc)".
			if(adrefString == null || string.Compare(adrefString,String.Empty)==0){
				adrefString = "organic";
			}else{
				//adrefstring can be something like this:
				//"utm_source=ADCOLONY&utm_medium=REFERRAL&utm_campaign=ADCOLONY_REFERRAL"
				string tempString = getUTMSource(adrefString);
				if(string.Compare(tempString,String.Empty)==0) {
					tempString = "organic";
				}
				adrefString = tempString;
			}
			AnalyticsManager.Instance.LogEvent("install_referrer ("+adrefString+")");
			pdm.playerData.isNewInstallCheckpoint1 = false;
			pdm.savePlayerData();
		}

        TournamentChecker.Instance.updateInfo(true); //First one to fetch tournament from GSDK
	}
	
	void Update () {
	
	}
	
	//======================================================
	//init plugins
	
	
	
	private void initLeanPlum() {
		// The guard stops the variables being defined twice, and Leanplum being started again,
		// when this scene loads a second time in one process; in that case the start callback is
		// invoked directly.
		if(!pdm.tempIsLeanplumVariablesInitialized){
			// Each Define registers a variable with its default value, and code elsewhere reads
			// the live value through .Value, as TtrRewardsManager does with lpShowTTR.
			pdm.lpCurrentVersion = Var<string>.Define("Current App Version", "1.0");
			pdm.lpShowTTR 		 = Var<bool>.Define("Show TTR Offerwall",false);//false
			pdm.lpShowChartboost = Var<bool>.Define("Show Chartboost",false);//false
			
			pdm.lpGameRewardCoinFactor = Var<float>.Define("Coin Earnings Factor", 500f);
			pdm.lpGameRewardCoinCap = Var<float>.Define("Coin Earning Cap", 2500f);
			
			pdm.lpBoosterPricingTime = Var<int>.Define("Price - Time Booster", 800);		//800
			pdm.lpBoosterPricingGem = Var<int>.Define("Price - Gem Booster", 1000);			//1000
			pdm.lpBoosterPricingCombo = Var<int>.Define("Price - Combo Booster", 1200);			//1200
			pdm.lpBoosterPricingHeadstart = Var<int>.Define("Price - Head Start Booster", 800);		//800
			pdm.lpBoosterPricingFinalSurge = Var<int>.Define("Price - Final Surge Booster", 500);	//500
			pdm.lpBoosterPricingTemplesBlessing = Var<int>.Define("Price - Temple's Blessing Booster", 500);	//500

			pdm.lpTournamentRewardClaimInfoString = Var<string>.Define("Tournament Reward Info Message", "Claim your rewards once the Weekly Tournament ends every Sunday! Go make your mark on the Leaderboards!");
			pdm.lpShowTournamentRewardClaimInfo = Var<bool>.Define("Show Tournament Reward Info", true);
			
			pdm.lpDialogTTRPopupString = Var<string>.Define("TTR popup message", "Earn rewards by inviting friends to Magic Temple!");
			
			pdm.lpFriendActiveBonusRankingsInfoString = Var<string>.Define("FAB Info (Rankings)","<friendcount>/<maxfriendcount> Active Friends<n>Score and Gold <h>+<percentage_val>%</h>");
			
			pdm.lpChallengesOnlyAllowSendingToUniqueIds = Var<bool>.Define("Challenges Send To Uniques", true); //clear -> friends only
			pdm.lpChallengeLimitPerResetCycle = Var<int>.Define("Challenge Limit Per Reset Cycle", 5);
			
			pdm.lpNotifHour24 = Var<Dictionary<String,String>>.Define("LocalNotifications.24Hours", new Dictionary<String,String>(){
				{"Title", "Shera misses you!"},
				{"Subtitle", "Come back and play Magic Temple!"},
				{"Ticker", "Shera misses you! Come back and play Magic Temple!"}
			});
			pdm.lpNotifHour72 = Var<Dictionary<String,String>>.Define("LocalNotifications.72Hours", new Dictionary<String,String>(){
				{"Title", "Shera misses you!"},
				{"Subtitle", "Come back and play Magic Temple!"},
				{"Ticker", "Shera misses you! Come back and play Magic Temple!"}
			});
			pdm.lpNotifTournamentStarted = Var<Dictionary<String,String>>.Define("LocalNotifications.NewTournament", new Dictionary<String,String>(){
				{"Title", "New Tournament Started!"},
				{"Subtitle", "Challenge in the new weekly leaderboards!"},
				{"Ticker", "New Tournament Started! Challenge in the new weekly leaderboards!"}
			});
			
			pdm.tempIsLeanplumVariablesInitialized = true;
		
			Leanplum.SetRegistrationModeInDevelopmentMode(Leanplum.RegistrationMode.REGISTER_MODE_LAZY);
			Leanplum.SetUpdateCheckingEnabledInDevelopmentMode(false);
			Leanplum.SetRealtimeUpdatesInDevelopmentModeEnabled(false);

			// Subscribed before Leanplum.Start() so the start notification reaches
			// onLeanplumStarted.
			Leanplum.Started += new Leanplum.StartHandler(onLeanplumStarted);
			

			// (iOS) Set the app version to the app store version. Usually XX.XX.
			if (!string.IsNullOrEmpty("1.0"))
			{
				Leanplum.SetAppVersion("1.0");
			}

			if (string.IsNullOrEmpty("YOUR_LEANPLUM_APP_ID") ||
			    string.IsNullOrEmpty("YOUR_LEANPLUM_PRODUCTION_KEY") ||
			    string.IsNullOrEmpty("YOUR_LEANPLUM_DEVELOPMENT_KEY"))
			{
				// Log this error regardless of whether debug mode is on or off
				// since if you deployed the init code incorrectly, you might
				// not see the error in the console.
				Debug.LogError("Please make sure to enter your "
						+ "AppID, Production Key, and Development Key "
						+ "in the Leanplum GameObject inspector before starting.");
			}
			
			// Debug builds use the development key set, release builds the production one.
			if (Debug.isDebugBuild)
			{
				// If debugging/simulating, use a development app ID and key.
				Leanplum.SetAppIdForDevelopmentMode("YOUR_LEANPLUM_APP_ID", "YOUR_LEANPLUM_DEVELOPMENT_KEY");
			}
			else
			{
				// Otherwise use a production app ID and key.
				Leanplum.SetAppIdForProductionMode("YOUR_LEANPLUM_APP_ID", "YOUR_LEANPLUM_PRODUCTION_KEY");
			}
			
			GameHelper.Log("Leanplum: Starting");

			Leanplum.Start();
		}else{
			onLeanplumStarted(true);
		}
	}

	/// <summary>
	/// The chain continues whatever isSuccess is, so a failed Leanplum start does not keep the
	/// start button hidden.
	/// </summary>
	private void onLeanplumStarted(bool isSuccess){
		GameHelper.Instance.getUserCountry(null);

		autoBSBLogin();
	}
	
	private void initPlugins() {
		//TJ init and initial delayed auto-run MUST happen on these EXACT sequence
		GameObject tjObj = new GameObject();
		tjObj.AddComponent<TapjoyPlugin>();
		TapjoyPlugin.EnableLogging(false);
		AdMediaManager.Instance.enableTapJoyListeners();
		
		CashShopManagerGooglePlay.Instance.startup();

		ChartboostAndroid.init("YOUR_CHARTBOOST_APP_ID","YOUR_CHARTBOOST_APP_SIGNATURE",true);
		AdMediaManager.Instance.enableChartBoostListeners();
		
		if (Application.platform == RuntimePlatform.Android) {
            AndroidJNI.AttachCurrentThread(); //solution for android java class can't be found issue
        }

        TapjoyPlugin.RequestTapjoyConnect("YOUR_TAPJOY_APP_ID", "YOUR_TAPJOY_SECRET_KEY");
	
		// Prefetches an interstitial for the default location once Chartboost has been initialised
		// above.
		ChartboostAndroid.cacheInterstitial(CBLocation.Default);
	}
	
	private void autoBSBLogin(){
		//send name early to help identify the player in the guest lobby
		GamesSDKNamespace.GamesSDK.setFirstName(pdm.playerData.accountNickname);

		// Completion is reported right after DelayedStart returns rather than from a callback, so
		// the start button appears as soon as this call finishes.
		PluginHandler.Instance.DelayedStart(null);
        onBSBLoginComplete(true);
	}
	
	private void onBSBLoginComplete(bool isSuccess){
		AnalyticsManager.Instance.LogEvent("loading_end");

		startButton.SetActive(true);

		// Example: Awake at 3.0 s and completion at 8.5 s gives 5.5, which is at least 5, so
		// tap_to_start_toolong is logged.
		float usedTime = Time.realtimeSinceStartup - timeSinceSceneStartup;

		if(usedTime >= 5){
			AnalyticsManager.Instance.LogEvent("tap_to_start_toolong");
		}
	}

	/// <summary>
	/// Returns the value of the first key=value pair whose key is exactly utm_source in an
	/// &amp;-separated string, or an empty string when none is found.
	/// "utm_medium=x&amp;utm_source=abc" gives "abc", and "utm_source=" gives an empty value.
	/// </summary>
	private string getUTMSource(string str){
		
		string[] tempStrArr = str.Split('&');
		
		for(int i=0; i<tempStrArr.Length; i++){
			string[] tempStrArr2 = tempStrArr[i].Split('=');
			// A part with no '=' splits into a single element and is skipped by the length test.
			if(tempStrArr2.Length >= 2 && string.Compare("utm_source",tempStrArr2[0])==0 && tempStrArr2[1]!=null){
				return tempStrArr2[1];
			}
		}
		return String.Empty;
	}
}
