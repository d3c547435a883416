/*
 * Runs the level-up button on a mage menu item. A click checks the level cap and the player's
 * coins, then opens either a level-up confirm or a prompt that leads to the cash shop. Confirming
 * deducts the coins, records whether the mage's tier-1 level achievement was already met, levels
 * the mage by one, saves, logs analytics and refreshes the list. When the level-up dialog closes,
 * checkAchievements compares the achievement state with the recorded one and shows the achievement
 * first if it changed; either way onLevelMageDialogClicked then advances the first-time-user
 * tracker and announces revealed mages. prevStatus must be filled in onDialogClicked before
 * checkAchievements reads it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonLevelUpMage : MonoBehaviour
{
		/// <summary>
		/// Public, so it is assigned outside this class; every handler reads the target mage, its
		/// id and the owning list through it, so it must be set before any click.
		/// </summary>
		public MageMenuItem mageMenuItem;
		/// <summary>
		/// Slot 0 holds the mage's tier-1 level achievement state: prevStatus before the level-up,
		/// currStatus after it.
		/// </summary>
		bool[] prevStatus = new bool[6];
		bool[] currStatus = new bool[6];

		void Start ()
		{
		}
	
		void Update ()
		{
		}

		void OnClick ()
		{
				PlayerDataManager playerDataMgr = PlayerDataManager.Instance;

				// Already maxed
				if (mageMenuItem.getGameMage ().currentLevel >= mageMenuItem.getGameMage ().maxLevel) {
						return;
				}
		
				// The cost decides which dialog opens: with 500 coins and a cost of 500 the >=
				// test passes and the Level Up? prompt opens, while 499 coins opens the shop
				// prompt.
				if (playerDataMgr.playerData.coins >= mageMenuItem.getGameMage ().costToLevelUp ()) {
						// Buttons are passed as No then Yes, so button index 1 in the callback is
						// Yes.
						DialogManager.Instance.showMessageDualButtons ("Level Up?", 
			                                               "Do you want to level up " + "[F7B346]" + mageMenuItem.getGameMage ().mageName + "[-]" + " for " + mageMenuItem.getGameMage ().costToLevelUp () + " coins?", 
			                                               "No", "Yes", onDialogClicked);
				} else {
						DialogManager.Instance.showMessageDualButtons ("Not enough Coins!", 
			                                               "You need more Coins to level up " + "[F7B346]" + mageMenuItem.getGameMage ().mageName + "[-]" + ".\n\nWould you like to get more Coins now?", 
			                                               "No", "Yes", onPromptGetCoinsClicked);
				}
		}

		/// <summary>
		/// Relies on OnClick having seen coins &gt;= cost, because the coin check is not repeated
		/// here.
		/// </summary>
		void onDialogClicked (int buttonIndex, string buttonText)
		{
				if (buttonIndex == 1) {
						// Deduct the coins
						PlayerDataManager playerDataMgr = PlayerDataManager.Instance;
						// Coins are taken before levelUpMage runs, so costToLevelUp still gives
						// the price of the current level, the same figure shown in the prompt.
						playerDataMgr.playerData.coins -= mageMenuItem.getGameMage ().costToLevelUp ();
						GameHelper.Instance.updateCoinWalletOnMenuBar ();

            // The tier-1 achievement state is captured before the level changes, so
            // checkAchievements can compare it with the state after. Ids 1 to 6 each map to one
            // key; any other id leaves prevStatus[0] unchanged.
            if (mageMenuItem.mageId == 1) {
            	prevStatus[0] = AchievementsManager.Instance.checkStatus(AchievementId.KEY_MAGE_PARIS_LEVEL_TIER1);
            } else if (mageMenuItem.mageId == 2) {
            	prevStatus[0] = AchievementsManager.Instance.checkStatus(AchievementId.KEY_MAGE_MISTERTOFFY_LEVEL_TIER1);
            } else if (mageMenuItem.mageId == 3) {
            	prevStatus[0] = AchievementsManager.Instance.checkStatus(AchievementId.KEY_MAGE_TWIGGY_LEVEL_TIER1);            	
            } else if (mageMenuItem.mageId == 4) {
            	prevStatus[0] = AchievementsManager.Instance.checkStatus(AchievementId.KEY_MAGE_MILTON_LEVEL_TIER1);
            } else if (mageMenuItem.mageId == 5) {
            	prevStatus[0] = AchievementsManager.Instance.checkStatus(AchievementId.KEY_MAGE_COCO_LEVEL_TIER1);
            } else if (mageMenuItem.mageId == 6) {
            	prevStatus[0] = AchievementsManager.Instance.checkStatus(AchievementId.KEY_MAGE_ASHERA_LEVEL_TIER1);
            }

						// Update level of this mage by 1
						int newLevel = MageManager.levelUpMage (mageMenuItem.mageId, 1);

						// The dialog's callback onMageDialogClicked drives the rest of the flow
						// once it closes. newLevel is the value levelUpMage returned, so a mage
						// going from 9 to 10 shows Level 10.
						DialogManager.Instance.showMage (mageMenuItem.getGameMage (), "Level Up!", 
			                                        "[F7B346]" + mageMenuItem.getGameMage ().mageName + "[-]" + " is now Level " + newLevel + "!", onMageDialogClicked);
						AudioManager.playOneShot (AudioManager.Instance.getAudioBank ().charLevelUp);
		
						// Save data
						playerDataMgr.savePlayerData ();
						logEvent(mageMenuItem.mageId, newLevel);
						mageMenuItem.getMageList ().refreshList ();
				}
		}

        /// <summary>
        /// Sends a mastered event only when the new level is at least 10 and only for ids 2 to 6.
        /// For example, mage 3 reaching level 10 logs twiggy_mastered, and each later level-up at
        /// 10 or above logs it again; levels below 10 send nothing.
        /// </summary>
        private void logEvent(int mageId, int mageLevel) {
            if (mageLevel < 10)
                return;
            switch (mageId) {
                case 2:
                    AnalyticsManager.Instance.LogEvent("toffy_mastered");
                    break;
                case 3:
                    AnalyticsManager.Instance.LogEvent("twiggy_mastered");
                    break;
                case 4:
                    AnalyticsManager.Instance.LogEvent("milton_mastered");
                    break;
                case 5:
                    AnalyticsManager.Instance.LogEvent("coco_mastered");
                    break;
                case 6:
                    AnalyticsManager.Instance.LogEvent("ashera_mastered");
                    break;
            }
        }

		/// <summary>
		/// If checkAchievements showed an achievement dialog, that dialog's callback runs
		/// onLevelMageDialogClicked later; otherwise it runs now, so the reveal flow runs on
		/// exactly one of the two paths.
		/// </summary>
		void onMageDialogClicked ()
		{
				if (!checkAchievements()) {
						onLevelMageDialogClicked();
				}
		}

    /// <summary>
    /// Branches on ftueTracker in player data. At 2, any mage at max level moves it to 3 and
    /// reveals mages. At 4, only mage 2 at max level moves it on, through 5 to 6. Any other value
    /// just refreshes and reveals. At 2 or 4 without the max-level condition, nothing happens.
    /// Revealed ids go into mageRevealNotified, so later calls skip them.
    /// </summary>
    void onLevelMageDialogClicked() {
        PlayerDataManager pdm = PlayerDataManager.Instance;
        if (pdm.playerData.ftueTracker == 2) {
            if (mageMenuItem.getGameMage().currentLevel >= mageMenuItem.getGameMage().maxLevel) {
                pdm.playerData.ftueTracker = 3;
                GameHelper.Log("FTUE flow over, player is now in Step 3.");
                mageMenuItem.getMageList().refreshList();
                List<GameMage> mages = getRevealedMagesFromMageLevelling(mageMenuItem.getGameMage().mageId);
                // When nothing is revealed, the tracker is still set to 3, but showFtueDialog1 is
                // never called.
                if (mages != null) {
                    for (int i = 0; i < mages.Count; i++) {
                        System.Action callback = null;
                        // Only the last reveal dialog carries showFtueDialog1 as its callback; the
                        // others get null.
                        if (i == mages.Count - 1)
                            callback = showFtueDialog1;
                        DialogManager.Instance.showMage(mages[i], "Mage Revealed!",
                            "[F7B346]" + mages[i].mageName + "[-]" + " has been revealed!", callback);
                        AudioManager.playOneShot(AudioManager.Instance.getAudioBank().achievementUnlocked);
                        pdm.playerData.mageRevealNotified.Add(mages[i].mageId);
                    }
                }
            }
        }
        else if (pdm.playerData.ftueTracker == 4) {
            if (mageMenuItem.getGameMage().mageId == 2 && mageMenuItem.getGameMage().currentLevel >= mageMenuItem.getGameMage().maxLevel) {
                pdm.playerData.ftueTracker = 5;
                GameHelper.Log("FTUE flow over, player is now in Step 5.");
                mageMenuItem.getMageList().refreshList();
                List<GameMage> mages = getRevealedMagesFromMageLevelling(mageMenuItem.getGameMage().mageId);
                if (mages != null) {
                    for (int i = 0; i < mages.Count; i++) {
                        DialogManager.Instance.showMage(mages[i], "Mage Revealed!",
                            "[F7B346]" + mages[i].mageName + "[-]" + " has been revealed!", null);
                        AudioManager.playOneShot(AudioManager.Instance.getAudioBank().achievementUnlocked);
                        pdm.playerData.mageRevealNotified.Add(mages[i].mageId);
                    }
                }
                // The tracker passes through 5 and ends at 6 within this one call.
                pdm.playerData.ftueTracker = 6;
                GameHelper.Log("FTUE flow over, player is now in Step 6.");
            }
        }
        else {
            mageMenuItem.getMageList().refreshList();
            List<GameMage> mages = getRevealedMagesFromMageLevelling(mageMenuItem.getGameMage().mageId);
            if (mages != null) {
                for (int i = 0; i < mages.Count; i++) {
                    DialogManager.Instance.showMage(mages[i], "Mage Revealed!",
                        "[F7B346]" + mages[i].mageName + "[-]" + " has been revealed!", null);
                    AudioManager.playOneShot(AudioManager.Instance.getAudioBank().achievementUnlocked);
                    pdm.playerData.mageRevealNotified.Add(mages[i].mageId);
                }
            }
        }
    }

    void showFtueDialog1() {
        // Parents the prefab under the object tagged Modal. It then resets local scale and
        // position so the prefab sits centred at unit size in that parent, whatever transform it
        // was saved with.
        GameObject dialog = GameHelper.Instance.createGameObjectPrefab("Prefabs/Classic/FTUE/Ftue_Step02", GameObject.FindGameObjectWithTag("Modal").transform);
        dialog.transform.localScale = Vector3.one;
        dialog.transform.localPosition = Vector3.zero;
    }

    // Determines what magesRevealedNotifications should appear when a mage's leveling causes some mages to become eligible for reveal
    List<GameMage> getRevealedMagesFromMageLevelling(int idOfLevelledMage) {
        // Stays null when nothing qualifies, and callers test for null rather than for an empty
        // list. A mage qualifies when its unlockCost has a requiresMage entry equal to the
        // levelled mage's id, isRevealCriteriaMet is true, and its id is not yet in
        // mageRevealNotified. For example, levelling mage 2 collects every such mage whose
        // requiresMage is 2.
        List<GameMage> mages = null;
        PlayerDataManager pdm = PlayerDataManager.Instance;
        foreach (KeyValuePair<int, GameMage> temp in pdm.tempMageLibrary) {
            GameMage mage = temp.Value;
            if (mage.unlockCost == null)
                continue;
            if (!mage.unlockCost.ContainsKey("requiresMage"))
                continue;
            int requiredMageId = (int)mage.unlockCost["requiresMage"];
            if (requiredMageId == idOfLevelledMage) {
                if (mage.isRevealCriteriaMet()) {
                    if (!pdm.playerData.mageRevealNotified.Contains(mage.mageId)) {
                        if (mages == null)
                            mages = new List<GameMage>();
                        mages.Add(mage);
                    }
                }
            }
        }
        return mages;
    }
		
		void onPromptGetCoinsClicked (int buttonIndex, string buttonText)
		{
				if (buttonIndex == 1) {
						// Starts a black fade and passes goToCashShop to it, so loading the
						// cashshop scene is left to the fade.
						CameraFade.StartAlphaFade (Color.black, false, 0.5f, 0, goToCashShop);
				}
		}
		
		void goToCashShop ()
		{
				Application.LoadLevel ("cashshop");
		}

		/// <summary>
		/// For mages 1 to 6, re-checks the mage's level, reads the tier-1 state into currStatus[0]
		/// and compares it with prevStatus[0]. If they differ, it shows that achievement with
		/// onLevelMageDialogClicked as its callback and returns true. It returns false when there
		/// is no change or for any other id.
		/// </summary>
		bool checkAchievements ()
		{
				PlayerDataManager pdm = PlayerDataManager.Instance;
				AchievementsManager am = AchievementsManager.Instance;
				if (mageMenuItem.mageId == 1) {
						// checkMageLevel runs before checkStatus so that the status read reflects
						// the new level.
						am.checkMageLevel (1, true);
						currStatus [0] = am.checkStatus (AchievementId.KEY_MAGE_PARIS_LEVEL_TIER1);
						if (prevStatus [0] != currStatus [0]) {   
								DialogManager.Instance.showAchievement (AchievementId.KEY_MAGE_PARIS_LEVEL_TIER1, onLevelMageDialogClicked);   
								return true;
						}
				} else if (mageMenuItem.mageId == 2) {
						am.checkMageLevel (2, true);
						currStatus [0] = am.checkStatus (AchievementId.KEY_MAGE_MISTERTOFFY_LEVEL_TIER1);
						if (prevStatus [0] != currStatus [0]) {
								DialogManager.Instance.showAchievement (AchievementId.KEY_MAGE_MISTERTOFFY_LEVEL_TIER1, onLevelMageDialogClicked);   
								return true;
						}
				} else if (mageMenuItem.mageId == 3) {
						am.checkMageLevel (3, true);
						currStatus [0] = am.checkStatus (AchievementId.KEY_MAGE_TWIGGY_LEVEL_TIER1);
						if (prevStatus [0] != currStatus [0]) {
								DialogManager.Instance.showAchievement (AchievementId.KEY_MAGE_TWIGGY_LEVEL_TIER1, onLevelMageDialogClicked);   
								return true;
						}
				} else if (mageMenuItem.mageId == 4) {
						am.checkMageLevel (4, true);
						currStatus [0] = am.checkStatus (AchievementId.KEY_MAGE_MILTON_LEVEL_TIER1);
						if (prevStatus [0] != currStatus [0]) {
								DialogManager.Instance.showAchievement (AchievementId.KEY_MAGE_MILTON_LEVEL_TIER1, onLevelMageDialogClicked);   
								return true;
						}
				} else if (mageMenuItem.mageId == 5) {
						am.checkMageLevel (5, true);
						currStatus [0] = am.checkStatus (AchievementId.KEY_MAGE_COCO_LEVEL_TIER1);
						if (prevStatus [0] != currStatus [0]) {
								DialogManager.Instance.showAchievement (AchievementId.KEY_MAGE_COCO_LEVEL_TIER1, onLevelMageDialogClicked);   
								return true;
						}
				} else if (mageMenuItem.mageId == 6) {
						am.checkMageLevel (6, true);
						currStatus [0] = am.checkStatus (AchievementId.KEY_MAGE_ASHERA_LEVEL_TIER1);
						if (prevStatus [0] != currStatus [0]) {
								DialogManager.Instance.showAchievement (AchievementId.KEY_MAGE_ASHERA_LEVEL_TIER1, onLevelMageDialogClicked);   
								return true;
						}
				}
				return false;
		}
}
