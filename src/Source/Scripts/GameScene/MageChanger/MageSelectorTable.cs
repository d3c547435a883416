/*
 * Builds and maintains the grid of MageMenuItem rows on the mage selection screen. Start reloads
 * the mage library through MageManager, using the FTUE variant while ftueTracker is below 7. It
 * then creates one row for each library mage not already listed, refreshes every row and restores
 * the selected mage. Finally it shows the tutorial step when ftueTracker is 1 and toggles the
 * challenge-mode objects. The selection itself is stored in PlayerDataManager.tempSelectedMage,
 * not in this class.
 */
using UnityEngine;
using System.Collections.Generic;

public class MageSelectorTable : MonoBehaviour {
	public UIGrid table;
	/// <summary>
	/// Null entries in both arrays are skipped. Both arrays are applied once in Start, from
	/// pdm.isChallengeModeMageSelectTrigger.
	/// </summary>
	public GameObject[] objToHideForChallenge;
	public GameObject[] objToShowForChallenge;
	
	PlayerDataManager pdm;
	List<MageMenuItem> mageItemList;
	
	// Use this for initialization
	void Start () 
	{
		pdm = PlayerDataManager.Instance;
		mageItemList = new List<MageMenuItem>();
		
		// pdm and mageItemList must be set before this call, because refreshList uses both.
		refreshList();
		showFtueDialogs();
		setChallengeSpecificUiLayout(pdm.isChallengeModeMageSelectTrigger);
	}

	private void setChallengeSpecificUiLayout(bool isChallengeMode) {
		for (int i = 0; i < objToHideForChallenge.Length; i++) {
			if (objToHideForChallenge[i] != null) {
				objToHideForChallenge[i].SetActive(!isChallengeMode);
			}
		}
		for (int i = 0; i < objToShowForChallenge.Length; i++) {
			if (objToShowForChallenge[i] != null) {
				objToShowForChallenge[i].SetActive(isChallengeMode);
			}
		}
	}

	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Safe to call repeatedly: existing rows are matched by mage id and reused, so only new
	/// library entries create prefabs.
	/// </summary>
	public void refreshList() {
		// check ftue status for default mage skins
		if (pdm.playerData.ftueTracker < 7) MageManager.loadMageLibraryFTUE(pdm.playerData.ftueTracker);
		else MageManager.loadMageLibrary();
		
		foreach (KeyValuePair<int, GameMage> kvp in pdm.tempMageLibrary) {
			bool flgFound = false;
			for (int i = 0; i < mageItemList.Count; i++) {
				// Each library mage is compared with every row's current data id, a linear scan
				// for each entry.
				if (kvp.Value.mageId == mageItemList[i].getGameMage().mageId) {
					flgFound = true;
					break;
				}
			}
			
			if (!flgFound) {
				MageMenuItem item = createEntry();
				item.init(kvp.Value);
				// mageId has to be assigned here, because init does not set it and
				// setMageAsSelected matches on this field.
				item.mageId = kvp.Value.mageId;
				item.gameObject.name = "MageMenuItem_"+kvp.Value.mageId;
				item.setMageList(this);
				mageItemList.Add(item);
			}
		}
		
		// The grid is repositioned after new rows are added so they are laid out in order.
		table.Reposition();
		for (int i = 0; i < mageItemList.Count; i++) {
			mageItemList[i].refresh();
		}

		// set current selected mage	
		if (pdm.tempSelectedMage == null) pdm.tempSelectedMage = pdm.tempMageLibrary[1];
		else if (pdm.tempMageLibrary.ContainsKey(pdm.tempSelectedMage.mageId)) {
			// update to fresh copy of mage data
			pdm.tempSelectedMage = pdm.tempMageLibrary[pdm.tempSelectedMage.mageId];
		}
		// With no earlier selection, the library entry with key 1 becomes the default. If the
		// selected id is no longer in the library, the old object is kept. setMageAsSelected then
		// ticks the matching row and unticks all the others.
		setMageAsSelected(pdm.tempSelectedMage.mageId);
	}
	
	void showFtueDialogs() {
		// show ftue step to explore to unlock new mage
		if (pdm.playerData.ftueTracker == 1) {
			// Only when ftueTracker is exactly 1, the step-one prefab is placed under the object
			// tagged "Modal" at unit scale and local origin.
			var modal = GameHelper.Instance.createGameObjectPrefab("Prefabs/Classic/FTUE/Ftue_Step01", GameObject.FindGameObjectWithTag("Modal").transform);
			modal.transform.localScale = Vector3.one;
			modal.transform.localPosition = Vector3.zero;
		}
	}
	
	void clearList() {
		for (int i = 0; i < mageItemList.Count; i++) {
			Destroy(mageItemList[i].gameObject);
		}
		mageItemList.Clear();
	}
	
	/// <summary>
	/// Each row is instantiated under the grid at unit scale and local origin. The MageMenuItem
	/// component is looked up in the prefab's children too, not only on its root.
	/// </summary>
	MageMenuItem createEntry() {
		GameObject obj = GameHelper.Instance.createGameObjectPrefab("Prefabs/Classic/MageMenuItem", table.gameObject.transform);
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = Vector3.zero;
		
		return obj.GetComponentInChildren<MageMenuItem>();
	}
	
	/// <summary>
	/// Returns whether any row has this id. Every non-matching row is deselected, even when no row
	/// matches.
	/// </summary>
	public bool setMageAsSelected(int mageId) {
		bool flgFound = false;
		for (int i = 0; i < mageItemList.Count; i++) {
			if (mageItemList[i].mageId == mageId) {
				mageItemList[i].setSelectStatus(true);
				flgFound = true;
			}
			else {
				mageItemList[i].setSelectStatus(false);
			}
		}
		
		return flgFound;
	}
}
