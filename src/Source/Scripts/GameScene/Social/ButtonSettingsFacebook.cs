/*
 * A settings-screen Facebook button with a label and separate login and logout objects.
 */
using UnityEngine;

public class ButtonSettingsFacebook : ButtonLoginFacebook {
	public UILabel label;
	
	public GameObject loginObj;
	public GameObject logoutObj;
}
