/*
 * ServerShareInfo groups the text fields of a share. ButtonShareFacebook adds share UI references,
 * a shared flag and a default reward of 50 volts.
 */
using UnityEngine;

public class ServerShareInfo {
	public string message;
	public string link;
	public string name;
	public string picture;
	public string caption;
	public string description;
}

public class ButtonShareFacebook : ButtonLoginFacebook {
	
	public GameObject shareButton;
	public GameObject loadingIcon;
	public UILabel errorLabel;
	
	private bool isShared = false;

	public int voltsReward = 50;
}
