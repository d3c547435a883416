/// <summary>
/// Kind of leaderboard shown in rankings
/// </summary>
public enum LeaderBoardType
{
	Friends,
	Global,
	MyBest
}
