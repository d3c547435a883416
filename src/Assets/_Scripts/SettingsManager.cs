/*
 * On Start, shows the restore-purchases table only when a purchase history exists. In that case
 * the main options table moves to y 256 instead of 206, 50 units higher, to make room for it.
 */
using UnityEngine;

public class SettingsManager : MonoBehaviour {
    public GameObject mainOptionsTable;
	public GameObject restorePurchasesTable;
	
	// Use this for initialization
	void Start () {
		init();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	//======================================================
	
	private void init() {
		
		if(CashShopManagerGooglePlay.Instance.containPurchaseHistory()){
			restorePurchasesTable.SetActive(true);
			mainOptionsTable.transform.localPosition = new Vector3(0,256,0);
		}else{
			restorePurchasesTable.SetActive(false);
			mainOptionsTable.transform.localPosition = new Vector3(0,206,0);
		}
		
		
	}
}
