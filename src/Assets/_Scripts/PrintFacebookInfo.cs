/*
 * Shows the saved Facebook name in label on Start. updateLabel can be called again to refresh it,
 * and it does nothing when no player data is loaded.
 */
using UnityEngine;

public class PrintFacebookInfo : MonoBehaviour {
	public UILabel label;
	
	void Start () {
		updateLabel();
	}
	
	public void updateLabel() {
		PlayerData pd = PlayerDataManager.Instance.playerData;
		if(pd!=null){
			label.text = pd.facebookName;
		}
	}
	
	void Update () {
	
	}
}
