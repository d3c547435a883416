/*
 * Drives the challenges screen. On Start it resets the daily send counts, drops stale challenges
 * from the stored list, fills the scroll grid with received challenges and shows the weekly win
 * count. setPanel switches between received and sent lists by destroying every row and building
 * one ChallengeEntryNode per matching record, and toggleMessage shows the loading or empty-list
 * text. Update redraws the tournament countdown each frame and refreshes the scroll panel once per
 * second. challengeList is the same list object as playerData.challengeData, so changes made
 * through ChallengeManager appear on the next setPanel.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ChallengesNotificationPanel : MonoBehaviour {
    /// <summary>
    /// This is appended to "Prefabs/Classic", giving "Prefabs/Classic/ChallengeEntryNode" by
    /// default, so the leading slash is needed.
    /// </summary>
    public string entryNodePrefab = "/ChallengeEntryNode";
    
    public UIPanel scrollPanel;
    public UIScrollView scrollView;
    public UITable grid;
    public GameObject loadingMessage;
    public UILabel generalInfoLabel;
    
    private List<ChallengeData> challengeList;
    /// <summary>
    /// Holds every row made by createSingleBoardEntry, so removeAllEntries can destroy them.
    /// </summary>
    private List<GameObject> gridNodes;
    private ChallengeType challengeType;
    private PlayerDataManager pdm;
    
    public GameObject tournamentTimerNode;
    public UILabel tournamentTimePrefixLabel;
    public UILabel tournamentTimeLabel;
    public UILabel challengeWonCounter;
    
    void Start()
    {
        this.pdm = PlayerDataManager.Instance;
        
        this.challengeList = pdm.playerData.challengeData;
        this.gridNodes = new List<GameObject>();
        
        // Counts and expired entries are cleaned before the first setPanel, so stale challenges
        // never get a row.
        ChallengeManager.Instance.updateChallengeRoundLimits();
        ChallengeManager.Instance.trimChallengeListOfExpired();
        
        this.setPanel(ChallengeType.Received);
        
        // [FIXED][BAN-152] Sometimes the tournament timer stays with a "-". This is
        // an attempt to fix that.
        if(pdm.tempTournamentInfo == null)
            TournamentChecker.Instance.updateInfo(false);
            
        // The [F7B346] ... [-] pair is an NGUI colour tag around the number.
        this.challengeWonCounter.text = "Challenges won this week: [F7B346]" + ChallengeManager.Instance.getChallengeWon() + "[-]";
        
        // setTimerLabelStatus runs when the check completes. Update overwrites tournamentTimeLabel
        // on every frame where tempTournamentInfo is set, so "No Connection" or "- Loading..."
        // only stays while that info is null.
        GameHelper.Instance.IsConnectionToServerOkAsync(new Action<bool>(this.setTimerLabelStatus));
    }
    
    private void setTimerLabelStatus(bool isConnectionAvailable)
    {
        if (!isConnectionAvailable)
        {
            this.tournamentTimePrefixLabel.gameObject.SetActive(false);
            this.tournamentTimeLabel.gameObject.SetActive(true);
            this.tournamentTimeLabel.text = "No Connection";
        }
        else
        {
            this.tournamentTimePrefixLabel.gameObject.SetActive(true);
            this.tournamentTimeLabel.gameObject.SetActive(true);
            this.tournamentTimeLabel.text = "- Loading...";
        }
    }
    
    void Update()
    {
        if(this.tournamentTimeLabel != null && pdm.tempTournamentInfo != null)
        {
            TimeSpan elapsedTime = pdm.tempTournamentInfo.tournamentLeft;
            // "Days" is plural only above 1, so both 0 and 1 read "Day". For example, 2 days 3 h 5
            // m 9 s shows "2 Days 03 h 05 m 09 s" with the numbers coloured.
            string DHMS = (elapsedTime.Days > 1) ? " Days" : " Day";
            this.tournamentTimeLabel.text = "[FFC21F]" +elapsedTime.Days+ "[-] " +DHMS+ " [FFC21F]" +
                                    elapsedTime.Hours.ToString("D2") + "[-] h [FFC21F]" +
                                    elapsedTime.Minutes.ToString("D2") + "[-] m [FFC21F]" +
                                    elapsedTime.Seconds.ToString("D2") + "[-] s";
        }
        
        // Accumulates frame time. Once timeToRefresh seconds (1 by default) have passed, the
        // scroll panel is redrawn and the counter restarts at 0, dropping any overshoot.
        this.refreshCounter += Time.deltaTime;
        if(this.refreshCounter >= this.timeToRefresh)
        {
            GameHelper.Instance.refreshPanel(this.scrollPanel);
            this.refreshCounter = 0f;
        }
    }
    
    private float timeToRefresh = 1f;
    private float refreshCounter;
    
    /// <summary>
    /// Hides both messages, rebuilds the rows for the chosen type and repositions the grid. Records
    /// with a null or empty challengeId are skipped in both lists. Any other ChallengeType keeps
    /// the existing rows and only hides the messages.
    /// </summary>
    public void setPanel(ChallengeType cType)
    {
        this.challengeType = cType;
        
        this.toggleMessage(false, null, true);
        
        if(cType == ChallengeType.Received)
        {
            this.removeAllEntries();
            bool foundAtLeast1 = false;

            for(int i=0; i<this.challengeList.Count; i++)
            {
                if(string.IsNullOrEmpty(this.challengeList[i].challengeId))
                    continue;
                
                if(this.challengeList[i].challengeType == ChallengeType.Received)
                {
                    string oppNickname = this.challengeList[i].opponentName;
                    if(string.IsNullOrEmpty(oppNickname) || string.Compare(oppNickname.ToLower().Trim(), "null")==0)
                    {
                        // The fallback name is for display only: the record keeps its empty or
                        // "null" opponentName, so the random name changes on every rebuild.
                        oppNickname = ChallengeManager.getDefaultNicknameFromCyrivoId(this.challengeList[i].opponentCyrivoId);
                    }
                    
                    ChallengeEntryNode cnode = this.createSingleBoardEntry(challengeList[i]);
                    cnode.setChallengeData(this.challengeList[i]);
                    cnode.setInfoReceived(this.challengeList[i].myName,
                                          oppNickname,
                                          this.challengeList[i].myScore,
                                          this.challengeList[i].opponentScore,
                                          this.challengeList[i].myPicUrl,
                                          this.challengeList[i].opponentPicUrl);
                    foundAtLeast1 = true;
                    
                    GameHelper.Log(" ChallengeNotification[Received]["+i+"]: " + this.challengeList[i].ToString());
                }
            }
            
            if(foundAtLeast1 == false)
                this.toggleMessage(false, "No challenge received.");
        }
        else if(cType == ChallengeType.Sent)
        {
            this.removeAllEntries();
            bool foundAtLeast1 = false;
            
            for(int i=0; i<this.challengeList.Count; i++)
            {
                if(string.IsNullOrEmpty(this.challengeList[i].challengeId))
                    continue;
                
                if(this.challengeList[i].challengeType == ChallengeType.Sent)
                {
                    // Expired sent challenges get no row, but the log line below still prints
                    // them.
                    if(this.challengeList[i].state != ChallengeState.EXPIRED)
                    {
                        ChallengeEntryNode cnode = this.createSingleBoardEntry(challengeList[i]);
                        cnode.setChallengeData(this.challengeList[i]);
                        
                        if(this.challengeList[i].state == ChallengeState.WAITING)
                        {
                            cnode.setInfoSent(this.challengeList[i].myName,
                                              this.challengeList[i].opponentName,
                                              this.challengeList[i].myScore,
                                              this.challengeList[i].opponentScore,
                                              this.challengeList[i].myPicUrl,
                                              this.challengeList[i].opponentPicUrl,
                                              ChallengeState.WAITING);
                        }
                        else
                        {
                            // For sent challenges that are neither WAITING nor EXPIRED, the shown
                            // outcome comes from comparing scores, not from the stored state. My
                            // 1200 against 900 shows WIN, 900 against 1200 shows LOST, and equal
                            // scores show DRAW.
                            if(this.challengeList[i].myScore > this.challengeList[i].opponentScore)
                            {
                                cnode.setInfoSent(this.challengeList[i].myName,
                                              this.challengeList[i].opponentName,
                                              this.challengeList[i].myScore,
                                              this.challengeList[i].opponentScore,
                                              this.challengeList[i].myPicUrl,
                                              this.challengeList[i].opponentPicUrl,
                                              ChallengeState.WIN);
                            }
                            else if(this.challengeList[i].myScore < this.challengeList[i].opponentScore)
                            {
                                cnode.setInfoSent(this.challengeList[i].myName,
                                              this.challengeList[i].opponentName,
                                              this.challengeList[i].myScore,
                                              this.challengeList[i].opponentScore,
                                              this.challengeList[i].myPicUrl,
                                              this.challengeList[i].opponentPicUrl,
                                              ChallengeState.LOST);
                            }
                            else
                            {
                                cnode.setInfoSent(this.challengeList[i].myName,
                                              this.challengeList[i].opponentName,
                                              this.challengeList[i].myScore,
                                              this.challengeList[i].opponentScore,
                                              this.challengeList[i].myPicUrl,
                                              this.challengeList[i].opponentPicUrl,
                                              ChallengeState.DRAW);
                            }
                        }
                        
                        foundAtLeast1 = true;
                    }
                    
                    GameHelper.Log(" ChallengeNotification[Sent]["+i+"]: " + this.challengeList[i].ToString());
                }
            }
            
            if(foundAtLeast1 == false)
                this.toggleMessage(false, "No challenge sent.");
        }

        // Runs after the rows are added, so the table lays them out and the scroll view returns to
        // its start.
        grid.Reposition();
        scrollView.ResetPosition();
    }
    
    /// <summary>
    /// isHideAll takes precedence over the other arguments. Otherwise isLoading chooses between the
    /// loading object and the info label, and messageStr is applied only to the label.
    /// </summary>
    public void toggleMessage(bool isLoading, string messageStr = "", bool isHideAll = false)
    {
        //Sometimes, when the Challenge panel gets destroyed, there's a delay associated
        //with the destroy function, and some replies still reaches here, so I've put
        //a try-catch here to be able to silently catch it.
        try
        {
            if(isHideAll)
            {
                this.loadingMessage.gameObject.SetActive(false);
                this.generalInfoLabel.gameObject.SetActive(false);
                return;
            }
            
            if(isLoading)
            {
                this.loadingMessage.gameObject.SetActive(true);
                this.generalInfoLabel.gameObject.SetActive(false);
            }
            else
            {
                this.loadingMessage.gameObject.SetActive(false);
                this.generalInfoLabel.gameObject.SetActive(true);
                this.generalInfoLabel.text = messageStr;
            }
        }
        catch(MissingReferenceException)
        {
            GameHelper.LogError("Panel already deleted/closed.");
        }
    }
    
    /// <summary>
    /// Instantiates the row prefab under the grid, resets its scale to one and records it in
    /// gridNodes. It returns null for a null cData. GetComponent returns null if the prefab has no
    /// ChallengeEntryNode.
    /// </summary>
    public ChallengeEntryNode createSingleBoardEntry(ChallengeData cData)
    {
        if(cData == null)   return null;
        
        GameObject newSBItem = GameHelper.Instance.createGameObjectPrefab("Prefabs/Classic"+this.entryNodePrefab, grid.gameObject.transform);
        newSBItem.transform.localScale = Vector3.one;
        
        ChallengeEntryNode cen = newSBItem.GetComponent<ChallengeEntryNode>();
        
        this.gridNodes.Add(newSBItem);
        return cen;
    }
    
    /// <summary>
    /// DestroyImmediate removes the rows at once. Destroy would wait until the end of the frame, so
    /// the Reposition below and the one in setPanel would still lay out the old rows.
    /// </summary>
    private void removeAllEntries()
    {
        if(this.gridNodes == null)  return;
        
        for(int i=0; i<this.gridNodes.Count; i++)
        {
            DestroyImmediate(this.gridNodes[i]);
        }
        
        this.gridNodes.Clear();
        grid.Reposition();
        scrollView.ResetPosition();
    }
}
