/*
 * Shows a list of tutorial widgets one at a time. Start shows step 0 instantly, and each
 * goNextStep fades the next step in and every other one out. Advancing past the last step destroys
 * the list and records progress by incrementing and saving the player's ftueTracker.
 */
using UnityEngine;
using System.Collections;

public class FtueStepList : MonoBehaviour {

	public UIWidget[] ftueStep;
	
	private int currentStep;
	
	// Use this for initialization
	void Start () {
		currentStep = 0;
		showStepImmediate(currentStep);
	}
	
	// Update is called once per frame
	void Update () {
	  
	}
	
	public void goNextStep(){
		currentStep++;
		if(currentStep < ftueStep.Length) {
			showStep(currentStep);
			GameHelper.Log("Current Step: " + currentStep + " / " + ftueStep.Length);
		}
		else {
			// Destroy takes effect at the end of the frame, so the tracker update and save below
			// still run.
			Destroy(this.gameObject);
			PlayerDataManager.Instance.playerData.ftueTracker++;
			PlayerDataManager.Instance.savePlayerData();
			GameHelper.Log("FTUE Flow Over, Player's ftuetracker is now: " + PlayerDataManager.Instance.playerData.ftueTracker);
		}
	}
	
	public void showStep(int currStep){
		// Visibility is decided by the currentStep field; the currStep argument is not read.
		for(int i = 0; i < ftueStep.Length; i++){
			if(i == currentStep){
				StartCoroutine(this.showOpacity(ftueStep[i], true));
			}else{
				StartCoroutine(this.showOpacity(ftueStep[i], false));
			}
		}
	}
	
	/// <summary>
	/// Sets alpha directly with no fade, so the first step is fully visible from its first frame.
	/// </summary>
	public void showStepImmediate(int currStep){
		for(int i = 0; i < ftueStep.Length; i++){
			if(i == currentStep){
				ftueStep[i].alpha = 1.0f;
			}else{
				ftueStep[i].alpha = 0.0f;
			}
		}
	}
	
	/// <summary>
	/// Moves alpha by 0.2 every 0.05 s until it passes the bound. A full fade takes about five
	/// steps, roughly 0.25 s, and a widget already at the bound is left as it is.
	/// </summary>
	private IEnumerator showOpacity(UIWidget w, bool isVisible){
		if(isVisible){
			while(w.alpha < 1.0f){
				w.alpha += 0.2f;
				yield return new WaitForSeconds(0.05f);
			}
		}else{
			while(w.alpha > 0.0f){
				w.alpha -= 0.2f;
				yield return new WaitForSeconds(0.05f);
			}
		}
	}
}
