/// <summary>
/// Game texts: the tips of the loading screen, each with its infographic sprite (same order)
/// </summary>
public static class AppConfig
{
	public static string[] LoadingTips = new string[]
	{
		"Tap two gems of the same color and the same level to fuse them into one gem a level higher.",
		"Fuse two level 3 gems to release their Magic Essence for 7 seconds.",
		"Fire Essence from red gems triples the base points of every match.",
		"Ice Essence from blue gems slows down the clock.",
		"Earth Essence from green gems makes fused gems grow back in 1 second instead of 3.",
		"With all three Essences at once, the Temple Aura adds 1000 points to every match.",
		"Releasing an Essence that is already active gives you 10000 bonus points.",
		"Keep matching quickly to chain combos: the longer the combo, the bigger the bonus.",
		"A wrong pair locks the board for a moment and breaks your combo.",
		"When time runs out, every gem of level 3 or more explodes for bonus points.",
		"The Time Booster gives you 10 more seconds of play."
	};

	public static string[] LoadingTipsInfographic = new string[]
	{
		"tips_match",
		"tips_essence",
		"tips_essence_fire",
		"tips_essence_ice",
		"tips_essence_earth",
		"tips_temple_aura",
		"tips_essence_bonus",
		"tips_combo",
		"tips_mismatch",
		"tips_final_blast",
		"booster_1"
	};
}
