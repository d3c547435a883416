using UnityEngine;

public class ButtonShowTips : MonoBehaviour {
	public string scene;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Sets tempRevisitTutorial before the half-second fade. The scene only loads from the fade's
	/// completion callback.
	/// </summary>
	public virtual void OnClick() {
		PlayerDataManager.Instance.tempRevisitTutorial = true;
		CameraFade.StartAlphaFade( Color.black, false, 0.5f, 0, ()=> {goToScene();} );
	}
	
	protected virtual void goToScene() {
		Application.LoadLevel(scene);
	}
}
