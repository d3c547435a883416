/*
 * Equips the mage on this menu item when its button is clicked. A locked mage only plays the
 * locked sound. An unlocked one is marked in the list, stored as the selected mage and saved;
 * updateBSBScore is then called with its name and 0, and the selection animation plays.
 */
using UnityEngine;

public class ButtonSelectMage : MonoBehaviour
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
				if (mageMenuItem.getGameMage ().isCharacterUnlocked ()) {
						// Confirmation is asked only when the current mage's id is 3 or more.
						// Below that, onDialogClicked(1, "Yes") runs directly, as if Yes had been
						// pressed.
						if (PlayerDataManager.Instance.tempSelectedMage.mageId >= 3) {
								AudioManager.playOneShot (AudioManager.Instance.getAudioBank ().buttonGeneric);
								DialogManager.Instance.showMessageDualButtons ("Switch Mage?", "Are you sure you want to switch to " + mageMenuItem.getGameMage ().mageName + "? Any existing scores in other mages' leaderboard will be removed.", 
			                                               "No", "Yes", onDialogClicked);	
						} else {
								onDialogClicked (1, "Yes");
						}
				} else {
						AudioManager.playOneShot (AudioManager.Instance.getAudioBank ().buttonLocked);
				}
		}
		
		void onDialogClicked (int buttonIndex, string buttonText)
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
