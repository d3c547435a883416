/*
 * Runs as a single GameObject that survives scene loads and collects cross-scene behaviour:
 * back-key navigation, app pause and resume bookkeeping, local reminder notifications, timed modal
 * gating, analytics events, connectivity checks, prefab spawning and floating-text tweens. Most
 * methods read or change the shared PlayerDataManager.Instance.playerData and persist it with
 * savePlayerData. Navigation first stores a target in goToSceneName, then starts a fade whose
 * completion callback, goToScene, loads that scene. On pause, the code stamps the current time and
 * schedules reminders. On resume, it uses that stamp to shorten the tournament countdown and
 * update the session records that updateBSBLogStats reports.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.IO;
using GamesSDKNamespace;
using Newtonsoft.Json;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System.Net;
using LeanplumSDK;

public class GameHelper : MonoBehaviour 
{	
	/// <summary>
	/// Holds the scene that goToScene loads when the current fade finishes. Each navigation path
	/// writes it just before starting its fade, so a second fade started before the first completes
	/// replaces the target.
	/// </summary>
	private string goToSceneName;
	/// <summary>
	/// Becomes true on the first getNotification call, so InvokeRepeating is scheduled only once
	/// for this component.
	/// </summary>
	private bool isNotificationRepeatedSet = false;
	/// <summary>
	/// Holds the pending callbacks from getUserCountry, null ones included.
	/// onGetUserCountryComplete takes and removes the last entry each time, so entries are consumed
	/// in the reverse order from how they were added.
	/// </summary>
	private List<Action<string>> onGetUserCountryCompleteCallback = new List<Action<string>>();
	
    private static GameHelper instance = null;
    /// <summary>
    /// Creates the helper on first access, so callers never see null. The new object is kept across
    /// Application.LoadLevel calls, which lets its Update keep handling the back key in every
    /// scene.
    /// </summary>
    public static GameHelper Instance
    {
        get 
		{
	        // Create it if it's not instantiated
	        if( instance == null )
	        {
	            GameObject obj = new GameObject();
	            // On an active GameObject, AddComponent runs Awake right away. Awake finds
	            // instance null and assigns it, and this line then stores the same component
	            // again.
	            instance = obj.AddComponent<GameHelper>();
	            instance.name = "singleton_gamehelper";
	            DontDestroyOnLoad(obj);
	        }
	       	return instance;	
		}
    }
	
	/// <summary>
	/// A second GameHelper, for example one placed in a scene, destroys its whole GameObject when a
	/// live instance already exists, so the first one stays authoritative. Unity's bool conversion
	/// also treats a destroyed instance as absent.
	/// </summary>
	void Awake()
	{
		if (instance) 
		{
	        Destroy( gameObject );
	        return;
	    }
	    instance = this;
	}
	
	public void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// move the code to a new function
			// that is called by both escape key
			// and back hw button
			backButtonResolver();
		}
	}
	
	/// <summary>
	/// An open dialog takes priority, and one press closes only the topmost dialog. Otherwise the
	/// loaded scene name picks a parent scene. Scenes not listed here ignore the press.
	/// </summary>
	private void backButtonResolver()
	{
		if (DialogManager.Instance.getDialogCount()>0)
		{
			DialogManager.Instance.closeTopMostDialog();
		}
		else
		{
			if (string.Compare(Application.loadedLevelName,"cashshop") == 0)
			{
				// Every branch that navigates follows the same two steps: set goToSceneName, then
				// start a half-second fade to black whose end callback, goToScene, loads the
				// chosen scene.
				goToSceneName = "upgrades";
				CameraFade.StartAlphaFade(Color.black, false, 0.5f, 0f, goToScene);
			}
			else if (string.Compare(Application.loadedLevelName,"achievements") == 0)
			{
				goToSceneName = "upgrades";
				CameraFade.StartAlphaFade(Color.black, false, 0.5f, 0f, goToScene);
			}
			else if (string.Compare(Application.loadedLevelName,"results") == 0)
			{
				// In results, if the challenge opponent selector is visible, the press only hides
				// it and the scene stays.
				if (backResolveResults())
				{
					goToSceneName = "upgrades";
					CameraFade.StartAlphaFade(Color.black, false, 0.5f, 0f, goToScene);
				}
			}
			else if (string.Compare(Application.loadedLevelName,"settings") == 0)
			{
				goToSceneName = "upgrades";
				CameraFade.StartAlphaFade(Color.black, false, 0.5f, 0f, goToScene);
			}
			else if (string.Compare(Application.loadedLevelName,"mage_selection") == 0)
			{
				// When this flag is set, it is cleared before going back to upgrades_challenge. A
				// later visit without the flag returns to upgrades instead.
				if (PlayerDataManager.Instance.isChallengeModeMageSelectTrigger)
				{
					PlayerDataManager.Instance.isChallengeModeMageSelectTrigger = false;
					goToSceneName = "upgrades_challenge";
				}
				else
				{
					goToSceneName = "upgrades";
				}
				CameraFade.StartAlphaFade(Color.black, false, 0.5f, 0f, goToScene);
			}
			else if (string.Compare(Application.loadedLevelName,"credits") == 0)
			{
				goToSceneName = "settings";
				CameraFade.StartAlphaFade(Color.black, false, 0.5f, 0f, goToScene);
			}
			else if (string.Compare(Application.loadedLevelName,"upgrades_challenge") == 0)
			{
				goToSceneName = "challenges";
				CameraFade.StartAlphaFade(Color.black, false, 0.5f, 0f, goToScene);
			}
			else if (string.Compare(Application.loadedLevelName,"upgrades") == 0 || 
				string.Compare(Application.loadedLevelName,"challenges") == 0)
			{
				// Both upgrades and challenges step back to rankings. Repeated presses then go
				// rankings to splash, and splash asks whether to quit.
				goToSceneName = "rankings";
				CameraFade.StartAlphaFade(Color.black, false, 0.5f, 0f, goToScene);
			}
			else if (string.Compare(Application.loadedLevelName,"rankings") == 0)
			{
				goToSceneName = "splash";
				CameraFade.StartAlphaFade(Color.black, false, 0.5f, 0f, goToScene);
			}
			else if (string.Compare(Application.loadedLevelName,"splash") == 0)
			{
				// pop up quit confirm
				DialogManager.Instance.showMessageDualButtons("Exit","Are you sure you want to quit?","No","Yes", onQuitDialogClick);
			}
			else if(string.Compare(Application.loadedLevelName,"gameclassic") == 0)
			{
				// During gameplay the back key toggles the pause menu instead of leaving the
				// scene.
				pauseGameScene();
			}			
		}
	}
	/// <summary>
	/// Index 1 is the second button, "Yes", in the quit dialog built above. "No" (index 0) only
	/// closes the dialog.
	/// </summary>
	private void onQuitDialogClick(int buttonIndex, string buttonText)
	{
		// yes clicked
		if (buttonIndex == 1)
		{
			// from phone login indicated to shown but failed.	
			if (PlayerDataManager.Instance.tempBSBIsPhoneLoginShown && !PlayerDataManager.Instance.tempBSBDidPhoneLoginSucceed)
			{
				// Log has an empty body, so only the Track call records anything here.
				Log ("Phone login shown and failed. User quit.");
				Leanplum.Track("Phone_Login_FailedAndQuit");
			}
			
			// Reminders are rescheduled right before quitting, so the 24h, 72h and tournament
			// timers count from this moment.
			setReminderLocalNotification();
			Application.Quit();
		}
	}

	private void goToScene()
	{
		Application.LoadLevel(goToSceneName);
	}
	
	/// <summary>
	/// Needs the object tagged GamePauseButton to carry both a UIButton and a
	/// ButtonPauseMenuToggle. It flips the pause state based on whether pauseMenu is active, so an
	/// open menu closes and a closed one opens.
	/// </summary>
	private void pauseGameScene()
	{
		// only on classic scene
		GameObject gameobj = GameObject.FindGameObjectWithTag("GamePauseButton");
		if (gameobj != null)
		{
			UIButton btn = gameobj.GetComponent<UIButton>();
			if (btn != null)
			{
				ButtonPauseMenuToggle bt = gameobj.GetComponent<ButtonPauseMenuToggle>();
				if (bt!=null)
				{
					if (!bt.pauseMenu.activeSelf)
					{
						bt.setPauseState(true);
					}
					else
					{
						bt.setPauseState(false);
					}
				}				
			}			
		}
	}
	
	/// <summary>
	/// Returns false when the back press was used up by hiding the opponent selector, and true when
	/// the caller should navigate.
	/// </summary>
	private bool backResolveResults()
	{
        GameObject obj = GameObject.FindGameObjectWithTag("ChallengeOpponentSelector");
        if (obj != null)
        {
            obj.SetActive(false);
            return false;
        }
        else
        {
            return true;
        }
	}

	/// <summary>
	/// Unity calls this with true when the app goes to the background and with false when it
	/// returns.
	/// </summary>
	private void OnApplicationPause(bool isPaused)
	{
		if( isPaused)
		{
			// lastPlayedDateTime only moves forward. A stored time later than the device clock is
			// left unchanged and not saved.
			if(PlayerDataManager.Instance.playerData.lastPlayedDateTime <= DateTime.Now)
			{
				PlayerDataManager.Instance.playerData.lastPlayedDateTime = DateTime.Now;
				PlayerDataManager.Instance.savePlayerData();
			}
			// Stamped on every pause. On resume, the time since this stamp is taken off the
			// tournament countdown.
			PlayerDataManager.Instance.tempDeviceTimeBeforeBackgrounding = DateTime.Now;
			
			// stop the music here
			AudioManager.Instance.pauseBGM();
			setReminderLocalNotification();
		}

		else // resumed
		{
			AudioManager.Instance.resumeBGM();
			if (string.Compare(Application.loadedLevelName,"gameclassic") == 0)
			{
				// Because pauseGameScene toggles, resuming inside gameclassic opens the pause menu
				// if it was closed, and closes it if it was open.
				pauseGameScene();
			}
			// This runs before the next pause rewrites lastPlayedDateTime, so the absence check
			// measures the full time in the background.
			checkLongAbsenceReturnee();
			updateUniqueSessionsByDay();
			updateBSBLogStats();
            GamesSDK.cancelNotification();
            GamesSDK.getCustomNotification();
            
            if(PlayerDataManager.Instance.tempTournamentInfo != null)
            {
                // Example: after 10 minutes in the background, a tournamentLeft of 2 hours becomes
                // 1 hour 50 minutes.
                TimeSpan temptimer = DateTime.Now.Subtract(PlayerDataManager.Instance.tempDeviceTimeBeforeBackgrounding);
                PlayerDataManager.Instance.tempTournamentInfo.tournamentLeft = PlayerDataManager.Instance.tempTournamentInfo.tournamentLeft.Subtract(temptimer);
            }
		}
	}
	
    /// <summary>
    /// The first call starts a repeat that runs immediately and then every 90 seconds. Later calls
    /// only reset the flag that is already true.
    /// </summary>
    public void getNotification()
    {
        if (!isNotificationRepeatedSet)
        {
            InvokeRepeating("getNotificationRepeating", 0.0F, 90F);
        }
        isNotificationRepeatedSet = true;
    }
    
    private void getNotificationRepeating()
    {
        GamesSDK.cancelNotification();
        GamesSDK.getCustomNotification();  
    }
    
    // checks if there is a long gap in the user's last time played...
    // this is used for rewarding returning users... 
    public void checkLongAbsenceReturnee()
    {
        // The sentinel date means no play time has been recorded yet, so nothing is counted or
        // rewarded.
        if (PlayerDataManager.Instance.playerData.lastPlayedDateTime != new DateTime(1901, 1, 1))
        {
            DateTime prevDateTime = PlayerDataManager.Instance.playerData.lastPlayedDateTime;
            // A stored time in the future, for example after the device clock moves back, is
            // skipped entirely and nothing is saved.
            if (DateTime.Now >= prevDateTime)
            {
                TimeSpan timeDiff = DateTime.Now.Subtract(prevDateTime);
                double hoursDiff = timeDiff.TotalHours;

                // A gap over 5 minutes counts as a new lifetime session. Resuming after 3 minutes
                // does not. A 50-hour gap both counts a session and, being over 48 hours, marks
                // the return reward pending.
                if(timeDiff.TotalMinutes > 5)
                {
                    PlayerDataManager.Instance.playerData.totalLifeTimePlaySession++;
                }

                // lets say if a user is not being played longer than 2 days, the return reward is available
                if (hoursDiff > 48.0)
                {                    
                    PlayerDataManager.Instance.playerData.isLongAbsenceReturnRewardPending = true;
                }
                // Saves whenever the gap is non-negative, even if neither the session count nor
                // the reward flag changed.
                PlayerDataManager.Instance.savePlayerData();
            }
        }
    }
    
    /// <summary>
    /// Cancels every notification ID stored by the last setReminderLocalNotification and then
    /// empties the list. It does not save; setReminderLocalNotification saves after adding the new
    /// IDs. A null list means nothing was scheduled, and the method does nothing.
    /// </summary>
    public void removeAllReminderLocalNotifications()
    {
        PlayerDataManager playerManager = PlayerDataManager.Instance;
        
        // check if notifications were set previously..
        if (playerManager.playerData.localReminderNotificationId != null)
        {
            string removedIds = string.Empty;
            for (int i = 0; i < playerManager.playerData.localReminderNotificationId.Count; i++)
            {
                // The log string starts with ", " because each ID is prefixed by a separator.
                removedIds = removedIds + ", " + playerManager.playerData.localReminderNotificationId[i];
                LocalNotificationsManager.Instance.removeNotification(playerManager.playerData.localReminderNotificationId[i]);
                
            }
            
            playerManager.playerData.localReminderNotificationId.Clear();
            Log(" >>>> Previous active Notif ID(s) & removed: " + removedIds);
        }
    }
    
    /// <summary>
    /// Always replaces the full reminder set. It cancels the stored IDs, schedules three
    /// notifications, stores their three new IDs and saves them, so a later call can cancel them
    /// even after a restart.
    /// </summary>
    public void setReminderLocalNotification()
    {
    	PlayerDataManager playerManager = PlayerDataManager.Instance;
    	
    	// make sure that all previous notifications are removed
    	removeAllReminderLocalNotifications();
    	
        // hour 24 notif
        int activeNotif24hIdLocal = LocalNotificationsManager.Instance.scheduleNotification(
            playerManager.lpNotifHour24.Value["Title"] as string, 
            playerManager.lpNotifHour24.Value["Subtitle"] as string, 
            playerManager.lpNotifHour24.Value["Ticker"] as string, 86400L);

        // hour 72 notif
        int activeNotif72hIdLocal = LocalNotificationsManager.Instance.scheduleNotification(
            playerManager.lpNotifHour72.Value["Title"] as string, 
            playerManager.lpNotifHour72.Value["Subtitle"] as string, 
            playerManager.lpNotifHour72.Value["Ticker"] as string, 259200L);

        // tournament reminder notif
        int tournStartNotif = LocalNotificationsManager.Instance.scheduleNotification(
            playerManager.lpNotifTournamentStarted.Value["Title"] as string, 
            playerManager.lpNotifTournamentStarted.Value["Subtitle"] as string, 
            playerManager.lpNotifTournamentStarted.Value["Ticker"] as string,
            System.Convert.ToInt64(getSecondsToNextTournamentNotification()));
        
        
        // The list is null the first time, before any reminders were scheduled.
        if (playerManager.playerData.localReminderNotificationId == null)
        {
            playerManager.playerData.localReminderNotificationId = new List<int>();
        }
        
        playerManager.playerData.localReminderNotificationId.Add(activeNotif24hIdLocal);
        playerManager.playerData.localReminderNotificationId.Add(activeNotif72hIdLocal);
        playerManager.playerData.localReminderNotificationId.Add(tournStartNotif);
        
        playerManager.savePlayerData();
        
        string ids = string.Empty;
        for (int i = 0; i < playerManager.playerData.localReminderNotificationId.Count; i++)
        {
          ids = ids + ", " + playerManager.playerData.localReminderNotificationId[i];
        }
        
        Log(" >>>> New active Notif ID(s): " + ids);
    }
    
    /// <summary>
    /// Returns the seconds until the next Sunday at 12:00 local time. Wednesday 09:00 gives Sunday
    /// four days on, at 12:00, about 4 days and 3 hours. Sunday 10:00 gives today at 12:00, 7200
    /// seconds. Sunday 15:00 gives next Sunday at 12:00, about 6 days and 21 hours.
    /// </summary>
    public double getSecondsToNextTournamentNotification()
    {
        DateTime currentDate = DateTime.Now;

        DateTime weekday = Instance.GetNextWeekday(currentDate, DayOfWeek.Sunday);
        if (currentDate.Date.Equals(weekday.Date)) 
        {
            // A result of -1 means the current time of day is before 12:00, so today's noon is
            // still ahead.
            int comparison = TimeSpan.Compare(currentDate.TimeOfDay, new TimeSpan(12,0,0));
            if (comparison==-1)
            {
                weekday = weekday.Date + new TimeSpan(12, 0, 0);
            }
            else
            {
                // Searching from tomorrow skips today, so GetNextWeekday lands on the following
                // Sunday, six days later.
                weekday = Instance.GetNextWeekday(currentDate.AddDays(1), DayOfWeek.Sunday);
                weekday = weekday.Date + new TimeSpan(12, 0, 0);
            }
        }
        else 
        {
            weekday = weekday.Date + new TimeSpan(12, 0, 0);
        }
        
        TimeSpan diff = weekday.Subtract(DateTime.Now);
        return diff.TotalSeconds;
    }
    
    /// <summary>
    /// The checks run in order: a known country code, the code "in", the server flag lpShowTTR, and
    /// more than one lifetime session. With no country code, the first call only starts the lookup
    /// and returns false, so a later call can pass once the code is stored.
    /// </summary>
    public bool checkToShowTTRModal()
    {
    	if (PlayerDataManager.Instance.playerData.countryCode == null)
    	{
    		// Attempt to get the user country....
			Instance.getUserCountry();
    		return false;
    	}
		
		// only if the user is in India
		if (string.Compare(PlayerDataManager.Instance.playerData.countryCode, "in") != 0)
		{
			return false;
		}
		
		PlayerDataManager playerManager = PlayerDataManager.Instance;
		// only if flag is enabled on server
		if (!playerManager.lpShowTTR.Value)
		{
			return false;
		}
		
		// only if user has played at least 1 time in the past
        if (playerManager.playerData.totalLifeTimePlaySession == 1)
        {
            return false;
        }
        
        bool toShow = false;
        if (playerManager.playerData.totalLifeTimePlaySession > 1)
        {
            // The sentinel means the modal was never shown. It is shown now, and after that only
            // when more than 72 hours have passed since the last showing.
            if (playerManager.playerData.lastTTRModalDateTime == new DateTime(1901, 1, 1))
            {
                playerManager.playerData.lastTTRModalDateTime = DateTime.Now;
                toShow = true;
            }
            else
            {
                TimeSpan timeDiff = DateTime.Now.Subtract(playerManager.playerData.lastTTRModalDateTime);
                double hoursDiff = timeDiff.TotalHours;
                if (hoursDiff > 72.0)
                {
                    toShow = true;
                    playerManager.playerData.lastTTRModalDateTime = DateTime.Now;
                }
            }
            playerManager.savePlayerData();
        }
		
		return toShow;
    }
    
    /// <summary>
    /// The very first call shows the modal whatever the server flag says. After that, it shows only
    /// when lpShowTournamentRewardClaimInfo is true and more than 168 hours have passed, and each
    /// showing restamps the time. Player data is saved on every call.
    /// </summary>
    public bool checkToShowTournamentRewardInfoModal()
    {
    	PlayerDataManager playerManager = PlayerDataManager.Instance;
    	
    	Log ("lastTournamentRewardInfoModalDateTime: " + playerManager.playerData.lastTournamentRewardInfoModalDateTime.ToString());
    	
    	bool toShow = false;
    	
    	if (playerManager.playerData.lastTournamentRewardInfoModalDateTime == new DateTime(1901, 1, 1))
        {
            playerManager.playerData.lastTournamentRewardInfoModalDateTime = DateTime.Now;
            toShow = true;
        }
   		else if (playerManager.lpShowTournamentRewardClaimInfo.Value)
        {
        	TimeSpan timeDiff = DateTime.Now.Subtract(playerManager.playerData.lastTournamentRewardInfoModalDateTime);
        	double hoursDiff = timeDiff.TotalHours;
        	if (hoursDiff > 168) // one week gap
        	{
            	toShow = true;
            	playerManager.playerData.lastTournamentRewardInfoModalDateTime = DateTime.Now;
        	}
        }		
		
		playerManager.savePlayerData();
		
		return toShow;
    }
    
    /// <summary>
    /// Records a day ID once (today's, unless one is passed) and keeps only the 30 largest IDs, in
    /// ascending order. Example: IDs 1..30 plus a new 31 become 2..31. The list must already be
    /// non-null.
    /// </summary>
    public void updateUniqueSessionsByDay(int uniqueDayId = -1)
    {
        int MAX_DAYS = 30;
        PlayerDataManager playerManager = PlayerDataManager.Instance;

        int currDayId = 0;
        if (uniqueDayId == -1)
        {
            currDayId = TournamentChecker.GetDayIDFromDateTime(DateTime.Now);
        }
        else
        {
            currDayId = uniqueDayId;
        }
        
        if (!playerManager.playerData.loggedSessionsByUniqueDayID.Contains(currDayId))
        {
            playerManager.playerData.loggedSessionsByUniqueDayID.Add(currDayId);
        }

        // Sorting first lets the reverse walk collect the largest IDs. That walk builds the kept
        // list in descending order, so it is sorted again at the end.
        playerManager.playerData.loggedSessionsByUniqueDayID.Sort();


        List<int> trimmedList = new List<int>();
        int count = 0;
        for (int i = playerManager.playerData.loggedSessionsByUniqueDayID.Count - 1; i >= 0; i--)
        {
            trimmedList.Add(playerManager.playerData.loggedSessionsByUniqueDayID[i]);
            count++;
            if (count >= MAX_DAYS)
            {
                break;
            }
        }


        playerManager.playerData.loggedSessionsByUniqueDayID = trimmedList;
        playerManager.playerData.loggedSessionsByUniqueDayID.Sort();

        playerManager.savePlayerData();
    }
    
    /// <summary>
    /// Compares the current day ID with the largest stored one, which updateUniqueSessionsByDay
    /// keeps last. IDs at most 7 apart, in either direction, count as active. An empty or null list
    /// compares against 0.
    /// </summary>
    public bool hasUserBeenActiveForPastWeek()
    {
        int currDayID = TournamentChecker.GetDayIDFromDateTime(DateTime.Now);

        int lastUniqueDay = 0;
        if (PlayerDataManager.Instance.playerData.loggedSessionsByUniqueDayID != null && PlayerDataManager.Instance.playerData.loggedSessionsByUniqueDayID.Count > 0)
        {
            lastUniqueDay = PlayerDataManager.Instance.playerData.loggedSessionsByUniqueDayID[PlayerDataManager.Instance.playerData.loggedSessionsByUniqueDayID.Count - 1];
        }

        int dayDiff = Mathf.Abs(currDayID - lastUniqueDay);

        if (dayDiff <= 7)
        {
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Skips players without a bsbId. Otherwise it sends six events that share the country flag,
    /// the game value and the phone number: tournament high score twice, total spent, the weekly
    /// active flag, friend count and coins.
    /// </summary>
    public void updateBSBLogStats()
    {
    	PlayerDataManager playerManager = PlayerDataManager.Instance;
        if (string.IsNullOrEmpty(playerManager.playerData.bsbId))
        {
            return;
        }
        
        // Gives "i" only when isUserFromIndia matches the code "in", and "g" for any other code or
        // none.
        string country = isUserFromIndia() ? "i" : "g";
        string game = 10.ToString();
        string phoneNum = string.IsNullOrEmpty(playerManager.playerData.accountPhoneNumber) ? string.Empty : playerManager.playerData.accountPhoneNumber;
        
        string gPlusName = string.IsNullOrEmpty(playerManager.playerData.accountNickname) ? string.Empty : playerManager.playerData.accountNickname;
        
        // A signed-in Play Games name replaces the stored nickname, or the empty string, as the
        // reported name.
        if (PlayGameServices.isSignedIn())
        {
            gPlusName = PlayGameServices.getLocalPlayerInfo().name;
        }
        
        Log("*************** Logging Game Stats with BSBGameCode 8 and BSBID " + playerManager.playerData.bsbId + " and GPlusName "+ gPlusName + "**************");

        // The two ranking events differ only in the scope argument, "global" or "friends".
        GamesSDK.LogEvent("8", "user_ranking", "tournament", playerManager.playerData.tournamentId.ToString(), "global", playerManager.playerData.bsbId, gPlusName, "rewarded", game, country, playerManager.playerData.highscoreThisTournament.ToString());
        GamesSDK.LogEvent("8", "user_ranking", "tournament", playerManager.playerData.tournamentId.ToString(), "friends", playerManager.playerData.bsbId, gPlusName, "rewarded", game, country, playerManager.playerData.highscoreThisTournament.ToString());
        GamesSDK.LogEvent("8", "user_activity", "revenue", string.Empty, string.Empty, playerManager.playerData.bsbId, playerManager.playerData.totalAmountSpent.ToString(), string.Empty, game, country, phoneNum);
        GamesSDK.LogEvent("8", "user_activity", "activestatus", string.Empty, string.Empty, playerManager.playerData.bsbId, hasUserBeenActiveForPastWeek().ToString(), string.Empty, game, country, phoneNum);
        GamesSDK.LogEvent("8", "user_activity", "friendscount", string.Empty, string.Empty, playerManager.playerData.bsbId, playerManager.playerData.friendCount.ToString(), string.Empty, game, country, phoneNum);
        GamesSDK.LogEvent("8", "user_activity", "coins", string.Empty, string.Empty, playerManager.playerData.bsbId, playerManager.playerData.coins.ToString(), string.Empty, game, country, phoneNum);
        
        Log("*************** Logging Game Stats End **************");
    }
    
    // invoke this function everytime we capture a user's game score
    public void updateBSBScore(string mageName, int score)
    {
    	// This follows the updateBSBLogStats pattern but falls back to googleId instead of the
    	// nickname. It sends a single scores event carrying mageName and score.
    	PlayerDataManager playerManager = PlayerDataManager.Instance;
        if (string.IsNullOrEmpty(playerManager.playerData.bsbId))
        {
            return;
        }
        
        string gPlusName = string.IsNullOrEmpty(playerManager.playerData.googleId) ? string.Empty : playerManager.playerData.googleId;
        
        if (PlayGameServices.isSignedIn())
        {
            gPlusName = PlayGameServices.getLocalPlayerInfo().name;
        }
        
        string country = GameHelper.Instance.isUserFromIndia() ? "i" : "g";
        string game = 10.ToString();
        string phoneNum = string.IsNullOrEmpty(playerManager.playerData.accountPhoneNumber) ? string.Empty : playerManager.playerData.accountPhoneNumber;
        
        GamesSDK.LogEvent("8", "user_activity", "scores", gPlusName, mageName, playerManager.playerData.bsbId, score.ToString(), string.Empty, game, country, phoneNum);
    }
	
	/// <summary>
	/// Requests a public web page with WWW and waits one frame at a time until it finishes. Any
	/// error stores false in tempIsConnectionAvailable and reports false; success stores and
	/// reports true. The callback may be null. The using block disposes the request on both exit
	/// paths.
	/// </summary>
	private IEnumerator checkConnection(Action<bool> eventHandler)
	{
		string serverURL = "http://www.google.com";
		
		using (WWW www = new WWW(serverURL))
		{
			while (!www.isDone)
	        {
				yield return null;
			}
			
			if (www.error != null)
	        {
				PlayerDataManager.Instance.tempIsConnectionAvailable = false;
				
				if (eventHandler!=null)
				{
					eventHandler(false);
				}
		        yield break;
			}
			
			PlayerDataManager.Instance.tempIsConnectionAvailable = true;
			
			if (eventHandler!=null)
			{
				eventHandler(true);
			}
		}
	}
	
    public void IsConnectionToServerOkAsync(Action<bool> eventHandler)
    {
        // The result arrives through eventHandler some frames later, not when this method returns.
        StartCoroutine(checkConnection(eventHandler));
    }
    
    /// <summary>
    /// Sends a blocking HEAD request on the calling thread, so the caller waits for a response or a
    /// timeout. Any exception gives false. A response that arrives, with no exception, gives true.
    /// </summary>
    public static bool IsConnectionToServerOk()
    {
		WebRequest webRequest = WebRequest.Create("https://api.scoreoid.com/v1");
		webRequest.Method = "HEAD";
		
		WebResponse response = null;
		try
		{
		    response = webRequest.GetResponse();
		    response.Close();
		}
		catch
		{
		    response = null;
		}
        return response != null;
    }

    public GameObject createGameObjectFromPool(string prefabPath, Transform prefabParent = null)
    {
    	// The short overload uses an optional parent, a zero local position and no fallback path.
    	return createGameObjectFromPool (prefabPath, prefabParent, Vector3.zero, null);
    }
		
	/// <summary>
	/// Spawns from PoolManager by path. If that throws ArgumentException, it logs and tries the
	/// fallback path, if one is given. A failure of the fallback spawn is not caught here. It
	/// returns null when nothing was spawned.
	/// </summary>
	public GameObject createGameObjectFromPool(string prefabPath, Transform prefabParent, Vector3 prefabPosition, string prefabFallbackPath)
	{
		GameObject gobj = null;
		
		try
        {
			gobj = PoolManager.Spawn(prefabPath);
		}
		catch (System.ArgumentException)
		{
			LogError("Unable to find asset corresponding to ID. (Error 2002: "+prefabPath+")");
			if (prefabFallbackPath != null)
			{
			    gobj = PoolManager.Spawn(prefabFallbackPath);
			}
		}
		
        if (gobj == null)
        {
            return null;
        }
		
        if (prefabParent!=null)
        {
		    gobj.transform.parent = prefabParent;
        }
		
		// The position is set after reparenting, so it is read in the new parent's local space.
		gobj.transform.localPosition = prefabPosition;
		
        return gobj;
	}
	
    public GameObject createGameObjectPrefab(string prefabPath, Transform prefabParent = null)
    {
        return createGameObjectPrefab(prefabPath, prefabParent, Vector3.zero, null);
    }
    
    public GameObject createGameObjectPrefab(string prefabPath, Transform prefabParent, Vector3 prefabPosition, string prefabFallbackPath)
    {
        GameObject gobj = null;
        
        try
        {
            // A missing path makes Resources.Load return null, and Unity's Instantiate throws
            // ArgumentException for null, which the catch below handles.
            gobj = (GameObject)Instantiate(Resources.Load(prefabPath));
        }
        catch (ArgumentException)
        {
            LogError("Unable to find asset corresponding to ID. (Error 2002: "+prefabPath+")");
            if (prefabFallbackPath != null)
            {
                gobj = (GameObject)Instantiate(Resources.Load(prefabFallbackPath));
            }
        }
        
        if (gobj == null)
        {
            return null;
        }
        
        if (prefabParent!=null)
        {
            gobj.transform.parent = prefabParent;
        }
        
        gobj.transform.localPosition = prefabPosition;
        
        return gobj;
    }
    
    public Vector2 getSpriteHalfDimension(GameObject obj)
    {
        return getSpriteHalfDimension(obj.GetComponent<tk2dSprite>());
    }

    /// <summary>
    /// Bounds extents are already half sizes, so the result is half the sprite's width and height.
    /// </summary>
    public Vector2 getSpriteHalfDimension(tk2dSprite obj)
    {
        Vector2 spriteDimension = Vector2.zero;
        spriteDimension.x = obj.GetBounds().extents.x;
        spriteDimension.y = obj.GetBounds().extents.y;
        return spriteDimension;
    }
    
    /// <summary>
    /// Switches the panel alpha between 1 and 0.999, a change too small to see. Any alpha other
    /// than 1 is set to 1.
    /// </summary>
    public void refreshPanel(UIPanel parentPanel)
    {
    	if (parentPanel.alpha == 1.0f)
    	{
        	parentPanel.alpha = 0.999f;
    	}
    	else
    	{
    		parentPanel.alpha = 1.0f;
    	}
    }

	public static DateTime UnixTimeStampToDateTime( double unixTimeStamp )
	{
		// Unix timestamp is seconds past epoch
		System.DateTime dtDateTime = new DateTime(1970,1,1,0,0,0,0);
		// The epoch is built with unspecified Kind, which ToLocalTime treats as UTC. A value of
		// 3600 becomes one hour past the Unix epoch, shown in the device's local time.
		dtDateTime = dtDateTime.AddSeconds( unixTimeStamp ).ToLocalTime();
		return dtDateTime;
	}

	/// <summary>
	/// The empty body makes every Log call in this class produce no output. LogError still writes
	/// through Debug.Log.
	/// </summary>
	public static void Log(string msg)
	{
	}
	
	public static void LogError(string msg)
	{
		Debug.Log(msg);
	}
	
	/// <summary>
	/// Compares a fixed "1.0" with the stored clientVersion. An unreadable value (null, empty or
	/// malformed) is reset to "1.0" in memory, without saving. A stored "0.9" returns true because
	/// Major 1 &gt; 0. A stored "1.0" returns false.
	/// </summary>
	public static bool isNewerVersion()
	{
		PlayerDataManager playerManager = PlayerDataManager.Instance; 
		
		Version latestGitVersion = new Version("1.0");
		Version userVersion;
		
		try
		{
			userVersion = new Version(playerManager.playerData.clientVersion);
		}
		catch (Exception)
		{
			playerManager.playerData.clientVersion = "1.0";
			userVersion = new Version(playerManager.playerData.clientVersion);
		}

		
		if(latestGitVersion.Major > userVersion.Major)
			return true;
		
		if(latestGitVersion.Minor > userVersion.Minor)
			return true;
		
		return false;
	}
    
    public void openTinyMogulOfferwall()
    {
        // Adds an invite entry with the fixed ID "friend" and the current time, and saves it
        // before the page opens.
        FriendInviteInfo newUser = new FriendInviteInfo();
        newUser.friendId = "friend";
        newUser.lastInvite = DateTime.Now;
        
        PlayerDataManager.Instance.playerData.socialUsersIdInvited.Add(newUser);
        PlayerDataManager.Instance.savePlayerData();
        
        AnalyticsManager.Instance.LogEvent("tmg_offerwall_start");
        // launch offerwall
        GamesSDK.openTTRPage();
    }
    
    public void getUserCountry(Action<string> onComplete = null)
    {
    	// The callback is queued even when null, so the list always grows by one entry per
    	// request. The POST sends an empty body, and onGetUserCountryComplete handles the
    	// response.
    	onGetUserCountryCompleteCallback.Add(onComplete);
		StartCoroutine(NetworkManager.postRequestRaw("http://www.telize.com/geoip", string.Empty, string.Empty, onGetUserCountryComplete, null));
    }
    
    private void onGetUserCountryComplete(string statusCode, string isError, string json)
    {
        try
        {
        	// A null response makes DeserializeObject throw ArgumentNullException, and non-JSON
        	// text throws a JsonException. Both go to the catch block, which passes null to the
        	// pending callback. Other exceptions are not caught.
        	Dictionary<string, string> result = JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
        	string countryCode = null;
        	
			if (result != null)
			{
	        	if (result.ContainsKey("country_code"))
	        	{
	        		// The code is stored in lower case, so "IN" is saved as "in". The callback
	        		// gets that same value, or null when the key is missing.
	        		PlayerDataManager.Instance.playerData.countryCode = result["country_code"].ToLower();
	        		PlayerDataManager.Instance.savePlayerData();
	        		countryCode = result["country_code"].ToLower();
	        	}
	        	
	        	Log ("Country Code: " + PlayerDataManager.Instance.playerData.countryCode + "    (Original data: " + json + ")");
        	}
        	
        	if (onGetUserCountryCompleteCallback!=null && onGetUserCountryCompleteCallback.Count > 0)
			{
				if (onGetUserCountryCompleteCallback[onGetUserCountryCompleteCallback.Count-1] != null)
	    		{
					// Only the most recently added callback is invoked and removed. Any earlier
					// entries wait for later responses.
					onGetUserCountryCompleteCallback[onGetUserCountryCompleteCallback.Count-1](countryCode);
	    		}
	    		onGetUserCountryCompleteCallback.RemoveAt(onGetUserCountryCompleteCallback.Count-1);
			}
        }
        catch (Exception e) when (e is ArgumentNullException || e is JsonException)
        {
			if (onGetUserCountryCompleteCallback!=null && onGetUserCountryCompleteCallback.Count > 0)
			{
				if (onGetUserCountryCompleteCallback[onGetUserCountryCompleteCallback.Count-1] != null)
	    		{
					onGetUserCountryCompleteCallback[onGetUserCountryCompleteCallback.Count-1](null);
	    		}
	    		onGetUserCountryCompleteCallback.RemoveAt(onGetUserCountryCompleteCallback.Count-1);
			}
						
        	LogError("Country code cannot be retrieved.");
        }
    }
    
    public bool isUserFromIndia()
    {
		// With no country code yet, the method returns false. The comparison is case-insensitive,
		// so "IN" also returns true.
		if (PlayerDataManager.Instance.playerData.countryCode == null)
		{
			return false;
		}
    	
    	if (string.Compare(PlayerDataManager.Instance.playerData.countryCode.ToLower(), "in") == 0)
    	{
    		return true;
    	}
    	return false;
    }
    
    public static string replaceStringVarsWithValues(string str, string strToken, string strValue)
    {
    	// string.Replace replaces every occurrence of strToken, not just the first.
    	return str.Replace(strToken, strValue);
    }
    
    public static void savePng(string filename, byte[] pngData, bool forceOverwrite = false)
    {
        // Files go under persistentDataPath, and ".png" is appended to the bare name. An existing
        // file is written only when forceOverwrite is true.
        string fullPath = Application.persistentDataPath + "/" + filename + ".png";
        
    	if(!isFileExists(fullPath) || (isFileExists(fullPath) && forceOverwrite))
    	{
            Log ("SavePNG: " + filename);
    		File.WriteAllBytes(fullPath, pngData);
    	}
    }
    
    public static bool isFileExists(string filename)
    {
        return File.Exists(filename);
    }

    public static byte[] loadPng(string filename)
    {
        // Unlike savePng, this expects a full path including the ".png" extension.
        return File.ReadAllBytes(filename);
    }
    
    public static int getFriendActiveBonusPercentage(int friendCount)
    {
        // Gives 3 percent per friend, capped at five friends: 2 friends gives 6, and 9 friends
        // gives 15.
        friendCount = Mathf.Min(friendCount, 5);
        return 3 * friendCount;
    }

    public void showFloatyScore(Transform tileTransform, Transform uiMainAnchorTransform, int score, Color textColor)
	{
		// The tile's origin is converted to world space and then into the anchor's local space. z
		// is zeroed so the label sits in the UI plane.
		Vector3 tilePosInWorld = tileTransform.TransformPoint(Vector3.zero);
		Vector3 tilePosInMain = uiMainAnchorTransform.InverseTransformPoint(tilePosInWorld);
		tilePosInMain.z = 0;
		
		GameObject floatyTextObj = createGameObjectPrefab("Prefabs/Classic/FloatyText", uiMainAnchorTransform);
		floatyTextObj.transform.localScale = Vector3.one;
		floatyTextObj.transform.localPosition = (tilePosInMain) + new Vector3(0, 50f, 0);
		
		UILabel floatyTextLabel = floatyTextObj.GetComponentInChildren<UILabel>();
		floatyTextLabel.text = score.ToString();
		floatyTextLabel.color = textColor;
		
		Vector3 posTarget = floatyTextObj.transform.localPosition;
		posTarget = posTarget + new Vector3(0,30f,0);
		
		Vector3 scaleStart = floatyTextObj.transform.localScale;
		scaleStart = Vector3.Scale(scaleStart, new Vector3(1.1f,1.1f,1.0f));
		
		Color alphaEnd = floatyTextLabel.color;
		alphaEnd.a = 0f;
		
	    // The tween gets 1.2 seconds, a target 30 units higher, a 1.1× scale and a fully
	    // transparent version of the text colour. onTweenEnd receives the label object and
	    // destroys it.
	    ABSTweenComponent tween = MojoTweenHelper.createSequenceScaleAndColorAndMoveUI(floatyTextObj, 1.2f, posTarget, scaleStart, alphaEnd, onTweenEnd, new object[]{floatyTextObj});
	    tween.Play();
	}

	public void showComboCount(Transform uiMainAnchorTransform, int score)
	{
		GameObject floatyTextObj = createGameObjectPrefab("Prefabs/Classic/FloatyText", uiMainAnchorTransform);
		floatyTextObj.transform.localScale = Vector3.one;
		// Combo text always appears at a fixed spot, 158 units below the anchor's origin, rather
		// than over a tile.
		floatyTextObj.transform.localPosition = new Vector3(0, -158f, 0);
	
		UILabel floatyTextLabel = floatyTextObj.GetComponentInChildren<UILabel>();
		floatyTextLabel.text = score.ToString();
		floatyTextLabel.color = Color.white;
		
		Vector3 scaleStart = floatyTextObj.transform.localScale;
		scaleStart = Vector3.Scale(scaleStart, new Vector3(10f,10f,1.0f));
		
		Color alphaEnd = floatyTextLabel.color;
		alphaEnd.a = 0f;
		
	    // This version passes no move target, only a 10× scale and a fade to transparent over 1.5
	    // seconds. onTweenEnd then destroys the object.
	    ABSTweenComponent tween = MojoTweenHelper.createSequenceScaleAndColorUI(floatyTextObj, 1.5f, scaleStart, alphaEnd, onTweenEnd, new object[]{floatyTextObj});
	    tween.Play();
	}
	
    private void onTweenEnd(TweenEvent e)
    {
        // parms[0] must be the GameObject passed when the tween was created, as both floating-text
        // methods do.
        GameObject obj = (GameObject)e.parms[0];
        Destroy(obj);
    }
    
    public void updateCoinWalletOnMenuBar()
    {
        // Does nothing when no object with the VoltsBalanceDisplay tag, or its MenuBarVolts
        // component, is present.
        GameObject obj = GameObject.FindGameObjectWithTag("VoltsBalanceDisplay");
    	if (obj != null)
    	{
            MenuBarVolts mb = obj.GetComponent<MenuBarVolts>();
    	    if (mb != null)
    	    {
    	        mb.updateLabelAnimated(true);
    	    }
    	}
    }
    
    public DateTime GetNextWeekday(DateTime start, DayOfWeek day)
    {
        // The (... + 7) % 7 ensures we end up with a value in the range [0, 6]
        int daysToAdd = ((int)day - (int)start.DayOfWeek + 7) % 7;
        // Keeps start's time of day, and returns start itself when it is already the target day.
        // Example: from a Wednesday (3) to Sunday (0), (0 - 3 + 7) % 7 = 4 days.
        return start.AddDays(daysToAdd);
    }
    
    public void onChallengeModalClicked(int buttonIndex, string buttonText)
    {
        // Only the second button navigates, using the same goToSceneName-then-fade steps as back
        // navigation. Any other button does nothing.
        if (buttonIndex == 1)
        {
            goToSceneName = "challenges";
            CameraFade.StartAlphaFade(Color.black, false, 0.5f, 0f, goToScene);
        }
    }
 }
