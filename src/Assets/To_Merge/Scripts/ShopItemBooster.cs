/*
 * One booster tile on the booster selection screen. On Start it fills in the price, title and
 * description by item type, works out whether the booster is unlocked, and shows the locked or
 * unlocked layout. It then saves the availability flag and announces a fresh unlock. Clicking an
 * unlocked tile selects or deselects it in the shared SelectedBoosterManager, after checking the
 * six-item limit and the preview balance, then rolls the on-screen balance to that preview. Coins
 * are charged later by SelectedBoosterConfirm, not here.
 */
using UnityEngine;

public class ShopItemBooster : ShopItem
{
	public GameObject lockObjNode;
	public GameObject unlockObjNode;
	public UILabel descLabel;
	public UISprite tickIcon;
	public UISprite backgroundFrame;
	public UISprite boosterIcon;
	public SelectedBoosterManager boosterManager;
	public UILabel lockInfoLabel;

	private GameObject selector;

	/// <summary>
	/// True while this tile's booster is in the manager's selection. It flips only after a
	/// successful select or deselect.
	/// </summary>
	public bool isToggled = false;
	public bool isAvailable = false;

	/// <summary>
	/// Set by initItemDisplay when the booster unlocks during its check, and consumed by
	/// displayQueuedPopups.
	/// </summary>
	private bool isItemUnlockedAnnouncementQueued = false;
	
	// Use this for initialization
	override public void Start () 
	{
		// Order matters: base.Start fills pdm, which initItemDisplay reads, and the popup check
		// runs only after initItemDisplay has set its flag.
		base.Start();

		MageManager.Instance.checkSelectedMageNotEmpty();
		
		this.initItemDisplay();
		this.displayQueuedPopups();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void setBoosterIcon(bool isOn)
	{
		if(this.boosterIcon != null)
		{
			// The icon sprite depends only on the item type; MakePixelPerfect then resizes the
			// sprite to its source size.
			switch(this.item)
			{
				case ShopItemType.TimeBooster:
					this.boosterIcon.spriteName = "booster_1";
					break;
				case ShopItemType.PowerupDurationBooster:
					this.boosterIcon.spriteName = "booster_2";
					break;
				case ShopItemType.ComboWindowBooster:
					this.boosterIcon.spriteName = "booster_3";
					break;
				case ShopItemType.HeadstartBooster:
					this.boosterIcon.spriteName = "booster_4";
					break;
				case ShopItemType.HurrahBooster:
					this.boosterIcon.spriteName = "booster_5";
					break;
				case ShopItemType.FusionFrenzyBooster:
					this.boosterIcon.spriteName = "booster_6";
					break;
			}
			this.boosterIcon.MakePixelPerfect();
		}
	}

	private void initItemDisplay()
	{
		var unlockedBefore = false;

		// Cleared first, so a type with no case shows 0 and empty text.
		this.cost = 0;
		this.description = string.Empty;
		this.title = string.Empty;
		
		switch(this.item)
		{
			case ShopItemType.TimeBooster:
				this.cost = this.pdm.lpBoosterPricingTime.Value;
				this.description = "Grants 10 seconds of additional game time";
				this.title = "Time Booster";

				this.isAvailable = this.pdm.playerData.boosterAvailableTime;
				break;
			case ShopItemType.PowerupDurationBooster:
				this.cost = this.pdm.lpBoosterPricingGem.Value;
				this.description = "Increase duration of gem effects";
				this.title = "Gem Booster";

				this.isAvailable = this.pdm.playerData.boosterAvailableGemEffect;
				break;
			case ShopItemType.ComboWindowBooster:
				this.cost = this.pdm.lpBoosterPricingCombo.Value;
				this.description = "Combos will be easier to chain";
				this.title = "Combo Booster";

				this.isAvailable = this.pdm.playerData.boosterAvailableCombo;
				break;
			case ShopItemType.HeadstartBooster:
				this.cost = this.pdm.lpBoosterPricingHeadstart.Value;
				this.description = "Start with 6 random max gems";
				this.title = "Head Start";
				
				this.isAvailable = this.pdm.playerData.boosterAvailableHeadStart;
				break;
			case ShopItemType.HurrahBooster:
				this.cost = this.pdm.lpBoosterPricingFinalSurge.Value;
				this.description = "All gems surge a level before the final blast";
				this.title = "Final Surge";

				this.isAvailable = this.pdm.playerData.boosterAvailableFinalSurge;
				break;
			case ShopItemType.FusionFrenzyBooster:
				this.cost = this.pdm.lpBoosterPricingTemplesBlessing.Value;
				this.description = "More points during Temple Aura";
				this.title = "Temple's Blessing";

				this.isAvailable = this.pdm.playerData.boosterAvailableTempleBlessing;
				break;
		}

		// Holds the stored flag from before the unlock checks; it is compared at the end to spot a
		// new unlock.
		unlockedBefore = this.isAvailable;

		if(this.costLabel != null)
		{
			this.costLabel.text = this.cost.ToString();
		}
		
		if(this.descLabel != null)
		{
			this.descLabel.text = this.description;
		}
		
		if(this.headerLabel != null)
		{
			this.headerLabel.text = this.title;
		}
		
		//Only show if unlocked by user...
		var playerLevel = 0;
		// Conditions are checked only while the stored flag is false. Once an unlock is saved,
		// these checks are skipped and the booster stays unlocked.
		if(!this.isAvailable)
		{
			switch(this.item)
			{
				case ShopItemType.TimeBooster:
				case ShopItemType.PowerupDurationBooster:
					// The Time and Gem boosters share one condition: Toffee at level 3 or higher.
					// Without Toffee in the library, the booster stays locked.
					if(this.pdm.tempMageLibrary.ContainsKey(MageType.Toffee))
					{
						playerLevel = this.pdm.tempMageLibrary[MageType.Toffee].currentLevel;
						if(playerLevel >= 3)	//Toffee...
						{
							this.isAvailable = true;
						}
					}
					break;
				case ShopItemType.ComboWindowBooster:
					// A null friends list leaves it locked; five or more friends unlock it.
					if(this.pdm.tempCurrentFriendsWithApp != null)
					{
						if(this.pdm.tempCurrentFriendsWithApp.Count >= 5)	//friends...
						{
							this.isAvailable = true;
						}
					}
					break;
				case ShopItemType.HeadstartBooster:
					if(this.pdm.playerData.challengeWonLifetime >= 3)
					{
						this.isAvailable = true;
					}
					break;
				case ShopItemType.HurrahBooster:
					if(this.pdm.tempMageLibrary.ContainsKey(MageType.Ashera))
					{
						playerLevel = this.pdm.tempMageLibrary[MageType.Ashera].currentLevel;
						if(playerLevel >= 10)	//Ashera...
						{
							this.isAvailable = true;
						}
					}
					break;
				case ShopItemType.FusionFrenzyBooster:
					if(this.pdm.playerData.challengeWonLifetime >= 15)
					{
						this.isAvailable = true;
					}
					break;
			}
		}

		// Locked tiles switch to the lock node and explain the condition. The challenge texts
		// include live progress, so 2 wins gives "Win 2/3 challenges". The bracket codes are NGUI
		// colour markup.
		if(!this.isAvailable)
		{
			this.lockObjNode.SetActive(true);
			this.unlockObjNode.SetActive(false);

			if(this.lockInfoLabel != null)
			{
				switch(this.item)
				{
					case ShopItemType.TimeBooster:
					case ShopItemType.PowerupDurationBooster:
						this.lockInfoLabel.text = "[F7B346]Get [FFFFFF]Toffee[-] to Level 3[-]";
						break;
					case ShopItemType.ComboWindowBooster:
						this.lockInfoLabel.text = "[F7B346]Get [FFFFFF]5 friends[-] playing to unlock[-]";
						break;
					case ShopItemType.HeadstartBooster:
						this.lockInfoLabel.text = "[F7B346]Win [FFFFFF]" + this.pdm.playerData.challengeWonLifetime + "/3 challenges[-] to unlock[-]";
						break;
					case ShopItemType.HurrahBooster:
						this.lockInfoLabel.text = "[F7B346]Get [FFFFFF]Ashera[-] to Level 10[-]";
						break;
					case ShopItemType.FusionFrenzyBooster:
						this.lockInfoLabel.text = "[F7B346]Win [FFFFFF]" + this.pdm.playerData.challengeWonLifetime + "/15 challenges[-] to unlock[-]";
						break;
				}
			}
		}
		else
		{
			this.lockObjNode.SetActive(false);
			this.unlockObjNode.SetActive(true);

			this.setBoosterIcon(false);

			// Reapplies the current selection look, which is off for a freshly started tile.
			this.toggleSelectionVisual(this.isToggled);
		}

		// isAvailable can only move from false to true above, so this fires only on a new unlock.
		if(unlockedBefore != this.isAvailable)
		{
			this.isItemUnlockedAnnouncementQueued = true;
		}

		switch(this.item)
		{
			case ShopItemType.TimeBooster:
				this.pdm.playerData.boosterAvailableTime = this.isAvailable;
				break;
			case ShopItemType.PowerupDurationBooster:
				this.pdm.playerData.boosterAvailableGemEffect = this.isAvailable;
				break;
			case ShopItemType.ComboWindowBooster:
				this.pdm.playerData.boosterAvailableCombo = this.isAvailable;
				break;
			case ShopItemType.HeadstartBooster:
				this.pdm.playerData.boosterAvailableHeadStart = this.isAvailable;
				break;
			case ShopItemType.HurrahBooster:
				this.pdm.playerData.boosterAvailableFinalSurge = this.isAvailable;
				break;
			case ShopItemType.FusionFrenzyBooster:
				this.pdm.playerData.boosterAvailableTempleBlessing = this.isAvailable;
				break;
		}

		// Saved on every Start, whether or not anything changed.
		this.pdm.savePlayerData();
	}

	/// <summary>
	/// Changes no coins. It finds the object tagged VoltsBalanceDisplay and shows the manager's
	/// preview balance on it, either rolled or set at once. A missing object or component is
	/// skipped, and the result is always true.
	/// </summary>
	private bool transactItem(bool animate = true)
	{
		//Transact the volts...
		GameObject voltsObj = GameObject.FindGameObjectWithTag("VoltsBalanceDisplay");
		if(voltsObj != null)
		{
			var volts = voltsObj.GetComponent<MenuBarVolts>();
			if(volts != null)
			{
				if(animate)
				{
					volts.updateLabelAnimatedToValue(this.boosterManager.usersCurrentVolt);
				}
				else
				{
					volts.updateLabel(this.boosterManager.usersCurrentVolt);
				}
			}
		}

		return true;
	}

	/// <summary>
	/// Only button index 1 acts: the screen fades to black over 0.5 seconds, and then the cashshop
	/// scene loads.
	/// </summary>
	private void onPromptGetVoltsClicked(int buttonIndex, string buttonText)
	{
		if(buttonIndex == 1)
		{
			CameraFade.StartAlphaFade(Color.black, false, 0.5f, 0.0f, goToCashShop);
		}
	}

	private void goToCashShop()
	{
		Application.LoadLevel("cashshop");
	}

	/// <summary>
	/// The no-argument click path from the UI, with sound and animation on.
	/// </summary>
	override public void OnClick()
	{
		this.OnClick(true, true);
	}

	public void OnClick(bool isAudio = true, bool isAnimated = true)
	{
		if(this.isAvailable)
		{
			base.OnClick();

			if(!this.isToggled)
			{
				// The limit check comes before the price check, so a full selection returns
				// silently without showing the coins dialog.
				if(this.boosterManager.currentCount >= 6)	//already reached max selection
				{
					return;
				}
				// Compares against the preview balance, so earlier picks count. Example: 500 coins
				// with 300 already picked leaves 200, so a 250 item opens the dialog.
				if(this.boosterManager.usersCurrentVolt < this.cost)
				{
					DialogManager.Instance.showMessageDualButtons(
							"Not enough Coins!", 
								"You need more Coins for this.\n\n" +
								"Would you like to get more Coins now?",
								"No", 
								"Yes",
							this.onPromptGetVoltsClicked
					);
					return;
				}

				// updateWithItem must run before transactItem, so the display rolls to the balance
				// after this pick.
				this.boosterManager.updateWithItem(true, this.item, this.cost);

				this.setBoosterIcon(true);
				this.toggleSelectionVisual(true);

				if(isAudio)
				{
					AudioManager.playOneShot(AudioManager.Instance.getAudioBank().shopBuy);
				}

				this.transactItem(isAnimated);
				this.isToggled = true;
			}
			else
			{
				// Deselecting returns the cost to the preview balance and frees the slot.
				this.boosterManager.updateWithItem(false, this.item, this.cost);

				this.setBoosterIcon(false);
				this.toggleSelectionVisual(false);

				if(isAudio)
				{
					AudioManager.playOneShot(AudioManager.Instance.getAudioBank().buttonGeneric);
				}

				this.transactItem(isAnimated);
				this.isToggled = false;
			}
		}
		else
		{
			// Locked tiles only play the locked sound.
			if(isAudio)
			{
				AudioManager.playOneShot(AudioManager.Instance.getAudioBank().buttonLocked);
			}
		}
	}

	public void toggleSelectionVisual(bool isSelected)
	{
		// Selection is shown by swapping the tick sprite and showing or hiding the background
		// frame.
		if(isSelected)
		{
			this.tickIcon.spriteName = "booster_button_toggle_on";
			this.tickIcon.MakePixelPerfect();

			this.backgroundFrame.alpha = 1.0f;
		}
		else
		{
			this.tickIcon.spriteName = "booster_button_toggle_off";
			this.tickIcon.MakePixelPerfect();

			this.backgroundFrame.alpha = 0f;
		}
	}

	public void displayQueuedPopups()
	{
		if(this.isItemUnlockedAnnouncementQueued)
		{
			// The Time and Gem boosters get no unlock popup. The flag is cleared either way, so a
			// popup shows at most once per check.
			if(this.item != ShopItemType.TimeBooster && this.item != ShopItemType.PowerupDurationBooster)
			{
				DialogManager.Instance.showBoosterUnlocked(this.item);
			}

			this.isItemUnlockedAnnouncementQueued = false;
		}
	}
}
