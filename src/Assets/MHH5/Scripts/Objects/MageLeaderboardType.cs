/// <summary>
/// Leaderboard league of a mage
/// </summary>
public enum MageLeaderboardType
{
	TUTORIAL,
	AMATEUR,
	PRO
}
