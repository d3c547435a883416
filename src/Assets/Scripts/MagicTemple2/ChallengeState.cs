/// <summary>
/// Result of a challenge, from the player's side
/// </summary>
public enum ChallengeState
{
	WAITING,
	WIN,
	LOST,
	DRAW,
	EXPIRED
}
