/*
 * Handles the level-up button during the tutorial. It levels up a mage and reloads the mage
 * library, using the tutorial library while ftueTracker is below 7. It then shows a dialog with
 * the new level, plays a sound and refreshes any mage selector in the scene. The step list
 * advances once, when that dialog closes.
 */
using UnityEngine;

public class FtueLevelUp : MonoBehaviour {
	
	public FtueStepList ftueStepList;
	
	private bool isClicked;
	
	void Start () {
		
	}
	
	void Update () {}
	
	void OnClick(){
		int maxLevel = MageManager.levelUpMage(1, 1);

        // [Hardcoded] - Load library ft1:
        if (PlayerDataManager.Instance.playerData.ftueTracker < 7)
        {
            MageManager.loadMageLibraryFTUE(PlayerDataManager.Instance.playerData.ftueTracker);
        }
        else
        {
            MageManager.loadMageLibrary();
        }
		
		// Reads index 1 of the library loaded just above, so the load must come before this read.
		GameMage maxMage = PlayerDataManager.Instance.tempMageLibrary[1];
		DialogManager.Instance.showMage(maxMage, "Level Up!", "[F7B346]" + maxMage.mageName + "[-] is now Level " + maxLevel + "!", onDialogClose);

        AudioManager.playOneShot(AudioManager.Instance.getAudioBank().charLevelUp);

        // Update Mage Selector for new level:
        UnityEngine.GameObject objRoot = UnityEngine.GameObject.FindGameObjectWithTag("Scene Root");
        if (objRoot != null)
        {
            MageSelectorTable mageSelector = objRoot.GetComponentInChildren<MageSelectorTable>();
            if (mageSelector != null)
            {
                mageSelector.refreshList();
            }
        }
	}
	private void onDialogClose(){
		// The flag lets only the first dialog close advance the step list, even if OnClick runs
		// again.
		if(!isClicked) ftueStepList.goNextStep();
		isClicked = true;
	}
}
