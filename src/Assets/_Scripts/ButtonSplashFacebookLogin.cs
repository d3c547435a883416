using UnityEngine;

public class ButtonSplashFacebookLogin : ButtonLoginFacebook {
	
	// Use this for initialization
	void Start () {
		// Clears goToSceneOnSuccess for this splash-screen variant.
		goToSceneOnSuccess = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
