/// <summary>
/// Where a challenge opponent comes from
/// </summary>
public enum ChallengeOpponentType
{
	Friend,
	Global
}
