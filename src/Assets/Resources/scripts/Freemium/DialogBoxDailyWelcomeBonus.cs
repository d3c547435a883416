/*
 * Daily welcome bonus dialog that only sets the title and body text and plays the achievement
 * sound, with no resizing. setInfo then moves the dialog 108 units below its parent's origin.
 */
using UnityEngine;

public class DialogBoxDailyWelcomeBonus : DialogBox {
	
	public Animation[] tickAnimation;
	
	void Start () {
		
	}
	
	void Update () {
	
	}
	
	public void setInfo (string title, string body) {
		updateInfo(title, body);
		
		gameObject.transform.localPosition = new Vector3(0f, -108f, 0f);
		
	}
	
	public override void updateInfo (string titleStr, string bodyStr) {
		titleLabel.text = titleStr;
		bodyLabel.text = bodyStr;
		
		playSoundEffect();
	}
	
	public override void playSoundEffect () {
		audioSource = AudioManager.playOneShot(AudioManager.Instance.getAudioBank().achievementUnlocked);
	}
	
	public override void stopSoundEffect () {
		if(audioSource != null) {
			audioSource.Stop();
		}
	}
	
}
