using UnityEngine;

// parent of button settings facebook
public class ButtonLoginFacebook : MonoBehaviour {
	/// <summary>
	/// Settings for subclasses; this class itself does not use them.
	/// </summary>
	public string sceneOnSuccess;
	public bool goToSceneOnSuccess = true;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
