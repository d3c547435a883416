using UnityEngine;
using System.Collections.Generic;

// The results screen's list of players to challenge (the object tagged "ChallengeOpponentSelector").
// Friend: the player's Play Games friends that have a Games SDK id. Global: the players the SDK picks for the score.
// The SDK's answers come back through PluginHandler.showOpponents.
public class ChallengesSelectorPanel : MonoBehaviour {
	public string entryNodePrefab = "/ChallengeSelectionItemNode";

	public UIGrid grid;
	public GameObject loadingMessage;
	public UILabel generalInfoLabel;
	public GameObject loginMessage;

	public ChallengeOpponentType currentPanelViewType;
	public GameStats gameStats;

	private List<GameObject> gridNodes = new List<GameObject>();

	void OnEnable()
	{
		GPGManager.loadScoresSucceededEvent += onGPGSScoresLoadSucceed;
		GPGManager.loadScoresFailedEvent += onGPGSScoresLoadFailed;
	}

	void OnDisable()
	{
		GPGManager.loadScoresSucceededEvent -= onGPGSScoresLoadSucceed;
		GPGManager.loadScoresFailedEvent -= onGPGSScoresLoadFailed;
	}

	public void setGameStats(GameStats stats)
	{
		gameStats = stats;
	}

	public void setPanel(ChallengeOpponentType opponentType)
	{
		currentPanelViewType = opponentType;
		removeAllEntries();

		if (opponentType == ChallengeOpponentType.Friend)
		{
			if (!SocialNetworkManager.Instance.isGPGSignedIn())
			{
				toggleMessage(false, string.Empty, true);
				loginMessage.SetActive(true);
				return;
			}

			toggleMessage(true);

			PlayerDataManager pdm = PlayerDataManager.Instance;
			if (pdm.tempFriendsPlayersInfo != null)
			{
				getFriendsCyrivoIds(pdm.tempFriendsPlayersInfo);
			}
			else
			{
				pdm.tempCurrentLeaderboardAsyncRequest = LeaderBoardType.Friends;
				PlayGameServices.loadScoresForLeaderboard("YOUR_LEADERBOARD_ID", GPGLeaderboardTimeScope.ALL_TIME, true);
			}
		}
		else
		{
			toggleMessage(true);
			GamesSDKNamespace.GamesSDK.getChallenges(gameStats.score);
		}
	}

	private void onGPGSScoresLoadSucceed(List<GPGScore> userList)
	{
		if (PlayerDataManager.Instance.tempCurrentLeaderboardAsyncRequest != LeaderBoardType.Friends)
		{
			return;
		}

		PlayerDataManager.Instance.tempFriendsPlayersInfo = userList;

		if (currentPanelViewType == ChallengeOpponentType.Friend)
		{
			getFriendsCyrivoIds(userList);
		}
	}

	private void onGPGSScoresLoadFailed(string leaderboardId, string error)
	{
		if (PlayerDataManager.Instance.tempCurrentLeaderboardAsyncRequest != LeaderBoardType.Friends ||
		    currentPanelViewType != ChallengeOpponentType.Friend)
		{
			return;
		}

		toggleMessage(false, "Error loading friends.\nTry again later.");
	}

	private void getFriendsCyrivoIds(List<GPGScore> friends)
	{
		if (friends == null || friends.Count == 0)
		{
			showOpponents(ChallengeOpponentType.Friend, null);
			return;
		}

		ChallengeManager.Instance.getCyrivoIdsFromGoogleIds(friends);
	}

	// The SDK's answer: builds a row for each opponent the player may still challenge today.
	public void showOpponents(ChallengeOpponentType opponentType, List<ChallengePotentialOpponentData> oppList)
	{
		if (opponentType != currentPanelViewType)
		{
			return;
		}

		removeAllEntries();

		if (oppList != null)
		{
			ChallengeManager.trimPlayerFromOpponentList(oppList);

			for (int i = 0; i < oppList.Count; i++)
			{
				if (string.IsNullOrEmpty(oppList[i].cyrivoId) || ChallengeManager.Instance.isChallengeSentToCyrivoId(oppList[i].cyrivoId))
				{
					continue;
				}

				createSingleEntry(oppList[i]);
			}
		}

		if (gridNodes.Count == 0)
		{
			toggleMessage(false, opponentType == ChallengeOpponentType.Friend ? "No friends to challenge today." : "No players to challenge right now.");
		}
		else
		{
			toggleMessage(false, string.Empty, true);
		}

		grid.Reposition();
	}

	private void createSingleEntry(ChallengePotentialOpponentData opp)
	{
		GameObject row = GameHelper.Instance.createGameObjectPrefab("Prefabs/Classic" + entryNodePrefab, grid.gameObject.transform);
		row.transform.localScale = Vector3.one;

		ChallengeSelectionItemNode node = row.GetComponent<ChallengeSelectionItemNode>();
		node.setChallengeOpponentData(opp);
		node.updateInfo(opp.cyrivoId, opp.userName, opp.score, getPictureUrl(opp));

		row.GetComponentInChildren<ButtonSendChallenge>().selectorPanel = this;

		gridNodes.Add(row);
	}

	// Friends: their Play Games avatar (fbId holds the Google id). Others: their Facebook picture.
	private string getPictureUrl(ChallengePotentialOpponentData opp)
	{
		if (string.IsNullOrEmpty(opp.fbId))
		{
			return null;
		}

		if (currentPanelViewType == ChallengeOpponentType.Friend)
		{
			List<GPGScore> friends = PlayerDataManager.Instance.tempFriendsPlayersInfo;
			for (int i = 0; friends != null && i < friends.Count; i++)
			{
				if (friends[i].playerId == opp.fbId)
				{
					return friends[i].avatarUrl;
				}
			}
			return null;
		}

		return "http://graph.facebook.com/" + opp.fbId + "/picture?type=square";
	}

	private void toggleMessage(bool isLoading, string messageStr = "", bool isHideAll = false)
	{
		loginMessage.SetActive(false);

		if (isHideAll)
		{
			loadingMessage.SetActive(false);
			generalInfoLabel.gameObject.SetActive(false);
			return;
		}

		if (isLoading)
		{
			loadingMessage.SetActive(true);
			generalInfoLabel.gameObject.SetActive(false);
		}
		else
		{
			loadingMessage.SetActive(false);
			generalInfoLabel.gameObject.SetActive(true);
			generalInfoLabel.text = messageStr;
		}
	}

	private void removeAllEntries()
	{
		for (int i = 0; i < gridNodes.Count; i++)
		{
			DestroyImmediate(gridNodes[i]);
		}

		gridNodes.Clear();
		grid.Reposition();
	}
}
