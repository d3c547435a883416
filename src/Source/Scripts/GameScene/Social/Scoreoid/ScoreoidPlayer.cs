/// <summary>
/// Plain data record holding a player's account and profile strings.
/// </summary>
public class ScoreoidPlayer {
	public string username;
	public string password;
	public string first_name;
	public string last_name;
	public string email;
	public string boost;
}
