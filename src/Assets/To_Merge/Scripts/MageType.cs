/// <summary>
/// Mage ids (keys of PlayerDataManager.tempMageLibrary)
/// </summary>
public static class MageType
{
	public const int Toffee = 2;
	public const int Ashera = 6;
}
