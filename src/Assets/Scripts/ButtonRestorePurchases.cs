using UnityEngine;

public class ButtonRestorePurchases : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnClick() {
		// Passes null, so no completion callback is supplied from this button.
		CashShopManagerGooglePlay.Instance.restorePurchases(null);
	}
}
