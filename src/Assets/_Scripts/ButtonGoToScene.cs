using UnityEngine;

public class ButtonGoToScene : MonoBehaviour {
	public string scene;
	
	public virtual void OnClick() {
		CameraFade.StartAlphaFade( Color.black, false, 0.5f, 0, ()=> {goToScene();} );
	}
	
	protected virtual void goToScene() {
		Application.LoadLevel(scene);
	}
}
