/*
 * Saved per-mage player record holding id, level, unlock flag and usage count; both constructors
 * start it unlocked-false at level 1, with id -1 when none is given.
 */
using UnityEngine;

/**
 * Mage Player Custom Data
 */

public class MageCustomData  {

	public int mageId;
	
	public int currentLevel = 1;
	
	public bool isUnlocked = false;

	public int usageAmount = 0;

	public MageCustomData(){
		this.mageId = -1;
		this.currentLevel = 1;
		this.isUnlocked = false;
		this.usageAmount = 0;
	}
	
	public MageCustomData(int mId){
		this.mageId = mId;
		this.currentLevel = 1;
		this.isUnlocked = false;
		this.usageAmount = 0;
	}
	
}
