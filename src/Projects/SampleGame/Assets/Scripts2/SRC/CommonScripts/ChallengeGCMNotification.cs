/*
 * Plain data holder of six public string fields, with no behavior.
 */
using UnityEngine;

public class ChallengeGCMNotification {
	public string username;
	public string mtype;
	public string generic_message;
	public string promo_package;
	
	public string type;
	
	public string custom_message;
}
