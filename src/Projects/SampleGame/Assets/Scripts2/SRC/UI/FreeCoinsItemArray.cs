using UnityEngine;

public class FreeCoinsItemArray : MonoBehaviour {
	
	public UITable freeCoinsTable;
	public GameObject talkTimeRewardsItem;
	public UISprite freeCoinsBackgroundFrame;
	
	// Use this for initialization
	void Start () {
		checkTTR();
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The item shows only for country "in" with lpShowTTR on. A null country hides it and requests
	/// the country. The layout is decided once, in Start.
	/// </summary>
	private void checkTTR() {
		// Check if user is Indian, if not disable TTR and reposition.
		// Server driven.
		if (PlayerDataManager.Instance.playerData.countryCode == null) {
			talkTimeRewardsItem.SetActive(false);
			// The frame is 690 wide with the item shown and 520 without it.
			freeCoinsBackgroundFrame.width = 520;
			
			GameHelper.Instance.getUserCountry();
		} else if (string.Compare(PlayerDataManager.Instance.playerData.countryCode, "in") == 0 && PlayerDataManager.Instance.lpShowTTR.Value == true) {
			talkTimeRewardsItem.SetActive(true);
			freeCoinsBackgroundFrame.width = 690;
		} else {
			talkTimeRewardsItem.SetActive(false);
			freeCoinsBackgroundFrame.width = 520;
		}

		// Reposition runs after toggling the item, so the table closes or opens the gap.
		freeCoinsTable.Reposition();
	}
	
}
