/*
 * Drives the post-game results screen. Start reads the round's GameStats from PlayerDataManager
 * and applies the friends-active bonus, the base coin reward, the multiplier booster and any
 * challenge outcome. It then credits coins, updates high scores and the ten-entry local score
 * list, submits leaderboard scores and saves, all synchronously. Coroutines then replay those
 * figures: animateText for a normal round or animateTextChallenge when a challenge was in play,
 * rolling labels, spawning coin trails and popping friend avatars. Fields such as coinsToCredit
 * and challengeOpponentScore are set before those coroutines read them. Achievement checks and the
 * first-round mage unlock come at the end.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ResultsManager : MonoBehaviour {
	public UIButton doneButton;
	/// <summary>
	/// voltsLabel shows the coins credited this round, not the balance; rollCoinLabel counts it
	/// from whatever integer text it holds up to coinsToCredit.
	/// </summary>
	public UILabel
		scoreLabel,
		comboLabel,
		timeLabel,
		totalMatchesLabel,
		voltsLabel; //PlayerVoltsDisplay

	public UISprite voltsIcon;
	public UISprite voltBooster1Icon;
	public UISprite voltBooster2Icon;
	public UILabel bonusVolt1Text;
	public UILabel bonusVolt2Text;
	public UISprite fabBoosterIcon;
	public UILabel fabCoinText;
	public UILabel fabScoreText;
	
	//Friends Active Bonus Bar
	public UILabel friendsActiveBonusLabel1;
	public UILabel friendsActiveBonusLabel2;
	/// <summary>
	/// Start shrinks each image to 0.01 scale so animateFriendsActiveBonus can pop them to full
	/// size; updateFriendsActiveBonusInfoBar loads avatars into them by index.
	/// </summary>
	public NetworkImage[] friendsActiveImages;
	public ParticleSystem[] friendsActiveParticles;

	//Extra stuff
	public UIWidget scoreHeaderHighscore;
	/// <summary>
	/// Every system in this array is played together when popoutHighScoreBanner runs after the
	/// score roll.
	/// </summary>
	public ParticleSystem[] highscoreParticle;

	public GameObject normalResultObj;
	public GameObject challengeButtonObj;
	public ChallengesSelectorPanel challengeSelectorPanel;

	public GameObject challengeResultObj;
	public UILabel challengeResultHeader;
	public UILabel challengeResultPlayerName1;
	public UILabel challengeResultPlayerName2;
	public UILabel challengeResultPlayerScore1;
	public UILabel challengeResultPlayerScore2;
	public UILabel challengeResultCoinReward;
	public UILabel challengeResultCoinNormal;
	public UIWidget challengeResultPlayerPane1;
	public UIWidget challengeResultPlayerPane2;
	public GameObject challengeCoinTrailSourceAnchor1;
	public GameObject challengeCoinTrailSourceAnchor2;
	public ParticleSystem challengeCoinBurst1;
	public ParticleSystem challengeCoinBurst2;
	public ParticleSystem winMedalBurst;

	public Animation scoreAnimation;
	public Animation comboAnimation;
	public Animation timeAnimation;
	public Animation bonusScoreAnimation;
	public Animation voltsAnimation;
	public Animation shareButtonAnimation;
	public Animation winMedalAnimation;

	public Animation resultsPanelAnimation;
	public Animation resultsPageAnimation;

    public GameObject shareButtonObj;
	public TweenScale shareButtonTween;
	public UISprite shareIcon;

	/// <summary>
	/// Enabled only on the first round (ftueTracker 0 or less), before the mage unlock dialog is
	/// scheduled.
	/// </summary>
	public GameObject ftueClickInterceptor;
	
	private GameStats gameStats;
	/// <summary>
	/// Coins from the round itself: the base reward, times the multiplier booster if owned, plus
	/// fabBonusCoins. Added to playerData.coins in Start and later rolled into voltsLabel or
	/// challengeResultCoinNormal; the challenge reward is kept separately.
	/// </summary>
	private int coinsToCredit;

    //Challenge Stuffs
    private int challengeCoinsToCredit;
    /// <summary>
    /// Copied from the challenge in checkChallengeStatus so animateTextChallenge can compare and
    /// roll it after the challenge has been removed.
    /// </summary>
    private int challengeOpponentScore;

	//Boosters Earned
	private int bonusVoltsAmountFromMultiplier1;
	private int bonusVoltsAmountFromMultiplier2;
	
	//FAB Earned
	private int fabBonusCoins;
	private int fabBonusScore;
	
	private PlayerDataManager pdm;

	/// <summary>
	/// Start replaces any inspector value with the MenuBarVolts found on the object tagged
	/// VoltsBalanceDisplay, when that object exists.
	/// </summary>
	public MenuBarVolts menuBarVolts;

	public GameObject coinTrailSourceAnchor;
	public ParticleSystem coinBurst;
	
	/// <summary>
	/// Set in Start when this round beats the all-time high score. rollScoreLabel reads it only
	/// after the score roll ends, so setting it after animateText has been started still takes
	/// effect.
	/// </summary>
	private bool isShowHighScoreBanner;

    /// <summary>
    /// WIN, LOST or DRAW from checkChallengeStatus; animateTextChallenge shows the medal only for
    /// WIN or LOST.
    /// </summary>
    private ChallengeState challengeResultState;

    private AudioBank audioBank;

	/// <summary>
	/// True only on the player's first results screen; forces the flat 1200-coin base reward.
	/// </summary>
	private bool isFirstRound;

    /// <summary>
    /// Score submission callback; it only logs the status code and error text, plus the response's
    /// success field when a response is given.
    /// </summary>
    public void onScoreSubmitComplete(string statusCode, string errorMsg, ScoreoidSetResponse response) {
        string msg = "Score Submit Status Code: " + statusCode + " (Msg: " + errorMsg + ")";
        if (response != null)
            msg += " RemoteMsg: " + response.success;

        GameHelper.Log(msg);
    }

	/// <summary>
	/// Order matters here: bonus and coin figures are computed before updateText and before coins
	/// are credited, the challenge check runs before its coroutine starts, and one savePlayerData
	/// at the end persists everything written on the way.
	/// </summary>
	void Start(){
		// Returns screen sleep to the device's system setting.
		Screen.sleepTimeout = SleepTimeout.SystemSetting;

        AnalyticsManager.Instance.LogEvent("menu_results_open");

		pdm = PlayerDataManager.Instance;
        audioBank = AudioManager.Instance.getAudioBank();

		// WaitForSeconds uses scaled time, so a timeScale left at 0 or slowed by the round would
		// stall or stretch every results coroutine; resetting it to 1 keeps the timings as
		// written.
		Time.timeScale = 1.0f;

        AudioManager.playOneShot(audioBank.scoreBoard); //Persistant

		//BGM Queueing
		if (pdm.playerData.settingBGM) {
			AudioManager.Instance.queueBGMClip(10.0f);
		}

		pdm.getPlayerData();
		gameStats = pdm.tempGameStats;

		// A missing tempGameStats is replaced by a new GameStats so the rest of Start always has
		// one to read.
		if (gameStats == null) {
			gameStats = new GameStats();
		}

		//Setting Friends Active Bonus 0,0 (if there is any)
		for (int i = 0; i < friendsActiveImages.Length; i++) {
			friendsActiveImages[i].transform.localScale = new Vector3(0.01f, 0.01f, 1.0f);
		}

        //Display MageUnlocked
		if (pdm.playerData.ftueTracker <= 0) {
			ftueClickInterceptor.SetActive(true);
            pdm.playerData.ftueTracker = 1;

			isFirstRound = true;
			// Called before displayFtueMageUnlock reads pdm.tempSelectedMage for the dialog.
			MageManager.Instance.checkSelectedMageNotEmpty();
			StartCoroutine(displayFtueMageUnlock());
		}

        // Registers the player's Facebook and Google ids with GamesSDK when present, the Facebook
        // id with an FB| prefix.
        if (!string.IsNullOrEmpty(pdm.playerData.facebookId)) {
            GamesSDKNamespace.GamesSDK.registerFBID("FB|" + pdm.playerData.facebookId);
        }

        if (!string.IsNullOrEmpty(pdm.playerData.googleId)) {
            GamesSDKNamespace.GamesSDK.registerGPlusId(pdm.playerData.googleId);
        }

        // Each results screen starts a new empty list of challenge-send ids.
        pdm.tempChallengeSendsExpendedBSBIds = new List<string>();

        // The balance label is set before this round's coins are added below; showCoinTrail and
        // the challenge trails later call updateLabelAnimated to move it on.
        GameObject menuBarVoltsObj = GameObject.FindGameObjectWithTag("VoltsBalanceDisplay");
        if (menuBarVoltsObj != null) {
            menuBarVolts = menuBarVoltsObj.GetComponent<MenuBarVolts>();
            if (menuBarVolts != null) {
                menuBarVolts.updateLabel(pdm.playerData.coins);
            }
        }
        
        //Calculating coins earned                
		//Normal coins rewarded
		float friendsActiveBonusPercent = updateFriendsActiveBonusInfoBar(gameStats.score);                
		// Base reward is 50 plus the score over lpGameRewardCoinFactor, rounded up. With a factor
		// of 100 and score 2505: 50 + ceil(25.05) = 76. The division is done in float, so any
		// remainder rounds the coins up.
		coinsToCredit = 50; //consolidation reward
		coinsToCredit += Mathf.CeilToInt((float)gameStats.score / pdm.lpGameRewardCoinFactor.Value);

        // A cap of 0 or less means no cap; otherwise the base is clamped, so a cap of 60 turns 76
        // into 60.
        if (pdm.lpGameRewardCoinCap.Value > 0) {
            coinsToCredit = Mathf.CeilToInt(Mathf.Min(pdm.lpGameRewardCoinCap.Value, coinsToCredit));
        }

        //FTUE Rewards
        if (isFirstRound) {
            coinsToCredit = 1200;
        }

		// Both bonuses are taken from baseCoinRewarded, so the multiplier never multiplies the
		// friends-active coins.
		int baseCoinRewarded = coinsToCredit;
		
		//FAB earned
        GameHelper.Log("-->FAB Amount: " + friendsActiveBonusPercent);
		GameHelper.Log("-->Normal Figures: Score:" + gameStats.score + ", BaseVolts:" + baseCoinRewarded);		
		
		fabBonusCoins = 0;
		// Applies only when the factor exceeds 1.0, so a null list (factor 0) or a 0 percent bonus
		// leaves score and coins unchanged. With factor 1.1 and score 2505, the score becomes
		// ceil(2755.5) = 2756, fabBonusScore 251, and fabBonusCoins ceil(76 × 0.1) = 8.
		if (friendsActiveBonusPercent > 1.0f) {
			int normalScore = gameStats.score;
			// gameStats.score is overwritten with the boosted score, so the high scores, challenge
			// result, local list and leaderboards below all use it.
			gameStats.score = Mathf.CeilToInt(gameStats.score * friendsActiveBonusPercent);
			
			fabBonusScore = gameStats.score - normalScore;
			fabBonusCoins = Mathf.CeilToInt(baseCoinRewarded * (friendsActiveBonusPercent - 1.0f));
		}

        GameHelper.Log("-->FAB Adjusted Figures: FabAdjustedScore:" + gameStats.score + ", FabBonusCoins:" + fabBonusCoins);
		
		//Boosters Earned
		int boosterMultiplier = 0;
		if (pdm.playerData.coinMultiplier1) {
			//Currently always assume 3x
			boosterMultiplier += 3;
			bonusVoltsAmountFromMultiplier1 = (baseCoinRewarded * 3);
		}

		if (boosterMultiplier <= 0) {
			boosterMultiplier = 1;
		}

		// Final coins: base plus friends-active coins, or base times 3 plus them with the booster.
		// With base 76 and 8 bonus coins that is 84 without the booster and 236 with it.
		if (!pdm.playerData.coinMultiplier1) {
			coinsToCredit = baseCoinRewarded + fabBonusCoins;
		}else {
			coinsToCredit = (baseCoinRewarded * boosterMultiplier) + fabBonusCoins;
		}
		
		// Must run after the bonus fields above are set, since it writes fabBonusCoins,
		// fabBonusScore and bonusVoltsAmountFromMultiplier1 into labels.
		updateText();
		
		// Coins are credited at once, before any animation; the challenge reward is added
		// separately in checkChallengeStatus.
		pdm.playerData.coins += coinsToCredit;

		resultsPanelAnimation.Play("results_panel_appear");
		resultsPageAnimation.Play("results_page_intro");

		challengeSelectorPanel.setGameStats(gameStats);
        
        // A challenge in play switches to the challenge layout. checkChallengeStatus must run
        // before animateTextChallenge because it sets challengeOpponentScore,
        // challengeCoinsToCredit and challengeResultState.
        if (pdm.currentChallengeInPlay != null) {
			normalResultObj.SetActive(false);
			challengeButtonObj.SetActive(false);
			challengeResultObj.SetActive(true);

			checkChallengeStatus(pdm.currentChallengeInPlay, gameStats);
            // Cleared so the same challenge is not resolved again; checkChallengeStatus has
            // already removed it through ChallengeManager.
            pdm.currentChallengeInPlay = null;

			pdm.playerData.challengeStatAcceptedLifetime ++;
            AnalyticsManager.Instance.LogEvent("challenge_accepted");

			StartCoroutine(animateTextChallenge());
		}else {
			normalResultObj.SetActive(true);
			challengeButtonObj.SetActive(true);
			challengeResultObj.SetActive(false);

			StartCoroutine(animateText());
		}        

		// Three separate bests are tracked: all-time, which also triggers the banner, this
		// tournament, and this session. Beating the session best flags both leaderboards to
		// refresh.
		if (gameStats.score > pdm.playerData.highscore) {
			pdm.playerData.highscore = gameStats.score;
            isShowHighScoreBanner = true;
        }
        
        if (gameStats.score > pdm.playerData.highscoreThisTournament) {
            pdm.playerData.highscoreThisTournament = gameStats.score;
        }
        
        if (gameStats.score > pdm.tempCurrentSessionHighScore) {
            pdm.tempCurrentSessionHighScore = gameStats.score;
            
            pdm.isTempLeaderboardFriendsForceRefresh = true;
            pdm.isTempLeaderboardGlobalForceRefresh = true;
        }

		// Both use the boosted score; the return value of submitScore is not used.
		submitScore();
		checkBestLocalScores();
        
		// This one save persists the coins, challenge reward, high scores, local list and
		// ftueTracker written above.
		pdm.savePlayerData();
        GameHelper.Instance.updateBSBLogStats();
	}

	/// <summary>
	/// Waits 4.6 s into the results animation, then shows the unlocked mage. Closing the dialog
	/// calls ftueGoToNext, which fades out and leads to the mage selection scene.
	/// </summary>
	IEnumerator displayFtueMageUnlock() {
		yield return new WaitForSeconds(4.6f);
		DialogManager.Instance.showMage(pdm.tempSelectedMage, "New Mage Unlocked!", "Congratulations!\nYou've unlocked [F7B346]" + pdm.tempSelectedMage.mageName + "[-].\nYou can now use it in your game!", new System.Action(ftueGoToNext));
		AudioManager.playOneShot(AudioManager.Instance.getAudioBank().achievementUnlocked);
	}

	/// <summary>
	/// Starts the banner at zero scale and bounces it through the target scales 1.05 then 1.0,
	/// passing 0.08 for each step, then plays every highscore particle system.
	/// </summary>
	private void popoutHighScoreBanner() {
		scoreHeaderHighscore.gameObject.SetActive(true);
		Vector3 sourceScale = Vector3.zero;
		scoreHeaderHighscore.gameObject.transform.localScale = sourceScale;

		float[] values = {1.05f, 1.0f};
		float[] values2 = {0.08f, 0.08f};

		Holoville.HOTween.Core.ABSTweenComponent highscoreSeq = MojoTweenHelper.createSequenceBounce(scoreHeaderHighscore.gameObject, values, values2);
		highscoreSeq.Play();

		for (int i = 0; i < highscoreParticle.Length; i ++) {
			highscoreParticle[i].Play();
		}
	}

	/// <summary>
	/// Completes the challenge with this round's boosted score. It fills in the player's info and
	/// decides WIN, LOST or DRAW by comparing against opponentScore, with ties going to DRAW. It
	/// then sends the notification, credits the reward and removes the challenge.
	/// </summary>
	private void checkChallengeStatus(ChallengeData challengeData, GameStats currGameData){
		int challengeReward = 0;

        // When the challenge carries no picture URL for the player, one is built from the player's
        // facebookId as a Graph profile picture address.
        string challengerPicUrl = challengeData.myPicUrl;
        if ( string.IsNullOrEmpty(challengerPicUrl) && !string.IsNullOrEmpty(pdm.playerData.facebookId) ) {
            challengerPicUrl = "http://graph.facebook.com/" + pdm.playerData.facebookId + "/picture?type=square";
        }

        // setMyInfo and setState run before sendChallengeNotification, so the notification carries
        // the player's score and the result.
        challengeData.setMyInfo(pdm.playerData.bsbId, pdm.playerData.accountNickname, currGameData.score, challengerPicUrl);
        
        challengeResultPlayerName1.text = challengeData.myName;
        challengeResultPlayerName2.text = challengeData.opponentName;

        challengeOpponentScore = challengeData.opponentScore;
        // Example: with opponent 2000 and player 2756 the result is WIN and 1000 coins; equal
        // scores give DRAW and 750. addChallengeWon is called only on a win.
        if (challengeData.opponentScore < currGameData.score) {
			challengeResultHeader.text = "CHALLENGE WON!";
            challengeReward = 1000;
            challengeData.setState(ChallengeState.WIN);
            ChallengeManager.Instance.addChallengeWon();

            // The loss branch uses the same medal position with x mirrored; a draw leaves the
            // medal untouched and animateTextChallenge never shows it.
            winMedalAnimation.gameObject.transform.localPosition = new Vector3(-282.0f, 166.0f, 0.0f);
            this.challengeResultState = ChallengeState.WIN;

		}else if (challengeData.opponentScore > currGameData.score) {
			challengeResultHeader.text = "CHALLENGE LOST";
            challengeReward = 500;
            challengeData.setState(ChallengeState.LOST);

            winMedalAnimation.gameObject.transform.localPosition = new Vector3(282.0f, 166.0f, 0.0f);
            this.challengeResultState = ChallengeState.LOST;
		}else {
			challengeResultHeader.text = "CHALLENGE DRAW";
            challengeReward = 750;
            challengeData.setState(ChallengeState.DRAW);
            this.challengeResultState = ChallengeState.DRAW;
		}

        this.challengeCoinsToCredit = challengeReward;
		ChallengeManager.Instance.sendChallengeNotification(challengeData);
        // The challenge reward goes straight into the balance, on top of the coinsToCredit already
        // added in Start.
        pdm.playerData.coins += challengeCoinsToCredit;
        
		ChallengeManager.removeChallenge(challengeData);
	}

	private float updateFriendsActiveBonusInfoBar(int baseScore) {
		float fab = 0.0f;
		// A null list means no bonus: the method returns 0, which the caller's test against 1.0
		// treats as none.
		if (pdm.tempCurrentActiveFriends != null) {
            friendsActiveBonusLabel1.text = pdm.tempCurrentActiveFriends.Count + "/" + 5;
            friendsActiveBonusLabel2.text = "Score & Coin Bonus +" + GameHelper.getFriendActiveBonusPercentage(pdm.tempCurrentActiveFriends.Count) + "%";

			// At most five avatars are loaded, slot i taking friend i, matching the count shown
			// over 5 in the label.
			for (int i = 0; i < pdm.tempCurrentActiveFriends.Count; i ++) {
				if (i >= 5) {
					break;
				}

				if (friendsActiveImages[i] != null) {		
					friendsActiveImages[i].loadProfileImage(pdm.tempCurrentActiveFriends[i].avatarUrl);
				}
			}

			fab = 1.0f + (GameHelper.getFriendActiveBonusPercentage(pdm.tempCurrentActiveFriends.Count) / 100.0f);
		}else {
			friendsActiveBonusLabel2.text = "You've no active friends. Invite them to play!";
		}
		return fab;
	}

	/// <summary>
	/// Keeps the player's best local runs. The new run is appended, the list is sorted with
	/// MyBestScoreDesc, and everything from index 10 on is dropped. With 10 stored entries, an 11th
	/// makes extra 1, and RemoveRange(10, 1) removes whichever entry sorted last.
	/// </summary>
	private void checkBestLocalScores() {
		//Dont check scores of 0
		if (gameStats.score <= 0) {
			// Negative scores are skipped as well as zero.
			return;
		}

		MyBestScore newScore = new MyBestScore();
        newScore.score = gameStats.score;
		newScore.comboCount = gameStats.highestComboCount;
		newScore.timePlayed = gameStats.totalTimePlayed;
		
		pdm.playerData.localHighscores.Add(newScore);
		pdm.playerData.localHighscores.Sort(new MyBestScoreDesc()); //We remove the lowest hihgscore instead of calling RemoveAt(),
		
		int minNumber = 10;
		int extra = pdm.playerData.localHighscores.Count - minNumber;
		if (pdm.playerData.localHighscores.Count > minNumber) {			
			pdm.playerData.localHighscores.RemoveRange(minNumber, extra); //the rest of ranges will be lower
		}
	}

	/// <summary>
	/// Each group reads the status of its achievement tiers and feeds this round's figure to
	/// AchievementsManager. It then reads the statuses again and shows a dialog for every tier
	/// whose status changed. Only animateText calls this, and only once the player has at least 3
	/// lifetime games; it saves at the end. The arrays have six slots, and no group uses more than
	/// five.
	/// </summary>
	private void checkAchievements() {
		AchievementsManager manager = AchievementsManager.Instance;
		bool[] sourceValues = new bool[6];
		bool[] newValues = new bool[6];

		/* == ACHIEVEMENTS == */
		
		//KEY_SCORE_TIER1 to KEY_SCORE_TIER3
		sourceValues[0] = manager.checkStatus(AchievementId.KEY_SCORE_TIER1);
		sourceValues[1] = manager.checkStatus(AchievementId.KEY_SCORE_TIER2);
		sourceValues[2] = manager.checkStatus(AchievementId.KEY_SCORE_TIER3);

		manager.checkScore(gameStats.score);

		newValues[0] = manager.checkStatus(AchievementId.KEY_SCORE_TIER1);
		newValues[1] = manager.checkStatus(AchievementId.KEY_SCORE_TIER2);
		newValues[2] = manager.checkStatus(AchievementId.KEY_SCORE_TIER3);
				
		if (sourceValues[0] != newValues[0]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_SCORE_TIER1);
		}

		if (sourceValues[1] != newValues[1]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_SCORE_TIER2);
		}

		if (sourceValues[2] != newValues[2]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_SCORE_TIER3);
		}


		//KEY_EXTENDTIME_TIER1 to KEY_EXTENDTIME_TIER3
		sourceValues[0] = manager.checkStatus(AchievementId.KEY_EXTENDTIME_TIER1);
		sourceValues[1] = manager.checkStatus(AchievementId.KEY_EXTENDTIME_TIER2);
		sourceValues[2] = manager.checkStatus(AchievementId.KEY_EXTENDTIME_TIER3);

		//totalTimePlayed - MaxTime
		float extendTime = gameStats.totalTimePlayed - GameSettings.MaxTime;
		manager.checkExtendTime(extendTime);

		newValues[0] = manager.checkStatus(AchievementId.KEY_EXTENDTIME_TIER1);
		newValues[1] = manager.checkStatus(AchievementId.KEY_EXTENDTIME_TIER2);
		newValues[2] = manager.checkStatus(AchievementId.KEY_EXTENDTIME_TIER3);

		if(sourceValues[0] != newValues[0]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_EXTENDTIME_TIER1);
		}
		
		if(sourceValues[1] != newValues[1]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_EXTENDTIME_TIER2);
		}
		
		if(sourceValues[2] != newValues[2]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_EXTENDTIME_TIER3);
		}


		//KEY_HIGHCOMBO_TIER1 to KEY_HIGHCOMBO_TIER3
		sourceValues[0] = manager.checkStatus(AchievementId.KEY_HIGHCOMBO_TIER1);
		sourceValues[1] = manager.checkStatus(AchievementId.KEY_HIGHCOMBO_TIER2);
		sourceValues[2] = manager.checkStatus(AchievementId.KEY_HIGHCOMBO_TIER3);

		manager.checkCombo(gameStats.highestComboCount);
		
		newValues[0] = manager.checkStatus(AchievementId.KEY_HIGHCOMBO_TIER1);
		newValues[1] = manager.checkStatus(AchievementId.KEY_HIGHCOMBO_TIER2);
		newValues[2] = manager.checkStatus(AchievementId.KEY_HIGHCOMBO_TIER3);
		
		if(sourceValues[0] != newValues[0]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_HIGHCOMBO_TIER1);
		}
		
		if(sourceValues[1] != newValues[1]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_HIGHCOMBO_TIER2);
		}
		
		if(sourceValues[2] != newValues[2]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_HIGHCOMBO_TIER3);
		}


		//KEY_TRICOLORTIME_TIER1 to KEY_TRICOLORTIME_TIER3
		sourceValues[0] = manager.checkStatus(AchievementId.KEY_TRICOLORTIME_TIER1);
		sourceValues[1] = manager.checkStatus(AchievementId.KEY_TRICOLORTIME_TIER2);
		sourceValues[2] = manager.checkStatus(AchievementId.KEY_TRICOLORTIME_TIER3);
		
		manager.checkTriColorDuration(gameStats.triColorTimeTotal);
		
		newValues[0] = manager.checkStatus(AchievementId.KEY_TRICOLORTIME_TIER1);
		newValues[1] = manager.checkStatus(AchievementId.KEY_TRICOLORTIME_TIER2);
		newValues[2] = manager.checkStatus(AchievementId.KEY_TRICOLORTIME_TIER3);
		
		if(sourceValues[0] != newValues[0]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_TRICOLORTIME_TIER1);
		}
		
		if(sourceValues[1] != newValues[1]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_TRICOLORTIME_TIER2);
		}
		
		if(sourceValues[2] != newValues[2]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_TRICOLORTIME_TIER3);
		}


		//KEY_TRICOLORSCORE_TIER1 to KEY_TRICOLORSCORE_TIER3
		sourceValues[0] = manager.checkStatus(AchievementId.KEY_TRICOLORSCORE_TIER1);
		sourceValues[1] = manager.checkStatus(AchievementId.KEY_TRICOLORSCORE_TIER2);
		sourceValues[2] = manager.checkStatus(AchievementId.KEY_TRICOLORSCORE_TIER3);
		
		manager.checkTriColorScore(gameStats.triColorScoreTotal);
		
		newValues[0] = manager.checkStatus(AchievementId.KEY_TRICOLORSCORE_TIER1);
		newValues[1] = manager.checkStatus(AchievementId.KEY_TRICOLORSCORE_TIER2);
		newValues[2] = manager.checkStatus(AchievementId.KEY_TRICOLORSCORE_TIER3);
		
		if(sourceValues[0] != newValues[0]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_TRICOLORSCORE_TIER1);
		}
		
		if(sourceValues[1] != newValues[1]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_TRICOLORSCORE_TIER2);
		}
		
		if(sourceValues[2] != newValues[2]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_TRICOLORSCORE_TIER3);
		}

		
		//KEY_BOOSTERS1XGAME
		sourceValues[0] = manager.checkStatus(AchievementId.KEY_BOOSTERS1XGAME);
		// Each single-booster achievement is fed one use only when that booster type was selected;
		// the status is still compared, so a dialog appears only on a change.
		if (isBoosterEnabled(ShopItemType.TimeBooster)) {
			manager.checkBoosterIndividualUsage(ShopItemType.TimeBooster, 1);
		}

		newValues[0] = manager.checkStatus(AchievementId.KEY_BOOSTERS1XGAME);
		
		if(sourceValues[0] != newValues[0]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_BOOSTERS1XGAME);
		}


		//KEY_BOOSTERS2XGAME
		sourceValues[0] = manager.checkStatus(AchievementId.KEY_BOOSTERS2XGAME);
		if (isBoosterEnabled(ShopItemType.PowerupDurationBooster)) {
			manager.checkBoosterIndividualUsage(ShopItemType.PowerupDurationBooster, 1);
		}
		
		newValues[0] = manager.checkStatus(AchievementId.KEY_BOOSTERS2XGAME);
		
		if(sourceValues[0] != newValues[0]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_BOOSTERS2XGAME);
		}


		//KEY_BOOSTERS3XGAME
		sourceValues[0] = manager.checkStatus(AchievementId.KEY_BOOSTERS3XGAME);
		if (isBoosterEnabled(ShopItemType.ComboWindowBooster)) {
			manager.checkBoosterIndividualUsage(ShopItemType.ComboWindowBooster, 1);
		}
		
		newValues[0] = manager.checkStatus(AchievementId.KEY_BOOSTERS3XGAME);
		
		if(sourceValues[0] != newValues[0]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_BOOSTERS3XGAME);
		}


		//KEY_BOOSTERS4XGAME
		sourceValues[0] = manager.checkStatus(AchievementId.KEY_BOOSTERS4XGAME);
		if (isBoosterEnabled(ShopItemType.HeadstartBooster)) {
			manager.checkBoosterIndividualUsage(ShopItemType.HeadstartBooster, 1);
		}
		
		newValues[0] = manager.checkStatus(AchievementId.KEY_BOOSTERS4XGAME);
		
		if(sourceValues[0] != newValues[0]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_BOOSTERS4XGAME);
		}


		//KEY_BOOSTERS5XGAME
		sourceValues[0] = manager.checkStatus(AchievementId.KEY_BOOSTERS5XGAME);
		if (isBoosterEnabled(ShopItemType.HurrahBooster)) {
			manager.checkBoosterIndividualUsage(ShopItemType.HurrahBooster, 1);
		}
		
		newValues[0] = manager.checkStatus(AchievementId.KEY_BOOSTERS5XGAME);
		
		if(sourceValues[0] != newValues[0]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_BOOSTERS5XGAME);
		}


		//KEY_BOOSTERS6XGAME
		sourceValues[0] = manager.checkStatus(AchievementId.KEY_BOOSTERS6XGAME);
		if (isBoosterEnabled(ShopItemType.FusionFrenzyBooster)) {
			manager.checkBoosterIndividualUsage(ShopItemType.FusionFrenzyBooster, 1);
		}
		
		newValues[0] = manager.checkStatus(AchievementId.KEY_BOOSTERS6XGAME);
		
		if(sourceValues[0] != newValues[0]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_BOOSTERS6XGAME);
		}


		//KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER1 to KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER5
		sourceValues[0] = manager.checkStatus(AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER1);
		sourceValues[1] = manager.checkStatus(AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER2);
		sourceValues[2] = manager.checkStatus(AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER3);
		sourceValues[3] = manager.checkStatus(AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER4);
		sourceValues[4] = manager.checkStatus(AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER5);

		// Participation is recorded only for a nonzero tournamentId, but the lifetime
		// participation check runs either way.
		if (pdm.playerData.tournamentId != 0) {
			TournamentChecker.UpdateTournamentParticipation(pdm.playerData.tournamentId);
		}
		manager.checkLifetimeTournamentParticipation();
		
		newValues[0] = manager.checkStatus(AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER1);
		newValues[1] = manager.checkStatus(AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER2);
		newValues[2] = manager.checkStatus(AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER3);
		newValues[3] = manager.checkStatus(AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER4);
		newValues[4] = manager.checkStatus(AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER5);
		
		if(sourceValues[0] != newValues[0]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER1);
		}
		
		if(sourceValues[1] != newValues[1]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER2);
		}
		
		if(sourceValues[2] != newValues[2]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER3);
		}
		
		if(sourceValues[3] != newValues[3]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER4);
		}
		
		if(sourceValues[4] != newValues[4]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER5);
		}


		//KEY_LIFETIMEGAMESTIER1 to KEY_LIFETIMEGAMESTIER5
		sourceValues[0] = manager.checkStatus(AchievementId.KEY_LIFETIMEGAMESTIER1);
		sourceValues[1] = manager.checkStatus(AchievementId.KEY_LIFETIMEGAMESTIER2);
		sourceValues[2] = manager.checkStatus(AchievementId.KEY_LIFETIMEGAMESTIER3);
		sourceValues[3] = manager.checkStatus(AchievementId.KEY_LIFETIMEGAMESTIER4);
		sourceValues[4] = manager.checkStatus(AchievementId.KEY_LIFETIMEGAMESTIER5);

		// Counts this round as one lifetime game.
		manager.checkLifetimeGames(1);
		
		newValues[0] = manager.checkStatus(AchievementId.KEY_LIFETIMEGAMESTIER1);
		newValues[1] = manager.checkStatus(AchievementId.KEY_LIFETIMEGAMESTIER2);
		newValues[2] = manager.checkStatus(AchievementId.KEY_LIFETIMEGAMESTIER3);
		newValues[3] = manager.checkStatus(AchievementId.KEY_LIFETIMEGAMESTIER4);
		newValues[4] = manager.checkStatus(AchievementId.KEY_LIFETIMEGAMESTIER5);
		
		if(sourceValues[0] != newValues[0]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_LIFETIMEGAMESTIER1);
		}
		
		if(sourceValues[1] != newValues[1]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_LIFETIMEGAMESTIER2);
		}
		
		if(sourceValues[2] != newValues[2]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_LIFETIMEGAMESTIER3);
		}
		
		if(sourceValues[3] != newValues[3]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_LIFETIMEGAMESTIER4);
		}
		
		if(sourceValues[4] != newValues[4]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_LIFETIMEGAMESTIER5);
		}


		//KEY_LIFETIMESTARREDMATCHESTIER1 to KEY_LIFETIMESTARREDMATCHESTIER3
		sourceValues[0] = manager.checkStatus(AchievementId.KEY_LIFETIMESTARREDMATCHESTIER1);
		sourceValues[1] = manager.checkStatus(AchievementId.KEY_LIFETIMESTARREDMATCHESTIER2);
		sourceValues[2] = manager.checkStatus(AchievementId.KEY_LIFETIMESTARREDMATCHESTIER3);

		manager.checkLifetimeStarEffectsRed(gameStats.redStarEffectsTotal);
		
		newValues[0] = manager.checkStatus(AchievementId.KEY_LIFETIMESTARREDMATCHESTIER1);
		newValues[1] = manager.checkStatus(AchievementId.KEY_LIFETIMESTARREDMATCHESTIER2);
		newValues[2] = manager.checkStatus(AchievementId.KEY_LIFETIMESTARREDMATCHESTIER3);
		
		if(sourceValues[0] != newValues[0]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_LIFETIMESTARREDMATCHESTIER1);
		}
		
		if(sourceValues[1] != newValues[1]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_LIFETIMESTARREDMATCHESTIER2);
		}
		
		if(sourceValues[2] != newValues[2]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_LIFETIMESTARREDMATCHESTIER3);
		}


		//KEY_LIFETIMESTARGREENMATCHESTIER1 to KEY_LIFETIMESTARGREENMATCHESTIER3
		sourceValues[0] = manager.checkStatus(AchievementId.KEY_LIFETIMESTARGREENMATCHESTIER1);
		sourceValues[1] = manager.checkStatus(AchievementId.KEY_LIFETIMESTARGREENMATCHESTIER2);
		sourceValues[2] = manager.checkStatus(AchievementId.KEY_LIFETIMESTARGREENMATCHESTIER3);
		
		manager.checkLifetimeStarEffectsGreen(gameStats.greenStarEffectsTotal);
		
		newValues[0] = manager.checkStatus(AchievementId.KEY_LIFETIMESTARGREENMATCHESTIER1);
		newValues[1] = manager.checkStatus(AchievementId.KEY_LIFETIMESTARGREENMATCHESTIER2);
		newValues[2] = manager.checkStatus(AchievementId.KEY_LIFETIMESTARGREENMATCHESTIER3);
		
		if(sourceValues[0] != newValues[0]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_LIFETIMESTARGREENMATCHESTIER1);
		}
		
		if(sourceValues[1] != newValues[1]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_LIFETIMESTARGREENMATCHESTIER2);
		}
		
		if(sourceValues[2] != newValues[2]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_LIFETIMESTARGREENMATCHESTIER3);
		}


		//KEY_LIFETIMESTARBLUEMATCHESTIER1 to KEY_LIFETIMESTARBLUEMATCHESTIER3
		sourceValues[0] = manager.checkStatus(AchievementId.KEY_LIFETIMESTARBLUEMATCHESTIER1);
		sourceValues[1] = manager.checkStatus(AchievementId.KEY_LIFETIMESTARBLUEMATCHESTIER2);
		sourceValues[2] = manager.checkStatus(AchievementId.KEY_LIFETIMESTARBLUEMATCHESTIER3);
		
		manager.checkLifetimeStarEffectsBlue(gameStats.blueStarEffectsTotal);
		
		newValues[0] = manager.checkStatus(AchievementId.KEY_LIFETIMESTARBLUEMATCHESTIER1);
		newValues[1] = manager.checkStatus(AchievementId.KEY_LIFETIMESTARBLUEMATCHESTIER2);
		newValues[2] = manager.checkStatus(AchievementId.KEY_LIFETIMESTARBLUEMATCHESTIER3);
		
		if(sourceValues[0] != newValues[0]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_LIFETIMESTARBLUEMATCHESTIER1);
		}
		
		if(sourceValues[1] != newValues[1]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_LIFETIMESTARBLUEMATCHESTIER2);
		}
		
		if(sourceValues[2] != newValues[2]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_LIFETIMESTARBLUEMATCHESTIER3);
		}


		//KEY_LIFETIMEALLBOOSTERSEQUIPPEDTIER1 to KEY_LIFETIMEALLBOOSTERSEQUIPPEDTIER3
		sourceValues[0] = manager.checkStatus(AchievementId.KEY_LIFETIMEALLBOOSTERSEQUIPPEDTIER1);
		sourceValues[1] = manager.checkStatus(AchievementId.KEY_LIFETIMEALLBOOSTERSEQUIPPEDTIER2);
		sourceValues[2] = manager.checkStatus(AchievementId.KEY_LIFETIMEALLBOOSTERSEQUIPPEDTIER3);

		// The round counts as an all-boosters game when at least three boosters were selected.
		if (pdm.tempSelectedBoosters != null && pdm.tempSelectedBoosters.Count >= 3) {
			manager.checkLifetimeAllBoostersEquipped(1);
		}

		newValues[0] = manager.checkStatus(AchievementId.KEY_LIFETIMEALLBOOSTERSEQUIPPEDTIER1);
		newValues[1] = manager.checkStatus(AchievementId.KEY_LIFETIMEALLBOOSTERSEQUIPPEDTIER2);
		newValues[2] = manager.checkStatus(AchievementId.KEY_LIFETIMEALLBOOSTERSEQUIPPEDTIER3);
		
		if(sourceValues[0] != newValues[0]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_LIFETIMEALLBOOSTERSEQUIPPEDTIER1);
		}
		
		if(sourceValues[1] != newValues[1]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_LIFETIMEALLBOOSTERSEQUIPPEDTIER2);
		}
		
		if(sourceValues[2] != newValues[2]) {
			DialogManager.Instance.showAchievement(AchievementId.KEY_LIFETIMEALLBOOSTERSEQUIPPEDTIER3);
		}


		// Mage usage achievements are checked only for mage ids 3 to 6; any other id records
		// nothing. tempSelectedMage must be non-null here.
		if (pdm.tempSelectedMage.mageId == 3) {
			sourceValues[0] = manager.checkStatus(AchievementId.KEY_MAGE_TWIGGY_USAGE_TIER1);
			manager.checkMageUsage(3, 1);
			newValues[0] = manager.checkStatus(AchievementId.KEY_MAGE_TWIGGY_USAGE_TIER1);
			
			if(sourceValues[0] != newValues[0]) {
				DialogManager.Instance.showAchievement(AchievementId.KEY_MAGE_TWIGGY_USAGE_TIER1);
			}
		}else if (pdm.tempSelectedMage.mageId == 4) {
			sourceValues[0] = manager.checkStatus(AchievementId.KEY_MAGE_MILTON_USAGE_TIER1);
			manager.checkMageUsage(4, 1);
			newValues[0] = manager.checkStatus(AchievementId.KEY_MAGE_MILTON_USAGE_TIER1);
			
			if(sourceValues[0] != newValues[0]) {
				DialogManager.Instance.showAchievement(AchievementId.KEY_MAGE_MILTON_USAGE_TIER1);
			}
		}else if (pdm.tempSelectedMage.mageId == 5) {
			sourceValues[0] = manager.checkStatus(AchievementId.KEY_MAGE_COCO_USAGE_TIER1);
			manager.checkMageUsage(5, 1);
			newValues[0] = manager.checkStatus(AchievementId.KEY_MAGE_COCO_USAGE_TIER1);
			
			if(sourceValues[0] != newValues[0]) {
				DialogManager.Instance.showAchievement(AchievementId.KEY_MAGE_COCO_USAGE_TIER1);
			}
		}else if (pdm.tempSelectedMage.mageId == 6) {
			sourceValues[0] = manager.checkStatus(AchievementId.KEY_MAGE_ASHERA_USAGE_TIER1);
			manager.checkMageUsage(6, 1);
			newValues[0] = manager.checkStatus(AchievementId.KEY_MAGE_ASHERA_USAGE_TIER1);
			
			if(sourceValues[0] != newValues[0]) {
				DialogManager.Instance.showAchievement(AchievementId.KEY_MAGE_ASHERA_USAGE_TIER1);
			}
		}

		pdm.savePlayerData();
		
		/* == END OF ACHIEVEMENTS == */
	}
	
	/// <summary>
	/// The boosted score goes to the selected mage's Play Games leaderboard and BSB score only when
	/// that mage has a leaderboardIdGPGS. The global submission runs in every case, and the method
	/// returns true regardless.
	/// </summary>
	private bool submitScore(){
		//Submit Mage Leaderboards
		if (pdm.tempSelectedMage != null) {
			if (!String.IsNullOrEmpty(pdm.tempSelectedMage.leaderboardIdGPGS)) {
				GameHelper.Instance.updateBSBScore(pdm.tempSelectedMage.mageName.ToString(), gameStats.score);
				PlayGameServices.submitScore(pdm.tempSelectedMage.leaderboardIdGPGS, gameStats.score);
			}
		}
		
		//Submit Global Leaderboards
        PlayGameServices.submitScore("YOUR_LEADERBOARD_ID", gameStats.score);
		
		return true;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Fills the static labels and hides all booster and bonus icons by zeroing their alpha; only
	/// voltBooster1Icon and bonusVolt1Text are faded back in, by animateText. The score and coin
	/// labels are left to the roll coroutines.
	/// </summary>
	public void updateText(){
		//Setting Time in Secs
		TimeSpan timeSpan = TimeSpan.FromSeconds(gameStats.totalTimePlayed);
		// Formats seconds as minutes:seconds with two-digit seconds, so 125 s gives 2:05.
		// TimeSpan.Minutes is the 0 to 59 component, so whole hours are not shown.
		string timePlayedText = timeSpan.Minutes.ToString ("D") + ":" + timeSpan.Seconds.ToString ("D2");
		
		comboLabel.text = gameStats.highestComboCount.ToString();
		timeLabel.text = timePlayedText;
		totalMatchesLabel.text = gameStats.totalMatches.ToString();

		fabCoinText.text = "[F7B346]Coins[-] +" + fabBonusCoins.ToString();
		fabScoreText.text = "[F7B346]Score[-] +" + fabBonusScore.ToString();

		voltBooster1Icon.alpha = 0.0f;
		bonusVolt1Text.alpha = 0.0f;
		voltBooster2Icon.alpha = 0.0f;
		bonusVolt2Text.alpha = 0.0f;
		fabBoosterIcon.alpha = 0.0f;
		
		// Without the booster the bonus text shows a dash instead of a number.
		if (pdm.playerData.coinMultiplier1) {
			bonusVolt1Text.text = bonusVoltsAmountFromMultiplier1.ToString();
		}else {
			bonusVolt1Text.text = "-";
		}
	}
	
	/// <summary>
	/// Pops one avatar per active friend, up to the number of image slots, each delayed 0.2 s more
	/// than the last. It then plays the matching particle systems 0.2 s apart. Nothing happens when
	/// the list is null or empty.
	/// </summary>
	public IEnumerator animateFriendsActiveBonus() {
        if (pdm.tempCurrentActiveFriends != null && pdm.tempCurrentActiveFriends.Count > 0) {
            for (int i = 0; i < friendsActiveImages.Length; i ++) {
                if (i >= pdm.tempCurrentActiveFriends.Count) {
                    break;
                }

                Holoville.HOTween.TweenParms ttParms = new Holoville.HOTween.TweenParms();
                // A delay of i × 0.2 s staggers the pops, so slot 0 starts at once and slot 2 at
                // 0.4 s; each pop takes 0.1 s with a bounce ease.
                ttParms.Delay(i * 0.2f);
                ttParms.Prop("localScale", Vector3.one);
                ttParms.Ease(Holoville.HOTween.EaseType.EaseOutBounce);
                Holoville.HOTween.HOTween.To(friendsActiveImages[i].transform, 0.1f, ttParms);
            }

            for (int i = 0; i < friendsActiveParticles.Length; i++) {
                if (i >= pdm.tempCurrentActiveFriends.Count) {
                    break;
                }
                friendsActiveParticles[i].Play();
                yield return new WaitForSeconds(0.2f);
            }
        }
	}
	
	/// <summary>
	/// Challenge playback after a 0.5 s wait. Both scores roll, the winner's for twice as long (1.6
	/// s against 0.8 s). After 1.5 s the medal shows for a win or loss and the loser's pane fades
	/// to 0.4 alpha. The challenge reward and then the normal reward roll with coin trails, and
	/// finally the friend avatars pop.
	/// </summary>
	public IEnumerator animateTextChallenge() {
		yield return new WaitForSeconds(0.5f);
		
		float p1RollTime = 0.8f;
		float p2RollTime = 0.8f;
		
		UIWidget loserWidget = null;
		
		// On a draw neither time is doubled and loserWidget stays null; it is only used in the
		// WIN/LOST block below, which a draw never enters because challengeResultState came from
		// the same comparison.
		if (gameStats.score > challengeOpponentScore) {			
			p1RollTime = p1RollTime * 2.0f;
			loserWidget = challengeResultPlayerPane2;
		}else if (gameStats.score < challengeOpponentScore) {
			p2RollTime = p2RollTime * 2.0f;
			loserWidget = challengeResultPlayerPane1;
		}

		// Both rolls run in parallel as separate coroutines; each label must already hold integer
		// text for Convert.ToInt32.
		StartCoroutine(rollLabel(p1RollTime, 0.4f, challengeResultPlayerScore1, gameStats.score, true, audioBank.scoreRoll));
		StartCoroutine(rollLabel(p2RollTime, 0.4f, challengeResultPlayerScore2, challengeOpponentScore, true, audioBank.scoreRoll));
		yield return new WaitForSeconds(1.5f);

        if (this.challengeResultState == ChallengeState.WIN || this.challengeResultState == ChallengeState.LOST) {
            winMedalAnimation.gameObject.SetActive(true);
            if (this.challengeResultState == ChallengeState.WIN) {
                winMedalAnimation.Play("results_win_medal_appear");
            }else if (this.challengeResultState == ChallengeState.LOST) {
                winMedalAnimation.Play("results_win_medal_appear_opponent");
            }
			yield return new WaitForSeconds(0.5f);
			winMedalBurst.Play();

			loserWidget.alpha = 0.4f;
        }

		yield return new WaitForSeconds(0.7f);

		//Challenge Reward
		StartCoroutine(rollLabel(0.8f, 0.4f, challengeResultCoinReward, challengeCoinsToCredit, true, audioBank.scoreRoll));
		StartCoroutine(showCoinTrailChallenge1());

		yield return new WaitForSeconds(1.2f);

		//Normal Reward
		StartCoroutine(rollLabel(0.8f, 0.4f, challengeResultCoinNormal, coinsToCredit, true, audioBank.scoreRoll));
		StartCoroutine(showCoinTrailChallenge2());

		yield return new WaitForSeconds(0.6f);
		StartCoroutine(animateFriendsActiveBonus());
	}
	
	/// <summary>
	/// Normal-round playback. The score roll starts at 0.5 s, the coin roll 0.9 s later and the
	/// coin trail 0.6 s after that. After a further 1.0 s the avatars pop and the booster icon and
	/// text fade in. The last two waits add 0.7 s before the achievement step.
	/// </summary>
	public IEnumerator animateText() {
		yield return new WaitForSeconds(0.5f);

		// Started by name with one argument, which Unity allows for a coroutine taking a single
		// parameter.
		StartCoroutine("rollScoreLabel", true);
		yield return new WaitForSeconds(0.9f);
		StartCoroutine("rollCoinLabel", true);
		yield return new WaitForSeconds(0.6f);

		StartCoroutine(showCoinTrail());

		yield return new WaitForSeconds(1.0f);

		StartCoroutine(animateFriendsActiveBonus());

		// The booster icon and text fade from the 0 alpha that updateText gave them to full alpha
		// when the multiplier was owned, otherwise to 0.4.
		Color vbiColor = Color.white;
		vbiColor.a = 0.4f;

		if (pdm.playerData.coinMultiplier1) {
			vbiColor.a = 1.0f;
		}

		Holoville.HOTween.Core.ABSTweenComponent voltBooster1IconSeq = MojoTweenHelper.createSequenceColorToUI(voltBooster1Icon.gameObject, vbiColor, 0.25f);
		voltBooster1IconSeq.Play();

		Color vbtColor = bonusVolt1Text.color;
		vbtColor.a = 0.4f;

		if (pdm.playerData.coinMultiplier1) {
			vbtColor.a = 1.0f;
		}

		Holoville.HOTween.Core.ABSTweenComponent bonusVolt1TextSeq = MojoTweenHelper.createSequenceColorToUI(bonusVolt1Text.gameObject, vbtColor, 0.25f);
		bonusVolt1TextSeq.Play();
		
		yield return new WaitForSeconds(0.2f);
		yield return new WaitForSeconds(0.5f);

		// achievementLifetimeGames counts rounds until it reaches 3; from then on each round runs
		// the full achievement check instead of bumping and saving the counter.
		if (pdm.playerData.achievementLifetimeGames >= 3) {
			checkAchievements();
		}else {
			pdm.playerData.achievementLifetimeGames ++;
			pdm.savePlayerData();
		}
	}

	/// <summary>
	/// Counts scoreLabel from its current integer text to the boosted score, one step every 0.05 s
	/// over about 0.8 s, bouncing the label and playing the roll sound on each step. The high score
	/// banner pops afterwards if this round set one. Convert.ToInt32 throws FormatException if the
	/// label text is not a number.
	/// </summary>
	private IEnumerator rollScoreLabel(bool playAudio) {
		int labelValue = Convert.ToInt32(scoreLabel.text);
		int currValue = gameStats.score;
		
		float timeInterval = 0.05f;
		float totalTime = 0.8f;
		
		//Make the rolling label bounce
		Holoville.HOTween.TweenParms tParms = new Holoville.HOTween.TweenParms();
        // Yoyo with 2 loops scales the label up to 1.75 and back, each way taking half the roll
        // time.
        tParms.Prop("localScale", new Vector3(1.75f, 1.75f, 1.0f));
		tParms.Loops (2, Holoville.HOTween.LoopType.Yoyo);
        
		Holoville.HOTween.HOTween.To(scoreLabel.transform, totalTime * 0.5f, tParms);
		
		int rollAmount = Mathf.Abs(currValue - labelValue);
		bool isReverse = false;
		if ((currValue - labelValue) < 0) {
			isReverse = true;
		}
		
		// The step is the gap over 16 steps (0.8 / 0.05), rounded up. Rolling from 0 to 2756 gives
		// ceil(172.25) = 173, and the 16th tick is clamped to 2756. A gap of 0 gives a step of 0,
		// and the first check ends the loop at once.
		int scorePerStep = Mathf.CeilToInt(rollAmount / (totalTime / timeInterval));
		
		while (true) {
			// Counts down instead when the label starts above the target; the clamp keeps the last
			// step from overshooting in either direction.
			if (!isReverse) {
				labelValue += scorePerStep;
				if (labelValue >= currValue) {
					labelValue = currValue;
					
					if (playAudio) {
						AudioManager.playOneShot(audioBank.scoreRoll, 1.0f);
					}
					
					scoreLabel.text = labelValue.ToString();
					break;
				}
			}else {
				labelValue -= scorePerStep;
				if (labelValue <= currValue) {
					labelValue = currValue;
					
					if (playAudio) {
						AudioManager.playOneShot(audioBank.scoreRoll, 1.0f);
					}
					
					scoreLabel.text = labelValue.ToString();
					break;
				}
			}
			
			scoreLabel.text = labelValue.ToString();
			
			if (playAudio) {
				AudioManager.playOneShot(audioBank.scoreRoll, 1.0f);
			}
			
			yield return new WaitForSeconds (timeInterval);
		}

        float scoreWidth = scoreLabel.localSize.x * scoreLabel.transform.localScale.x;
        float shareWidth = shareIcon.localSize.x * shareIcon.transform.localScale.x;
        float shareX = ((scoreWidth * 0.5f) + (shareWidth * 0.5f) * 2.0f);

		//Show highscore banner
		if (isShowHighScoreBanner) {
			popoutHighScoreBanner();
		}
	}

	/// <summary>
	/// Same counting as rollScoreLabel for any label, target and sound. The step count is rollTime
	/// / 0.05, so 1.6 s means 32 steps, and expandTime sets each half of the bounce.
	/// </summary>
	private IEnumerator rollLabel(float rollTime, float expandTime, UILabel tLabel, int destinationValue, bool playAudio, AudioClip clip) {
		int labelValue = Convert.ToInt32(tLabel.text);
		int currValue = destinationValue;

		float timeInterval = 0.05f;
		float totalTime = rollTime;

		//Make the rolling label bounce
		Holoville.HOTween.TweenParms tParms = new Holoville.HOTween.TweenParms();
        tParms.Prop("localScale", new Vector3(1.75f, 1.75f, 1.0f));
        tParms.Loops(2, Holoville.HOTween.LoopType.Yoyo);

		Holoville.HOTween.HOTween.To(tLabel.transform, expandTime, tParms);

		int rollAmount = Mathf.Abs(currValue - labelValue);
		bool isReverse = false;

		if ((currValue - labelValue) < 0) {
			isReverse = true;
		}

		int scorePerStep = Mathf.CeilToInt(rollAmount / (totalTime / timeInterval));
		
		while (true) {
			if (!isReverse) {
				labelValue += scorePerStep;
				if (labelValue >= currValue) {
					labelValue = currValue;
					
					if (playAudio) {
						AudioManager.playOneShot(clip, 1.0f);
					}
					
					tLabel.text = labelValue.ToString();
					break;
				}
			}else {
				labelValue -= scorePerStep;
				if (labelValue <= currValue) {
					labelValue = currValue;
					
					if (playAudio) {
						AudioManager.playOneShot(clip, 1.0f);
					}
					
					tLabel.text = labelValue.ToString();
					break;
				}
			}
			
			tLabel.text = labelValue.ToString();
			
			if (playAudio) {
				AudioManager.playOneShot(clip, 1.0f);
			}
			
			yield return new WaitForSeconds (timeInterval);
		}
	}
	
	/// <summary>
	/// Same counting as rollScoreLabel, applied to voltsLabel up to coinsToCredit with the volts
	/// roll sound; no banner follows.
	/// </summary>
	private IEnumerator rollCoinLabel(bool playAudio) {
		int labelValue = Convert.ToInt32(voltsLabel.text);
		int currValue = coinsToCredit;
		
		float timeInterval = 0.05f;
		float totalTime = 0.8f;
		
		//Make the rolling label bounce
		Holoville.HOTween.TweenParms tParms = new Holoville.HOTween.TweenParms();
        tParms.Prop("localScale", new Vector3(1.75f, 1.75f, 1.0f));
        tParms.Loops(2, Holoville.HOTween.LoopType.Yoyo);
        
		Holoville.HOTween.HOTween.To(voltsLabel.transform, totalTime * 0.5f, tParms);
        
		int rollAmount = Mathf.Abs(currValue - labelValue);
		bool isReverse = false;
		
		if ((currValue - labelValue) < 0) {
			isReverse = true;
		}
		
		int scorePerStep = Mathf.CeilToInt(rollAmount / (totalTime / timeInterval));
		
		while (true) {
			if (!isReverse) {
				labelValue += scorePerStep;
				if (labelValue >= currValue) {
					labelValue = currValue;
					
					
					if (playAudio) {
						AudioManager.playOneShot(audioBank.voltsRoll, 1.0f);
					}
					
					voltsLabel.text = labelValue.ToString();
					break;
				}
			}else {
				labelValue -= scorePerStep;
				if (labelValue <= currValue) {
					labelValue = currValue;
					
					
					if (playAudio) {
						AudioManager.playOneShot(audioBank.voltsRoll, 1.0f);
					}
					
					voltsLabel.text = labelValue.ToString();
					break;
				}
			}
			
			voltsLabel.text = labelValue.ToString();
			
			if (playAudio) {
				AudioManager.playOneShot(audioBank.voltsRoll, 1.0f);
			}
			
			yield return new WaitForSeconds (timeInterval);
		}
	}
	
	/// <summary>
	/// Plays the burst and spawns ten coin prefabs under the anchor 0.05 s apart. After 0.2 s it
	/// animates the menu bar balance, which already includes this round's coins.
	/// </summary>
	private IEnumerator showCoinTrail() {
		coinBurst.Play();

		for (int i = 0; i < 10; i ++) {
			GameObject coinObj = GameHelper.Instance.createGameObjectPrefab("Prefabs/Classic/PartCoin", coinTrailSourceAnchor.transform);
			
			if (coinObj != null) {
				coinObj.transform.localScale = Vector3.one;
			}
			
			yield return new WaitForSeconds(0.05f);
		}

		yield return new WaitForSeconds(0.2f);

		if (menuBarVolts != null) {
			menuBarVolts.updateLabelAnimated(false);
		}
	}

	/// <summary>
	/// Challenge version of the trail with the same ten-coin timing; each coin is made through
	/// createCoinTrail so it gets a fixed fly destination.
	/// </summary>
	private IEnumerator showCoinTrailChallenge1() {
		challengeCoinBurst1.Play();
		
		for (int i = 0; i < 10; i ++) {
			createCoinTrail(challengeResultPlayerPane1.gameObject, challengeCoinTrailSourceAnchor1.transform);
			yield return new WaitForSeconds(0.05f);
		}
		
		yield return new WaitForSeconds(0.2f);
		
		if (menuBarVolts != null) {
			menuBarVolts.updateLabelAnimated(false);
		}
	}

	private IEnumerator showCoinTrailChallenge2() {
		challengeCoinBurst2.Play();
		
		for (int i = 0; i < 10; i ++) {
			createCoinTrail(challengeResultPlayerPane1.gameObject, challengeCoinTrailSourceAnchor2.transform);
			yield return new WaitForSeconds(0.05f);
		}
		
		yield return new WaitForSeconds(0.2f);
		
		if (menuBarVolts != null) {
			menuBarVolts.updateLabelAnimated(false);
		}
	}

	/// <summary>
	/// Instantiates the coin prefab under parentNode at unit scale and sets
	/// ParticleCoin.flyDestination to a fixed point; the returned object may be null, and the null
	/// check guards the setup.
	/// </summary>
	private GameObject createCoinTrail(GameObject targetDest, Transform parentNode) {
		GameObject coinObj = GameHelper.Instance.createGameObjectPrefab("Prefabs/Classic/PartCoin", parentNode);
		
		if (coinObj != null) {
			coinObj.transform.localScale = Vector3.one;
			ParticleCoin pC = coinObj.GetComponent<ParticleCoin>();
			if (pC != null) {
				pC.flyDestination = new Vector2(-0.49f, 0.915f);
			}
		}

		return coinObj;
	}

	/// <summary>
	/// True only when tempSelectedBoosters exists and has an entry for the booster type; a null
	/// collection counts as nothing selected.
	/// </summary>
	private bool isBoosterEnabled(ShopItemType booster) {
		if (pdm.tempSelectedBoosters == null) {
			return false;
		}
		
		if (pdm.tempSelectedBoosters.ContainsKey(booster)) {
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Dialog callback: fades the camera to black and hands goToFtueScene over as the completion
	/// callback.
	/// </summary>
	private void ftueGoToNext() {
        CameraFade.StartAlphaFade(Color.black, false, 0.5f, 0.0f, new Action(goToFtueScene));
	}

	/// <summary>
	/// Loads the mage_selection scene by name; it must be in the build's scene list.
	/// </summary>
	private void goToFtueScene() {
		Application.LoadLevel("mage_selection");
	}
}
