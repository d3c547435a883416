/*
 * Serializable payload carrying a player id, display name and integer score.
 */
using System;

[Serializable]
public class APIRequestScoreSubmit
{
	public string id;
	public string name;
	public int score;
}
