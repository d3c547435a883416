using UnityEngine;

/// <summary>
/// Only exposes a LeaderboardFriends reference; Start and Update are empty.
/// </summary>
public class ButtonLoginFacebookInGame : MonoBehaviour {
	public LeaderboardFriends leaderboardFriends;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
