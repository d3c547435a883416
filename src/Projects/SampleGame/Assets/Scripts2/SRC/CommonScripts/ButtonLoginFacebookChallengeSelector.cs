using UnityEngine;

public class ButtonLoginFacebookChallengeSelector : MonoBehaviour {

	/// <summary>
	/// Holds the challenge selector panel reference assigned in the Inspector.
	/// </summary>
	public ChallengesSelectorPanel challengeSelector;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
