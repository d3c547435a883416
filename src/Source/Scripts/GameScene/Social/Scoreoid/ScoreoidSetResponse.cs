/// <summary>
/// Response carrying the success field of a set request, as a string.
/// </summary>
public class ScoreoidSetResponse {
	public string success;
}
