using UnityEngine;

public class ButtonChallengeInfo : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void OnClick() {
		// The limit is read at click time, so a changed lpChallengeLimitPerResetCycle appears on
		// the next click.
		DialogManager.Instance.showMessage("Challenge Info", "Do you know challenges reset every time the weekly tournament ends? Try to win as many challenges as you can!\n\nYou can also send up to [FFC21F]" + PlayerDataManager.Instance.lpChallengeLimitPerResetCycle.Value + "[-] challenges per opponent daily!");
	}
}
