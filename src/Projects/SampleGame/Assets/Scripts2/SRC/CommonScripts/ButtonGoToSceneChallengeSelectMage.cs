using UnityEngine;

public class ButtonGoToSceneChallengeSelectMage : ButtonGoToScene {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public override void OnClick () {
		// The flag is set before base.OnClick, so it exists before the scene change begins.
		PlayerDataManager.Instance.isChallengeModeMageSelectTrigger = true;
		base.OnClick();
	}
}
