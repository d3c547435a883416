/// <summary>
/// How the player's account is logged in
/// </summary>
public enum AccountLoginType
{
	Guest,
	Facebook
}
