/*
 * Lazily created singleton, kept across scenes, that checks whether unlocked mages and the current
 * active-friend count qualify the player for TTR engagements. It only runs for users in India with
 * the lpShowTTR Leanplum variable on. Each qualifying engagement is reported to the games SDK and
 * an analytics attribute, and the first time per mage a reward dialog opens and that mage's
 * player-data flag is set. If some unlocked mage still lacks friends, a hint dialog invites the
 * player to share through the attached ButtonShareGPGS.
 */
using UnityEngine;

public class TtrRewardsManager : MonoBehaviour {
	PlayerDataManager pdm;
	public ButtonShareGPGS shareButton;
	
	/// <summary>
	/// Engagement ids passed to GamesSDK.setEngagement for mages 2 to 6 respectively.
	/// </summary>
	public static string misterToffyRewardId = "101";
	public static string twiggyRewardId = "102";
	public static string miltonRewardId = "103";
	public static string cocoRewardId = "104";
	public static string asheraRewardId = "105";
	
	#region singleton structures
	
	private static TtrRewardsManager instance;
	
	/// <summary>
	/// Creating the instance adds the manager and a ButtonShareGPGS to one new GameObject kept
	/// across scene loads, so shareButton is set for onInviteModalClicked.
	/// </summary>
	public static TtrRewardsManager Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject();
				instance = go.AddComponent<TtrRewardsManager>();
				instance.shareButton = go.AddComponent<ButtonShareGPGS>();
				go.name = "singleton_ttrrewardsmanager";
				DontDestroyOnLoad(go);
			}
			return instance;
		}
	}
	
	void Awake()
	{
		// A second copy, such as one placed in a later scene, destroys its own object and the
		// existing instance is kept.
		if (instance)
		{
			Destroy(this.gameObject);
			return;
		}
		
		instance = this;
		
		pdm = PlayerDataManager.Instance;
	}
	
	#endregion
	
	//Looks for opportunities to grant TTR rewards due to game triggers
	public void checkTtrRewards()
	{
		if(!GameHelper.Instance.isUserFromIndia()) {
			return;
		}
		if(!pdm.lpShowTTR.Value){
			return;
		}
		
		// Both collections must be loaded; until then the check does nothing.
		if(pdm.tempCurrentActiveFriends!=null && pdm.tempMageLibrary!=null) {
			int engagementToTrigger = 0;
			int mageStatus = 0;
			string msg = string.Empty;
			
			msg+="===================== Entering TTR Rewards checks now\n";
			//check mage 2
			mageStatus = getEngagementStatus(2, 3, misterToffyRewardId);
			if(mageStatus == 100) {
				engagementToTrigger = 3;
			}
			msg+="===================== Mage 2 : "+mageStatus+"\n";
			
			//check mage 3
			mageStatus = getEngagementStatus(3, 6, twiggyRewardId);
			if(mageStatus == 100) {
				engagementToTrigger = 6;
			}
			msg+="===================== Mage 3 : "+mageStatus+"\n";
			
			//check mage 4
			mageStatus = getEngagementStatus(4, 9, miltonRewardId);
			if(mageStatus == 100) {
				engagementToTrigger = 9;
			}
			msg+="===================== Mage 4 : "+mageStatus+"\n";
			
			//check mage 5
			mageStatus = getEngagementStatus(5, 12, cocoRewardId);
			if(mageStatus == 100) {
				engagementToTrigger = 12;
			}
			msg+="===================== Mage 5 : "+mageStatus+"\n";
			
			
			
			//check mage 6
			mageStatus = getEngagementStatus(6, 15, asheraRewardId);
			if(mageStatus == 100) {
				engagementToTrigger = 15;
			}
			msg+="===================== Mage 6 : "+mageStatus+"\n";
			
			GameHelper.Log(msg);
			
			// The hint is shown only when some mage returned 100, and one run can open this hint
			// together with one or more "Reward Unlocked!" dialogs.
			if(engagementToTrigger > 0){
				DialogManager.Instance.showMessageDualButtonsTTRHint("Do you know?",
															"You can get [FFC21F]Talk Time Rewards[-] just by inviting [FFC21F]"+(engagementToTrigger)+"[-] friends to play with you!",
															"Close", "Invite",
															onInviteModalClicked, "Modal");
			}
		}
	}
	
	//returns the status of the engagement in a number form
	//0  - engagement is impossible at the time
	//100 - engagement is possible but not yet accomplished
	//200 - engagement just got successfully accomplished
	//300 - engagement has already been accomplished previously
	private int getEngagementStatus(int mageId, int friendCountRequired, string ttrEngagementId){
		
		// Reporting to the SDK and analytics repeats on each qualifying call; only the dialog is
		// limited to once per mage.
		if(pdm.tempMageLibrary.ContainsKey(mageId) && pdm.tempMageLibrary[mageId].isCharacterUnlocked()){
			if(pdm.tempCurrentActiveFriends.Count >= friendCountRequired){
				GamesSDKNamespace.GamesSDK.setEngagement(ttrEngagementId);
                AnalyticsManager.Instance.updateUserAttribute("rewards_eligible_friends", true);
			
				if(shouldShowEngagementSuccessModal(mageId)){
					
					DialogManager.Instance.showMessageDualButtonsTTRHint("Reward Unlocked!",
																"You've won [FFC21F]Talk Time Rewards[-] by inviting [FFC21F]"+(friendCountRequired)+"[-] friends to play with you!",
																"Close", "Claim Offer",
																onClaimOfferModalClicked, "Modal");
					return 200;
				}else{
					return 300;
				}
			}else{
				return 100;
			}			
		}else{
			return 0;
		}
	}
	
	/// <summary>
	/// Returns true once per mage, setting that mage's player-data flag on the first call; ids
	/// outside 2 to 6 return false.
	/// </summary>
	private bool shouldShowEngagementSuccessModal(int mageId){
		switch(mageId){
		case 2:
			if(pdm.playerData.ttrRewardsMisterToffy == false){
				pdm.playerData.ttrRewardsMisterToffy = true;
				return true;
			}else{
				return false;
			}
		case 3:
			if(pdm.playerData.ttrRewardsTwiggy == false){
				pdm.playerData.ttrRewardsTwiggy = true;
				return true;
			}else{
				return false;
			}
		case 4:
			if(pdm.playerData.ttrRewardsMilton == false){
				pdm.playerData.ttrRewardsMilton = true;
				return true;
			}else{
				return false;
			}
		case 5:
			if(pdm.playerData.ttrRewardsCoco == false){
				pdm.playerData.ttrRewardsCoco = true;
				return true;
			}else{
				return false;
			}
		case 6:
			if(pdm.playerData.ttrRewardsAshera == false){
				pdm.playerData.ttrRewardsAshera = true;
				return true;
			}else{
				return false;
			}
		}
		return false;
	}
	
	private void onInviteModalClicked(int buttonIndex, string buttonText) {
		
		// Index 1 is the "Invite" button; the share text is set just before the share click.
		if(buttonIndex== 1){
			shareButton.shareString = "I'm playing Magic Temple 2. Join me & beat my high score!";
			shareButton.OnClick();	
		}
	}
	
	private void onClaimOfferModalClicked(int buttonIndex, string buttonText) {
		
		// Index 1 is the "Claim Offer" button.
		if(buttonIndex== 1){
			GameHelper.Instance.openTinyMogulOfferwall();
		}
	}
}
