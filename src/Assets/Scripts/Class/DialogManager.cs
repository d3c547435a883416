/*
 * Keeps a stack of modal dialog objects spawned from prefabs under a tagged anchor, so that only
 * the newest one is active and closing it reveals the one beneath. Each show method finds the
 * anchor, records its handler in the single- or two-button handler list, instantiates the prefab
 * through GameHelper, wires its DialogButton callbacks to one of the two close methods, hides the
 * dialogs already open and pushes the new one. A close method destroys the top dialog, reactivates
 * the next one, then pops and invokes the newest handler from its own list, so handlers of each
 * kind are matched in last-in-first-out order. One shared instance is reached through Instance,
 * which builds a persistent host object when none exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DialogManager : MonoBehaviour
{
	/*
	IMPORTANT DEVELOPER NOTES
	
	(1) Note that this is a singleton class.  Call Instance to make sure this object
	has been created.
	*/

	//	PUBLIC VARIABLES
	//--------------------------------------------
	public List<GameObject> dialogStack = new List<GameObject>();
	/// <summary>
	/// Handlers for single-button dialogs, appended in opening order; the last entry belongs to the
	/// most recently opened single-button dialog and may be null when no handler was given.
	/// </summary>
	private List<System.Action> dialogBoxSingleEventList = new List<System.Action>();
	/// <summary>
	/// Handlers for two-button dialogs, kept apart from the single list so each close method pops
	/// only its own kind; entries receive the index and text passed to onDialogClose.
	/// </summary>
	private List<System.Action<int, string>> dialogBoxDualEventList = new List<System.Action<int, string>>();
	//--------------------------------------------

	public DialogManager() {}

	private static DialogManager instance = null;
	/// <summary>
	/// Lazily builds a host object that survives scene loads when no instance is registered yet.
	/// AddComponent runs Awake before the assignment below, and because instance is still null at
	/// that moment, Awake registers the new component instead of destroying it.
	/// </summary>
	public static DialogManager Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject();
				instance = go.AddComponent<DialogManager>();
				go.name = "singleton_dialogmanager";
				DontDestroyOnLoad(go);
			}
			
			return instance;
		}
	}
	
	void Awake()
	{
		// A second DialogManager, such as one placed in a scene after the singleton exists,
		// destroys its whole GameObject so only the first registered instance stays.
		if (instance)
		{
			Destroy(this.gameObject);
			return;
		}
		instance = this;
	}

	//	DIRECTORY
	//--------------------------------------------
	// Show In Game Notification
	public void showInGameNotification(string title, string body)
	{
		// Reuses the plain single-button dialog on a differently tagged anchor with no handler, so
		// closing it pops a null entry and calls nothing.
		showMessage(title, body, "InGameNotificationModal", null);
	}

	/// <summary>
	/// Shared setup for single-button prefabs: returns the new dialog for the caller to fill in, or
	/// null when the tagged anchor is missing or any step throws, which is why each caller checks
	/// for null before calling setInfo.
	/// </summary>
	private GameObject createSingleModal(string prefabName, string parentAnchorObjectTag, System.Action eventHandler = null)
	{
		try{
		GameObject parentObj = GameObject.FindGameObjectWithTag (parentAnchorObjectTag);
		
		if (parentObj == null)
		{
			return null;
		}

		// Pushed before the dialog so the handler list and the stack grow together;
		// onSingleButtonDialogClose pops both when the button fires.
		dialogBoxSingleEventList.Add(eventHandler);

		GameObject dialogBox = GameHelper.Instance.createGameObjectPrefab ("Prefabs/Classic/"+prefabName, parentObj.transform);
		dialogBox.transform.localScale = Vector3.one;

		// Only the first DialogButton found is wired; index 0 is also what closeTopMostDialog
		// looks for, so a back press closes this dialog the same way a tap does.
		DialogButton dgButton = dialogBox.GetComponentInChildren<DialogButton>();

		dgButton.buttonIndex = 0;
		dgButton.callback = onSingleButtonDialogClose;

		// Hiding comes before the push, so the newly created dialog, which is not yet on the
		// stack, stays the only active one.
		hideAllDialogs();
		dialogStack.Add(dialogBox);

		return dialogBox;
		}
		catch(System.Exception e) {
			GameHelper.LogError("SingleModalException: " + e.ToString());
			return null;
		}
	}

	public void showTournamentRewards(int playerRank, int coinsRewarded) {
		showTournamentRewards(playerRank, coinsRewarded, "Modal");
	}

	public void showTournamentRewards(int playerRank, int coinsRewarded, string parentAnchorObjectTag){
		GameObject dialogBox = createSingleModal ("DialogModal_TournamentRewards", parentAnchorObjectTag);

		// A null result means no anchor or a failed setup, so there is nothing to fill.
		if (dialogBox != null) {
			DialogBoxTournamentRewards dg = dialogBox.GetComponentInChildren<DialogBoxTournamentRewards> ();
			dg.setInfo (playerRank, coinsRewarded);
		}
	}


	// Show Daily Coins
	public void showDailyCoinReward() {
		showDailyCoinReward("Modal");
	}

	public void showDailyCoinReward(string parentAnchorObjectTag)
	{
		GameObject dialogBox = createSingleModal("DialogModal_DailyCoins", parentAnchorObjectTag);
		
		if (dialogBox != null) {
			DialogBoxDailyCoins dg = dialogBox.GetComponentInChildren<DialogBoxDailyCoins>();		
			dg.setInfo();
		}
	}

	// Show Dual Buttons
	public void showMessageDualButtonsChallenge(string title, string body, string buttonLabel1, string buttonLabel2,
	                                       System.Action<int,string> eventHandler, string parentAnchorObjectTag = "Modal") {
		
		// createDualModal has already wired the buttons and set title and body on DialogBox;
		// setInfo here hands the same text to the challenge-specific component.
		GameObject dialogBox = createDualModal ("DialogModal_Challenge", title, body, buttonLabel1, buttonLabel2, eventHandler, parentAnchorObjectTag);
		
		if (dialogBox != null) {
			DialogBoxChallenge dg = dialogBox.GetComponentInChildren<DialogBoxChallenge>();		
			//pass the challenge message string to the DialogBoxChallenge
			dg.setInfo(title, body);
		}
	}

	public void showMessageDualButtonsTTRHint(string title, string body, string buttonLabel1, string buttonLabel2,
	            System.Action<int,string> eventHandler, string parentAnchorObjectTag = "Modal") {
		
			GameObject dialogBox = createDualModal ("DialogModal_TTRHint", title, body, buttonLabel1, buttonLabel2, eventHandler, parentAnchorObjectTag);
			
			if (dialogBox != null) {
				
				DialogBoxTTRHint dg = dialogBox.GetComponentInChildren<DialogBoxTTRHint>();		
				//pass the TTRHint message string to the DialogBoxTTRHint	
				dg.setInfo(title, body);
	}
}

	// Show Coins Award
	public void showCoinsAward(string title, string body) {
		showCoinsAward(title, body, "Modal");
	}

	public void showCoinsAward(string title, string body, string parentAnchorObjectTag)
	{
		GameObject dialogBox = createSingleModal("DialogModal_Coins", parentAnchorObjectTag);
		
		if (dialogBox != null) {
			DialogBoxCoins dg = dialogBox.GetComponentInChildren<DialogBoxCoins>();		
			dg.setInfo(title, body);
		}
	}
	
	// Show Boosters Unlocked
	public void showBoosterUnlocked(ShopItemType item) {
		showBoosterUnlocked(item, "Modal");
	}
	
	public void showBoosterUnlocked(ShopItemType item, string parentAnchorObjectTag)
	{
		GameObject dialogBox = createSingleModal("DialogModal_BoosterUnlocked", parentAnchorObjectTag);
		
		if (dialogBox != null) {
			DialogBoxBoosterUnlocked dg = dialogBox.GetComponentInChildren<DialogBoxBoosterUnlocked>();		
			dg.setInfo(item);
		}
	}

	// Show Achievements
	public void showAchievement(AchievementId a, System.Action eventHandler = null) {
		showAchievement(a, "Modal", eventHandler);
	}

	public void showAchievement(AchievementId a, string parentAnchorObjectTag, System.Action eventHandler = null)
	{
		GameObject dialogBox = createSingleModal("DialogModal_Achievement", parentAnchorObjectTag, eventHandler);
		
		if (dialogBox != null) {
			DialogBoxAchievement dg = dialogBox.GetComponentInChildren<DialogBoxAchievement>();		
			dg.setInfo(a);
		}
	}


	// Show Single Button with a Mage
	public void showMage(GameMage mage, string title, string body, System.Action eventHandler = null) {
		showMage(mage, title, body, "Modal", eventHandler);
	}

	// Show Single Button with a Mage on a specific parent anchor
	public void showMage(GameMage mage, string title, string body, string parentAnchorObjectTag, System.Action eventHandler = null)
	{
		GameObject dialogBox = createSingleModal("DialogModal_Mage", parentAnchorObjectTag, eventHandler);

		if (dialogBox != null) {
			DialogBoxMage dg = dialogBox.GetComponentInChildren<DialogBoxMage>();		
			dg.setInfo(mage, title, body);
		}
	}

	public void showMageDualButtons(GameMage mage, string title, string body, string buttonLabel1, string buttonLabel2, 
		System.Action<int,string> eventHandler, string parentAnchorObjectTag = "Modal") {
		
		GameObject dialogBox = createDualModal ("DialogModal_MageDual", title, body, buttonLabel1, buttonLabel2, eventHandler, parentAnchorObjectTag);
		
		if (dialogBox != null) {
			
			DialogBoxMage dg = dialogBox.GetComponentInChildren<DialogBoxMage>();		
			dg.setInfo(mage, title, body);
		}
	}

	// Show Single Button Modal
	public void showMessage(string title, string body)
	{
		showMessage(title, body, "Modal", null);
	}

	public void showMessage(string title, string body, System.Action eventHandler)
	{
		showMessage(title, body, "Modal", eventHandler);
	}

	/// <summary>
	/// Same flow as createSingleModal but with a fixed prefab and no exception guard; it also sets
	/// title and body on DialogBox and resets the local position to the anchor's origin.
	/// </summary>
	public void showMessage(string title, string body, string parentAnchorObjectTag, System.Action eventHandler = null)
	{
		GameObject parentObj = GameObject.FindGameObjectWithTag (parentAnchorObjectTag);

		if (parentObj == null)
		{
			return;
		}

		dialogBoxSingleEventList.Add(eventHandler);

		GameObject dialogBox = GameHelper.Instance.createGameObjectPrefab ("Prefabs/Classic/DialogModal_SingleButton2", parentObj.transform);
		dialogBox.transform.localScale = Vector3.one;
		dialogBox.transform.localPosition = Vector3.zero;

		DialogBox dg = dialogBox.GetComponentInChildren<DialogBox>();
		dg.body = body;
		dg.title = title;
		
		DialogButton dgButton = dialogBox.GetComponentInChildren<DialogButton>();
		
		dgButton.buttonIndex = 0;
		dgButton.callback = onSingleButtonDialogClose;

		hideAllDialogs();
		dialogStack.Add(dialogBox);
	}

	// Show Two Button Modal - Shop Item Modal
	public void showMessageDualButtonsCashShop(CashShopSKU.CashShopItemType item, string buttonLabel1, string buttonLabel2,
	                                   System.Action<int,string> eventHandler)
	{
		showMessageDualButtonsCashShop(item, buttonLabel1, buttonLabel2, eventHandler, "Modal");
	}

	/// <summary>
	/// Two-button variant whose content comes from a shop item instead of title and body text; its
	/// buttons close through onDialogClose and report their index to eventHandler.
	/// </summary>
	public void showMessageDualButtonsCashShop(CashShopSKU.CashShopItemType item, string buttonLabel1, string buttonLabel2,
	                               System.Action<int,string> eventHandler, string parentAnchorObjectTag)
	{
		GameObject parentObj = GameObject.FindGameObjectWithTag (parentAnchorObjectTag);

		if (parentObj == null) {
			return;
		}

		dialogBoxDualEventList.Add (eventHandler);

		// replace detailContent
		GameObject detailClone = GameHelper.Instance.createGameObjectPrefab ("Prefabs/Classic/DialogModal_CashShopItem", parentObj.transform);
		detailClone.transform.localScale = Vector3.one;

		DialogBoxCashShopItem dg2 = detailClone.GetComponentInChildren<DialogBoxCashShopItem> ();
		dg2.setInfo (item);

		// Labelling matches createDualModal: the first button gets buttonLabel1 and every later
		// one buttonLabel2.
		DialogButton[] dgButton = detailClone.GetComponentsInChildren<DialogButton> ();
		try {
			for (int i = 0; i < dgButton.Length; i++) {
				if (i == 0) {
					dgButton [i].buttonText = buttonLabel1;
				} else {
					dgButton [i].buttonText = buttonLabel2;
				}
				dgButton [i].buttonIndex = i;
				dgButton [i].callback = onDialogClose;
			}
		} catch (System.NullReferenceException) {
			UnityEngine.Debug.Log ("9001: An error occur in initializing buttons for the dialog box.");
		}
		hideAllDialogs ();
		dialogStack.Add (detailClone);
	}

	// Show Two Button Modal - Generic
	public GameObject createDualModal(string prefabName, string title, string body, string buttonLabel1, string buttonLabel2, System.Action<int,string> eventHandler, string parentAnchorObjectTag = "Modal") {

		// The outer guard turns any failure during setup into a logged error and a null result;
		// callers then skip their own setInfo.
		try{
			GameObject parentObj = GameObject.FindGameObjectWithTag (parentAnchorObjectTag);
			
			if (parentObj == null)
			{
				return null;
			}
			
			// Recorded before instantiation so it pairs with this dialog when onDialogClose later
			// pops the newest two-button handler.
			dialogBoxDualEventList.Add(eventHandler);
			
			// replace detailContent
			GameObject detailClone = GameHelper.Instance.createGameObjectPrefab ("Prefabs/Classic/"+prefabName, parentObj.transform);
			detailClone.transform.localScale = Vector3.one;
			
			
			DialogBox dg = detailClone.GetComponentInChildren<DialogBox>();
			dg.body = body;
			dg.title = title;
			
			DialogButton[] dgButton = detailClone.GetComponentsInChildren<DialogButton>();
			try{
				// Buttons are numbered in the order GetComponentsInChildren returns them; with
				// three buttons the labels are buttonLabel1, buttonLabel2, buttonLabel2 and the
				// indices 0, 1, 2, and the handler receives that index on close.
				for (int i=0; i<dgButton.Length; i++)
				{
					if (i==0) {
						dgButton[i].buttonText = buttonLabel1;
					}
					else {
						dgButton[i].buttonText = buttonLabel2;
					}
					dgButton[i].buttonIndex = i;
					dgButton[i].callback = onDialogClose;
				}
			}
			catch(System.NullReferenceException)
			{
				UnityEngine.Debug.Log("9001: An error occur in initializing buttons for the dialog box.");
			}
			hideAllDialogs();
			dialogStack.Add(detailClone);

			return detailClone;
		}
		catch(System.Exception e) {
			GameHelper.LogError("DualModalException: " + e.ToString());
			return null;
		}
	}
	
	public void showMessageDualMageUpgrades(string title, string body, string buttonLabel1, string buttonLabel2, System.Action<int,string> eventHandler, string parentAnchorObjectTag = "Modal") {
		
		GameObject dialogBox = createDualModal ("DialogModal_MageUpgrades", title, body, buttonLabel1, buttonLabel2, eventHandler, parentAnchorObjectTag);
		
		if (dialogBox != null) {
			
			DialogBoxMageUpgrades dg = dialogBox.GetComponentInChildren<DialogBoxMageUpgrades>();		
			dg.setInfo(title, body);
		}
	}

	public void showMessageDualButtonsTalkTimeRewards(string title, string body, string buttonLabel1, string buttonLabel2,
		System.Action<int,string> eventHandler, string parentAnchorObjectTag = "Modal") {
		
		GameObject dialogBox = createDualModal ("DialogModal_TTR", title, body, buttonLabel1, buttonLabel2, eventHandler, parentAnchorObjectTag);
		
		if (dialogBox != null) {
			
			DialogBoxTalkTimeRewards dg = dialogBox.GetComponentInChildren<DialogBoxTalkTimeRewards>();		
			dg.setInfo(title, body);
		}
	}


	// Show Two Button Modal
	public void showMessageDualButtons(string title, string body, string buttonLabel1, string buttonLabel2,
	                                   System.Action<int,string> eventHandler)
	{
		showMessageDualButtons(title, body, buttonLabel1, buttonLabel2, eventHandler, "Modal");
	}

	/// <summary>
	/// Like createDualModal with the fixed DualButtons2 prefab plus a reset of the local position,
	/// but without the outer exception guard and with no return value.
	/// </summary>
	public void showMessageDualButtons(string title, string body, string buttonLabel1, string buttonLabel2,
		                               System.Action<int,string> eventHandler, string parentAnchorObjectTag)
	{
		GameObject parentObj = GameObject.FindGameObjectWithTag (parentAnchorObjectTag);
		if (parentObj == null)
		{
			return;
		}
		// replace detailContent
		dialogBoxDualEventList.Add(eventHandler);
		GameObject detailClone = GameHelper.Instance.createGameObjectPrefab ("Prefabs/Classic/DialogModal_DualButtons2", parentObj.transform);
		detailClone.transform.localScale = Vector3.one; 
		detailClone.transform.localPosition = Vector3.zero; 

		DialogBox dg = detailClone.GetComponentInChildren<DialogBox>();
		dg.body = body;
		dg.title = title;

		DialogButton[] dgButton = detailClone.GetComponentsInChildren<DialogButton>();
		try{
			for (int i=0; i<dgButton.Length; i++)
			{
				if (i==0) {
					dgButton[i].buttonText = buttonLabel1;
				}
				else {
					dgButton[i].buttonText = buttonLabel2;
				}
				dgButton[i].buttonIndex = i;
				dgButton[i].callback = onDialogClose;
			}
		}
		catch(System.NullReferenceException)
		{
			UnityEngine.Debug.Log("9001: An error occur in initializing buttons for the dialog box.");
		}
		hideAllDialogs();
		dialogStack.Add(detailClone);
	}

	/// <summary>
	/// Close path for single-button dialogs; the index and text arguments are ignored because
	/// single handlers take none.
	/// </summary>
	public void onSingleButtonDialogClose(int buttonIndex, string buttonText) {
		if (dialogStack.Count > 0)
		{
			// DestroyImmediate removes the object at once, so showRemainingDialogs and any handler
			// run below already see it gone.
			DestroyImmediate (dialogStack[dialogStack.Count - 1]);
			dialogStack.RemoveAt (dialogStack.Count - 1);
			// Reactivates the new top before the handler runs, so a handler that opens another
			// dialog hides this one again through hideAllDialogs.
			showRemainingDialogs();
		}
		
		// Pops the newest single-button handler separately from the stack pop above; the pairing
		// holds because both were pushed together when the dialog opened.
		if (dialogBoxSingleEventList.Count > 0)
		{
			System.Action eventHandler = dialogBoxSingleEventList[dialogBoxSingleEventList.Count - 1];
			dialogBoxSingleEventList.RemoveAt (dialogBoxSingleEventList.Count - 1);
			if (eventHandler != null) {
				eventHandler();
			}
		}
	}

	// Close Dialog Modal
	public void onDialogClose(int buttonIndex, string buttonText) {
		
		// Same order as onSingleButtonDialogClose: destroy the top dialog, reveal the one beneath,
		// then pop and call the newest two-button handler.
		if (dialogStack.Count > 0)
		{
			DestroyImmediate (dialogStack[dialogStack.Count - 1]);
			dialogStack.RemoveAt (dialogStack.Count - 1);
			showRemainingDialogs();
		}
		
		if (dialogBoxDualEventList.Count > 0)
		{
			System.Action<int,string> eventHandler = dialogBoxDualEventList[dialogBoxDualEventList.Count - 1];
			dialogBoxDualEventList.RemoveAt (dialogBoxDualEventList.Count - 1);

			if (eventHandler != null) {
				// The handler learns which button closed the dialog, for example index 1 for the
				// second button of a pair.
				eventHandler(buttonIndex, buttonText);
			}
		}
	}

	public int getDialogCount() {
		// Destroyed dialogs compare equal to null in Unity, so they are pruned first and the count
		// covers only live objects; closeTopMostDialog relies on this before reading the last
		// entry.
		dialogStack.RemoveAll(dialog => dialog == null);
		return dialogStack.Count;
	}

	public void hideAllDialogs()
	{
		if (dialogStack.Count > 0)
		{
			// Every stacked dialog is deactivated and its sound stopped; the try block keeps one
			// failing dialog from ending the loop for the rest.
			foreach (GameObject dialog in dialogStack)
			{
				// hide all current popups
				try {
					if (dialog != null) {
						dialog.SetActive(false);
						DialogBox db = dialog.GetComponent<DialogBox>();
						if (db != null) {
							db.stopSoundEffect();
						}
					}
				} 
				catch (System.Exception) {
					UnityEngine.Debug.Log("Dialog Stack (Error 9002)");
				}
			}
		}
	}
	
	public void showRemainingDialogs()
	{
		if (dialogStack.Count > 0)
		{
			// Only the top entry is reactivated and its sound played; lower dialogs stay hidden
			// until they become the top.
			if (dialogStack[dialogStack.Count - 1] != null) {
				dialogStack[dialogStack.Count - 1].SetActive(true);	
				
				DialogBox db = dialogStack[dialogStack.Count - 1].GetComponent<DialogBox>();
				if (db != null) {
					db.playSoundEffect();
				}
			}
		}	
	}
	
	//	Android back button functionality might be used to close a modal.  This means we should be able
	//	to find a close button within a dialog box.
	//----------------------------------------
	public bool closeTopMostDialog()
	{
		// only go if there is indeed a dialog open
		if (getDialogCount() > 0)
		{
			// check the last dialog opened
			GameObject dialog = dialogStack[dialogStack.Count - 1];

			// only go if the dialog exists
			if (dialog != null) {
				// get all the DialogButtons from the current dialog
				DialogButton[] dialogButtons = dialog.GetComponentsInChildren<DialogButton>();

				if (dialogButtons != null) {
					// loop through the buttons, call closeWin callback if it exists
					for(int i=0; i<dialogButtons.Length; i++) {
						// Only the first button with index 0, the single button or the first of a
						// pair, acts as the close button; its callback is the same one a tap would
						// trigger.
						if (dialogButtons[i] != null && dialogButtons[i].buttonIndex == 0) {
							if (dialogButtons[i].callback != null) {
								dialogButtons[i].callback(dialogButtons[i].buttonIndex, dialogButtons[i].buttonText);
							}
							// Reports true once an index 0 button exists, even when it had no
							// callback and nothing was closed.
							return true;
						}
					}				
				}
			}
		}
		
		// False when no live dialog is open or the top one has no index 0 button.
		return false;
	}
	//----------------------------------------
	//---------------------------------------------

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}
}
