/// <summary>
/// Response wrapper holding the single Player record returned by a lookup.
/// </summary>
public class ScoreoidGetPlayerResponse {
	public ScoreoidPlayer Player;
}
