// Stands in for TextureBogusExtensions (a community script called once at start-up): there is nothing to set up here.
public static class TextureBogusExtensions
{
	public static void Init() { }
}
