/// <summary>
/// Boosters sold in the upgrades shop (Null: no item)
/// </summary>
public enum ShopItemType
{
	Null,
	TimeBooster,
	PowerupDurationBooster,
	ComboWindowBooster,
	HeadstartBooster,
	HurrahBooster,
	FusionFrenzyBooster
}
