using UnityEngine;

public class ButtonOpenURL : MonoBehaviour {

	public string urlString;

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Opens urlString as set in the inspector, or by a subclass's Start before the click.
	/// </summary>
	public virtual void OnClick() {
		Application.OpenURL(urlString);
	}
}
