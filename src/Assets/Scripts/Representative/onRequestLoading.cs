/// <summary>
/// Called each frame while a network request loads (progress 0..1)
/// </summary>
public delegate void onRequestLoading(float progress);
