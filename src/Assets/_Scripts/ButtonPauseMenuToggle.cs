/*
 * Pause-menu button that works in one of two ways. Normally it toggles the pause menu and the
 * game's paused state directly. When isRestartGameOnClick is set, it asks for confirmation and
 * then restarts through gameManager.newGame. Clicks are ignored while gameManager reports a
 * tutorial, and with no gameManager only the menu object is toggled.
 */
using UnityEngine;

public class ButtonPauseMenuToggle : MonoBehaviour {
	public GameObject pauseMenu;
	public ClassicGame gameManager;
	public bool isRestartGameOnClick;
	public UIButton[] groupedButtons;
	public bool isPauseMenuVisibleOnPress = true;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void OnClick() {
		if(gameManager != null && gameManager.isTutorial){
			return;
		}
		if(!isRestartGameOnClick){
			setPauseState(isPauseMenuVisibleOnPress);
		}else{
			DialogManager.Instance.showMessageDualButtons("Restart Game?",
			"Are you sure you want to restart the game?\n\n[FFC21F](Any Boosters in play will not be refunded)[-].",
			"No", "Yes", eventHandler,"InGameNotificationModal");
		}
	}
	
	public void setPauseState(bool isPaused){
		pauseMenu.SetActive(isPaused);
		if(gameManager!=null){
			gameManager.pauseGame(isPaused);
		}
	}
	
	/// <summary>
	/// Index 1 is the "Yes" button; the menu and pause state are set to isPauseMenuVisibleOnPress
	/// before the new game starts.
	/// </summary>
	public void eventHandler(int buttonIndex, string buttonText) {
		if(buttonIndex == 1){
			pauseMenu.SetActive(isPauseMenuVisibleOnPress);
			if(gameManager!=null){
				gameManager.pauseGame(isPauseMenuVisibleOnPress);
				if(isRestartGameOnClick){
					gameManager.newGame();
				}
			}
		}else{
			//do nothing
		}
	}
}
