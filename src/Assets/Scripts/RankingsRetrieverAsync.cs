/*
 * Loads the friends leaderboard in the background so the shared friend data in PlayerDataManager
 * is ready before the rankings screen needs it. getRankingsAsync or getFriendsRankingsAsync marks
 * the request as Friends and asks Google Play Games for scores. The score events then fill the
 * cached list, the active-friends list, the friends-with-app list and the player's friends rank.
 * friendRankingStatus records how far the load has got. This class listens to the same events as
 * LeaderboardFriends, and its success handler, like LeaderboardFriends, acts only while the
 * pending request is Friends.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Used to load the friends leaderboards asynchronously, used to avoid lag when the user needs to go the rankings screen.
/// </summary>
public class RankingsRetrieverAsync : MonoBehaviour
{
	
	public enum RankInfoStatus
	{
		NOT_RETRIEVED,
		RETRIEVED,
		RETRIEVING,
		NO_CONNECTION,
		NOT_LOGGED_IN,
		NO_SCORE_REGISTERED,
		UNKNOWN_ERROR
	}

	// friends
	private bool isFriendsRankingsRetrieved = false;
	/// <summary>
	/// Starts as NOT_RETRIEVED, the enum's first value, until a load begins.
	/// </summary>
	private RankInfoStatus friendRankingStatus;
	private bool friendsRankingsAsyncAppUsersOnly = false;

	// NOTE: Class singleton
	private static RankingsRetrieverAsync instance = null;
	/// <summary>
	/// The first access creates a host object that survives scene loads. AddComponent runs Awake
	/// immediately, which registers the new component.
	/// </summary>
	public static RankingsRetrieverAsync Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject obj = new GameObject();
				instance = obj.AddComponent<RankingsRetrieverAsync>();
				obj.name = "singleton_rankingsretrieverasync";
				DontDestroyOnLoad(obj);
			}
			return instance;
		}
	}

	void Awake()
	{
		// A second copy, such as one placed in a scene after the singleton exists, destroys its
		// own object.
		if (instance)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
	}

	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	public void OnEnable()
	{
		GPGManager.loadScoresSucceededEvent += onGetFriendsRankingsComplete;
		GPGManager.loadScoresFailedEvent += onGetFriendsRankingsFailed;
	}
	
	public void OnDisable()
	{
		GPGManager.loadScoresSucceededEvent -= onGetFriendsRankingsComplete;
		GPGManager.loadScoresFailedEvent -= onGetFriendsRankingsFailed;
	}
	
	public RankInfoStatus getAsyncStatusFriends()
	{
		return friendRankingStatus;
	}
	
	public void getRankingsAsync(bool forced = false)
	{
		// forced only skips the in-progress check. Either way, the request is made with
		// app-users-only set to false.
		if (forced == true || getAsyncStatusFriends() != RankInfoStatus.RETRIEVING)
		{
			getFriendsRankingsAsync(false);
		}
	}
	
	public bool getFriendsRankingsAsync(bool isGetAppUsersOnly = false)
	{
		friendsRankingsAsyncAppUsersOnly = isGetAppUsersOnly;
		
		if (SocialNetworkManager.Instance.isGPGSignedIn() == true)
		{
			friendRankingStatus = RankInfoStatus.RETRIEVING;
			PlayerDataManager.Instance.tempCurrentLeaderboardAsyncRequest = LeaderBoardType.Friends;
			
			onConnectionAvailableFriends(true);
			
			return true;
		}
		else
		{
			// When not signed in, no request is sent and the method returns false.
			friendRankingStatus = RankInfoStatus.NOT_LOGGED_IN;
			
			GameHelper.Log("Async load friends rankings: NOT_LOGGED_IN");
			
			return false;
		}
	}
	
	private void onConnectionAvailableFriends(bool isConnectionAvailable)
	{
		if (isConnectionAvailable == true)
		{
			friendRankingStatus = RankInfoStatus.RETRIEVING;
			
			if (!string.IsNullOrEmpty("YOUR_LEADERBOARD_ID"))
			{
				PlayGameServices.loadScoresForLeaderboard("YOUR_LEADERBOARD_ID", GPGLeaderboardTimeScope.ALL_TIME, true);
			}
			else
			{
				friendRankingStatus = RankInfoStatus.UNKNOWN_ERROR;
				GameHelper.Log("Async load friends rankings: UNKNOWN_ERROR");
			}
		}
		else
		{
			friendRankingStatus = RankInfoStatus.NO_CONNECTION;
			GameHelper.Log("Async load friends rankings: NO_CONNECTION");
		}
	}
	
	private void onGetFriendsRankingsComplete(List<GPGScore> userList)
	{
		if (PlayerDataManager.Instance.tempCurrentLeaderboardAsyncRequest != LeaderBoardType.Friends)
		{
			return;
		}
		
		PlayerDataManager.Instance.tempFriendsPlayersInfo = userList;
		
		if (PlayerDataManager.Instance.tempCurrentActiveFriends != null)
		{
			PlayerDataManager.Instance.tempCurrentActiveFriends.Clear();
		}
		else
		{
			PlayerDataManager.Instance.tempCurrentActiveFriends = new List<GPGScore>();
		}
		
		// Here the player's rank is set without saving, and a null list sets the status to
		// UNKNOWN_ERROR.
		if (userList != null)
		{
			for (int i = 0; i < userList.Count; i++)
			{
			  	if (string.Compare(userList[i].playerId, PlayerDataManager.Instance.playerData.googleId) != 0)
			  	{
			  		if (userList[i].value > 0)
			  		{
			  			PlayerDataManager.Instance.tempCurrentActiveFriends.Add(userList[i]);
			  		}
			  	}
			  	else
			  	{
			  		PlayerDataManager.Instance.playerData.playerFriendsRank = (int)userList[i].rank;
			  	}
			}
			
			friendRankingStatus = RankInfoStatus.RETRIEVED;
			PlayerDataManager.Instance.tempCurrentFriendsWithApp = userList.FindAll(v=>string.Compare(v.playerId, PlayerDataManager.Instance.playerData.googleId) != 0);
			
			isFriendsRankingsRetrieved = true;
			
			GameHelper.Log("Async load friends rankings: RETRIEVED");
		}
		else
		{
			friendRankingStatus = RankInfoStatus.UNKNOWN_ERROR;
			GameHelper.Log("Async load friends rankings: UNKNOWN_ERROR");
		}
	}
	
	public void onGetFriendsRankingsFailed(string leaderboardId, string error)
	{
		// Every score-load failure sets this status, whichever request was pending.
		friendRankingStatus = RankInfoStatus.UNKNOWN_ERROR;
		GameHelper.Log("Async load friends rankings: UNKNOWN_ERROR");
	}
}
