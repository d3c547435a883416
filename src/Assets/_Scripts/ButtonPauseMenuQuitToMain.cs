/*
 * Asks the player to confirm leaving a game. On "Yes" it restores the menu music, kills all
 * HOTween tweens, resets Time.timeScale and loads scene. The load happens at once, or after a
 * half-second fade to black when isFadeOut is set.
 */
using UnityEngine;

public class ButtonPauseMenuQuitToMain : MonoBehaviour {
	public string scene;
	public bool isFadeOut;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void OnClick() {
		DialogManager.Instance.showMessageDualButtons("Giving up already?",
			"Are you sure you want to leave this game?\n\n[FFC21F](Any Boosters in play will not be refunded)[-].",
			"No", "Yes", eventHandler,"InGameNotificationModal");
	}
	
	public void eventHandler(int buttonIndex, string buttonText) {
		if(buttonIndex == 1){
			if(PlayerDataManager.Instance.playerData.settingBGM){
					AudioManager.Instance.playBGM(AudioManager.Instance.getAudioBank().bgmMenu,0.8f,true);	
			}
			Holoville.HOTween.HOTween.Kill();
			// Time.timeScale is global and persists across scene loads, so a paused value is reset
			// here before leaving.
			Time.timeScale = 1f;
			if(!isFadeOut){
				goToScene();
			}else{
				CameraFade.StartAlphaFade( Color.black, false, 0.5f, 0, ()=> {goToScene();} );
			}
		}else{
			//do nothing
		}
	}
	
	
	private void goToScene(){
		Application.LoadLevel(scene);	
	}
}
