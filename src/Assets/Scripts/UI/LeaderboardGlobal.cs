/*
 * Shows a weekly Google Play Games leaderboard for one mage as rows in an NGUI grid, with loading,
 * info and login messages around it. Awake picks the mage to view; refresh checks that some mage
 * has a revealed leaderboard and that the player is signed in, then initializeLeaderboard asks
 * PlayGameServices for scores. Results come back asynchronously through GPGManager events, which
 * are subscribed only while the component is enabled. refresh stamps PlayerDataManager's
 * tempCurrentLeaderboardAsyncRequest with Global so that callbacks answering other leaderboard
 * views are dropped. On success each score becomes a pooled row, and the row whose player id
 * matches the saved Google id also updates the saved global rank and the bottom player pane.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LeaderboardGlobal : MonoBehaviour
{
    public UIGrid grid;
	public GameObject loadingMessage;
	public UILabel generalInfoLabel;
	public GameObject loginMessage;
    public UILabel leaderboardTitleLabel;
    public UILabel tournamentTimeLabel;

    /// <summary>
    /// When true, refresh skips the sign-in check and the Google Play score request and runs
    /// displayTournamentResults instead.
    /// </summary>
    public bool showTournamentResults;

    public bool refreshOnStart;
    public float refreshOnStartTimeDelay;
    public RankingsPlayerInfoPane playerInfoPane;

    private float refreshCounter;
    public bool ignoreCacheOnRefresh;

    // new updates
    public GameObject titleNode;
    public GameObject mageFilterIconTable;
    public ButtonJoinLeaderboard ctaButton;
    public GameObject divider;

    /// <summary>
    /// Rows whose rank is at or below this value use the picture prefab and the rest use the
    /// text-only prefab; with 10, rank 10 gets a picture and rank 11 does not.
    /// </summary>
    public int profilePictureLimit = 10;
    public string entryNodePrefabWithPicture = "LeaderBoardEntryPictureSmall";
    public string entryNodePrefabTextOnly = "LeaderBoardEntryTextOnlySmall";
    public UIPanel parentPanel;

    private float timeToRefresh = 1;
    private PlayerDataManager pdm;
    private GameMage currentMageView;

	/// <summary>
	/// Runs before Start, so currentMageView is already set when Start calls refresh.
	/// </summary>
	void Awake()
	{
        pdm = PlayerDataManager.Instance;

        // always assign to temp selected mage for now
        MageManager.Instance.checkSelectedMageNotEmpty();
        setCurrentMageView(pdm.tempSelectedMage);

        // fall back to mage 3 if the selected mage has no leaderboard
        if (string.IsNullOrEmpty(getCurrentMageView().leaderboardIdGPGS) && pdm.tempMageLibrary.ContainsKey(3))
        {
            setCurrentMageView(pdm.tempMageLibrary[3]);
        }
    }

    void Start()
    {
        TournamentChecker.Instance.updateInfo();

        if (refreshOnStart)
        {
            refresh();
        }
    }

	/// <summary>
	/// Paired with removeListeners through OnEnable and OnDisable, so a disabled view receives no
	/// score callbacks.
	/// </summary>
	public void addListeners()
	{
        GPGManager.loadScoresSucceededEvent += onGPGSScoresLoadSucceed;
        GPGManager.loadScoresFailedEvent += onGPGSScoresLoadFailed;
    }

    public void removeListeners()
    {
        GPGManager.loadScoresSucceededEvent -= onGPGSScoresLoadSucceed;
        GPGManager.loadScoresFailedEvent -= onGPGSScoresLoadFailed;
    }

    public void OnEnable()
    {
        this.addListeners();
    }

    public void OnDisable()
    {
        this.removeListeners();
    }
 
    public void setCurrentMageView(GameMage current)
    {
        currentMageView = current;
    }

    public GameMage getCurrentMageView()
    {
        return currentMageView;
    }

    public void updateLeaderboardName()
    {
        leaderboardTitleLabel.text = currentMageView.mageName + " Leaderboard";        
    }

    /// <summary>
    /// Hides or shows the title, mage filter, join button, player pane and divider together;
    /// refresh hides them all when no mage has a revealed leaderboard.
    /// </summary>
    public void toggleFullUI(bool isVisible)
    {
        titleNode.SetActive(isVisible);
        mageFilterIconTable.SetActive(isVisible);
        ctaButton.gameObject.SetActive(isVisible);
        playerInfoPane.gameObject.SetActive(isVisible);
        divider.SetActive(isVisible);
    }

    /// <summary>
    /// Rows are returned to PoolManager rather than destroyed, and only objects carrying
    /// LeaderBoardEntryPicture are touched; the check skips the grid itself if it carries that
    /// component.
    /// </summary>
    public void deleteAllEntries()
    {
        if (grid == null)
        {
            return;
        }

        LeaderBoardEntryPicture[] childTransform = grid.gameObject.GetComponentsInChildren<LeaderBoardEntryPicture>();

        for (int i = childTransform.Length - 1; i >= 0; --i)
        {
            if (childTransform[i].gameObject != grid.gameObject)
            {
                PoolManager.Despawn(childTransform[i].gameObject);
            }
        }
    }

    /// <summary>
    /// Three states: isHideAll hides both the loading indicator and the info label, isLoading shows
    /// only the indicator, otherwise messageStr is shown. Every state hides the login prompt, so
    /// callers that want it call toggleLoginCallToAction afterwards. MissingReferenceException is
    /// caught because an async callback can arrive after the UI objects are destroyed.
    /// </summary>
    public void toggleMessage(bool isLoading, string messageStr = "", bool isHideAll = false)
	{
        try
        {
            if (isHideAll)
            {
                loadingMessage.SetActive(false);
                generalInfoLabel.gameObject.SetActive(false);
                toggleLoginCallToAction(false);
                return;
            }
            if (isLoading)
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
        catch (MissingReferenceException)
        {
            // This means that the user close the overlay while it is still loading

            GameHelper.LogError ("Leaderboard already deleted/closed.");
        }
    }

    public void toggleLoginCallToAction(bool isVisible)
    {
        if (loginMessage != null)
        {
            loginMessage.SetActive(isVisible);
        }
    }

    /// <summary>
    /// The personal pane only makes sense for the mage the player has selected; for any other mage
    /// the join button takes its place and is set up by setButton.
    /// </summary>
    public void checkBottomPlayerPane()
    {
        if (getCurrentMageView().mageId == pdm.tempSelectedMage.mageId)
        {
            playerInfoPane.gameObject.SetActive(true);
            ctaButton.gameObject.SetActive(false);
        }
        else
        {
            playerInfoPane.gameObject.SetActive(false);
            ctaButton.gameObject.SetActive(true);
            ctaButton.setButton();
        }
    }

    #region Leaderboard calls
    /// <summary>
    /// Uses the viewed mage's Google Play leaderboard id; an empty id leads to the "does not exist"
    /// message.
    /// </summary>
    public void refresh()
    {
        GameHelper.Log("Loading Mage leaderboard: " + getCurrentMageView().leaderboardIdGPGS);
        refresh(getCurrentMageView().leaderboardIdGPGS);
    }

    public void refresh(string leaderboardId, bool ignoreCache = false)
    {
        // Set before anything else so that responses to requests made by other views are ignored
        // by the handlers below.
        PlayerDataManager.Instance.tempCurrentLeaderboardAsyncRequest = LeaderBoardType.Global;
        deleteAllEntries();

        bool isLocked = true;

        // check if any of the mages has this leaderboard unlocked already
        foreach (KeyValuePair<int, GameMage> entry in pdm.tempMageLibrary)
        {
            if (!string.IsNullOrEmpty(entry.Value.leaderboardIdGPGS) && entry.Value.isRevealCriteriaMet())
            {
                isLocked = false;
            }
        }

        if (isLocked)
        {
            toggleFullUI(false);
            toggleMessage(false, "Try unlocking more mages to view the leaderboards", false);
            return;
        }

        // Stored for onConnectionAvailable, which passes it on to initializeLeaderboard.
        ignoreCacheOnRefresh = ignoreCache;

        // With an empty id the title keeps its previous text.
        if (!string.IsNullOrEmpty(leaderboardId))
        {
            updateLeaderboardName();
        }

        checkBottomPlayerPane();

        // The loading indicator goes up first; when the player is not signed in it is hidden again
        // and the login prompt is shown in its place.
        toggleMessage(true);

        if (!showTournamentResults)
        {
            if (SocialNetworkManager.Instance.isGPGSignedIn())
            {
                onConnectionAvailable(leaderboardId, true);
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

        TournamentChecker.Instance.updateInfo();
    }

    public void displayTournamentResults()
    {
        // Unity cannot start a coroutine on an inactive object, so nothing is started while the
        // view is hidden.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(initializeTournamentResults());
        }
    }

    /// <summary>
    /// refresh only calls this with true; the false branch shows a no-connection message.
    /// </summary>
    void onConnectionAvailable(string leaderboardId, bool isConnectionAvailable)
    {
        if(isConnectionAvailable)
        {
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(initializeLeaderboard(leaderboardId, ignoreCacheOnRefresh));
            }
        }
        else
        {
            toggleMessage(false, "No connection available.");
        }
    }
    #endregion

    /// <summary>
    /// Rewrites the tournament countdown every frame with colour markup around each number. For 1
    /// day, 5 h, 3 m, 9 s the text reads "[FFC21F]1[-] Day [FFC21F]05[-] h [FFC21F]03[-] m
    /// [FFC21F]09[-] s"; any other day count uses "Days".
    /// </summary>
    void Update()
    {
        if (tournamentTimeLabel != null && pdm.tempTournamentInfo != null)
        {
            TimeSpan timeSpan = pdm.tempTournamentInfo.tournamentLeft;
            string additional_day = timeSpan.Days == 1 ? "Day" : "Days";

            tournamentTimeLabel.text = "[FFC21F]" + timeSpan.Days + "[-] " + additional_day + " " +
                "[FFC21F]" + timeSpan.Hours.ToString("D2") + "[-] h " +
                "[FFC21F]" + timeSpan.Minutes.ToString("D2") + "[-] m " +
                "[FFC21F]" + timeSpan.Seconds.ToString("D2") + "[-] s";
        }
    }

    #region Tournament loading scripts
    public IEnumerator initializeTournamentResults()
    {
         yield return null; 
    }
    #endregion

    #region Get Leaderboards
    /// <summary>
    /// Requests this week's scores; the rows are built later in onGPGSScoresLoadSucceed or
    /// onGPGSScoresLoadFailed, not in this coroutine, which only yields one frame.
    /// </summary>
    public IEnumerator initializeLeaderboard(string leaderboardId, bool ignoreCache = false)
    {
        if (!string.IsNullOrEmpty(leaderboardId))
        {
            PlayGameServices.loadScoresForLeaderboard(leaderboardId, GPGLeaderboardTimeScope.ThisWeek, false, true);

        }
        else
        {
            toggleMessage(false, "Leaderboard does not exist.");
        }

        yield return null; 
    }
    #endregion

	#region GPGS Load Leaderboard
    /// <summary>
    /// Bails out when another view made the request, when the grid is gone, or when the view is
    /// inactive. Otherwise it clears the rows again, so a repeated or late response replaces the
    /// list instead of appending to it.
    /// </summary>
    public void onGPGSScoresLoadSucceed(List<GPGScore> userList)
    {
        if (PlayerDataManager.Instance.tempCurrentLeaderboardAsyncRequest != LeaderBoardType.Global)
        {
            // indicates that the data is being loaded for other mages
            return;
        }

        if (grid == null)
        {
            // indicates that this leaderboard is disabled/destroyed already
            return;
        }

        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        deleteAllEntries();

        if(userList != null && userList.Count > 0)
        {
            toggleMessage(false);

            // Each score gets a row in list order. The player's own row is also kept as
            // tempGlobalPersonalInfo, its rank is saved as playerGlobalRank, and the pane is
            // updated.
            for (int i = 0; i < userList.Count; i++)
            {
                createSingleBoardEntry(userList[i]);

                string googleId = PlayerDataManager.Instance.playerData.googleId;
                if (string.Compare(userList[i].playerId, googleId) == 0)
                {
                    PlayerDataManager.Instance.tempGlobalPersonalInfo = userList[i];
                    PlayerDataManager.Instance.playerData.playerGlobalRank = (int)(userList[i].rank);
                    PlayerDataManager.Instance.savePlayerData();

                    if (playerInfoPane != null)
                    {
                        playerInfoPane.updateInfo(userList[i]);
                    }
                }
            }
        }
        else
        {            
            toggleMessage(false, "Play now to submit your score!");
        }
        // Lays the rows out now and also sets repositionNow so the grid lays out again on its next
        // update.
        grid.Reposition();
        grid.repositionNow = true;
    }

    public void onGPGSScoresLoadFailed(string leaderboardId, string error)
    {
        // Uses the same request-type guard as the success handler; the error text goes only to the
        // log, and the player sees a generic message.
        if (PlayerDataManager.Instance.tempCurrentLeaderboardAsyncRequest != LeaderBoardType.Global)
        {
            // indicates that the data is being loaded for other mages
            return;
        }

        toggleMessage(false, "Error loading leaderboard data.\nTry again later.");
        GameHelper.Log ("Error loading leaderboard data. Error: " + error);
    }
    #endregion

    #region Leaderboard Entry Instantiation
    // Single GPGS score sorting
    public void createSingleBoardEntry(GPGScore bPlayer)
    {
        GameObject newBoardObj = null;


        // Rank is compared with profilePictureLimit to choose between the picture and text-only
        // prefabs, both parented under the grid.
        if (bPlayer.rank <= profilePictureLimit)
        {
            newBoardObj = GameHelper.Instance.createGameObjectFromPool(entryNodePrefabWithPicture, grid.gameObject.transform);
        }
        else
        {
            newBoardObj = GameHelper.Instance.createGameObjectFromPool(entryNodePrefabTextOnly, grid.gameObject.transform);
        }

        newBoardObj.transform.localScale = Vector3.one;
        LeaderBoardEntryPicture boardEntry = newBoardObj.GetComponent<LeaderBoardEntryPicture>();

        string playerId = bPlayer.playerId;
        string displayName = bPlayer.displayName;
        int scoreValue = (int)bPlayer.value;
        string avatarUrl = bPlayer.avatarUrl;
        string formattedRank = bPlayer.formattedRank;
        // Even ranks get a coloured background, giving alternating stripes: rank 2 is coloured and
        // rank 3 is not.
        bool isBgColored = (bPlayer.rank) % 2 == 0 ? true : false;
        string rankMedalSpriteName = null;

        // Only ranks 1 to 3 get a medal sprite; every other rank passes null.
        switch ((int)bPlayer.rank)
        {
            case 1:
                rankMedalSpriteName = "rank_medal_1";
                break;
            case 2:
                rankMedalSpriteName = "rank_medal_2";
                break;
            case 3:
                rankMedalSpriteName = "rank_medal_3";
                break;
        }

        // The rank is zero-padded to seven digits, so rank 42 becomes "le_0000042" and sorting
        // rows by name matches rank order.
        newBoardObj.name = "le_" + ((int)bPlayer.rank).ToString("D7");
        
        boardEntry.updateInfo(playerId, displayName, scoreValue, avatarUrl, formattedRank, isBgColored, rankMedalSpriteName, null);
    }
    #endregion
}
