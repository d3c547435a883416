/// <summary>
/// Called when a network request ends (data is null on error)
/// </summary>
public delegate void onRequestComplete(string statusCode, string error, string data);
