/*
 * Unlocks the mage on this menu item for coins when its button is clicked. A click opens either an
 * unlock confirm or, if coins fall short of costToUnlock, a prompt that fades to the cash shop.
 * Confirming deducts the coins, unlocks the mage, shows an equip prompt, saves, logs analytics and
 * refreshes the list. Choosing Yes on the equip prompt then selects and saves the mage with the
 * same steps as ButtonSelectMage's confirm path.
 */
using UnityEngine;

public class ButtonUnlockMage : MonoBehaviour
{
		public MageMenuItem mageMenuItem;

		void Start ()
		{
		}
	
		void Update ()
		{
		}

		void OnClick ()
		{
				PlayerDataManager playerDataMgr = PlayerDataManager.Instance;
		
				// Uses the same >= rule as levelling: 300 coins against a cost of 300 opens the
				// unlock prompt, while 299 opens the shop prompt.
				if (playerDataMgr.playerData.coins >= mageMenuItem.getGameMage ().costToUnlock ()) {
						DialogManager.Instance.showMessageDualButtons ("Unlock Mage?", 
			                                               "Do you want to unlock " + mageMenuItem.getGameMage ().mageName + " for " + mageMenuItem.getGameMage ().costToUnlock () + " coins?", 
			                                               "No", "Yes", onDialogClicked);
				} else {
						DialogManager.Instance.showMessageDualButtons ("Not enough Coins!", 
			                                               "You need more Coins to unlock " + "[F7B346]" + mageMenuItem.getGameMage ().mageName + "[-]" + ".\n\nWould you like to get more Coins now?", 
			                                               "No", "Yes", onPromptGetCoinsClicked);
				}
		}

		void onDialogClicked (int buttonIndex, string buttonText)
		{
				if (buttonIndex == 1) {
						// Deduct the coins
						PlayerDataManager playerDataMgr = PlayerDataManager.Instance;
						// Relies on OnClick's coin check, which is not repeated here. The cost is
						// read before unlockMage runs, so the amount taken matches the prompt.
						playerDataMgr.playerData.coins -= mageMenuItem.getGameMage ().costToUnlock ();
						GameHelper.Instance.updateCoinWalletOnMenuBar ();
		
						// Unlock this mage
						MageManager.unlockMage (mageMenuItem.mageId);

            // Mages 1 and 2 get the equip prompt without the leaderboard wording; every other id
            // gets the text about taking part in its leaderboard. Both prompts use the Modal
            // argument and the same callback.
            if (mageMenuItem.mageId != 1 && mageMenuItem.mageId != 2) {
            	DialogManager.Instance.showMageDualButtons (mageMenuItem.getGameMage (), "New Mage Unlocked!", 
                        "Congratulations! Equip "+ "[F7B346]" + mageMenuItem.getGameMage ().mageName + "[-]" + " & take part in its leaderboard now?", 
                        "No", "Yes", onPromptEquipMageClicked, "Modal");
            }
						else {
							DialogManager.Instance.showMageDualButtons (mageMenuItem.getGameMage (), "New Mage Unlocked!", 
                        		"Congratulations! Equip "+ "[F7B346]" + mageMenuItem.getGameMage ().mageName + "[-]" + " now?", 
                        		"No", "Yes", onPromptEquipMageClicked, "Modal");
						}

						AudioManager.playOneShot (AudioManager.Instance.getAudioBank ().achievementUnlocked);
		
						// Save data
						playerDataMgr.savePlayerData ();
						logEvent(mageMenuItem.mageId);
						mageMenuItem.getMageList ().refreshList ();
				}
		}

        /// <summary>
        /// Sends an unlocked event only for ids 2 to 6; id 1 or any other id sends nothing.
        /// </summary>
        private void logEvent(int mageId) {
            switch (mageId) {
                case 2:
                    AnalyticsManager.Instance.LogEvent("toffy_unlocked");
                    break;
                case 3:
                    AnalyticsManager.Instance.LogEvent("twiggy_unlocked");
                    break;
                case 4:
                    AnalyticsManager.Instance.LogEvent("milton_unlocked");
                    break;
                case 5:
                    AnalyticsManager.Instance.LogEvent("coco_unlocked");
                    break;
                case 6:
                    AnalyticsManager.Instance.LogEvent("ashera_unlocked");
                    break;
            }
        }

    void onPromptGetCoinsClicked (int buttonIndex, string buttonText)
    {
        if (buttonIndex == 1) {
            CameraFade.StartAlphaFade (Color.black, false, 0.5f, 0, goToCashShop);
        }
    }

    void goToCashShop ()
    {
        Application.LoadLevel ("cashshop");
    }
		
    /// <summary>
    /// Button index 1 is Yes. It marks the mage as selected, stores it in player data and saves,
    /// then calls updateBSBScore with the mage's name and 0, plays the select sound and starts the
    /// selection animation.
    /// </summary>
    void onPromptEquipMageClicked (int buttonIndex, string buttonText)
    {
        if (buttonIndex == 1) {
            // Mark this mage as currently equipped
            if (mageMenuItem != null)
                mageMenuItem.getMageList ().setMageAsSelected (mageMenuItem.mageId);
						
            PlayerDataManager pdm = PlayerDataManager.Instance;
            pdm.playerData.playerSelectedMage = mageMenuItem.mageId;
            pdm.tempSelectedMage = mageMenuItem.getGameMage ();
            pdm.savePlayerData();
						
            GameHelper.Instance.updateBSBScore (pdm.tempSelectedMage.mageName.ToString (), 0);
            AudioManager.playOneShot (AudioManager.Instance.getAudioBank ().charSelect);
            mageMenuItem.playSelectionAnimation ();
        }
    }
}
