/*
 * Keeps one persistent ad helper object alive across scenes and ties ad SDK callbacks to player
 * data. A daily window stored in playerData caps how many more-apps clicks count as rewardable.
 * Each check first rolls the window forward once a full day has passed since its start, then
 * compares the counter to 20. Chartboost and Tapjoy events are received only between the matching
 * enable and disable calls, which add and remove the same handlers. A Tapjoy points-earned event
 * adds the points to the coin balance, saves, and asks the tagged balance display to animate.
 */
using UnityEngine;
using System;

public class AdMediaManager : MonoBehaviour
{
	private static AdMediaManager instance = null;
	public static AdMediaManager Instance {
		get {
			// Created on first access. AddComponent runs Awake at once while instance is still
			// null, so Awake keeps the new component instead of destroying it. DontDestroyOnLoad
			// keeps it through scene loads.
			if (instance == null) {
				GameObject adMediaManagerObj = new GameObject();
				instance = adMediaManagerObj.AddComponent<AdMediaManager>();
				adMediaManagerObj.name = "singleton_admediamanager";
				DontDestroyOnLoad(adMediaManagerObj);
			}
			return instance;
		}
	}

	void Awake() {
		// A second copy, such as one placed in a scene after the singleton exists, destroys its
		// whole GameObject and leaves the existing instance in place.
		if (instance) {
			Destroy(this.gameObject);
			return;
		}
		instance = this;
	}

	//To retrive singleton object
	public GameObject getGameObject() {
		return instance.gameObject;
	}

	/// <summary>
	/// Uses local clock time, so the daily window follows the device's time zone and clock
	/// settings.
	/// </summary>
	DateTime getNowTime() {
		return System.DateTime.Now;
	}

	void checkAdCycleDateTime() {
		// is the user's flag not set?
		if (DateTime.Compare(PlayerDataManager.Instance.playerData.dateTimeCurrentAdCycleStart, new System.DateTime(1901, 1, 1)) == 0) {
			PlayerDataManager.Instance.playerData.dateTimeCurrentAdCycleStart = getNowTime();
		}

		TimeSpan timeDiff = getNowTime().Subtract(PlayerDataManager.Instance.playerData.dateTimeCurrentAdCycleStart);
		// Resets once at least 24 hours have passed. A window started at 10:00 yesterday stays
		// open at 09:59 today (0.999 days) and resets at 10:00. The new window starts at now, not
		// at the old start plus one day.
		if (timeDiff.TotalDays >= 1) {
			// clear the counter and move the date forward
			PlayerDataManager.Instance.playerData.adsMoreAppsClickCount = 0;
			PlayerDataManager.Instance.playerData.dateTimeCurrentAdCycleStart = getNowTime();
		}
	}

	/// <summary>
	/// Rolls the window first, so a count of 20 from yesterday reads as 0 today. Within one window,
	/// a count of 19 returns true and 20 returns false.
	/// </summary>
	public bool isMoreAppsClicksToBeRewarded() {
		checkAdCycleDateTime();
		if(PlayerDataManager.Instance.playerData.adsMoreAppsClickCount < 20) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Only adds one; the window check and reset happen solely in isMoreAppsClicksToBeRewarded.
	/// </summary>
	public void incrementMoreAppsClickCount() {
		PlayerDataManager.Instance.playerData.adsMoreAppsClickCount++;
	}

	/************/
	/* ChartBoost */
	public bool isChartBoostMoreAppsLoaded {get; private set;}

	/// <summary>
	/// Each call adds every handler again, so two calls without a disable deliver each event twice.
	/// disableChartBoostListeners removes one subscription per handler, and removing a handler that
	/// isn't attached does nothing.
	/// </summary>
	public void enableChartBoostListeners() {
		ChartboostAndroidManager.didFailToCacheInterstitialEvent += onChartBoostFailToLoadInterstitialEvent;
		ChartboostAndroidManager.didCacheInterstitialEvent += onChartBoostCacheInterstitialEvent;
		ChartboostAndroidManager.didFinishInterstitialEvent += onChartBoostFinishInterstitialEvent;

		ChartboostAndroidManager.didFailToCacheMoreAppsEvent += onChartBoostFailToLoadMoreAppsEvent;
		ChartboostAndroidManager.didCacheMoreAppsEvent += onChartBoostCacheMoreAppsEvent;
		ChartboostAndroidManager.didFinishMoreAppsEvent += onChartBoostFinishMoreAppsEvent;
	}

	public void disableChartBoostListeners() {
		ChartboostAndroidManager.didFailToCacheInterstitialEvent -= onChartBoostFailToLoadInterstitialEvent;
		ChartboostAndroidManager.didCacheInterstitialEvent -= onChartBoostCacheInterstitialEvent;
		ChartboostAndroidManager.didFinishInterstitialEvent -= onChartBoostFinishInterstitialEvent;

		ChartboostAndroidManager.didFailToCacheMoreAppsEvent -= onChartBoostFailToLoadMoreAppsEvent;
		ChartboostAndroidManager.didCacheMoreAppsEvent -= onChartBoostCacheMoreAppsEvent;
		ChartboostAndroidManager.didFinishMoreAppsEvent -= onChartBoostFinishMoreAppsEvent;
	}

	void onChartBoostFailToLoadInterstitialEvent(CBLocation location) {
		GameHelper.Log("ChartBoost didFailToLoadInterstitialEvent: " + location.ToString());
	}

	void onChartBoostCacheInterstitialEvent(CBLocation location) {
		GameHelper.Log("ChartBoost didCacheInterstitialEvent: " + location);
	}

	void onChartBoostFinishInterstitialEvent(string reason) {
	}

	/// <summary>
	/// isChartBoostMoreAppsLoaded starts false and follows the latest more-apps cache result: true
	/// after a cache, false after a failure.
	/// </summary>
	void onChartBoostFailToLoadMoreAppsEvent() {
		GameHelper.Log("ChartBoost didFailToLoadMoreAppsEvent");
		isChartBoostMoreAppsLoaded = false;
	}

	void onChartBoostCacheMoreAppsEvent() {
		GameHelper.Log("ChartBoost didCacheMoreAppsEvent");
		isChartBoostMoreAppsLoaded = true;
	}

	void onChartBoostFinishMoreAppsEvent(string param) {
		GameHelper.Log("ChartBoost didFinishMoreAppsEvent: " + param);
	}



	/*********/
	/* TapJoy */
	public void enableTapJoyListeners() {
		// Listen for all TapjoyPlugin events
		TapjoyPlugin.connectCallSucceeded += onTapJoyConnectSuccess;
		// The same pairing rule as the Chartboost listeners applies here: disableTapJoyListeners
		// removes exactly this set of handlers.
		TapjoyPlugin.connectCallFailed += onTapJoyConnectFailed;
		TapjoyPlugin.getTapPointsSucceeded += onTapJoyGetPointsSucceeded;
		TapjoyPlugin.getTapPointsFailed += onTapJoyGetPointsFailed;
		TapjoyPlugin.spendTapPointsSucceeded += onTapJoySpendPointsSucceeded;
		TapjoyPlugin.spendTapPointsFailed += onTapJoySpendPointsFailed;
		TapjoyPlugin.awardTapPointsSucceeded += onTapJoyAwardPointsSucceeded;
		TapjoyPlugin.awardTapPointsFailed += onTapJoyAwardPointsFailed;
		TapjoyPlugin.tapPointsEarned += onTapJoyPointsEarned;
		TapjoyPlugin.showOffersFailed += onTapJoyShowOffersFailed;
		TapjoyPlugin.getFullScreenAdSucceeded += onTapJoyGetFullScreenAdSucceeded;
		TapjoyPlugin.getFullScreenAdFailed += onTapJoyGetFullScreenAdFailed;
		TapjoyPlugin.getDisplayAdSucceeded += onTapJoyGetDisplayAdSucceeded;
		TapjoyPlugin.getDisplayAdFailed += onTapJoyGetDisplayAdFailed;
		TapjoyPlugin.videoAdStarted += onTapJoyVideoAdStarted;
		TapjoyPlugin.videoAdFailed += onTapJoyVideoAdFailed;
		TapjoyPlugin.videoAdCompleted += onTapJoyVideoAdCompleted;
		TapjoyPlugin.viewOpened += onTapJoyViewOpened;
		TapjoyPlugin.viewClosed += onTapJoyViewClosed;
	}

	public void disableTapJoyListeners() {
		TapjoyPlugin.connectCallSucceeded -= onTapJoyConnectSuccess;
		TapjoyPlugin.connectCallFailed -= onTapJoyConnectFailed;
		TapjoyPlugin.getTapPointsSucceeded -= onTapJoyGetPointsSucceeded;
		TapjoyPlugin.getTapPointsFailed -= onTapJoyGetPointsFailed;
		TapjoyPlugin.spendTapPointsSucceeded -= onTapJoySpendPointsSucceeded;
		TapjoyPlugin.spendTapPointsFailed -= onTapJoySpendPointsFailed;
		TapjoyPlugin.awardTapPointsSucceeded -= onTapJoyAwardPointsSucceeded;
		TapjoyPlugin.awardTapPointsFailed -= onTapJoyAwardPointsFailed;
		TapjoyPlugin.tapPointsEarned -= onTapJoyPointsEarned;
		TapjoyPlugin.showOffersFailed -= onTapJoyShowOffersFailed;
		TapjoyPlugin.getFullScreenAdSucceeded -= onTapJoyGetFullScreenAdSucceeded;
		TapjoyPlugin.getFullScreenAdFailed -= onTapJoyGetFullScreenAdFailed;
		TapjoyPlugin.getDisplayAdSucceeded -= onTapJoyGetDisplayAdSucceeded;
		TapjoyPlugin.getDisplayAdFailed -= onTapJoyGetDisplayAdFailed;
		TapjoyPlugin.videoAdStarted -= onTapJoyVideoAdStarted;
		TapjoyPlugin.videoAdFailed -= onTapJoyVideoAdFailed;
		TapjoyPlugin.videoAdCompleted -= onTapJoyVideoAdCompleted;
		TapjoyPlugin.viewOpened -= onTapJoyViewOpened;
		TapjoyPlugin.viewClosed -= onTapJoyViewClosed;
	}

	public void onTapJoyVideoAdStarted() 
	{ 
	}

	public void onTapJoyVideoAdFailed()									 
	{
	}		  										 

	public void onTapJoyVideoAdCompleted()							   
	{
	}			

	public void onTapJoyViewOpened(TapjoyViewType viewType) 
	{
		// called when a view is opened, useful for pausing your game and muting audio
	}

	/// <summary>
	/// Requests the current point balance whenever an offer view closes.
	/// </summary>
	public void onTapJoyViewClosed(TapjoyViewType viewType) 
	{ 
		// called when view is closed
		TapjoyPlugin.GetTapPoints();
	}
			  
	public void onTapJoyGetFullScreenAdSucceeded()					 
	{}						 

	public void onTapJoyGetFullScreenAdFailed()						
	{}					

	public void onTapJoyGetDisplayAdSucceeded()						 
	{}

	public void onTapJoyGetDisplayAdFailed()						
	{}									

	public void onTapJoyConnectSuccess()								 
	{}				

	public void onTapJoyConnectFailed()
	{}

	private void onTapJoyGetPointsSucceeded(int points) 
	{
	}

	public void onTapJoyGetPointsFailed() 
	{
	}

	public void onTapJoySpendPointsSucceeded(int points) 
	{ 
	}

	public void onTapJoySpendPointsFailed() 
	{ 
		// "currency name" not found on Tapjoy server or other error
	}

	public void onTapJoyAwardPointsSucceeded()
	{
	}
	public void onTapJoyAwardPointsFailed()
	{
		// "currency name" not found on Tapjoy server or other error
	}

	/// <summary>
	/// Points from an offer go straight into the coin balance, which is saved before the display is
	/// refreshed. Points of 0 still show the dialog and save.
	/// </summary>
	public void onTapJoyPointsEarned( int points ) 
	{ 
		// award points!
		DialogManager.Instance.showMessage("Offer Completed", "You've earn " + points + " Volts!");
		PlayerDataManager.Instance.playerData.coins += points;
		PlayerDataManager.Instance.savePlayerData();	
		
		// The display lookup is optional. With no object tagged VoltsBalanceDisplay, or no
		// MenuBarVolts on it, the award stands and only the animation is skipped.
		try {
			GameObject VoltsDisplayObject = GameObject.FindGameObjectWithTag("VoltsBalanceDisplay");
			if (VoltsDisplayObject != null) {
				MenuBarVolts voltsDisplayScript = VoltsDisplayObject.GetComponent<MenuBarVolts>();
				if (voltsDisplayScript != null) {
					voltsDisplayScript.updateLabelAnimated(true);
				}
			}
		} catch (NullReferenceException) {
			Debug.Log("Top Bar Volts Label not found.");
		}
	}

	public void onTapJoyShowOffersFailed()
	{
		// the offerwall failed to appear without any internet connectivity issue.
	}


}
