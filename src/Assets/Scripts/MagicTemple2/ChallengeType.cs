/// <summary>
/// Whether a challenge was sent or received by the player
/// </summary>
public enum ChallengeType
{
	Sent,
	Received
}
