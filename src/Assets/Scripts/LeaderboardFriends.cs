/*
 * Shows the player's friends leaderboard in a grid of pooled rows. refresh clears the old rows,
 * shows a loading message and, if the player is signed in to Google Play Games, requests scores.
 * The score-loaded event then builds one row per entry and updates the shared friend data in
 * PlayerDataManager. Both load handlers act only while
 * PlayerDataManager.tempCurrentLeaderboardAsyncRequest is Friends, which refresh sets first, and
 * they are subscribed only while the component is enabled. Update redraws the tournament countdown
 * every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LeaderboardFriends : MonoBehaviour
{
	public UIGrid grid;
	
	public GameObject loadingMessage;
	public UILabel generalInfoLabel;
	public GameObject loginMessage;
	public GameObject facebookInviteMessage;
	public GameObject tournamentTimerNode;
	public UILabel tournamentTimeLabel;

	public GameObject friendActiveBonusNode;
	public UILabel friendActiveBonusLabel1;

	public bool showTournamentResults = false;

	/// <summary>
	/// These are pooled prefab names. Rows ranked at or below profilePictureLimit get the picture
	/// prefab: with a limit of 10, rank 10 gets a picture and rank 11 gets the text-only row.
	/// </summary>
	public string entryNodePrefabWithPicture = "LeaderBoardEntryPictureSmall";
	public string entryNodePrefabTextOnly = "LeaderBoardEntryTextOnlySmall";
	public int profilePictureLimit = 10;

	// listener for cross components
	public bool refreshOnStart  = false;
	public float refreshOnStartTimeDelay = 0;
	
	/// <summary>
	/// refresh sets this from its argument, and onConnectionAvailable passes it on to
	/// initializeLeaderboard.
	/// </summary>
	public bool ignoreCacheOnRefresh = false;

	// For scrollbar usage
	public UIPanel parentPanel;

	private float timeToRefresh = 1;
	private float refreshCounter = 0;

	// Use this for initialization then click
	void Start()
	{
		if (refreshOnStart == true)
		{
			refresh();
		}
	}

	#region EVENT LISTENER MANAGEMENT ********************************************

	/// <summary>
	/// Add all necessary GPG event listeners
	/// </summary>
	public void addListeners()
	{
		// Other components listen to these same events, so each handler checks the pending
		// leaderboard request before acting.
		GPGManager.loadScoresSucceededEvent += onGPGSScoresLoadSucceed;
		GPGManager.loadScoresFailedEvent += onGPGSScoresLoadFailed;

	}

	/// <summary>
	/// Remove all GPG listeners to avoid multiple events firing and ILLEGAL ACCESS errors
	/// ----------
	/// IMPORTANT FOR FRIENDS!
	/// </summary>
	public void removeListeners()
	{
		GPGManager.loadScoresSucceededEvent -= onGPGSScoresLoadSucceed;
		GPGManager.loadScoresFailedEvent -= onGPGSScoresLoadFailed;
	}

	/// <summary>
	/// Subscribing on enable and unsubscribing on disable keeps a disabled or destroyed board from
	/// receiving score events.
	/// </summary>
	public void OnEnable()
	{
		addListeners();
	}

	public void OnDisable()
	{
		removeListeners();
	}
	
	/// <summary>
	/// Destroy all entries
	/// </summary>
	public void deleteAllEntries()
	{
		if (grid == null)
		{
			return;
		}
		
		// GetComponentsInChildren can also return a component on the grid itself, and the check
		// below keeps that one from being despawned.
		LeaderBoardEntryPicture[] children = grid.gameObject.GetComponentsInChildren<LeaderBoardEntryPicture>();
		
		// backwards loop to allow us to delete each child
		for (int i = children.Length - 1; i >= 0; i--)
		{
			if (children[i].gameObject != grid.gameObject)
			{
				PoolManager.Despawn(children[i].gameObject);
			}
		}
	}
	
	/// <summary>
	/// Toggle the on-screen information elements
	/// </summary>
	/// <param name="isLoading">If set to <c>true</c> is loading.</param>
	/// <param name="messageStr">Message string.</param>
	public void toggleMessage(bool isLoading, string messageStr = "", bool isHideAll = false)
	{	
		// isHideAll overrides isLoading. Every branch hides the login prompt, so a caller that
		// wants it shown must call toggleLoginCallToAction(true) afterwards, as refresh does.
		try
		{
			if (isHideAll == true)
			{
				loadingMessage.SetActive(false);
				generalInfoLabel.gameObject.SetActive(false);
				
				toggleLoginCallToAction(false);
				
				return;
			}

			if (isLoading == true)
			{
				loadingMessage.SetActive(true);
				generalInfoLabel.gameObject.SetActive(false);
				
				toggleLoginCallToAction(false);
			}
			else
			{
				loadingMessage.SetActive(false);
				generalInfoLabel.gameObject.SetActive(true);
				generalInfoLabel.text = messageStr;
				
				toggleLoginCallToAction(false);
			}
		}
		catch (MissingReferenceException e)
		{
			// This is reached when the UI objects were destroyed as the board closed; the
			// exception is only logged.
			GameHelper.LogError("Leaderboard already deleted/closed.");
		}
	}
	
	/// <summary>
	/// Toggle the login prompt.
	/// </summary>
	/// <param name="isVisible">If set to <c>true</c> is visible.</param>
	public void toggleLoginCallToAction(bool isVisible)
	{
		if (loginMessage != null)
		{
			loginMessage.SetActive(isVisible);
		}
	}
	
	// Reloads the leaderboards
	public void refresh(bool ignoreCache = false)
	{
		// Setting the pending request to Friends first lets the score handlers accept the response
		// this refresh triggers.
		PlayerDataManager.Instance.tempCurrentLeaderboardAsyncRequest = LeaderBoardType.Friends;
		deleteAllEntries();
		ignoreCacheOnRefresh = ignoreCache;

		toggleMessage(true);
		if (facebookInviteMessage != null)
		{
			facebookInviteMessage.SetActive(false);
		}
		if (tournamentTimerNode != null)
		{
			tournamentTimerNode.SetActive(true);
		}
		
		if (showTournamentResults == false)
		{
			// When the player is not signed in, the loading and text messages are hidden and the
			// login prompt is shown; no scores are requested.
			if (SocialNetworkManager.Instance.isGPGSignedIn() == true)
			{	
				onConnectionAvailable(true);
			}
			else
			{
				toggleMessage(false, string.Empty, true);
				toggleLoginCallToAction(true);
			}
		}
		else
		{
			displayTournamentResults();
		}
		
		// Explicitly updates the tournament info if the time runs out.
		TournamentChecker.Instance.updateInfo(false);
	}

	public void displayTournamentResults()
	{
		// StartCoroutine cannot run on an inactive object, so the call is skipped while the board
		// is hidden.
		if (gameObject.activeInHierarchy)
		{
			StartCoroutine(initializeTournamentResults());
		}
	}
	#endregion
	
	// The callback that is fired once networking is confirmed
	private void onConnectionAvailable(bool isConnectionAvailable)
	{
		// Unity's equality reports a destroyed object as null, so this returns when the board has
		// already been destroyed.
		if (gameObject == null)
		{
			return;
		} 

		if (isConnectionAvailable == true)
		{
			if (gameObject.activeInHierarchy)
			{
				StartCoroutine(initializeLeaderboard(ignoreCacheOnRefresh));
			}
		}
		else
		{
			toggleMessage(false, "No connection available.");
		}
	}

	void Update()
	{
		if (tournamentTimeLabel != null && PlayerDataManager.Instance.tempTournamentInfo != null)
		{
			TimeSpan timeSpan = PlayerDataManager.Instance.tempTournamentInfo.tournamentLeft;

			// For 2 days, 3 h, 5 min and 9 s the label reads "2 Days 03 h 05 m 09 s", with each
			// number wrapped in NGUI color tags. A value of 1 or 0 days uses "Day".
			string timeUnit = (timeSpan.Days > 1) ? "Days" : "Day";
			tournamentTimeLabel.text = "[FFC21F]" + timeSpan.Days + "[-] " + timeUnit + " [FFC21F]" + timeSpan.Hours.ToString("D2") + "[-] h [FFC21F]" + timeSpan.Minutes.ToString("D2") + "[-] m [FFC21F]" + timeSpan.Seconds.ToString("D2") + "[-] s";
		}
	}

	#region LEADERBOARD INITIALIZATION **********************************************
	// Initializes the leaderboard
	public IEnumerator initializeTournamentResults()
	{
		yield return null;
	}
	
	public IEnumerator initializeLeaderboard(bool ignoreCache = false)
	{
		if (!string.IsNullOrEmpty("YOUR_LEADERBOARD_ID"))
		{
			PlayGameServices.loadScoresForLeaderboard("YOUR_LEADERBOARD_ID", GPGLeaderboardTimeScope.ALL_TIME, true);
		}
		else
		{
			toggleMessage(false, "Leaderboard does not exist.");
		}

		yield return null;
	}
	#endregion
	
	// Finished calling to retrieve friends scores
	public void onGPGSScoresLoadSucceed(List<GPGScore> userList)
	{	
		
		// Responses meant for another leaderboard request are ignored.
		if (PlayerDataManager.Instance.tempCurrentLeaderboardAsyncRequest != LeaderBoardType.Friends)
		{
			return;
		}
		
		// The list is cached before the UI checks, so the shared friend data stays current even
		// when the board has no grid or is hidden.
		PlayerDataManager.Instance.tempFriendsPlayersInfo = userList;
		
		if (grid == null)
		{
			return;
		}
		
		if (gameObject.activeInHierarchy == false)
		{
			return;
		}

		deleteAllEntries();
		
		if (userList != null && userList.Count > 0)
		{
			toggleMessage(false, string.Empty, true);
			
			facebookInviteMessage.SetActive(false);
			tournamentTimerNode.SetActive(true);
			

			// The active-friends list is cleared and refilled below.
			if (PlayerDataManager.Instance.tempCurrentActiveFriends != null)
			{
				PlayerDataManager.Instance.tempCurrentActiveFriends.Clear();
			}
			else
			{
				PlayerDataManager.Instance.tempCurrentActiveFriends = new List<GPGScore>();
			}

			// region for looping the GPG Scores Returning List
			for (int i = 0; i < userList.Count; i++)
			{
				GameHelper.Log(" ========== Creating lEntry: (Rank - " + userList[i].formattedRank + ") Name: " + userList[i].displayName + " / Score: " + userList[i].formattedScore + " / Pic: " + userList[i].avatarUrl + " / PicHigh: " + userList[i].avatarUrlHiRes);
						
				createSingleBoardEntry(userList[i]);
				
				string currentId = PlayerDataManager.Instance.playerData.googleId;

				// The player's own entry stores its rank and saves it. Another entry counts as an
				// active friend only if its score is above zero, so a friend with score 0 gets a
				// row but is not counted as active.
				if (string.Compare(userList[i].playerId, currentId) == 0)
				{
					// store friend rank
					PlayerDataManager.Instance.playerData.playerFriendsRank = (int)userList[i].rank;
					PlayerDataManager.Instance.savePlayerData();
				}
				else if (userList[i].value > 0)
				{
					PlayerDataManager.Instance.tempCurrentActiveFriends.Add(userList[i]);
				}
			}
			
			// This is the count minus one: 6 entries give a friendCount of 5.
			// tempCurrentFriendsWithApp receives every entry whose playerId differs from the
			// player's googleId.
			PlayerDataManager.Instance.playerData.friendCount = userList.Count - 1;
			PlayerDataManager.Instance.tempCurrentFriendsWithApp = userList.FindAll(v=>string.Compare(v.playerId, PlayerDataManager.Instance.playerData.googleId) != 0);
			updateFriendsActiveBonusInfoBar();
			checkAchievements(userList.Count - 1);
		}
		else
		{
			// For a null or empty list, the invite prompt is shown and the timer and bonus bar are
			// hidden.
			toggleMessage(false, string.Empty, true);
			facebookInviteMessage.SetActive(true);
			tournamentTimerNode.SetActive(false);
			friendActiveBonusNode.SetActive(false);
		}

		grid.Reposition();
		grid.repositionNow = true;
	}
	
	// Failure to call friends scores, 
	public void onGPGSScoresLoadFailed(string leaderboardId, string error)
	{
		if (PlayerDataManager.Instance.tempCurrentLeaderboardAsyncRequest != LeaderBoardType.Friends)
		{
			return;
		}
		
		facebookInviteMessage.SetActive(false);
		friendActiveBonusNode.SetActive(false);
		toggleMessage(false, "Error loading leaderboard data.\nTry again later.");
		
		GameHelper.Log("Error loading leaderboard data. Error: " + error);
	}

	/// <summary>
	/// Builds the bonus bar text from a template. &lt;h&gt; and &lt;/h&gt; become an NGUI highlight
	/// color tag, &lt;n&gt; becomes a line break, and the placeholders take the active-friend
	/// count, its bonus percentage from GameHelper and a maximum of 5. With 3 active friends,
	/// &lt;friendcount&gt; becomes "3".
	/// </summary>
	private void updateFriendsActiveBonusInfoBar()
	{
		int activeFriendCount = 0;
		int friendActiveBonusPercentage = 0;

		if (PlayerDataManager.Instance.tempCurrentActiveFriends == null)
		{
			PlayerDataManager.Instance.tempCurrentActiveFriends = new List<GPGScore>();
		}

		activeFriendCount = PlayerDataManager.Instance.tempCurrentActiveFriends.Count;
		friendActiveBonusPercentage = GameHelper.getFriendActiveBonusPercentage(activeFriendCount);

		// Fetch in-game string from Leanplum
		string infoString = PlayerDataManager.Instance.lpFriendActiveBonusRankingsInfoString.Value;
		infoString = GameHelper.replaceStringVarsWithValues(infoString, "<h>", "[F7B346]");
		infoString = GameHelper.replaceStringVarsWithValues(infoString, "</h>", "[-]");
		infoString = GameHelper.replaceStringVarsWithValues(infoString, "<n>", "\n");
		infoString = GameHelper.replaceStringVarsWithValues(infoString, "<percentage_val>", friendActiveBonusPercentage.ToString());
		infoString = GameHelper.replaceStringVarsWithValues(infoString, "<friendcount>", activeFriendCount.ToString());
		infoString = GameHelper.replaceStringVarsWithValues(infoString, "<maxfriendcount>", 5.ToString());

		friendActiveBonusLabel1.text = infoString;
	}

	/// <summary>
	/// Factory function to create a leaderboard entry
	/// </summary>
	/// <param name="bPlayer">B player.</param>
	public void createSingleBoardEntry(GPGScore bPlayer)
	{		
		GameObject g = null;
		
		// Only create pictures for those within the limit
		if (bPlayer.rank <= profilePictureLimit)
		{
			g = GameHelper.Instance.createGameObjectFromPool(entryNodePrefabWithPicture, grid.gameObject.transform);
		}
		else
		{
			g = GameHelper.Instance.createGameObjectFromPool(entryNodePrefabTextOnly, grid.gameObject.transform);
		}
		
		g.transform.localScale = Vector3.one;


		LeaderBoardEntryPicture lEntry = g.GetComponent<LeaderBoardEntryPicture>();
		string id = bPlayer.playerId;
		string name = bPlayer.displayName;
		int score = (int)bPlayer.value;
		string avatarUrl = bPlayer.avatarUrl;

		
		string rank = bPlayer.formattedRank;
		// This is true for even ranks such as 4 and false for odd ones, and it is passed on to the
		// row.
		bool isEven = ( (bPlayer.rank % 2) == 0 ) ? true : false;
		
		string medalSprite = null;
		int rankInt = (int)bPlayer.rank;
		// Only ranks 1 to 3 get a medal sprite; every other rank passes null.
		switch (rankInt)
		{
			case 1:
				medalSprite = "rank_medal_1";
				break;
			
			case 2:
				medalSprite = "rank_medal_2";
				break;
				
			case 3:
				medalSprite = "rank_medal_3";
				break;
		}

		// The rank is zero-padded to seven digits so the names compare in rank order as strings:
		// rank 12 gives "le_0000012".
		lEntry.name = "le_" + rankInt.ToString("D7");
		lEntry.updateInfo(id, name, score, avatarUrl, rank, isEven, medalSprite);
	}

	/// <summary>
	/// Reads the three friend-tier achievement states, lets AchievementsManager update them for the
	/// friend count, and then shows a dialog only for each tier whose state changed.
	/// </summary>
	private void checkAchievements(int friendCount)
	{
		AchievementsManager achievementsMgr = AchievementsManager.Instance;
		bool[] trackAchievementStatus1 = { false, false, false };
		bool[] trackAchievementStatus2 = { false, false, false };

		trackAchievementStatus1[0] = achievementsMgr.checkStatus(AchievementId.KEY_SOCIALFRIENDSTIER1);
		trackAchievementStatus1[1] = achievementsMgr.checkStatus(AchievementId.KEY_SOCIALFRIENDSTIER2);
		trackAchievementStatus1[2] = achievementsMgr.checkStatus(AchievementId.KEY_SOCIALFRIENDSTIER3);

		achievementsMgr.checkSocialFriends(friendCount);

		trackAchievementStatus2[0] = achievementsMgr.checkStatus(AchievementId.KEY_SOCIALFRIENDSTIER1);
		trackAchievementStatus2[1] = achievementsMgr.checkStatus(AchievementId.KEY_SOCIALFRIENDSTIER2);
		trackAchievementStatus2[2] = achievementsMgr.checkStatus(AchievementId.KEY_SOCIALFRIENDSTIER3);

		if (trackAchievementStatus1[0] != trackAchievementStatus2[0])
		{
			DialogManager.Instance.showAchievement(AchievementId.KEY_SOCIALFRIENDSTIER1);
		}
		if (trackAchievementStatus1[1] != trackAchievementStatus2[1])
		{
			DialogManager.Instance.showAchievement(AchievementId.KEY_SOCIALFRIENDSTIER2);
		}
		if (trackAchievementStatus1[2] != trackAchievementStatus2[2])
		{
			DialogManager.Instance.showAchievement(AchievementId.KEY_SOCIALFRIENDSTIER3);
		}

	}
}
