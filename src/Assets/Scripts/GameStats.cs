/*
 * A per-game record of state, score, timers, combo progress and end-of-game totals. The
 * constructor sets every number to zero and every flag to false. It starts both state fields at
 * Warmup and gives the star orb timer one zero entry for each of three colors.
 */
using System.Collections.Generic;
public class GameStats {
    public GameState gameState;
    public GameState prevState;
    public int score;
    public float timer;
    public int orbsInEffect;
   
    /// <summary>
    /// Only Red, Green and Blue are added, so reading any other color through the indexer throws
    /// KeyNotFoundException.
    /// </summary>
    public Dictionary<Tile.TileColor, float> starOrbTimer;

    //Combo Stats
    public int comboCount;
    public float comboWindow;
    public int highestComboCount;

    //Post Game Stats
    public float totalTimePlayed;

    public int totalMatches;

    public int colorMatchesRed;
    public int colorMatchesGreen;
    public int colorMatchesBlue;

    public int redStarEffectsTotal;
    public int greenStarEffectsTotal;
    public int blueStarEffectsTotal;

    public float triColorTimeTotal;
    public int triColorScoreTotal;

    public bool isBoosterQualityOn;

    /// <summary>
    /// These are separate flags, so each can be raised without the other.
    /// </summary>
    public bool isTimeCriticalWarningRaised;
    public bool isTimeCriticalAudioWarningRaised;

    public GameStats()
    {
        gameState = GameState.Warmup;
        prevState = GameState.Warmup;
        score = 0;
        timer = 0f;
        orbsInEffect = 0;

        // Add throws on a duplicate key, so each color appears once.
        starOrbTimer = new Dictionary<Tile.TileColor, float>();
        starOrbTimer.Add(Tile.TileColor.Red, 0f);
        starOrbTimer.Add(Tile.TileColor.Green, 0f);
        starOrbTimer.Add(Tile.TileColor.Blue, 0f);

        comboCount = 0;
        comboWindow = 0f;
        highestComboCount = 0;

        totalTimePlayed = 0f;

        totalMatches = 0;

        colorMatchesRed = 0;
        colorMatchesGreen = 0;
        colorMatchesBlue = 0;

        redStarEffectsTotal = 0;
        greenStarEffectsTotal = 0;
        blueStarEffectsTotal = 0;

        triColorTimeTotal = 0f;
        triColorScoreTotal = 0;

        isBoosterQualityOn = false;

        isTimeCriticalWarningRaised = false;
        isTimeCriticalAudioWarningRaised = false;
    }
}
