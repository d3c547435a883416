/*
 * Runs when the rankings screen starts: it caches the toggle colliders, refreshes tournament info
 * and shows any pending pop-ups. The first time this runs after a fresh install, it also logs a
 * first-game analytics event and clears that flag in the save data. showPopUps shows the
 * tournament reward info when GameHelper calls for it. When GameHelper reports a newer app
 * version, it awards 1000 coins, stores the client version, refreshes the balance display and
 * saves.
 */
using UnityEngine;

public class RankingsManager : MonoBehaviour
{
	public GameObject tournamentResultsModal;
	public GameObject tournamentResultsToggleFriends;
	public GameObject tournamentResultsToggleGlobal;
	public LeaderboardFriends tournamentResultsFriends;
	public LeaderboardGlobal tournamentResultsGlobal;
	
	private bool allowTournamentResultsUpdateLoop = false;
	private bool isTournamentWrapupRequestInitiated = false;
	
	private BoxCollider tournamentResultsToggleFriendsCollider;
	private BoxCollider tournamentResultsToggleGlobalCollider;
	
	// Use this for initialization
	void Start()
	{
		tournamentResultsToggleFriendsCollider = tournamentResultsToggleFriends.GetComponent<BoxCollider>();
		tournamentResultsToggleGlobalCollider = tournamentResultsToggleGlobal.GetComponent<BoxCollider>();
		
		TournamentChecker.Instance.updateInfo(false);
		showPopUps ();
		
		// Insert a check which occurs only after the first game is finished after a fresh install.
		
		if (PlayerDataManager.Instance.playerData.isNewInstallCheckpoint2)
		{
			AnalyticsManager.Instance.LogEvent("app_firstgame_finish");
			// Clearing the flag and saving keeps the event from being logged on later visits.
			PlayerDataManager.Instance.playerData.isNewInstallCheckpoint2 = false;
			PlayerDataManager.Instance.savePlayerData();
		}
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	public void runDebugTest()
	{
		debugShowTournamentResults();
		showPopUps();
	}
	
	/// <summary>
	/// Forces tournament-result flags and ids into the save data before runDebugTest calls
	/// showPopUps.
	/// </summary>
	private void debugShowTournamentResults()
	{
		PlayerDataManager.Instance.playerData.showTournamentResults = true;
		PlayerDataManager.Instance.playerData.isTournamentRewardsUnclaimed = true;
		PlayerDataManager.Instance.playerData.tournamentId = 31;
		PlayerDataManager.Instance.playerData.prevTournamentId = 30;
	}
	
	public void showPopUps()
	{
		PlayerDataManager pm = PlayerDataManager.Instance;
		
		if (GameHelper.Instance.checkToShowTournamentRewardInfoModal())
		{
			DialogManager.Instance.showMessage("Tournament Rewards", pm.lpTournamentRewardClaimInfoString.Value);
		}
		
		// -----
		
		GameHelper.Log("ClientVer: " + pm.playerData.clientVersion + " | AppVer: " + 10f);
		
		if (GameHelper.isNewerVersion())
		{
			DialogManager.Instance.showCoinsAward("Thanks for updating!", "Thanks for updating Magic Temple!\n\nHere's [F7B346]" + 1000 + " Coins[-] for you!");
			
			pm.playerData.clientVersion = "1.0";
			
			// add bonuses to player
			pm.playerData.coins += 1000;

			// refresh UI for any volts or coins
			GameObject voltsBalanceDisplay = GameObject.FindGameObjectWithTag("VoltsBalanceDisplay");
			// The balance display is found by tag and may not exist in the current scene, so it is
			// animated only when both it and its component are present.
			if (voltsBalanceDisplay != null)
			{
				MenuBarVolts menuBarBalance = voltsBalanceDisplay.GetComponent<MenuBarVolts>();
				if (menuBarBalance != null)
				{
					menuBarBalance.updateLabelAnimated(true);
				}
			}
			
			// force save
			pm.savePlayerData();
		}
	}
}
