/// <summary>
/// Envelope of the game server's JSON answers
/// </summary>
public class ServerResponse
{
	public ServerResponseStatus status;
	public string data;
}

public class ServerResponseStatus
{
	public int code;
}
