/*
 * Opens the Google Play Games share dialog with shareString, using a fixed message when it is null
 * or empty. It reports the outcome through finishedSharingEvent, which it handles only while
 * enabled.
 */
using UnityEngine;

public class ButtonShareGPGS : MonoBehaviour {
	public string shareString;
	
	void Start() {
		
	}
	
	private void OnEnable() {
		GPGManager.finishedSharingEvent += onFinishedSharing;
	}
	
	private void OnDisable() {
		GPGManager.finishedSharingEvent -= onFinishedSharing;
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void OnClick() {
		if (string.IsNullOrEmpty(shareString)) {
			shareString = "I'm playing Magic Temple 2. Can you beat my high score?";
		}
		PlayGameServices.showShareDialog(shareString, "https://play.google.com/store/apps/details?id=com.cyrivo.games.magictemple2");
	}

	void onFinishedSharing(string message) {
		// A null or empty message counts as success. Any other text is treated as a cancellation
		// and logged.
		if (string.IsNullOrEmpty(message)) {
			DialogManager.Instance.showMessage("Share Successful!", "Your message was shared successfully!");
			AnalyticsManager.Instance.LogEvent ("sns_intent_to_invite");
		}
		else {
			DialogManager.Instance.showMessage("Share Cancelled", "Your message was not shared. Try again later!");
			GameHelper.LogError(" G+ Share Unsuccessful: "+message);
		}
	}
}
