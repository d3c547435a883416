/*
 * Drives one row of the mage selection menu. init stores a GameMage, points the portrait at that
 * mage's own atlas and calls refresh. refresh rereads the mage from
 * PlayerDataManager.tempMageLibrary when the id is present, then shows the locked layout, the
 * unlock-cost layout or the level-up layout. MageSelectorTable calls init once per new mage,
 * refresh on every list rebuild and setSelectStatus to mark the chosen row. refresh always ends by
 * deselecting the row, so the table has to reapply the selection after each refresh.
 */
using UnityEngine;
using System;

public class MageMenuItem : MonoBehaviour {
	/// <summary>
	/// The table assigns mageId after init, and setMageAsSelected matches rows on this field. The
	/// table's duplicate check uses mageData.mageId instead.
	/// </summary>
	public int mageId;
	/// <summary>
	/// refresh swaps this for the tempMageLibrary entry with the same id, so it can be a different
	/// object from the one passed to init.
	/// </summary>
	GameMage mageData;
	
	// locked state
	public GameObject lockedObj;
	public GameObject unlockedObj;
	public GameObject maxLevelBanner;

	// cta buttons
	public GameObject ctaButtonUnlock;// go to explore to reveal
	public GameObject ctaButtonLevelUp; // use powder to level up

	public GameObject selectButton; // triggers the mage selection
	public GameObject selectButtonTick; // check mark when selected

	public GameObject selectedPortraitFrame; // portrait frame (slightly bigger) when selected

	// ui fields
	public UISprite magePortrait;

	public UILabel lockedLabel;
	
	public UILabel mageName;
	public UILabel mageLevel;
	public UILabel mageDesc;
	
	public UILabel mageLevelCost;

	public UISprite selectButtonSprite;
	public UILabel selectButtonLabel;

	public Animation animation;

	MageSelectorTable selectorTable;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public GameMage getGameMage(){
		return mageData;
	}
	
	public void init(GameMage mage) {
		mageData = mage;
		loadAtlas(mageData);
		refresh();
	}
	
	public void refresh() {
		// Reading the library entry makes the row show fresh data after MageManager reloads
		// tempMageLibrary. If the id is missing, the data held from before is kept.
		PlayerDataManager pdm = PlayerDataManager.Instance;
		// check temp first
		if (pdm.tempMageLibrary.ContainsKey(mageData.mageId)) {
			mageData = pdm.tempMageLibrary[mageData.mageId];
		}

		// A revealed mage shows the unlocked panel. Inside that panel, isCharacterUnlocked chooses
		// the level-up button for an owned mage and the unlock button for a revealed mage that is
		// not yet owned.
		if (mageData.isRevealCriteriaMet()) {// unlocked
			lockedObj.SetActive(false);
			unlockedObj.SetActive(true);
			magePortrait.spriteName = "portrait_a";
			magePortrait.MakePixelPerfect();
			
			mageName.text = mageData.mageName;
			mageLevel.text = "[F7B346]Level "+mageData.currentLevel+"[-]";
			mageDesc.text = mageData.getAbilityDescription();
			
			// check for max level
			if (mageData.currentLevel >= mageData.maxLevel) {
				// With currentLevel 5 and maxLevel 5, the label reads "Level 5 (MAX)", shown in
				// the colours set by the markup, and the max-level banner is switched on.
				mageLevel.text += " [FFFFFF](MAX)[-]";
				maxLevelBanner.SetActive(true);
			}
			if (mageData.isCharacterUnlocked()) {
				selectButtonSprite.spriteName = "button_orange1";
				selectButtonLabel.color = Color.white;
				selectButtonLabel.effectStyle = UILabel.Effect.Outline;
				selectButtonLabel.effectDistance = new Vector2(2, 2);
				selectButtonLabel.effectColor = new Color(0.49f, 0.3f, 0.0117f);
				
				ctaButtonUnlock.SetActive(false);
				ctaButtonLevelUp.SetActive(true);

				// For an owned mage the cost label shows the price of the next level rather than
				// the unlock price.
				mageLevelCost.text = mageData.costToLevelUp().ToString();
			}
			else {
				selectButtonSprite.spriteName = "menu_frame_rowbg2";
				selectButtonLabel.color = new Color(0.14f, 0.07f, 0.019f);
				selectButtonLabel.effectStyle = UILabel.Effect.Shadow;
				selectButtonLabel.effectDistance = new Vector2(0, 1);
				selectButtonLabel.effectColor = new Color(0.494f, 0.356f, 0.258f);
				
				ctaButtonUnlock.SetActive(true);
				ctaButtonLevelUp.SetActive(false);

				// For a revealed mage that is not owned, the same cost label shows the unlock
				// price taken from unlockCost["value"].
				int unlockPowderCost = (int)mageData.unlockCost["value"];
				mageLevelCost.text = unlockPowderCost.ToString();
			}
		}
		else {// locked
			lockedObj.SetActive(true);
			unlockedObj.SetActive(false);

			/// Update cta visual
			ctaButtonUnlock.SetActive(true);
			ctaButtonLevelUp.SetActive(false);

			magePortrait.spriteName = "portrait_b";
			magePortrait.MakePixelPerfect();
			
			int powderCost = (int)mageData.unlockCost["value"];
			// The required mage is found by id in tempMageLibrary. If it is absent, the name stays
			// empty and the label reads "Get  to level N to reveal!".
			int requiredMage = (int)mageData.unlockCost["requiresMage"];
			int requiredLevel = (int)mageData.unlockCost["requiredLevel"];
			
			string requiredMageStr = string.Empty;
			if (PlayerDataManager.Instance.tempMageLibrary.ContainsKey(requiredMage)) requiredMageStr = PlayerDataManager.Instance.tempMageLibrary[requiredMage].mageName;
			
			lockedLabel.text = "[F7B346]Get [FFFFFF]"+requiredMageStr+"[-] to level "+requiredLevel+" to reveal![-]";
		}

		// set selection status
		setSelectStatus(false);
	}
	
	/// <summary>
	/// A selected row shows the portrait at full scale with the larger frame, and a tick replaces
	/// the select button. An unselected row shrinks the portrait to 0.74 on x and y and shows the
	/// select button again.
	/// </summary>
	public void setSelectStatus(bool isSelected) {
		if (isSelected) {
			magePortrait.gameObject.transform.localScale = Vector3.one;
			selectedPortraitFrame.SetActive(true);
			
			selectButton.SetActive(false);
			selectButtonTick.SetActive(true);
		}
		else {
			magePortrait.gameObject.transform.localScale = new Vector3(0.74f, 0.74f, 1);
			selectedPortraitFrame.SetActive(false);
			
			selectButton.SetActive(true);
			selectButtonTick.SetActive(false);
		}
	}
	
	public void setMageList(MageSelectorTable table) {
		selectorTable = table;
	}
	
	public MageSelectorTable getMageList() {
		return selectorTable;
	}

	/// <summary>
	/// Instantiates the prefab at the Resources path "Mages/" + mage.atlas and gives its UIAtlas
	/// component to the portrait sprite. Any failure is logged instead of thrown, including an
	/// exception whose stack trace is written out, and the portrait keeps its previous atlas.
	/// </summary>
	private void loadAtlas(GameMage mage) {
		try {
			GameHelper.Log("Loading mage atlas from: \"Mages/"+mage.atlas+"\"");
			GameObject temp = (GameObject)Instantiate(Resources.Load("Mages/"+mage.atlas, typeof(GameObject)));
			if (temp != null) {
				UIAtlas atlas = temp.GetComponent<UIAtlas>();
				if (atlas != null) {
					magePortrait.atlas = atlas;
				}
				else {
					GameHelper.LogError("Unable to load mage atlas component from \"Mages/"+mage.atlas+"\"");
				}
			}
			else {
				GameHelper.LogError("Unable to load mage atlas from \"Mages/"+mage.atlas+"\"");
			}
		}
		catch (Exception e) {
			GameHelper.LogError("Error occurred loading mage atlas (menu)"+e.StackTrace);
		}
	}

	/// <summary>
	/// Plays the clip named "magemenuitem_selection" on the assigned Animation component.
	/// </summary>
	public void playSelectionAnimation() {
		animation.Play("magemenuitem_selection");
	}
}
