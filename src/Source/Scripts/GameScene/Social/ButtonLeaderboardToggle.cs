/*
 * A tab button that switches the leaderboard panel between the friends, global and personal-best
 * views. On click, for friends and global only, it records the requested board in
 * PlayerDataManager.tempCurrentLeaderboardAsyncRequest. It then hides the other boards and removes
 * their listeners, and shows and refreshes its own board. Last, it greys every other tab
 * background and sets its own to white.
 */
using UnityEngine;

public class ButtonLeaderboardToggle : MonoBehaviour {
	public LeaderBoardType boardType;
	public GameObject tournamentTimerObj;
	public GameObject leaderboardFriendsObj;
	public GameObject leaderboardGlobalObj;
	public GameObject leaderboardMyBestObj;

	/// <summary>
	/// These are cached in Start. The friends and global objects are dereferenced without checks;
	/// the my-best object is optional and null-checked at every use.
	/// </summary>
	LeaderboardFriends leaderboardFriends;
	LeaderboardGlobal leaderboardGlobal;
	LeaderboardMyBest leaderboardMyBest;
	
	public GameObject[] otherButtons;

	public UISprite tablBackground;
	public UISprite[] tabBackgroundOthers;

	// Use this for initialization
	void Start () {
		leaderboardFriends = leaderboardFriendsObj.GetComponent<LeaderboardFriends>();
		leaderboardGlobal = leaderboardGlobalObj.GetComponent<LeaderboardGlobal>();

		if (leaderboardMyBestObj != null) {
			leaderboardMyBest = leaderboardMyBestObj.GetComponent<LeaderboardMyBest>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnClick() {
		// The friends and global tabs show the tournament timer; the my-best tab hides it.
		if (boardType == LeaderBoardType.Friends) {
			if (tournamentTimerObj != null) {
				tournamentTimerObj.SetActive(true);
			}
			PlayerDataManager.Instance.tempCurrentLeaderboardAsyncRequest = LeaderBoardType.Friends;

			leaderboardGlobalObj.SetActive(false);
			// Whenever a board is hidden, its listeners are removed. The my-best tab does this for
			// both of the other boards.
			leaderboardGlobal.removeListeners();
			
			leaderboardFriendsObj.SetActive(true);

			if (leaderboardMyBestObj != null) {
				leaderboardMyBestObj.SetActive(false);
			}

			// The friends board is refreshed with false here, while ButtonLoginGPGSInGame passes
			// true after a sign-in.
			leaderboardFriends.refresh(false);
		}
		else if (boardType == LeaderBoardType.Global) {
			if (tournamentTimerObj != null) {
				tournamentTimerObj.SetActive(true);
			}
			PlayerDataManager.Instance.tempCurrentLeaderboardAsyncRequest = LeaderBoardType.Global;

			leaderboardFriendsObj.SetActive(false);
			leaderboardFriends.removeListeners();


			leaderboardGlobalObj.SetActive(true);

			if (leaderboardMyBestObj != null) {
				leaderboardMyBestObj.SetActive(false);
			}

			leaderboardGlobal.refresh();
		} else if (boardType == LeaderBoardType.MyBest) {
			if (tournamentTimerObj != null) {
				tournamentTimerObj.SetActive(false);
			}
			
			leaderboardFriends.removeListeners();
			leaderboardFriendsObj.SetActive(false);
			leaderboardGlobal.removeListeners ();
			leaderboardGlobalObj.SetActive(false);
			
			
			if (leaderboardMyBestObj != null) {
				leaderboardMyBestObj.SetActive(true);
			}

			if (leaderboardMyBest != null) {
				leaderboardMyBest.refresh();
			}
		}

		for (int i = 0; i < tabBackgroundOthers.Length ; i++) {
			// Other tabs are tinted grey at 0.71 and this tab is set to full white, whatever its
			// board type.
			tabBackgroundOthers[i].color = new Color(0.71f, 0.71f, 0.71f, 1f);
		}

		tablBackground.color = new Color (1, 1, 1, 1);
	}
}
