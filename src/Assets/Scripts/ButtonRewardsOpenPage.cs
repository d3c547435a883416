/*
 * Extends the URL button into a one-time reward. Start picks the page address and volt reward from
 * pageType, and the stored action flag decides whether the reward badge or a tick is shown. A
 * first click opens the page, sets the flag, adds the coins and saves; a delayed coroutine then
 * swaps the badge for the tick and thanks the player. Later clicks only show a claimed message.
 * TalkTimeRewards skips all of this and opens an offerwall.
 */
using UnityEngine;
using System.Collections;

public class ButtonRewardsOpenPage : ButtonOpenURL {

	public enum PageType {
		FacebookGame, TwitterGame, Rate, TalkTimeRewards
	};

	public PageType pageType;

	public GameObject rewardsInfo;
	public GameObject tickInfo;
	public UILabel rewardAmount;

	private int voltsRewarded;

	// Use this for initialization
	public override void Start () {
		base.Start();

		// TalkTimeRewards sets no URL or reward, which leaves voltsRewarded at 0, and it is the
		// only case that checks rewardAmount for null.
		switch (pageType) {
		case PageType.FacebookGame:
			urlString = "https://www.facebook.com/MagicTemple2";
			voltsRewarded = 500;
			rewardAmount.text = voltsRewarded.ToString();
			break;
		case PageType.Rate:
			urlString = "market://details?id=com.cyrivo.games.magictemple2&reviewId=0";
			voltsRewarded = 500;
			rewardAmount.text = voltsRewarded.ToString();
			break;
		case PageType.TwitterGame:
			urlString = "https://twitter.com/MagicTempleGame";
			voltsRewarded = 500;
			rewardAmount.text = voltsRewarded.ToString();
			break;
		case PageType.TalkTimeRewards:
			if (rewardAmount != null) {
				rewardAmount.text = "Free";
			}
			break;
		}

		// A flag of 0 shows the reward; anything else, including the -1 fallback, shows the tick.
		if (getActionFlagValue() == 0) {
			if (rewardsInfo != null) {
				rewardsInfo.SetActive(true);
			}
			if (tickInfo != null) {
				tickInfo.SetActive(false);
			}
		} else {
			if (rewardsInfo != null) {
				rewardsInfo.SetActive(false);
			}
			if (tickInfo != null) {
				tickInfo.SetActive(true);
			}
		}
	}

	//Returns the user's action flag for this page
	// 0 if user hasn't performed the action, therefore gets rewards
	// 1 if user has performed the action, therefore gets NO rewards
	public int getActionFlagValue() {
		switch (pageType) {
		case PageType.FacebookGame:
			return PlayerDataManager.Instance.playerData.isActionGameFBPageLiked;
		case PageType.Rate:
			return PlayerDataManager.Instance.playerData.isActionReviewDone;
		case PageType.TwitterGame:
			return PlayerDataManager.Instance.playerData.isActionDrariVoTwitterFollowed;
		case PageType.TalkTimeRewards :
			return 0;
		}
		// Reached only for a pageType outside the four named values. A value of -1 counts as
		// claimed in both Start and OnClick.
		return - 1;
	}

	//Sets value to user's app permission
	// 0 if user hasn't performed the action, therefore gets rewards
	// 1 if user has performed the action, therefore gets NO rewards
	public void setActionFlagValue(int newValue) {
		// Logs an analytics event on every call for the three page types and does not save.
		// OnClick follows it with one savePlayerData call.
		switch (pageType) {
		case PageType.FacebookGame:
			PlayerDataManager.Instance.playerData.isActionGameFBPageLiked = newValue;
			AnalyticsManager.Instance.LogEvent("fb_page_liked");
			break;
		case PageType.Rate:
			PlayerDataManager.Instance.playerData.isActionReviewDone = newValue;
			AnalyticsManager.Instance.LogEvent("app_review_open");
			break;
		case PageType.TwitterGame:
			PlayerDataManager.Instance.playerData.isActionDrariVoTwitterFollowed = newValue;
			AnalyticsManager.Instance.LogEvent("twitter_follow");
			break;
		case PageType.TalkTimeRewards :
			break;
		}
	}

	public override void OnClick() {
		if (pageType == PageType.TalkTimeRewards) {
			GameHelper.Instance.openTinyMogulOfferwall();
		}
		else if (getActionFlagValue() == 0) {
			base.OnClick();
			setActionFlagValue(1);
			// award the player the coins
			PlayerDataManager.Instance.playerData.coins += voltsRewarded;
			PlayerDataManager.Instance.savePlayerData();
			
			// and do the display stuff
			StartCoroutine(doVoltsUpdate());
		}
		else {
			DialogManager.Instance.showMessage("Reward Claimed!", "We appreciate your support, but this reward has already been claimed!");
		}
	}

	IEnumerator doVoltsUpdate() {
		// The 1.5-second wait puts the badge swap and the thank-you dialog after the page has been
		// opened.
		yield return new WaitForSeconds(1.5f);
		if (rewardsInfo != null) {
			rewardsInfo.SetActive(false);
		}
		if (tickInfo != null) {
			tickInfo.SetActive(true);
		}
		DialogManager.Instance.showMessage("Thanks!", "We appreciate your support!\nHere's [FFC21F]" + voltsRewarded + " Coins[-] for your effort!");
		
		
		try {
			GameObject voltsDisplay = GameObject.FindGameObjectWithTag("VoltsBalanceDisplay");
			if (voltsDisplay != null) {
				MenuBarVolts menuBarVolts = voltsDisplay.GetComponent<MenuBarVolts>();
				if (menuBarVolts != null) {
					menuBarVolts.updateLabelAnimated(true);
				}
			}
		} catch (System.NullReferenceException) {
			GameHelper.LogError("Top Bar Volts Label not found.");
		}
	}
}
