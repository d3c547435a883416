/*
 * Keeps PlayerDataManager's in-memory mage library (tempMageLibrary, keyed by mage id) in step
 * with the player's saved per-mage records (playerData.playerMageData). The loaders build GameMage
 * instances from the hard-coded setup methods, make sure mage 1 has an unlocked record, and then
 * copy level and unlock state from the records into the cached mages. unlockMage and levelUpMage
 * change the records first, then resync the cache, then save. checkSelectedMageNotEmpty prepares
 * the library and the selection before UI use, and getNextMageCost scans the library for the
 * cheapest next purchase.
 */
using System.Collections.Generic;

using UnityEngine;

/**
 * Mage Manager
 * 		Main functions facilitating player data and mage data
 */
public sealed class MageManager {

	#region Singleton
	
	/// <summary>
	/// Created by the static initializer; the private constructor prevents any other instance.
	/// </summary>
	private static readonly MageManager instance = new MageManager();
    private MageManager() { }

    public static MageManager Instance {
        get {
            return instance;
        }
    }
	#endregion

	/**
	 * Check for null on tempMageLibrary and tempSelectedMage
	 */
	public void checkSelectedMageNotEmpty(){
		PlayerDataManager pdm = PlayerDataManager.Instance;
		if(pdm.tempMageLibrary == null){
			// While ftueTracker is below 7, only the mages for that tutorial step are loaded.
			if(pdm.playerData.ftueTracker < 7){
				loadMageLibraryFTUE(pdm.playerData.ftueTracker);
			}else{
				loadMageLibrary();
			}
		}
		if(pdm.tempSelectedMage == null){
			// When the saved selection is not in the library, falls back to mage 1 and saves that
			// choice; if mage 1 is missing too, the selection stays null.
			if(pdm.tempMageLibrary != null){
				if(pdm.tempMageLibrary.ContainsKey(pdm.playerData.playerSelectedMage)){
					pdm.tempSelectedMage = pdm.tempMageLibrary[pdm.playerData.playerSelectedMage];
				}else
				if(pdm.tempMageLibrary.ContainsKey(1)){
					pdm.playerData.playerSelectedMage = 1;
					pdm.tempSelectedMage = pdm.tempMageLibrary[1];
					pdm.savePlayerData();
				}
			}
		}
	}

	/// <summary>
	/// Creates the record list if it is missing and makes sure mage 1 has an unlocked record,
	/// adding one at level 1 when there is none; an existing id 1 record is marked unlocked again.
	/// </summary>
	private void checkDefaultStarterMage(){
		PlayerDataManager pdm = PlayerDataManager.Instance;
		List<MageCustomData> pMageData = pdm.playerData.playerMageData;
		if(pMageData == null){
			pMageData = new List<MageCustomData>();
			pdm.playerData.playerMageData = pMageData;
		}
		bool containsStarter = false;
		//CHECK PLAYERS CUSTOM MAGES
		foreach(MageCustomData mageCD in pMageData){
			if(mageCD.mageId == 1){
				mageCD.isUnlocked = true;
				containsStarter = true;
			}
		}
		if(!containsStarter){
			MageCustomData mageCDTemp = new MageCustomData(1);
			mageCDTemp.isUnlocked = true;
			pMageData.Add(mageCDTemp);
		}
	}

	/**
	 * Manual Load Mage Library FTUE
	 */
	public static void loadMageLibraryFTUE(int ftueSteps){

		GameHelper.Log("{ Loading FTUE Mage Library: "+ftueSteps+" }");

		PlayerDataManager pdm = PlayerDataManager.Instance;
		// An existing library is cleared so that mages from a later step are dropped when an
		// earlier step loads.
		if(pdm.tempMageLibrary == null){
			pdm.tempMageLibrary = new Dictionary<int, GameMage>();
		}else{
			pdm.tempMageLibrary.Clear();
		}

		// Steps 3 and 4 load mages 1 to 3, steps 5 to 7 load the full set, and steps 0 to 2 and
		// every other value, negatives included, load only mage 1.
		switch(ftueSteps){
		case 3:
		case 4:
			GameMage tmpmage1 = new GameMage();
			tmpmage1.testRabbit();
			if(!pdm.tempMageLibrary.ContainsKey(tmpmage1.mageId)){
				pdm.tempMageLibrary.Add(tmpmage1.mageId, tmpmage1);
			}

			GameMage tmpmage2 = new GameMage();
			tmpmage2.testTurtle();
			if(!pdm.tempMageLibrary.ContainsKey(tmpmage2.mageId)){
				pdm.tempMageLibrary.Add(tmpmage2.mageId, tmpmage2);
			}

			GameMage tmpmage3 = new GameMage();
			tmpmage3.testBat();
			if(!pdm.tempMageLibrary.ContainsKey(tmpmage3.mageId)){
				pdm.tempMageLibrary.Add(tmpmage3.mageId, tmpmage3);
			}

			break;
		case 5:
		case 6:
			case 7:
			// loadMageLibrary runs the starter check and resync itself; running them again below
			// gives the same result.
			loadMageLibrary();
			break;
		case 0:
		case 1:
		case 2:
		default:
			GameMage tmpmage4 = new GameMage();
			tmpmage4.testRabbit();
			if(!pdm.tempMageLibrary.ContainsKey(tmpmage4.mageId)){
				pdm.tempMageLibrary.Add(tmpmage4.mageId, tmpmage4);
			}
			break;
		}

		// The starter check runs before resync so the record list exists for resync's loop and the
		// id 1 record marks the cached mage unlocked.
		Instance.checkDefaultStarterMage();
		resyncMageCacheWithCustomData();
	}

	/**
	 * Manual Load Mage Library
	 */
	public static void loadMageLibrary(){

		PlayerDataManager pdm = PlayerDataManager.Instance;
		// Unlike the tutorial loader, this keeps existing entries and skips ids already present,
		// so repeated calls add nothing new.
		if(pdm.tempMageLibrary == null){
			pdm.tempMageLibrary = new Dictionary<int, GameMage>();
		}

		GameMage tmpmage1 = new GameMage();
		tmpmage1.testRabbit();
		if(!pdm.tempMageLibrary.ContainsKey(tmpmage1.mageId)){
			pdm.tempMageLibrary.Add(tmpmage1.mageId, tmpmage1);
		}

		GameMage tmpmage2 = new GameMage();
		tmpmage2.testTurtle();
		if(!pdm.tempMageLibrary.ContainsKey(tmpmage2.mageId)){
			pdm.tempMageLibrary.Add(tmpmage2.mageId, tmpmage2);
		}

		GameMage tmpmage3 = new GameMage();
		tmpmage3.testBat();
		if(!pdm.tempMageLibrary.ContainsKey(tmpmage3.mageId)){
			pdm.tempMageLibrary.Add(tmpmage3.mageId, tmpmage3);
		}

		GameMage tmpmage4 = new GameMage();
		tmpmage4.testPenguin();
		if(!pdm.tempMageLibrary.ContainsKey(tmpmage4.mageId)){
			pdm.tempMageLibrary.Add(tmpmage4.mageId, tmpmage4);
		}

		GameMage tmpmage5 = new GameMage();
		tmpmage5.testTaurus();
		if(!pdm.tempMageLibrary.ContainsKey(tmpmage5.mageId)){
			pdm.tempMageLibrary.Add(tmpmage5.mageId, tmpmage5);
		}

		GameMage tmpmage6 = new GameMage();
		tmpmage6.testTiger();
		if(!pdm.tempMageLibrary.ContainsKey(tmpmage6.mageId)){
			pdm.tempMageLibrary.Add(tmpmage6.mageId, tmpmage6);
		}

		Instance.checkDefaultStarterMage();
		resyncMageCacheWithCustomData();
	}

	/**
	 * SyncHero InMemory Mage Data with Player Mage Custom Data
	 */
	public static void resyncMageCacheWithCustomData(){
		PlayerDataManager pdm = PlayerDataManager.Instance;

		if(pdm.tempMageLibrary != null){
			// Copies only level and unlock state and ignores records whose id is not in the
			// library; playerMageData must not be null, which the loaders ensure through
			// checkDefaultStarterMage.
			foreach(MageCustomData mData in pdm.playerData.playerMageData){
				if(pdm.tempMageLibrary.ContainsKey(mData.mageId)){
					//Sync Level and Unlock State
					pdm.tempMageLibrary[mData.mageId].currentLevel = mData.currentLevel;
					pdm.tempMageLibrary[mData.mageId].isUnlocked = mData.isUnlocked;
				}
			}
		}
	}

	/**
	 * Unlock a mage with cache and player records
	 */
	public static void unlockMage(int mageId){
		// Every record with this id is unlocked; if there is none, a new unlocked record at level
		// 1 is appended. Expects playerMageData to exist.
		PlayerDataManager pdm = PlayerDataManager.Instance;
		//CHECK PLAYERS CUSTOM MAGES
		bool customMageFound = false;
		foreach(MageCustomData mageCD in pdm.playerData.playerMageData){
			if(mageCD.mageId == mageId){
				mageCD.isUnlocked = true;
				customMageFound = true;
			}
		}
		if(!customMageFound){
			MageCustomData mageCDTemp = new MageCustomData(mageId);
			mageCDTemp.isUnlocked = true;
			mageCDTemp.currentLevel = 1;
			pdm.playerData.playerMageData.Add(mageCDTemp);
		}
		resyncMageCacheWithCustomData();
		//EMPHASIZE SAVING on Unlock
		pdm.savePlayerData();
	}

	/**
	 * Level Up a mage with cache and player records
	 */
	public static int levelUpMage(int mageId, int increment = 1){
		int updatedLevel = 1;
		PlayerDataManager pdm = PlayerDataManager.Instance;
		//CHECK PLAYERS CUSTOM MAGES
		bool customLevel = false;
		// Each matching record goes up by increment and is clamped to the cached mage's maxLevel
		// when that mage is loaded, so level 9 + 3 with maxLevel 10 gives 10; the level of the
		// last match is returned.
		foreach(MageCustomData mageCD in pdm.playerData.playerMageData){
			if(mageCD.mageId == mageId){
				mageCD.currentLevel += increment;
				customLevel = true;
				//Max Level Check
				if(pdm.tempMageLibrary.ContainsKey(mageCD.mageId)){
					int maxLevel = pdm.tempMageLibrary[mageCD.mageId].maxLevel;
					mageCD.currentLevel = mageCD.currentLevel > maxLevel? maxLevel : mageCD.currentLevel;
				}
				updatedLevel = mageCD.currentLevel;
			}
		}
		// With no record for this id, a new unlocked one starts at 1 + increment.
		if(!customLevel){
			MageCustomData mageCDTemp = new MageCustomData(mageId);
			mageCDTemp.isUnlocked = true;
			mageCDTemp.currentLevel = 1 + increment;
			pdm.playerData.playerMageData.Add(mageCDTemp);
			updatedLevel = mageCDTemp.currentLevel;
		}
		resyncMageCacheWithCustomData();
		//EMPHASIZE SAVING on Level Up
		pdm.savePlayerData();
		return updatedLevel;
	}


	/// <summary>
	/// Skips mages at maxLevel and mages not yet revealed. Keeps the lowest unlock price among
	/// revealed locked mages and the lowest costToLevelUp among unlocked ones; any unlock price
	/// wins, and -1 means nothing was found. With mage 1 at level 2 and mage 2 not yet revealed,
	/// the result is 100 * 1 * 2 = 200.
	/// </summary>
	public int getNextMageCost(){
		int nextUnlockCost = -1;
		int nextLevelUpCost = -1;
		PlayerDataManager pdm = PlayerDataManager.Instance;
		if(pdm.tempMageLibrary != null){
			foreach(KeyValuePair<int, GameMage> kvp in pdm.tempMageLibrary){
				if(kvp.Value.currentLevel >= kvp.Value.maxLevel){
					continue;
				}
				if(kvp.Value.isRevealCriteriaMet()){
					if(!kvp.Value.isCharacterUnlocked()){
						int uCost = (int)kvp.Value.unlockCost["value"];
						if(nextUnlockCost == -1){
							nextUnlockCost = uCost;
						}else{
							if(uCost < nextUnlockCost){
								nextUnlockCost = uCost;
							}
						}
					}else{
						int lCost = kvp.Value.costToLevelUp();
						if(nextLevelUpCost == -1){
							nextLevelUpCost = lCost;
						}else{
							if(lCost < nextLevelUpCost){
								nextLevelUpCost = lCost;
							}
						}
					}
				}
			}
		}

		if(nextUnlockCost == -1) return nextLevelUpCost;
		return nextUnlockCost;
	}



}
