/*
 * Works out weekly tournaments from a fixed UTC start instant and tracks the current one.
 * updateInfo asks SocialNetworkManager for the server time. onGetInfoComplete stores the resulting
 * info in PlayerDataManager, resets the player's tournament data when the id has changed, and can
 * trigger one ranking fetch. After that, Update counts down tournamentLeft by frame time. Static
 * helpers convert times to day and tournament ids and back, and record which tournaments the
 * player joined.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

#region Tournament Info
/// <summary>
/// The default times equal DateTime's minimum value, which GetDayIDFromDateTime treats as unset.
/// </summary>
[System.Serializable]
public class ServerTournamentInfo{
	public int tournamentId = 0;
	public System.DateTime tournamentStart = new System.DateTime(1, 1, 1);
	public System.DateTime tournamentEnd = new System.DateTime(1, 1, 1);
	
	public System.TimeSpan tournamentLeft = new System.TimeSpan();
}
#endregion

public class TournamentChecker : MonoBehaviour {
	
	/// <summary>
	/// Set once tournament info has been received; until then Update does not count down.
	/// </summary>
	private bool isInitialize;
    /// <summary>
    /// Remembers whether the next reply should start a ranking fetch.
    /// </summary>
    private bool retrieveRankingsAsync;
	
	void Start(){
		
	}
	
	void Update(){
		#region Tournament Timer
		// Subtracting each frame's deltaTime keeps tournamentLeft moving between server calls,
		// using game frame time rather than the clock.
		if(isInitialize && PlayerDataManager.Instance.tempTournamentInfo != null){
			TimeSpan deltaSpeed = TimeSpan.FromSeconds(Time.deltaTime);
			PlayerDataManager.Instance.tempTournamentInfo.tournamentLeft = 
				PlayerDataManager.Instance.tempTournamentInfo.tournamentLeft.Subtract(deltaSpeed);
		}
		#endregion
	}
	
	#region Singleton Behavior
	private static TournamentChecker instance = null;
	/// <summary>
	/// Same lazy, persistent singleton pattern as SocialNetworkManager: Awake keeps the first
	/// instance and destroys later copies.
	/// </summary>
	public static TournamentChecker Instance{
		get{
			if(instance == null){
				GameObject singletonTournamentChecker = new GameObject();
				instance = singletonTournamentChecker.AddComponent<TournamentChecker>();
				singletonTournamentChecker.name = "singleton_tournamentchecker";
			
				DontDestroyOnLoad(singletonTournamentChecker);
			}
			return instance;
		}
	}
	
	void Awake(){
		if(instance){
			DestroyObject(gameObject);
			return;
		}
		instance = this;
	}
	#endregion
	
	#region Tournament
	public void updateInfo(bool retrieveRankingsAsyncOnUpdateTournamentInfo = false){
        this.retrieveRankingsAsync = retrieveRankingsAsyncOnUpdateTournamentInfo;
        SocialNetworkManager.Instance.getTournamentInfoFromServer(new System.Action<string, ServerTournamentInfo>(onGetInfoComplete));
	}
	/// <summary>
	/// Runs when error is null or info is present; SocialNetworkManager's success path passes a
	/// status code together with info. A stored id of 0 means no tournament is recorded yet, so the
	/// new id is adopted without a reset. A different nonzero id moves the old one to
	/// prevTournamentId, zeroes ranks and this tournament's high score, and flags results and
	/// unclaimed rewards. It then saves, resets won challenges and clears active friends. The same
	/// id changes nothing.
	/// </summary>
	public void onGetInfoComplete(string error, ServerTournamentInfo tournamentInfo){
        if (error == null || tournamentInfo != null)
        {
            this.isInitialize = true;

            PlayerDataManager.Instance.tempTournamentInfo = tournamentInfo;

            #region TOURNAMENT CHANGE CODE
            if (PlayerDataManager.Instance.playerData.tournamentId == 0)
            {
                PlayerDataManager.Instance.playerData.tournamentId = tournamentInfo.tournamentId;
            }
            else if (PlayerDataManager.Instance.playerData.tournamentId != tournamentInfo.tournamentId)
            {
                PlayerDataManager.Instance.playerData.prevTournamentId = PlayerDataManager.Instance.playerData.tournamentId;
                PlayerDataManager.Instance.playerData.tournamentId = tournamentInfo.tournamentId;
                PlayerDataManager.Instance.playerData.playerFriendsRank = 0;
                PlayerDataManager.Instance.playerData.playerGlobalRank = 0;
                PlayerDataManager.Instance.playerData.highscoreThisTournament = 0;
                PlayerDataManager.Instance.playerData.showTournamentResults = true;

                PlayerDataManager.Instance.playerData.isTournamentRewardsUnclaimed = true;

                PlayerDataManager.Instance.savePlayerData();

                ChallengeManager.Instance.resetChallengeWon();

                PlayerDataManager.Instance.tempCurrentActiveFriends.Clear();
            }
            #endregion

            GameHelper.Log("TourResult: " + tournamentInfo.tournamentId + ", Start: " + tournamentInfo.tournamentStart.ToString() + "End: " + tournamentInfo.tournamentEnd.ToString() + ", Left: " + tournamentInfo.tournamentLeft.ToString());

            // The flag is cleared after one fetch, so later refreshes fetch rankings only if asked
            // again.
            if (this.retrieveRankingsAsync)
            {
                RankingsRetrieverAsync.Instance.getRankingsAsync(false);
                this.retrieveRankingsAsync = false;
            }
        }
	}
	
	#region Methods
	/// <summary>
	/// Days are counted from the fixed start instant, starting at 1. The cast truncates toward
	/// zero, so 8.5 days after the start gives day 9, and anything less than a day before it also
	/// gives 1. The minimum DateTime returns -1 as an unset marker.
	/// </summary>
	public static int GetDayIDFromDateTime(System.DateTime currDateTime){
		// This day *always* is 2 March 2014 at 8 AM (GMT/ UTC Time)
		DateTime firstDay = new System.DateTime(1, 1, 1);
		if(currDateTime.Equals(firstDay)) return -1;
		
		System.DateTime minDateTime = new System.DateTime(2014, 3, 2, 8, 0, 0, DateTimeKind.Utc);
		System.TimeSpan deltaTime = currDateTime.Subtract(minDateTime);
		int currDay = (int)deltaTime.TotalDays + 1;
		
		return currDay;
	}
	public static int GetTournamentIDFromDateTime(System.DateTime currDateTime){
		
		System.DateTime minDateTime = new System.DateTime(2014, 3, 2, 8, 0, 0, DateTimeKind.Utc);
		System.TimeSpan deltaTime = currDateTime.Subtract(minDateTime);
		// The cast applies before the division, so whole days are divided by 7 with integer
		// division. For example, 15.3 days after the start gives 15 / 7 = 2, which is tournament
		// 3; numbering starts at 1.
		int currTournamentIndex = (int)deltaTime.TotalDays/7 + 1;
		
		return currTournamentIndex;
	}
	/// <summary>
	/// Reverses GetTournamentIDFromDateTime. Tournament 3 starts 14 days after the fixed instant
	/// and ends one second before day 21, keeping the end inside its own week. Ids of 0 or less
	/// give weeks before the start.
	/// </summary>
	public static ServerTournamentInfo GetTournamentInfoFromID(int tournamentID){
		int tournamentIndex = tournamentID - 1;
		ServerTournamentInfo tournamentTimeInfo = new ServerTournamentInfo();
		tournamentTimeInfo.tournamentId = tournamentID;

		System.DateTime tourTimeStart = new System.DateTime(2014, 3, 2, 8, 0, 0, DateTimeKind.Utc);
		tourTimeStart = tourTimeStart.AddDays(tournamentIndex*7);
		tournamentTimeInfo.tournamentStart = tourTimeStart;
		System.DateTime tourTimeEnded = tourTimeStart.AddDays(7);
		tourTimeEnded = tourTimeEnded.AddSeconds(-1);
		tournamentTimeInfo.tournamentEnd = tourTimeEnded;
		
		return tournamentTimeInfo;
	}
	/// <summary>
	/// Adds the id only if absent, so the list never holds duplicates. A null list is first created
	/// and attached to the player data. The data is saved in every case.
	/// </summary>
	public static void UpdateTournamentParticipation(int tournamentID){
		List<int> tournamentList = PlayerDataManager.Instance.playerData.tournamentsParticipated;
		if(tournamentList == null) {
			tournamentList = new List<int>();
			PlayerDataManager.Instance.playerData.tournamentsParticipated = tournamentList;
		}

		if(tournamentList.Contains(tournamentID)){
		}
		else{
			tournamentList.Add(tournamentID);
		}

		PlayerDataManager.Instance.savePlayerData();
	}
	#endregion
	#endregion
}
