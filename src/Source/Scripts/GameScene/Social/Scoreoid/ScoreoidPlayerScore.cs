/// <summary>
/// Pairs one player record with one of that player's score records.
/// </summary>
public class ScoreoidPlayerScore {
	public ScoreoidPlayer Player;
	public ScoreoidScore Score;
}
