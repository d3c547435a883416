/// <summary>
/// Holds a player's leaderboard rank as an integer.
/// </summary>
public class ScoreoidPlayerRank {
	public int rank;
}
