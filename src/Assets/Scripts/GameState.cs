/// <summary>
/// State of a game round
/// </summary>
public enum GameState
{
	Warmup,
	Tutorial,
	Playing,
	Paused,
	Ended
}
