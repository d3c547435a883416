/// <summary>
/// Mage ids (keys of PlayerDataManager.tempMageLibrary)
/// </summary>
public static class MageType
{
	public const int Up_2 = 2;	// Toffee
	public const int Back = 6;	// Ashera
}
