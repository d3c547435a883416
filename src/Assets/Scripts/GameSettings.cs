/*
 * Global tuning values kept as static fields. Two lookups map the current combo count to a score
 * bonus and a combo window. As the count rises, the bonus grows and the window shrinks in bands.
 */
using UnityEngine;

public static class GameSettings {
	
	/// <summary>
	/// Shared by every caller and null until assigned.
	/// </summary>
	public static GameMage currentMage;
	
    public static float MaxTime = 60f;
    public static int maxTileLevelBeforeOrb = 3;
    public static float TileRegenerationTime = 3f;
    public static int maxAmountOfOrbs = 3;


    public static float masteryLevelIncrementStar = 0.5f;

    public static int comboEffectTier1 = 4;
    public static int comboEffectTier2 = 10;
    public static int comboEffectTier3 = 21;
    public static int comboEffectTier4 = 41;

    /// <summary>
    /// The bands are checked in order, for example a count of 25 falls in 20 to 29 and returns 100,
    /// and a count of 150 returns 3000.
    /// </summary>
    public static float getComboBonus(int count)
    {
        if (count >= 1 && count <= 9)
        {
            return 0.0f;
        }
        else if (count >= 10 && count <= 19)
        {
            return 50f;
        }
        else if (count >= 20 && count <= 29)
        {
            return 100f;
        }
        else if (count >= 30 && count <= 39)
        {
            return 300f;
        }
        else if (count >= 40 && count <= 59)
        {
            return 500f;
        }
        else if (count >= 60 && count <= 79)
        {
            return 1000f;
        }
        else if (count >= 80 && count <= 99)
        {
            return 2000f;
        }
        else if (count >= 100)
        {
            return 3000f;
        }
        // Reached only when count is below 1, such as zero or a negative count.
        return 0.0f;
    }

    /// <summary>
    /// The window drops by 0.1 per band from 1.5 to 0.8, for example a count of 45 falls in 40 to
    /// 59 and gives 1.1.
    /// </summary>
    public static float getComboWindow(int count)
    {
        if (count >= 1 && count <= 9)
        {
            return 1.5f;
        }
        else if (count >= 10 && count <= 19)
        {
            return 1.4f;
        }
        else if (count >= 20 && count <= 29)
        {
            return 1.3f;
        }
        else if (count >= 30 && count <= 39)
        {
            return 1.2f;
        }
        else if (count >= 40 && count <= 59)
        {
            return 1.1f;
        }
        else if (count >= 60 && count <= 79)
        {
            return 1f;
        }
        else if (count >= 80 && count <= 99)
        {
            return 0.9f;
        }
        else if (count >= 100)
        {
            return 0.8f;
        }
        // A count below 1 returns 0 here, not the 1.5 of the first band.
        return 0.0f;
    }

}
