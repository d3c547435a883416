/*
 * Tracks tiered achievement progress for one player and turns it into achievement ids, display
 * text, icon names and reward amounts. Each check method either takes a per-game value or adds to
 * a lifetime counter in PlayerDataManager's playerData. It marks the tiers the value reaches,
 * returns the id of the highest tier reached (KEY_NULL if none) and, in most cases, saves the
 * player data. checkStatus later answers whether a given id is unlocked: for some families it
 * reads the stored flags, and for others it compares the counters against the thresholds as they
 * stand now. The static getters map an id to its title, icon, description and reward, and
 * toggleValue swaps the thresholds between two preset sets.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Achievement manager.
/// </summary>
public class AchievementsManager : MonoBehaviour
{
	//************V1 REWARD VALUES*************

	public const int REWARD_SCORETIER1 = 	100;
	/// <summary>
	/// Reward amounts are compile-time constants, read only through getAchievementReward, so
	/// toggleValue never changes them. Within a family they rise by tier; for score, tiers one, two
	/// and three pay 100, 500 and 1000.
	/// </summary>
	public const int REWARD_SCORETIER2 = 	500;
	public const int REWARD_SCORETIER3 = 	1000;
	
	public const int REWARD_EXTENDTIMETIER1 = 	100;
	public const int REWARD_EXTENDTIMETIER2 = 	500;
	public const int REWARD_EXTENDTIMETIER3 = 	1000;
	
	public const int REWARD_HIGHCOMBOTIER1 = 	100;
	public const int REWARD_HIGHCOMBOTIER2 = 	500;
	public const int REWARD_HIGHCOMBOTIER3 = 	1000;
	
	public const int REWARD_TRICOLORTIMETIER1 = 	100;
	public const int REWARD_TRICOLORTIMETIER2 = 	500;
	public const int REWARD_TRICOLORTIMETIER3 = 	1000;
	
	public const int REWARD_TRICOLORSCORETIER1 = 	100;
	public const int REWARD_TRICOLORSCORETIER2 = 	500;
	public const int REWARD_TRICOLORSCORETIER3 = 	1000;

	/// <summary>
	/// Each of the six booster types has a single achievement tier, and all six pay the same 500.
	/// </summary>
	public const int REWARD_BOOSTERS1XGAME = 		500;
	public const int REWARD_BOOSTERS2XGAME = 		500;
	public const int REWARD_BOOSTERS3XGAME = 		500;
	public const int REWARD_BOOSTERS4XGAME = 		500;
	public const int REWARD_BOOSTERS5XGAME = 		500;
	public const int REWARD_BOOSTERS6XGAME = 		500;
	
	/// <summary>
	/// Tournament participation is one of the two five-tier families, and its rewards run from 1000
	/// up to 20000 at tier five.
	/// </summary>
	public const int REWARD_LIFETIMETOURNAMENTPARTICIPATIONTIER1 = 1000;
	public const int REWARD_LIFETIMETOURNAMENTPARTICIPATIONTIER2 = 3000;
	public const int REWARD_LIFETIMETOURNAMENTPARTICIPATIONTIER3 = 5000;
	public const int REWARD_LIFETIMETOURNAMENTPARTICIPATIONTIER4 = 10000;
	public const int REWARD_LIFETIMETOURNAMENTPARTICIPATIONTIER5 = 20000;

	/// <summary>
	/// Lifetime games also has five tiers; they pay 500, 1000, 3000, 5000 and 10000 as the
	/// games-played counter passes each threshold.
	/// </summary>
	public const int REWARD_LIFETIMEGAMESTIER1 = 	500;
	public const int REWARD_LIFETIMEGAMESTIER2 = 	1000;
	public const int REWARD_LIFETIMEGAMESTIER3 = 	3000;
	public const int REWARD_LIFETIMEGAMESTIER4 = 	5000;
	public const int REWARD_LIFETIMEGAMESTIER5 = 	10000;
	
	public const int REWARD_LIFETIMESTARREDMATCHESTIER1 = 	500;
	public const int REWARD_LIFETIMESTARREDMATCHESTIER2 = 	1000;
	public const int REWARD_LIFETIMESTARREDMATCHESTIER3 = 	3000;
	
	public const int REWARD_LIFETIMESTARGREENMATCHESTIER1 = 	500;
	public const int REWARD_LIFETIMESTARGREENMATCHESTIER2 = 	1000;
	public const int REWARD_LIFETIMESTARGREENMATCHESTIER3 = 	3000;
	
	public const int REWARD_LIFETIMESTARBLUEMATCHESTIER1 = 	500;
	public const int REWARD_LIFETIMESTARBLUEMATCHESTIER2 = 	1000;
	public const int REWARD_LIFETIMESTARBLUEMATCHESTIER3 = 	3000;

	public const int REWARD_LIFETIMEALLBOOSTERSEQUIPPEDTIER1 = 	1000;
	public const int REWARD_LIFETIMEALLBOOSTERSEQUIPPEDTIER2 = 	3000;
	public const int REWARD_LIFETIMEALLBOOSTERSEQUIPPEDTIER3 = 	5000;
	
	public const int REWARD_SOCIALFRIENDSTIER1 =			500;
	public const int REWARD_SOCIALFRIENDSTIER2 =			1000;
	public const int REWARD_SOCIALFRIENDSTIER3 =			3000;
	
	public const int REWARD_SOCIALSCORESHARETIER1 = 		500;
	public const int REWARD_SOCIALSCORESHARETIER2 = 		1000;
	public const int REWARD_SOCIALSCORESHARETIER3 = 		3000;
	
	public const int REWARD_CHALLENGEWON_TIER1 = 		500;
	public const int REWARD_CHALLENGEWON_TIER2 = 		1000;
	public const int REWARD_CHALLENGEWON_TIER3 = 		3000;

	/// <summary>
	/// Mage achievements have one tier each. For mages with both kinds, the level achievement pays
	/// 1000 and the usage one pays 500. The two mages with only a level achievement pay 500.
	/// </summary>
	public const int REWARD_MAGE_PARIS_LEVEL_TIER1 =    	500;

	public const int REWARD_MAGE_MISTERTOFFY_LEVEL_TIER1 = 	500;

	public const int REWARD_MAGE_TWIGGY_USAGE_TIER1 =   	500;
	public const int REWARD_MAGE_TWIGGY_LEVEL_TIER1 =   	1000;

	public const int REWARD_MAGE_COCO_USAGE_TIER1 = 	  	500;
	public const int REWARD_MAGE_COCO_LEVEL_TIER1 = 	  	1000;
	
	public const int REWARD_MAGE_MILTON_USAGE_TIER1 = 	  	500;
	public const int REWARD_MAGE_MILTON_LEVEL_TIER1 = 	  	1000;

	public const int REWARD_MAGE_ASHERA_USAGE_TIER1 = 	  	500;
	public const int REWARD_MAGE_ASHERA_LEVEL_TIER1 = 	  	1000;

	//************V1 VALUES*************
	//IN-GAME unlocks
	public int VALUE_SCORETIER1 = 			100000;
	/// <summary>
	/// Thresholds are public instance fields rather than constants so that toggleValue can replace
	/// them at run time. Because they are public on a MonoBehaviour, Unity serializes them, so
	/// values set on an instance placed in a scene take the place of these initializers. Every
	/// check compares with &gt;=, so a score of exactly 200000 already meets tier two.
	/// </summary>
	public int VALUE_SCORETIER2 = 		    200000;
	public int VALUE_SCORETIER3 = 		 	500000;

	/// <summary>
	/// These are floats and checkExtendTime compares them against a float. When
	/// getAchievementDescription joins them into text, a whole value such as 7f prints as 7.
	/// </summary>
	public float VALUE_EXTENDTIMETIER1 = 	7f;
	public float VALUE_EXTENDTIMETIER2 = 	12f;
	public float VALUE_EXTENDTIMETIER3 = 	20f;

	/// <summary>
	/// checkCombo compares the combo length the caller passes in against these; this code keeps no
	/// running combo counter.
	/// </summary>
	public int VALUE_HIGHCOMBOTIER1 = 		30;
	public int VALUE_HIGHCOMBOTIER2 = 		70;
	public int VALUE_HIGHCOMBOTIER3 = 		120;

	//Tri-color star
	public float VALUE_TRICOLORTIMETIER1 = 			10f;
	/// <summary>
	/// These are compared in checkTriColorDuration with the same cascading pattern: a value of 25
	/// meets tiers one and two (10 and 20) but not tier three (30).
	/// </summary>
	public float VALUE_TRICOLORTIMETIER2 = 			20f;
	public float VALUE_TRICOLORTIMETIER3 = 			30f;

	/// <summary>
	/// checkTriColorScore takes a float, so these int thresholds are converted to float for the
	/// comparison; a value of 29999.5 still misses tier two at 30000.
	/// </summary>
	public int VALUE_TRICOLORSCORETIER1 =			10000;
	public int VALUE_TRICOLORSCORETIER2 = 			30000;
	public int VALUE_TRICOLORSCORETIER3 = 			50000;
	
	//Single-usage of Gem Boosters
	public int VALUE_BOOSTERS1XGAME  = 		10;
	/// <summary>
	/// All six booster types need the same number of uses. These are compared against running
	/// counters in playerData, both when a use is recorded and again inside checkStatus, so
	/// lowering them also lowers the bar for uses already counted.
	/// </summary>
	public int VALUE_BOOSTERS2XGAME  = 		10;
	public int VALUE_BOOSTERS3XGAME  = 		10;
	public int VALUE_BOOSTERS4XGAME  = 		10;
	public int VALUE_BOOSTERS5XGAME  = 		10;
	public int VALUE_BOOSTERS6XGAME  = 		10;
	
	//Lifetime stats
	public int VALUE_LIFETIMETOURNAMENTPARTICIPATIONTIER1 =	2;
	/// <summary>
	/// These are compared with the number of distinct tournament ids in playerData, not with the
	/// raw length of that list.
	/// </summary>
	public int VALUE_LIFETIMETOURNAMENTPARTICIPATIONTIER2 = 4;
	public int VALUE_LIFETIMETOURNAMENTPARTICIPATIONTIER3 = 6;
	public int VALUE_LIFETIMETOURNAMENTPARTICIPATIONTIER4 = 9;
	public int VALUE_LIFETIMETOURNAMENTPARTICIPATIONTIER5 = 12;

	/// <summary>
	/// The five games-played tiers are checked against one shared counter,
	/// achievementLifetimeGames, which checkLifetimeGames increases by one per call by default.
	/// </summary>
	public int VALUE_LIFETIMEGAMESTIER1 = 	10;
	public int VALUE_LIFETIMEGAMESTIER2 = 	25;
	public int VALUE_LIFETIMEGAMESTIER3 = 	100;
	public int VALUE_LIFETIMEGAMESTIER4 = 	500;
	public int VALUE_LIFETIMEGAMESTIER5 = 	1000;
	
	/// <summary>
	/// Each colour has its own counter and three thresholds, ten times apart; red, green and blue
	/// all use the same numbers.
	/// </summary>
	public int VALUE_LIFETIMESTARREDMATCHESTIER1 = 	100;
	public int VALUE_LIFETIMESTARREDMATCHESTIER2 = 	1000;
	public int VALUE_LIFETIMESTARREDMATCHESTIER3 = 	10000;

	public int VALUE_LIFETIMESTARGREENMATCHESTIER1 = 	100;
	public int VALUE_LIFETIMESTARGREENMATCHESTIER2 = 	1000;
	public int VALUE_LIFETIMESTARGREENMATCHESTIER3 = 	10000;

	public int VALUE_LIFETIMESTARBLUEMATCHESTIER1 = 	100;
	public int VALUE_LIFETIMESTARBLUEMATCHESTIER2 = 	1000;
	public int VALUE_LIFETIMESTARBLUEMATCHESTIER3 = 	10000;
	
	/// <summary>
	/// This counter rises only through checkLifetimeAllBoostersEquipped, and its unlock state comes
	/// from comparing the counter, since no flag is stored for it.
	/// </summary>
	public int VALUE_LIFETIMEALLBOOSTERSEQUIPPEDTIER1 = 	10;
	public int VALUE_LIFETIMEALLBOOSTERSEQUIPPEDTIER2 = 	50;
	public int VALUE_LIFETIMEALLBOOSTERSEQUIPPEDTIER3 = 	100;
	
	//Social
	public int VALUE_SOCIALFRIENDSTIER1 = 	3;
	/// <summary>
	/// Friend thresholds are compared with an absolute count that the caller supplies. Share
	/// thresholds are compared with a running total kept in playerData.scoreSocialShares.
	/// </summary>
	public int VALUE_SOCIALFRIENDSTIER2 = 	5;
	public int VALUE_SOCIALFRIENDSTIER3 = 	10;
	
	public int VALUE_SOCIALSCORESHARETIER1 = 3;
	public int VALUE_SOCIALSCORESHARETIER2 = 5;
	public int VALUE_SOCIALSCORESHARETIER3 = 10;

	/// <summary>
	/// Neither branch of toggleValue assigns the challenge thresholds, so they always keep these
	/// initializer values, or any serialized override.
	/// </summary>
	public int VALUE_CHALLENGEWON_TIER1 = 	1;
	public int VALUE_CHALLENGEWON_TIER2 = 	10;
	public int VALUE_CHALLENGEWON_TIER3 = 	100;

	/// <summary>
	/// The Paris and MisterToffy level thresholds are 3 here and in both branches of toggleValue,
	/// so switching modes never changes them.
	/// </summary>
	public int VALUE_MAGE_PARIS_LEVEL_TIER1 = 	3;

	public int VALUE_MAGE_MISTERTOFFY_LEVEL_TIER1 = 	3;
	
	/// <summary>
	/// Each of the other four mages has a usage threshold, compared with usageAmount, and a level
	/// threshold, compared with currentLevel, in their MageCustomData entry.
	/// </summary>
	public int VALUE_MAGE_TWIGGY_USAGE_TIER1 = 	10;
	public int VALUE_MAGE_TWIGGY_LEVEL_TIER1 = 	10;
	
	public int VALUE_MAGE_COCO_USAGE_TIER1 = 	10;
	public int VALUE_MAGE_COCO_LEVEL_TIER1 = 	10;
	
	public int VALUE_MAGE_MILTON_USAGE_TIER1 = 	10;
	public int VALUE_MAGE_MILTON_LEVEL_TIER1 = 	10;

	public int VALUE_MAGE_ASHERA_USAGE_TIER1 = 	10;
	public int VALUE_MAGE_ASHERA_LEVEL_TIER1 = 	10;
	
	/// <summary>
	/// Unity creates MonoBehaviour instances itself, through AddComponent or scene loading, and
	/// this body is empty, so all setup happens in the field initializers and in Awake.
	/// </summary>
	public AchievementsManager()
	{

	}

	/// <summary>
	/// Cached in Awake and used by every check method and by the booster and mage cases of
	/// checkStatus. It stays null until Awake has run on this component.
	/// </summary>
	private PlayerDataManager pdm;

	/// <summary>
	/// Holds the single live manager. It is shared by the Instance getter, Awake's duplicate guard
	/// and the static getAchievementDescription.
	/// </summary>
	private static AchievementsManager	instance	= null;
	public static AchievementsManager Instance
	{
		get
		{
			// The manager is created lazily on first access when none exists yet, so any caller of
			// Instance, including the static description getter, can bring one into existence.
			if ( instance == null )
			{
				GameObject go = new GameObject ();
				// AddComponent runs Awake at once on the new active GameObject while instance is
				// still null. Awake therefore sets instance and caches pdm before this line stores
				// the same component again.
				instance = go.AddComponent<AchievementsManager>();
				go.name = "singleton_achievementsmanager";
				// The object survives scene loads, so thresholds changed by toggleValue stay in
				// force until toggleValue is called again.
				DontDestroyOnLoad(go);
			}
			return instance;
		}
	}
	
	void Awake ()
	{		
		// A second manager, such as one placed in a scene loaded later, finds instance already set
		// and destroys its whole GameObject. Anything else on that object is lost, and the return
		// stops it from taking over instance or pdm.
		if ( instance ) {
			Destroy (this.gameObject);
			return;
		}

		instance = this;
		// Every check method reads and writes through this cached reference, so
		// PlayerDataManager.Instance must be usable by the time this manager wakes.
		pdm = PlayerDataManager.Instance;
	}

	/// <summary>
	/// Takes one game's score. It marks each score tier reached, returns the id of the highest tier
	/// met and, unless told not to, saves the player data.
	/// </summary>
	public AchievementId checkScore(int val, bool saveData = true)
	{
		AchievementId aId = AchievementId.KEY_NULL;

		// The ifs are not chained with else, so every tier the value passes is flagged and aId
		// ends on the highest one. With 100000/200000/500000, a score of 250000 sets tiers one and
		// two and returns KEY_SCORE_TIER2. Flags are only ever set to true here, never cleared.
		if(val >= VALUE_SCORETIER1)
		{
			pdm.playerData.achievementScoreTier1 = true;
			aId = AchievementId.KEY_SCORE_TIER1;	
		}
		if(val >= VALUE_SCORETIER2)
		{
			pdm.playerData.achievementScoreTier2 = true;
			aId = AchievementId.KEY_SCORE_TIER2;	
		}
		if(val >= VALUE_SCORETIER3)
		{
			pdm.playerData.achievementScoreTier3 = true;
			aId = AchievementId.KEY_SCORE_TIER3;

			// This report is made on every call where the score meets tier three, not only the
			// first time, and it always passes the same fixed id string and true.
			PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_SCORE_I", true);
		}

		// Passing false lets a caller run several checks after a game and save only once; the
		// flags stay changed in memory either way.
		if (saveData)
			pdm.savePlayerData();

		return aId;
	}

	/// <summary>
	/// Follows the same pattern as checkScore with float seconds. With 7/12/20, a value of 12.0
	/// flags tiers one and two and returns KEY_EXTENDTIME_TIER2.
	/// </summary>
	public AchievementId checkExtendTime(float val, bool saveData = true)
	{
		AchievementId aId = AchievementId.KEY_NULL;

		if(val >= VALUE_EXTENDTIMETIER1)
		{
			pdm.playerData.achievementExtendTimeTier1 = true;
			aId = AchievementId.KEY_EXTENDTIME_TIER1;	
		}
		if(val >= VALUE_EXTENDTIMETIER2)
		{
			pdm.playerData.achievementExtendTimeTier2 = true;
			aId = AchievementId.KEY_EXTENDTIME_TIER2;	
		}
		if(val >= VALUE_EXTENDTIMETIER3)
		{
			pdm.playerData.achievementExtendTimeTier3 = true;
			aId = AchievementId.KEY_EXTENDTIME_TIER3;	
		}

		if (saveData)
			pdm.savePlayerData();

		return aId;
	}

	/// <summary>
	/// Follows the same cascade for the combo length passed in. A combo of 29 against 30/70/120
	/// changes no flag and returns KEY_NULL, but the data is still saved when saveData is true.
	/// </summary>
	public AchievementId checkCombo(int val, bool saveData = true)
	{
		AchievementId aId = AchievementId.KEY_NULL;

		if(val >= VALUE_HIGHCOMBOTIER1)
		{
			pdm.playerData.achievementHighComboTier1 = true;
			aId = AchievementId.KEY_HIGHCOMBO_TIER1;	
		}
		if(val >= VALUE_HIGHCOMBOTIER2)
		{
			pdm.playerData.achievementHighComboTier2 = true;
			aId = AchievementId.KEY_HIGHCOMBO_TIER2;	
		}
		if(val >= VALUE_HIGHCOMBOTIER3)
		{
			pdm.playerData.achievementHighComboTier3 = true;
			aId = AchievementId.KEY_HIGHCOMBO_TIER3;	
		}

		if (saveData)
			pdm.savePlayerData();

		return aId;
	}

	/// <summary>
	/// Flags tri-color duration tiers from one game's value and returns the highest one reached; a
	/// value below tier one leaves aId at KEY_NULL.
	/// </summary>
	public AchievementId checkTriColorDuration(float val, bool saveData = true)
	{
		AchievementId aId = AchievementId.KEY_NULL;
		
		if(val >= VALUE_TRICOLORTIMETIER1)
		{
			pdm.playerData.achievementTriColorTimeTier1 = true;
			aId = AchievementId.KEY_TRICOLORTIME_TIER1;	
		}
		if(val >= VALUE_TRICOLORTIMETIER2)
		{
			pdm.playerData.achievementTriColorTimeTier2 = true;
			aId = AchievementId.KEY_TRICOLORTIME_TIER2;	
		}
		if(val >= VALUE_TRICOLORTIMETIER3)
		{
			pdm.playerData.achievementTriColorTimeTier3 = true;
			aId = AchievementId.KEY_TRICOLORTIME_TIER3;	
		}
		
		if (saveData)
			pdm.savePlayerData();
		
		return aId;
	}
	/// <summary>
	/// Same cascade as checkTriColorDuration, but for score earned during the effect. The float
	/// input is compared with int thresholds.
	/// </summary>
	public AchievementId checkTriColorScore(float val, bool saveData = true)
	{
		AchievementId aId = AchievementId.KEY_NULL;
		
		if(val >= VALUE_TRICOLORSCORETIER1)
		{
			pdm.playerData.achievementTriColorScoreTier1 = true;
			aId = AchievementId.KEY_TRICOLORSCORE_TIER1;	
		}
		if(val >= VALUE_TRICOLORSCORETIER2)
		{
			pdm.playerData.achievementTriColorScoreTier2 = true;
			aId = AchievementId.KEY_TRICOLORSCORE_TIER2;	
		}
		if(val >= VALUE_TRICOLORSCORETIER3)
		{
			pdm.playerData.achievementTriColorScoreTier3 = true;
			aId = AchievementId.KEY_TRICOLORSCORE_TIER3;	
		}
		
		if (saveData)
			pdm.savePlayerData();
		
		return aId;
	}

	/// <summary>
	/// Adds currIncrement to the counter for the given booster type, then returns that booster's id
	/// if the counter has reached its threshold. Unlike the tier methods, it stores no flag;
	/// checkStatus works out the unlock state from the counter.
	/// </summary>
	public AchievementId checkBoosterIndividualUsage(ShopItemType item, int currIncrement = 1, bool saveData = true)
	{
		AchievementId aId = AchievementId.KEY_NULL;

		// Only the six listed item types are counted. Any other ShopItemType changes nothing and
		// returns KEY_NULL, yet still saves when saveData is true.
		if(item == ShopItemType.TimeBooster)
		{
			pdm.playerData.achievementBoosters1XGame += currIncrement;
			
			// With a threshold of 10, a counter at 9 plus the default increment of 1 reaches 10
			// and returns KEY_BOOSTERS1XGAME. Because the counter keeps rising, every later call
			// for this booster returns the same id again.
			if(pdm.playerData.achievementBoosters1XGame >= VALUE_BOOSTERS1XGAME)
			{
				aId = AchievementId.KEY_BOOSTERS1XGAME;
			}
		}
		else if(item == ShopItemType.PowerupDurationBooster)
		{
			pdm.playerData.achievementBoosters2XGame += currIncrement;
			
			if(pdm.playerData.achievementBoosters2XGame >= VALUE_BOOSTERS2XGAME)
			{
				aId = AchievementId.KEY_BOOSTERS2XGAME;
			}
		}
		else if(item == ShopItemType.ComboWindowBooster)
		{
			pdm.playerData.achievementBoosters3XGame += currIncrement;
			
			if(pdm.playerData.achievementBoosters3XGame >= VALUE_BOOSTERS3XGAME)
			{
				aId = AchievementId.KEY_BOOSTERS3XGAME;
			}
		}
		else if(item == ShopItemType.HeadstartBooster)
		{
			pdm.playerData.achievementBoosters4XGame += currIncrement;
			
			if(pdm.playerData.achievementBoosters4XGame >= VALUE_BOOSTERS4XGAME)
			{
				aId = AchievementId.KEY_BOOSTERS4XGAME;
			}
		}
		else if(item == ShopItemType.HurrahBooster)
		{
			pdm.playerData.achievementBoosters5XGame += currIncrement;
			
			if(pdm.playerData.achievementBoosters5XGame >= VALUE_BOOSTERS5XGAME)
			{
				aId = AchievementId.KEY_BOOSTERS5XGAME;
			}
		}
		else if(item == ShopItemType.FusionFrenzyBooster)
		{
			pdm.playerData.achievementBoosters6XGame += currIncrement;
			
			if(pdm.playerData.achievementBoosters6XGame >= VALUE_BOOSTERS6XGAME)
			{
				aId = AchievementId.KEY_BOOSTERS6XGAME;
			}
		}

		if (saveData)
			pdm.savePlayerData();

		return aId;
	}

	/// <summary>
	/// Takes no arguments and never saves. The tier flags it sets live only in memory until some
	/// other call writes the player data.
	/// </summary>
	public AchievementId checkLifetimeTournamentParticipation()
	{
		AchievementId aId = AchievementId.KEY_NULL;

		// The dictionary is used only as a set of seen ids, so a tournament listed more than once
		// is counted once.
		Dictionary<int,bool> currentTournaments = new Dictionary<int,bool> ();
		
		for(int i = 0; i < pdm.playerData.tournamentsParticipated.Count; i++)
		{
			int tourneyId = pdm.playerData.tournamentsParticipated[i];
			
			// The ContainsKey guard is needed because Dictionary.Add throws on a duplicate key.
			if( !currentTournaments.ContainsKey(tourneyId) )
			{
				currentTournaments.Add(tourneyId, true);
			}
		}

		// For example, a list of 12, 12, 15, 18 gives 3 distinct ids. Against 2/4/6/9/12 that
		// meets tier one only and returns KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER1. An empty list
		// gives 0 and returns KEY_NULL.
		int tournamentsParticipated = currentTournaments.Count;

		if(tournamentsParticipated >= VALUE_LIFETIMETOURNAMENTPARTICIPATIONTIER1)
		{
			pdm.playerData.achievementLifetimeTournamentParticipationTier1 = true;
			aId = AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER1;
		}
		if(tournamentsParticipated >= VALUE_LIFETIMETOURNAMENTPARTICIPATIONTIER2)
		{
			pdm.playerData.achievementLifetimeTournamentParticipationTier2 = true;
			aId = AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER2;
		}
		if(tournamentsParticipated >= VALUE_LIFETIMETOURNAMENTPARTICIPATIONTIER3)
		{
			pdm.playerData.achievementLifetimeTournamentParticipationTier3 = true;
			aId = AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER3;
		}
		if(tournamentsParticipated >= VALUE_LIFETIMETOURNAMENTPARTICIPATIONTIER4)
		{
			pdm.playerData.achievementLifetimeTournamentParticipationTier4 = true;
			aId = AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER4;
		}
		if(tournamentsParticipated >= VALUE_LIFETIMETOURNAMENTPARTICIPATIONTIER5)
		{
			pdm.playerData.achievementLifetimeTournamentParticipationTier5 = true;
			aId = AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER5;
		}

		return aId;
	}

	/// <summary>
	/// Adds currIncrement to the lifetime games counter and returns the highest games tier the new
	/// total meets. No flags are set; checkStatus compares this counter against the current
	/// thresholds.
	/// </summary>
	public AchievementId checkLifetimeGames(int currIncrement = 1, bool saveData = true)
	{
		AchievementId aId = AchievementId.KEY_NULL;

		// The counter is changed before the comparisons, so the call that brings it to a threshold
		// is the one that returns that tier. With 10/25/100/500/1000, going from 24 to 25 returns
		// KEY_LIFETIMEGAMESTIER2.
		pdm.playerData.achievementLifetimeGames += currIncrement;

		int lifetimeGamesPlayed = pdm.playerData.achievementLifetimeGames;
		
		if(lifetimeGamesPlayed >= VALUE_LIFETIMEGAMESTIER1)
		{
			aId = AchievementId.KEY_LIFETIMEGAMESTIER1;
		}
		if(lifetimeGamesPlayed >= VALUE_LIFETIMEGAMESTIER2)
		{
			aId = AchievementId.KEY_LIFETIMEGAMESTIER2;
		}
		if(lifetimeGamesPlayed >= VALUE_LIFETIMEGAMESTIER3)
		{
			aId = AchievementId.KEY_LIFETIMEGAMESTIER3;
			// Reported on every call once the counter is at or above tier three, so each game
			// after that repeats the report with the same fixed id string.
			PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_LIFETIMEGAMES_I", true);
		}
		if(lifetimeGamesPlayed >= VALUE_LIFETIMEGAMESTIER4)
		{
			aId = AchievementId.KEY_LIFETIMEGAMESTIER4;
		}
		if(lifetimeGamesPlayed >= VALUE_LIFETIMEGAMESTIER5)
		{
			aId = AchievementId.KEY_LIFETIMEGAMESTIER5;
		}

		if (saveData)
			pdm.savePlayerData();

		return aId;
	}

	/// <summary>
	/// Counts red star effects the same way as lifetime games: add, compare against three
	/// thresholds, return the highest tier met, optionally save. Going from 999 to 1000 returns
	/// tier two.
	/// </summary>
	public AchievementId checkLifetimeStarEffectsRed(int currIncrement = 1, bool saveData = true)
	{
		AchievementId aId = AchievementId.KEY_NULL;
		
		pdm.playerData.achievementLifetimeStarRedMatches += currIncrement;
		
		int lifetimeStarMatches = pdm.playerData.achievementLifetimeStarRedMatches;
		
		if(lifetimeStarMatches >= VALUE_LIFETIMESTARREDMATCHESTIER1)
		{
			aId = AchievementId.KEY_LIFETIMESTARREDMATCHESTIER1;
		}
		if(lifetimeStarMatches >= VALUE_LIFETIMESTARREDMATCHESTIER2)
		{
			aId = AchievementId.KEY_LIFETIMESTARREDMATCHESTIER2;
		}
		if(lifetimeStarMatches >= VALUE_LIFETIMESTARREDMATCHESTIER3)
		{
			aId = AchievementId.KEY_LIFETIMESTARREDMATCHESTIER3;
		}
		
		if (saveData)
			pdm.savePlayerData();
		
		return aId;
	}
	/// <summary>
	/// The green counterpart of checkLifetimeStarEffectsRed. It uses its own counter,
	/// achievementLifetimeStarGreenMatches, and the green thresholds.
	/// </summary>
	public AchievementId checkLifetimeStarEffectsGreen(int currIncrement = 1, bool saveData = true)
	{
		AchievementId aId = AchievementId.KEY_NULL;
		
		pdm.playerData.achievementLifetimeStarGreenMatches += currIncrement;
		
		int lifetimeStarMatches = pdm.playerData.achievementLifetimeStarGreenMatches;
		
		if(lifetimeStarMatches >= VALUE_LIFETIMESTARGREENMATCHESTIER1)
		{
			aId = AchievementId.KEY_LIFETIMESTARGREENMATCHESTIER1;
		}
		if(lifetimeStarMatches >= VALUE_LIFETIMESTARGREENMATCHESTIER2)
		{
			aId = AchievementId.KEY_LIFETIMESTARGREENMATCHESTIER2;
		}
		if(lifetimeStarMatches >= VALUE_LIFETIMESTARGREENMATCHESTIER3)
		{
			aId = AchievementId.KEY_LIFETIMESTARGREENMATCHESTIER3;
		}
		
		if (saveData)
			pdm.savePlayerData();
		
		return aId;
	}
	/// <summary>
	/// The blue counterpart, with its own counter and thresholds. As with the other colours, no
	/// flag is written, so checkStatus recomputes the tiers.
	/// </summary>
	public AchievementId checkLifetimeStarEffectsBlue(int currIncrement = 1, bool saveData = true)
	{
		AchievementId aId = AchievementId.KEY_NULL;
		
		pdm.playerData.achievementLifetimeStarBlueMatches += currIncrement;
		
		int lifetimeStarMatches = pdm.playerData.achievementLifetimeStarBlueMatches;
		
		if(lifetimeStarMatches >= VALUE_LIFETIMESTARBLUEMATCHESTIER1)
		{
			aId = AchievementId.KEY_LIFETIMESTARBLUEMATCHESTIER1;
		}
		if(lifetimeStarMatches >= VALUE_LIFETIMESTARBLUEMATCHESTIER2)
		{
			aId = AchievementId.KEY_LIFETIMESTARBLUEMATCHESTIER2;
		}
		if(lifetimeStarMatches >= VALUE_LIFETIMESTARBLUEMATCHESTIER3)
		{
			aId = AchievementId.KEY_LIFETIMESTARBLUEMATCHESTIER3;
		}
		
		if (saveData)
			pdm.savePlayerData();
		
		return aId;
	}
	/// <summary>
	/// Counts games started with all boosters equipped. With 10/50/100, the tenth counted call
	/// returns tier one, and every call after that returns at least tier one.
	/// </summary>
	public AchievementId checkLifetimeAllBoostersEquipped(int currIncrement = 1, bool saveData = true)
	{
		AchievementId aId = AchievementId.KEY_NULL;
		
		pdm.playerData.achievementLifetimeAllBoostersEquipped += currIncrement;
		
		int lifetimeEquipped = pdm.playerData.achievementLifetimeAllBoostersEquipped;
		
		if(lifetimeEquipped >= VALUE_LIFETIMEALLBOOSTERSEQUIPPEDTIER1)
		{
			aId = AchievementId.KEY_LIFETIMEALLBOOSTERSEQUIPPEDTIER1;
		}
		if(lifetimeEquipped >= VALUE_LIFETIMEALLBOOSTERSEQUIPPEDTIER2)
		{
			aId = AchievementId.KEY_LIFETIMEALLBOOSTERSEQUIPPEDTIER2;
		}
		if(lifetimeEquipped >= VALUE_LIFETIMEALLBOOSTERSEQUIPPEDTIER3)
		{
			aId = AchievementId.KEY_LIFETIMEALLBOOSTERSEQUIPPEDTIER3;
		}
		
		if (saveData)
			pdm.savePlayerData();
		
		return aId;
	}

	/// <summary>
	/// Takes the caller's current friend count as an absolute value rather than adding to a total.
	/// It always saves, since there is no saveData parameter.
	/// </summary>
	public AchievementId checkSocialFriends(int val)
	{
		AchievementId aId = AchievementId.KEY_NULL;
		
		// A count of 5 against 3/5/10 flags tiers one and two and returns KEY_SOCIALFRIENDSTIER2.
		// A later call with a smaller count leaves the earlier flags set.
		if(val >= VALUE_SOCIALFRIENDSTIER1)
		{
			pdm.playerData.achievementSocialFriendsTier1 = true;
			aId = AchievementId.KEY_SOCIALFRIENDSTIER1;	
		}
		if(val >= VALUE_SOCIALFRIENDSTIER2)
		{
			pdm.playerData.achievementSocialFriendsTier2 = true;
			aId = AchievementId.KEY_SOCIALFRIENDSTIER2;	
		}
		if(val >= VALUE_SOCIALFRIENDSTIER3)
		{
			pdm.playerData.achievementSocialFriendsTier3 = true;
			aId = AchievementId.KEY_SOCIALFRIENDSTIER3;	
		}
		
		pdm.savePlayerData();
		
		return aId;
	}

	/// <summary>
	/// Adds to the stored share total, then flags the tiers it has reached. It always saves, since
	/// there is no saveData parameter.
	/// </summary>
	public AchievementId checkSocialShare(int currIncrement = 1)
	{
		AchievementId aId = AchievementId.KEY_NULL;
		
		// The total is kept in playerData.scoreSocialShares. With 3/5/10, going from 4 to 5 shares
		// flags tiers one and two and returns KEY_SOCIALSCORESHARETIER2.
		pdm.playerData.scoreSocialShares += currIncrement;
		
		int currSocialShares = pdm.playerData.scoreSocialShares;
		
		if(currSocialShares >= VALUE_SOCIALSCORESHARETIER1)
		{
			pdm.playerData.achievementSocialScoreShareTier1 = true;
			aId = AchievementId.KEY_SOCIALSCORESHARETIER1;
		}
		if(currSocialShares >= VALUE_SOCIALSCORESHARETIER2)
		{
			pdm.playerData.achievementSocialScoreShareTier2 = true;
			aId = AchievementId.KEY_SOCIALSCORESHARETIER2;
		}
		if(currSocialShares >= VALUE_SOCIALSCORESHARETIER3)
		{
			pdm.playerData.achievementSocialScoreShareTier3 = true;
			aId = AchievementId.KEY_SOCIALSCORESHARETIER3;
		}
		
		pdm.savePlayerData();
		
		return aId;
	}

	/// <summary>
	/// Takes the number of challenges won as an absolute value from the caller. One win already
	/// meets tier one, because that threshold is 1.
	/// </summary>
	public AchievementId checkChallengeWon(int val, bool saveData = true)
	{
		AchievementId aId = AchievementId.KEY_NULL;
		
		if(val >= VALUE_CHALLENGEWON_TIER1)
		{
			pdm.playerData.achievementChallengeWonTier1 = true;
			aId = AchievementId.KEY_CHALLENGEWON_TIER1;	
		}
		if(val >= VALUE_CHALLENGEWON_TIER2)
		{
			pdm.playerData.achievementChallengeWonTier2 = true;
			aId = AchievementId.KEY_CHALLENGEWON_TIER2;	
		}
		if(val >= VALUE_CHALLENGEWON_TIER3)
		{
			pdm.playerData.achievementChallengeWonTier3 = true;
			aId = AchievementId.KEY_CHALLENGEWON_TIER3;	
		}
		
		if (saveData)
			pdm.savePlayerData();
		
		return aId;
	}

	/// <summary>
	/// These ids are matched against MageCustomData.mageId in the mage checks and in checkStatus;
	/// they are declared here out of numeric order.
	/// </summary>
	const int TWIGGY_ID = 3;
	
	const int COCO_ID = 5;
	
	const int MILTON_ID = 4;

	const int ASHERA_ID = 6;
	
	const int PARIS_ID = 1;

	const int MISTERTOFFY_ID = 2;

	/// <summary>
	/// Adds currIncrement to the usage count of the matching mage entry and returns that mage's
	/// usage id once its count reaches the threshold.
	/// </summary>
	public AchievementId checkMageUsage(int mageId, int currIncrement = 1, bool saveData = true)
	{
		AchievementId aId = AchievementId.KEY_NULL;

		List<MageCustomData> lm = pdm.playerData.playerMageData;

		// The loop scans the whole list instead of stopping at the first match, so if the list
		// held two entries with the same id, both would be incremented. An id with no entry
		// changes nothing, returns KEY_NULL and still saves when saveData is true.
		for(int i = 0; i < lm.Count; i++)
		{
			if(lm[i].mageId == mageId)
			{
				lm[i].usageAmount+=currIncrement;
				
				// Only four mages have usage achievements. Calls for PARIS_ID or MISTERTOFFY_ID
				// still raise their usageAmount but always return KEY_NULL.
				if(mageId == TWIGGY_ID)
				{
					if(lm[i].usageAmount >= VALUE_MAGE_TWIGGY_USAGE_TIER1)
					{
						aId = AchievementId.KEY_MAGE_TWIGGY_USAGE_TIER1;
					}
				}
				else if(mageId == MILTON_ID)
				{
					if(lm[i].usageAmount >= VALUE_MAGE_MILTON_USAGE_TIER1)
					{
						aId = AchievementId.KEY_MAGE_MILTON_USAGE_TIER1;
					}
				}
				else if(mageId == COCO_ID)
				{
					if(lm[i].usageAmount >= VALUE_MAGE_COCO_USAGE_TIER1)
					{
						aId = AchievementId.KEY_MAGE_COCO_USAGE_TIER1;
					}
				}
				else if(mageId == ASHERA_ID)
				{
					if(lm[i].usageAmount >= VALUE_MAGE_ASHERA_USAGE_TIER1)
					{
						aId = AchievementId.KEY_MAGE_ASHERA_USAGE_TIER1;
					}
				}
			}
		}

		if (saveData)
			pdm.savePlayerData();

		return aId;
	}

	/// <summary>
	/// Reads the mage's currentLevel without changing it, so the level must be raised elsewhere
	/// before this check can return a tier.
	/// </summary>
	public AchievementId checkMageLevel(int mageId, bool saveData = true)
	{
		AchievementId aId = AchievementId.KEY_NULL;

		List<MageCustomData> lm = pdm.playerData.playerMageData;
		
		for(int i = 0; i < lm.Count; i++)
		{
			if(lm[i].mageId == mageId)
			{
				// Paris and MisterToffy need level 3; the other four need level 10 and, when they
				// reach it, also report to PlayGameServices.
				if(mageId == PARIS_ID)
				{
					if(lm[i].currentLevel >= VALUE_MAGE_PARIS_LEVEL_TIER1)
					{
						aId = AchievementId.KEY_MAGE_PARIS_LEVEL_TIER1;
					}
				}
				else if(mageId == MISTERTOFFY_ID)
				{
					if(lm[i].currentLevel >= VALUE_MAGE_MISTERTOFFY_LEVEL_TIER1)
					{
						aId = AchievementId.KEY_MAGE_MISTERTOFFY_LEVEL_TIER1;
					}
				}
				else if(mageId == TWIGGY_ID)
				{
					if(lm[i].currentLevel >= VALUE_MAGE_TWIGGY_LEVEL_TIER1)
					{
						aId = AchievementId.KEY_MAGE_TWIGGY_LEVEL_TIER1;
						// This report repeats on every call while the level is at or above the
						// threshold, each time with the same fixed id string.
						PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_MAGE_TWIGGY_LEVEL_I", true);
					}
				}
				else if(mageId == MILTON_ID)
				{
					if(lm[i].currentLevel >= VALUE_MAGE_MILTON_LEVEL_TIER1)
					{
						aId = AchievementId.KEY_MAGE_MILTON_LEVEL_TIER1;
						PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_MAGE_MILTON_LEVEL_I", true);
					}
				}
				else if(mageId == COCO_ID)
				{
					if(lm[i].currentLevel >= VALUE_MAGE_COCO_LEVEL_TIER1)
					{
						aId = AchievementId.KEY_MAGE_COCO_LEVEL_TIER1;
						PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_MAGE_COCO_LEVEL_I", true);
					}
				}
				else if(mageId == ASHERA_ID)
				{
					if(lm[i].currentLevel >= VALUE_MAGE_ASHERA_LEVEL_TIER1)
					{
						aId = AchievementId.KEY_MAGE_ASHERA_LEVEL_TIER1;
						PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_MAGE_ASHERA_LEVEL_I", true);
					}
				}
			}
		}

		if (saveData)
			pdm.savePlayerData();

		return aId;
	}

	/// <summary>
	/// Checks the status of the specified AchievementId
	/// </summary>
	/// <returns><c>true</c>, if the achievement is unlocked, <c>false</c> if not.</returns>
	/// <param name="aId">The specified Achievement Id</param>
	public bool checkStatus(AchievementId aId)
	{
		// The flag-based cases read this snapshot. The booster and mage cases read pdm.playerData
		// instead, the reference cached in Awake.
		PlayerData pd = PlayerDataManager.Instance.getPlayerData();

		// There are two kinds of case. Score, time, combo, tri-color, tournament, friends, share
		// and challenge return a flag that a check method stored earlier. Boosters, lifetime
		// counters and mages compare a counter against the current threshold, so toggleValue can
		// change their answers but never clears a stored flag.
		switch(aId)
		{
		case AchievementId.KEY_SCORE_TIER1:
			return pd.achievementScoreTier1;
			break;
			
		case AchievementId.KEY_SCORE_TIER2:
			return pd.achievementScoreTier2;
			break;
			
		case AchievementId.KEY_SCORE_TIER3:
			return pd.achievementScoreTier3;
			break;
			
		case AchievementId.KEY_EXTENDTIME_TIER1:
			return pd.achievementExtendTimeTier1;
			break;
			
		case AchievementId.KEY_EXTENDTIME_TIER2:
			return pd.achievementExtendTimeTier2;
			break;
			
		case AchievementId.KEY_EXTENDTIME_TIER3:
			return pd.achievementExtendTimeTier3;
			break;
			
		case AchievementId.KEY_HIGHCOMBO_TIER1:
			return pd.achievementHighComboTier1;
			break;
			
		case AchievementId.KEY_HIGHCOMBO_TIER2:
			return pd.achievementHighComboTier2;
			break;
			
		case AchievementId.KEY_HIGHCOMBO_TIER3:
			return pd.achievementHighComboTier3;
			break;
			
		case AchievementId.KEY_TRICOLORTIME_TIER1:
			return pd.achievementTriColorTimeTier1;
			break;
			
		case AchievementId.KEY_TRICOLORTIME_TIER2:
			return pd.achievementTriColorTimeTier2;
			break;
			
		case AchievementId.KEY_TRICOLORTIME_TIER3:
			return pd.achievementTriColorTimeTier3;
			break;
			
		case AchievementId.KEY_TRICOLORSCORE_TIER1:
			return pd.achievementTriColorScoreTier1;
			break;
			
		case AchievementId.KEY_TRICOLORSCORE_TIER2:
			return pd.achievementTriColorScoreTier2;
			break;
			
		case AchievementId.KEY_TRICOLORSCORE_TIER3:
			return pd.achievementTriColorScoreTier3;
			break;
			
		case AchievementId.KEY_BOOSTERS1XGAME:
			// No flag exists for boosters, so a count of 10 uses reads as unlocked under a
			// threshold of 10. The same count also reads as unlocked after the threshold is
			// lowered to 2.
			if(pdm.playerData.achievementBoosters1XGame >= VALUE_BOOSTERS1XGAME){return true;}
			return false;
			break;
			
		case AchievementId.KEY_BOOSTERS2XGAME:
			if(pdm.playerData.achievementBoosters2XGame >= VALUE_BOOSTERS2XGAME){return true;}
			return false;
			break;
			
		case AchievementId.KEY_BOOSTERS3XGAME:
			if(pdm.playerData.achievementBoosters3XGame >= VALUE_BOOSTERS3XGAME){return true;}
			return false;
			break;
			
		case AchievementId.KEY_BOOSTERS4XGAME:
			if(pdm.playerData.achievementBoosters4XGame >= VALUE_BOOSTERS4XGAME){return true;}
			return false;
			break;
			
		case AchievementId.KEY_BOOSTERS5XGAME:
			if(pdm.playerData.achievementBoosters5XGame >= VALUE_BOOSTERS5XGAME){return true;}
			return false;
			break;
			
		case AchievementId.KEY_BOOSTERS6XGAME:
			if(pdm.playerData.achievementBoosters6XGame >= VALUE_BOOSTERS6XGAME){return true;}
			return false;
			break;
			
		// These flags are set only by checkLifetimeTournamentParticipation, which does not save
		// them itself.
		case AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER1:
			return pd.achievementLifetimeTournamentParticipationTier1;
			break;
			
		case AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER2:
			return pd.achievementLifetimeTournamentParticipationTier2;
			break;
			
		case AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER3:
			return pd.achievementLifetimeTournamentParticipationTier3;
			break;
			
		case AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER4:
			return pd.achievementLifetimeTournamentParticipationTier4;
			break;
			
		case AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER5:
			return pd.achievementLifetimeTournamentParticipationTier5;
			break;
			
		// With the lifetime games counter at 3, this case returns false under the threshold of 10
		// but true after toggleValue(true) sets it to 1.
		case AchievementId.KEY_LIFETIMEGAMESTIER1:
			if(pd.achievementLifetimeGames >= VALUE_LIFETIMEGAMESTIER1){return true;}
			return false;
			break;
			
		case AchievementId.KEY_LIFETIMEGAMESTIER2:
			if(pd.achievementLifetimeGames >= VALUE_LIFETIMEGAMESTIER2){return true;}
			return false;
			break;
			
		case AchievementId.KEY_LIFETIMEGAMESTIER3:
			if(pd.achievementLifetimeGames >= VALUE_LIFETIMEGAMESTIER3){return true;}
			return false;
			break;
			
		case AchievementId.KEY_LIFETIMEGAMESTIER4:
			if(pd.achievementLifetimeGames >= VALUE_LIFETIMEGAMESTIER4){return true;}
			return false;		
			break;

		case AchievementId.KEY_LIFETIMEGAMESTIER5:
			if(pd.achievementLifetimeGames >= VALUE_LIFETIMEGAMESTIER5){return true;}
			return false;		
			break;
			
		case AchievementId.KEY_LIFETIMESTARREDMATCHESTIER1:
			if(pd.achievementLifetimeStarRedMatches >= VALUE_LIFETIMESTARREDMATCHESTIER1){return true;}
			return false;
			break;
			
		case AchievementId.KEY_LIFETIMESTARREDMATCHESTIER2:
			if(pd.achievementLifetimeStarRedMatches >= VALUE_LIFETIMESTARREDMATCHESTIER2){return true;}
			return false;
			break;
			
		case AchievementId.KEY_LIFETIMESTARREDMATCHESTIER3:
			if(pd.achievementLifetimeStarRedMatches >= VALUE_LIFETIMESTARREDMATCHESTIER3){return true;}
			return false;	
			break;
			
		case AchievementId.KEY_LIFETIMESTARGREENMATCHESTIER1:
			if(pd.achievementLifetimeStarGreenMatches >= VALUE_LIFETIMESTARGREENMATCHESTIER1){return true;}
			return false;
			break;
			
		case AchievementId.KEY_LIFETIMESTARGREENMATCHESTIER2:
			if(pd.achievementLifetimeStarGreenMatches >= VALUE_LIFETIMESTARGREENMATCHESTIER2){return true;}
			return false;
			break;
			
		case AchievementId.KEY_LIFETIMESTARGREENMATCHESTIER3:
			if(pd.achievementLifetimeStarGreenMatches >= VALUE_LIFETIMESTARGREENMATCHESTIER3){return true;}
			return false;	
			break;
			
		case AchievementId.KEY_LIFETIMESTARBLUEMATCHESTIER1:
			if(pd.achievementLifetimeStarBlueMatches >= VALUE_LIFETIMESTARBLUEMATCHESTIER1){return true;}
			return false;
			break;
			
		case AchievementId.KEY_LIFETIMESTARBLUEMATCHESTIER2:
			if(pd.achievementLifetimeStarBlueMatches >= VALUE_LIFETIMESTARBLUEMATCHESTIER2){return true;}
			return false;
			break;
			
		case AchievementId.KEY_LIFETIMESTARBLUEMATCHESTIER3:
			if(pd.achievementLifetimeStarBlueMatches >= VALUE_LIFETIMESTARBLUEMATCHESTIER3){return true;}
			return false;	
			break;

		case AchievementId.KEY_LIFETIMEALLBOOSTERSEQUIPPEDTIER1:
			if(pd.achievementLifetimeAllBoostersEquipped >= VALUE_LIFETIMEALLBOOSTERSEQUIPPEDTIER1){return true;}
			return false;
			break;
			
		case AchievementId.KEY_LIFETIMEALLBOOSTERSEQUIPPEDTIER2:
			if(pd.achievementLifetimeAllBoostersEquipped >= VALUE_LIFETIMEALLBOOSTERSEQUIPPEDTIER2){return true;}
			return false;
			break;
			
		case AchievementId.KEY_LIFETIMEALLBOOSTERSEQUIPPEDTIER3:
			if(pd.achievementLifetimeAllBoostersEquipped >= VALUE_LIFETIMEALLBOOSTERSEQUIPPEDTIER3){return true;}
			return false;	
			break;

		case AchievementId.KEY_SOCIALFRIENDSTIER1:
			return pd.achievementSocialFriendsTier1;
			break;
			
		case AchievementId.KEY_SOCIALFRIENDSTIER2:
			return pd.achievementSocialFriendsTier2;
			break;
			
		case AchievementId.KEY_SOCIALFRIENDSTIER3:
			return pd.achievementSocialFriendsTier3;
			break;
			
		case AchievementId.KEY_SOCIALSCORESHARETIER1:
			return pd.achievementSocialScoreShareTier1;
			break;
			
		case AchievementId.KEY_SOCIALSCORESHARETIER2:
			return pd.achievementSocialScoreShareTier2;
			break;
			
		case AchievementId.KEY_SOCIALSCORESHARETIER3:
			return pd.achievementSocialScoreShareTier3;
			break;

		case AchievementId.KEY_CHALLENGEWON_TIER1:
			return pd.achievementChallengeWonTier1;
			break;
			
		case AchievementId.KEY_CHALLENGEWON_TIER2:
			return pd.achievementChallengeWonTier2;
			break;
			
		case AchievementId.KEY_CHALLENGEWON_TIER3:
			return pd.achievementChallengeWonTier3;
			break;
			
		case AchievementId.KEY_MAGE_TWIGGY_USAGE_TIER1:
			// List.Find returns null when no entry has this mage id, so a missing mage reads as
			// locked instead of failing on usageAmount.
			MageCustomData twiggy_usage = pdm.playerData.playerMageData.Find(v=>v.mageId == TWIGGY_ID);
			if(twiggy_usage == null){return false;}
			if(twiggy_usage.usageAmount >= VALUE_MAGE_TWIGGY_USAGE_TIER1){return true;}
			return false;
			break;
			
		case AchievementId.KEY_MAGE_TWIGGY_LEVEL_TIER1:
			MageCustomData twiggy_level = pdm.playerData.playerMageData.Find(v=>v.mageId == TWIGGY_ID);
			if(twiggy_level == null){return false;}
			if(twiggy_level.currentLevel >= VALUE_MAGE_TWIGGY_LEVEL_TIER1){return true;}
			return false;
			break;
			
		case AchievementId.KEY_MAGE_MILTON_USAGE_TIER1:
			MageCustomData milton_usage = pdm.playerData.playerMageData.Find(v=>v.mageId == MILTON_ID);
			if(milton_usage == null){return false;}
			if(milton_usage.usageAmount >= VALUE_MAGE_MILTON_USAGE_TIER1){return true;}
			return false;
			break;
			
		case AchievementId.KEY_MAGE_MILTON_LEVEL_TIER1:
			MageCustomData milton_level = pdm.playerData.playerMageData.Find(v=>v.mageId == MILTON_ID);
			if(milton_level == null){return false;}
			if(milton_level.currentLevel >= VALUE_MAGE_MILTON_LEVEL_TIER1){return true;}
			return false;
			break;
			
		case AchievementId.KEY_MAGE_COCO_USAGE_TIER1:
			MageCustomData coco_usage = pdm.playerData.playerMageData.Find(v=>v.mageId == COCO_ID);
			if(coco_usage == null){return false;}
			if(coco_usage.usageAmount >= VALUE_MAGE_COCO_USAGE_TIER1){return true;}
			return false;
			break;
			
		case AchievementId.KEY_MAGE_COCO_LEVEL_TIER1:
			MageCustomData coco_level = pdm.playerData.playerMageData.Find(v=>v.mageId == COCO_ID);
			if(coco_level == null){return false;}
			if(coco_level.currentLevel >= VALUE_MAGE_COCO_LEVEL_TIER1){return true;}
			return false;
			break;

		case AchievementId.KEY_MAGE_ASHERA_USAGE_TIER1:
			MageCustomData ashera_usage = pdm.playerData.playerMageData.Find(v=>v.mageId == ASHERA_ID);
			if(ashera_usage == null){return false;}
			if(ashera_usage.usageAmount >= VALUE_MAGE_ASHERA_USAGE_TIER1){return true;}
			return false;
			break;
			
		case AchievementId.KEY_MAGE_ASHERA_LEVEL_TIER1:
			MageCustomData ashera_level = pdm.playerData.playerMageData.Find(v=>v.mageId == ASHERA_ID);
			if(ashera_level == null){return false;}
			if(ashera_level.currentLevel >= VALUE_MAGE_ASHERA_LEVEL_TIER1){return true;}
			return false;
			break;
			
		case AchievementId.KEY_MAGE_PARIS_LEVEL_TIER1:
			MageCustomData paris_level = pdm.playerData.playerMageData.Find(v=>v.mageId == PARIS_ID);
			if(paris_level == null){return false;}
			if(paris_level.currentLevel >= VALUE_MAGE_PARIS_LEVEL_TIER1){return true;}
			return false;
			break;
			
		case AchievementId.KEY_MAGE_MISTERTOFFY_LEVEL_TIER1:
			MageCustomData mistertoffy_level = pdm.playerData.playerMageData.Find(v=>v.mageId == MISTERTOFFY_ID);
			if(mistertoffy_level == null){return false;}
			if(mistertoffy_level.currentLevel >= VALUE_MAGE_MISTERTOFFY_LEVEL_TIER1){return true;}
			return false;
			break;
			
		// KEY_NULL and any id not listed above fall through to false.
		default:
			return false;
			break;
		}
	}

	/// <summary>
	/// Maps each id to a fixed display title; the text does not depend on thresholds, and the
	/// method needs no instance.
	/// </summary>
	public static string getAchievementTitle(AchievementId achievement)
	{
		switch(achievement)
		{
		case AchievementId.KEY_SCORE_TIER1:
			return "Score Master 1";
			break;
			
		case AchievementId.KEY_SCORE_TIER2:
			return "Score Master 2";
			break;
			
		case AchievementId.KEY_SCORE_TIER3:
			return "Score Master 3";
			break;
			
		case AchievementId.KEY_EXTENDTIME_TIER1:
			return "Time Bender 1";
			break;
			
		case AchievementId.KEY_EXTENDTIME_TIER2:
			return "Time Bender 2";
			break;
			
		case AchievementId.KEY_EXTENDTIME_TIER3:
			return "Time Bender 3";
			break;
			
		case AchievementId.KEY_HIGHCOMBO_TIER1:
			return "Master of Focus 1";
			break;
			
		case AchievementId.KEY_HIGHCOMBO_TIER2:
			return "Master of Focus 2";
			break;
			
		case AchievementId.KEY_HIGHCOMBO_TIER3:
			return "Master of Focus 3";
			break;
			
		case AchievementId.KEY_TRICOLORTIME_TIER1:
			return "Lord of Elements 1";
			break;
			
		case AchievementId.KEY_TRICOLORTIME_TIER2:
			return "Lord of Elements 2";
			break;
			
		case AchievementId.KEY_TRICOLORTIME_TIER3:
			return "Lord of Elements 3";
			break;
			
		case AchievementId.KEY_TRICOLORSCORE_TIER1:
			return "Magic Temple 1";
			break;
			
		case AchievementId.KEY_TRICOLORSCORE_TIER2:
			return "Magic Temple 2";
			break;
			
		case AchievementId.KEY_TRICOLORSCORE_TIER3:
			return "Magic Temple 3";
			break;
			
		case AchievementId.KEY_BOOSTERS1XGAME:
			return "Booster-packed 1";
			break;
			
		case AchievementId.KEY_BOOSTERS2XGAME:
			return "Booster-packed 2";
			break;
			
		case AchievementId.KEY_BOOSTERS3XGAME:
			return "Booster-packed 3";
			break;
			
		case AchievementId.KEY_BOOSTERS4XGAME:
			return "Booster-packed 4";
			break;
			
		case AchievementId.KEY_BOOSTERS5XGAME:
			return "Booster-packed 5";
			break;
			
		case AchievementId.KEY_BOOSTERS6XGAME:
			return "Booster-packed 6";
			break;
			
		case AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER1:
			return "Old-Timer 1";
			break;
			
		case AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER2:
			return "Old-Timer 2";
			break;
			
		case AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER3:
			return "Old-Timer 3";
			break;
			
		case AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER4:
			return "Old-Timer 4";
			break;
			
		case AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER5:
			return "Old-Timer 5";
			break;
			
		case AchievementId.KEY_LIFETIMEGAMESTIER1:
			return "Persevering Magician 1";
			break;
			
		case AchievementId.KEY_LIFETIMEGAMESTIER2:
			return "Persevering Magician 2";
			break;
			
		case AchievementId.KEY_LIFETIMEGAMESTIER3:
			return "Persevering Magician 3";
			break;
			
		case AchievementId.KEY_LIFETIMEGAMESTIER4:
			return "Persevering Magician 4";
			break;
			
		case AchievementId.KEY_LIFETIMEGAMESTIER5:
			return "Persevering Magician 5";
			break;
			
		case AchievementId.KEY_LIFETIMESTARREDMATCHESTIER1:
			return "Blaze Master 1";
			break;
			
		case AchievementId.KEY_LIFETIMESTARREDMATCHESTIER2:
			return "Blaze Master 2";
			break;
			
		case AchievementId.KEY_LIFETIMESTARREDMATCHESTIER3:
			return "Blaze Master 3";
			break;
			
		case AchievementId.KEY_LIFETIMESTARGREENMATCHESTIER1:
			return "Terra Master 1";
			break;
			
		case AchievementId.KEY_LIFETIMESTARGREENMATCHESTIER2:
			return "Terra Master 2";
			break;
			
		case AchievementId.KEY_LIFETIMESTARGREENMATCHESTIER3:
			return "Terra Master 3";
			break;
			
		case AchievementId.KEY_LIFETIMESTARBLUEMATCHESTIER1:
			return "Frost Master 1";
			break;
			
		case AchievementId.KEY_LIFETIMESTARBLUEMATCHESTIER2:
			return "Frost Master 2";
			break;
			
		case AchievementId.KEY_LIFETIMESTARBLUEMATCHESTIER3:
			return "Frost Master 3";
			break;
			
		case AchievementId.KEY_LIFETIMEALLBOOSTERSEQUIPPEDTIER1:
			return "Fully Loaded 1";
			break;
			
		case AchievementId.KEY_LIFETIMEALLBOOSTERSEQUIPPEDTIER2:
			return "Fully Loaded 2";
			break;
			
		case AchievementId.KEY_LIFETIMEALLBOOSTERSEQUIPPEDTIER3:
			return "Fully Loaded 3";
			break;
			
		case AchievementId.KEY_SOCIALFRIENDSTIER1:
			return "The Famous 1";
			break;
			
		case AchievementId.KEY_SOCIALFRIENDSTIER2:
			return "The Famous 2";
			break;
			
		case AchievementId.KEY_SOCIALFRIENDSTIER3:
			return "The Famous 3";
			break;
			
		case AchievementId.KEY_SOCIALSCORESHARETIER1:
			return "World Recognition 1";
			break;
			
		case AchievementId.KEY_SOCIALSCORESHARETIER2:
			return "World Recognition 2";
			break;
			
		case AchievementId.KEY_SOCIALSCORESHARETIER3:
			return "World Recognition 3";
			break;

		case AchievementId.KEY_CHALLENGEWON_TIER1:
			return "Duel Master 1";
			break;
			
		case AchievementId.KEY_CHALLENGEWON_TIER2:
			return "Duel Master 2";
			break;
			
		case AchievementId.KEY_CHALLENGEWON_TIER3:
			return "Duel Master 3";
			break;
			
		case AchievementId.KEY_MAGE_TWIGGY_USAGE_TIER1:
			return "Twiggy Fan 1";
			break;
			
		case AchievementId.KEY_MAGE_TWIGGY_LEVEL_TIER1:
			return "Twiggy Master 1";
			break;
			
		case AchievementId.KEY_MAGE_MILTON_USAGE_TIER1:
			// The display names in these titles are not the same as the constant names, so look up
			// the matching title by id, not by text.
			return "Pegu Fan 1";
			break;
			
		case AchievementId.KEY_MAGE_MILTON_LEVEL_TIER1:
			return "Pegu Master 1";
			break;
			
		case AchievementId.KEY_MAGE_COCO_USAGE_TIER1:
			return "Jakala Fan 1";
			break;
			
		case AchievementId.KEY_MAGE_COCO_LEVEL_TIER1:
			return "Jakala Master 1";
			break;

		case AchievementId.KEY_MAGE_ASHERA_USAGE_TIER1:
			return "Ashera Fan 1";
			break;
			
		case AchievementId.KEY_MAGE_ASHERA_LEVEL_TIER1:
			return "Ashera Master 1";
			break;
			
		case AchievementId.KEY_MAGE_PARIS_LEVEL_TIER1:
			return "Speedo Master 1";
			break;
			
		case AchievementId.KEY_MAGE_MISTERTOFFY_LEVEL_TIER1:
			return "Toffee Master 1";
			break;
			
		// KEY_NULL and any id not listed return string.Empty, not null.
		default:
			return string.Empty;
			break;
		}
	}

	/// <summary>
	/// Maps each id to an icon resource name from a set of three, roughly by tier: tier one bronze,
	/// tier two silver, tier three gold.
	/// </summary>
	public static string getAchievementIcon(AchievementId achievement)
	{
		switch(achievement)
		{
		case AchievementId.KEY_SCORE_TIER1:
			return "achievement_bronze";
			break;
			
		case AchievementId.KEY_SCORE_TIER2:
			return "achievement_silver";
			break;
			
		case AchievementId.KEY_SCORE_TIER3:
			return "achievement_gold";
			break;
			
		case AchievementId.KEY_EXTENDTIME_TIER1:
			return "achievement_bronze";
			break;
			
		case AchievementId.KEY_EXTENDTIME_TIER2:
			return "achievement_silver";
			break;
			
		case AchievementId.KEY_EXTENDTIME_TIER3:
			return "achievement_gold";
			break;
			
		case AchievementId.KEY_HIGHCOMBO_TIER1:
			return "achievement_bronze";
			break;
			
		case AchievementId.KEY_HIGHCOMBO_TIER2:
			return "achievement_silver";
			break;
			
		case AchievementId.KEY_HIGHCOMBO_TIER3:
			return "achievement_gold";
			break;
			
		case AchievementId.KEY_TRICOLORTIME_TIER1:
			return "achievement_bronze";
			break;
			
		case AchievementId.KEY_TRICOLORTIME_TIER2:
			return "achievement_silver";
			break;
			
		case AchievementId.KEY_TRICOLORTIME_TIER3:
			return "achievement_gold";
			break;
			
		case AchievementId.KEY_TRICOLORSCORE_TIER1:
			return "achievement_bronze";
			break;
			
		case AchievementId.KEY_TRICOLORSCORE_TIER2:
			return "achievement_silver";
			break;
			
		case AchievementId.KEY_TRICOLORSCORE_TIER3:
			return "achievement_gold";
			break;
			
		// Each booster achievement has a single tier, and all six use the gold icon.
		case AchievementId.KEY_BOOSTERS1XGAME:
			return "achievement_gold";
			break;
			
		case AchievementId.KEY_BOOSTERS2XGAME:
			return "achievement_gold";
			break;
			
		case AchievementId.KEY_BOOSTERS3XGAME:
			return "achievement_gold";
			break;
			
		case AchievementId.KEY_BOOSTERS4XGAME:
			return "achievement_gold";
			break;
			
		case AchievementId.KEY_BOOSTERS5XGAME:
			return "achievement_gold";
			break;
			
		case AchievementId.KEY_BOOSTERS6XGAME:
			return "achievement_gold";
			break;
			
		// The five-tier families use bronze, bronze, silver, silver, gold, so tiers one and two
		// share an icon, as do tiers three and four.
		case AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER1:
			return "achievement_bronze";
			break;
			
		case AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER2:
			return "achievement_bronze";
			break;
			
		case AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER3:
			return "achievement_silver";
			break;
			
		case AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER4:
			return "achievement_silver";
			break;
			
		case AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER5:
			return "achievement_gold";
			break;
			
		case AchievementId.KEY_LIFETIMEGAMESTIER1:
			return "achievement_bronze";
			break;
			
		case AchievementId.KEY_LIFETIMEGAMESTIER2:
			return "achievement_bronze";
			break;
			
		case AchievementId.KEY_LIFETIMEGAMESTIER3:
			return "achievement_silver";
			break;
			
		case AchievementId.KEY_LIFETIMEGAMESTIER4:
			return "achievement_silver";
			break;
			
		case AchievementId.KEY_LIFETIMEGAMESTIER5:
			return "achievement_gold";
			break;
			
		case AchievementId.KEY_LIFETIMESTARREDMATCHESTIER1:
			return "achievement_bronze";
			break;
			
		case AchievementId.KEY_LIFETIMESTARREDMATCHESTIER2:
			return "achievement_silver";
			break;
			
		case AchievementId.KEY_LIFETIMESTARREDMATCHESTIER3:
			return "achievement_gold";
			break;
			
		case AchievementId.KEY_LIFETIMESTARGREENMATCHESTIER1:
			return "achievement_bronze";
			break;
			
		case AchievementId.KEY_LIFETIMESTARGREENMATCHESTIER2:
			return "achievement_silver";
			break;
			
		case AchievementId.KEY_LIFETIMESTARGREENMATCHESTIER3:
			return "achievement_gold";
			break;
			
		case AchievementId.KEY_LIFETIMESTARBLUEMATCHESTIER1:
			return "achievement_bronze";
			break;
			
		case AchievementId.KEY_LIFETIMESTARBLUEMATCHESTIER2:
			return "achievement_silver";
			break;
			
		case AchievementId.KEY_LIFETIMESTARBLUEMATCHESTIER3:
			return "achievement_gold";
			break;
			
		case AchievementId.KEY_LIFETIMEALLBOOSTERSEQUIPPEDTIER1:
			return "achievement_bronze";
			break;
			
		case AchievementId.KEY_LIFETIMEALLBOOSTERSEQUIPPEDTIER2:
			return "achievement_silver";
			break;
			
		case AchievementId.KEY_LIFETIMEALLBOOSTERSEQUIPPEDTIER3:
			return "achievement_gold";
			break;
			
		case AchievementId.KEY_SOCIALFRIENDSTIER1:
			return "achievement_bronze";
			break;
			
		case AchievementId.KEY_SOCIALFRIENDSTIER2:
			return "achievement_silver";
			break;
			
		case AchievementId.KEY_SOCIALFRIENDSTIER3:
			return "achievement_gold";
			break;
			
		case AchievementId.KEY_SOCIALSCORESHARETIER1:
			return "achievement_bronze";
			break;
			
		case AchievementId.KEY_SOCIALSCORESHARETIER2:
			return "achievement_silver";
			break;
			
		case AchievementId.KEY_SOCIALSCORESHARETIER3:
			return "achievement_gold";
			break;
			
		case AchievementId.KEY_CHALLENGEWON_TIER1:
			return "achievement_bronze";
			break;
			
		case AchievementId.KEY_CHALLENGEWON_TIER2:
			return "achievement_silver";
			break;
			
		case AchievementId.KEY_CHALLENGEWON_TIER3:
			return "achievement_gold";
			break;
			
		// For mages, usage achievements use silver and level achievements use gold. The two
		// level-only mages further down use bronze.
		case AchievementId.KEY_MAGE_TWIGGY_USAGE_TIER1:
			return "achievement_silver";
			break;
			
		case AchievementId.KEY_MAGE_TWIGGY_LEVEL_TIER1:
			return "achievement_gold";
			break;
			
		case AchievementId.KEY_MAGE_MILTON_USAGE_TIER1:
			return "achievement_silver";
			break;
			
		case AchievementId.KEY_MAGE_MILTON_LEVEL_TIER1:
			return "achievement_gold";
			break;
			
		case AchievementId.KEY_MAGE_COCO_USAGE_TIER1:
			return "achievement_silver";
			break;
			
		case AchievementId.KEY_MAGE_COCO_LEVEL_TIER1:
			return "achievement_gold";
			break;
			
		case AchievementId.KEY_MAGE_ASHERA_USAGE_TIER1:
			return "achievement_silver";
			break;

		case AchievementId.KEY_MAGE_ASHERA_LEVEL_TIER1:
			return "achievement_gold";
			break;
			
		case AchievementId.KEY_MAGE_PARIS_LEVEL_TIER1:
			return "achievement_bronze";
			break;
			
		case AchievementId.KEY_MAGE_MISTERTOFFY_LEVEL_TIER1:
			return "achievement_bronze";
			break;
			
		// Unknown ids and KEY_NULL return string.Empty.
		default:
			return string.Empty;
			break;
		}
	}

	/// <summary>
	/// Although static, this reads thresholds through Instance, so calling it before any manager
	/// exists creates one. Because the text embeds the current field values, it follows whatever
	/// toggleValue last set.
	/// </summary>
	public static string getAchievementDescription(AchievementId achievement)
	{
		switch(achievement)
		{
		case AchievementId.KEY_SCORE_TIER1:
			return "Score " + Instance.VALUE_SCORETIER1 + " in one game.";
			break;
			
		case AchievementId.KEY_SCORE_TIER2:
			return "Score " + Instance.VALUE_SCORETIER2 + " in one game.";
			break;
			
		case AchievementId.KEY_SCORE_TIER3:
			return "Score " + Instance.VALUE_SCORETIER3 + " in one game.";
			break;
			
		case AchievementId.KEY_EXTENDTIME_TIER1:
			// The float threshold is joined into the text with its default formatting, so 7f shows
			// as "Extend a game by 7 secs."
			return "Extend a game by " + Instance.VALUE_EXTENDTIMETIER1 + " secs.";
			break;
			
		case AchievementId.KEY_EXTENDTIME_TIER2:
			return "Extend a game by " + Instance.VALUE_EXTENDTIMETIER2 + " secs.";
			break;
			
		case AchievementId.KEY_EXTENDTIME_TIER3:
			return "Extend a game by " + Instance.VALUE_EXTENDTIMETIER3 + " secs.";
			break;
			
		case AchievementId.KEY_HIGHCOMBO_TIER1:
			return "Get a combo chain of " + Instance.VALUE_HIGHCOMBOTIER1 + ".";
			break;
			
		case AchievementId.KEY_HIGHCOMBO_TIER2:
			return "Get a combo chain of " + Instance.VALUE_HIGHCOMBOTIER2 + ".";
			break;
			
		case AchievementId.KEY_HIGHCOMBO_TIER3:
			return "Get a combo chain of " + Instance.VALUE_HIGHCOMBOTIER3 + ".";
			break;
			
		case AchievementId.KEY_TRICOLORTIME_TIER1:
			return "Get more than " + Instance.VALUE_TRICOLORTIMETIER1 + " secs of Temple Aura in a game.";
			break;
			
		case AchievementId.KEY_TRICOLORTIME_TIER2:
			return "Get more than " + Instance.VALUE_TRICOLORTIMETIER2 + " secs of Temple Aura in a game.";
			break;
			
		case AchievementId.KEY_TRICOLORTIME_TIER3:
			return "Get more than " + Instance.VALUE_TRICOLORTIMETIER3 + " secs of Temple Aura in a game.";
			break;
			
		case AchievementId.KEY_TRICOLORSCORE_TIER1:
			return "Earn more than " + Instance.VALUE_TRICOLORSCORETIER1 + " in score bonuses during Temple Aura.";
			break;
			
		case AchievementId.KEY_TRICOLORSCORE_TIER2:
			return "Earn more than " + Instance.VALUE_TRICOLORSCORETIER2  + " in score bonuses during Temple Aura.";
			break;
			
		case AchievementId.KEY_TRICOLORSCORE_TIER3:
			return "Earn more than " + Instance.VALUE_TRICOLORSCORETIER3 + " in score bonuses during Temple Aura.";
			break;
			
		case AchievementId.KEY_BOOSTERS1XGAME:
			return "Use Time Booster for " + Instance.VALUE_BOOSTERS1XGAME + " games.";
			break;
			
		case AchievementId.KEY_BOOSTERS2XGAME:
			return "Use Gem Booster for " + Instance.VALUE_BOOSTERS2XGAME + " games.";
			break;
			
		case AchievementId.KEY_BOOSTERS3XGAME:
			return "Use Combo Booster for " + Instance.VALUE_BOOSTERS3XGAME + " games.";
			break;
			
		case AchievementId.KEY_BOOSTERS4XGAME:
			return "Use Head Start for " + Instance.VALUE_BOOSTERS4XGAME + " games.";
			break;
			
		case AchievementId.KEY_BOOSTERS5XGAME:
			return "Use Final Surge for " + Instance.VALUE_BOOSTERS5XGAME + " games.";
			break;
			
		case AchievementId.KEY_BOOSTERS6XGAME:
			return "Use Temple's Blessing for " + Instance.VALUE_BOOSTERS6XGAME + " games.";
			break;
			
		case AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER1:
			return "Participate in " + Instance.VALUE_LIFETIMETOURNAMENTPARTICIPATIONTIER1 + " weekly tournaments.";
			break;
			
		case AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER2:
			return "Participate in " + Instance.VALUE_LIFETIMETOURNAMENTPARTICIPATIONTIER2 + " weekly tournaments.";
			break;
			
		case AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER3:
			return "Participate in " + Instance.VALUE_LIFETIMETOURNAMENTPARTICIPATIONTIER3 + " weekly tournaments.";
			break;
			
		case AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER4:
			return "Participate in " + Instance.VALUE_LIFETIMETOURNAMENTPARTICIPATIONTIER4 + " weekly tournaments.";
			break;
			
		case AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER5:
			return "Participate in " + Instance.VALUE_LIFETIMETOURNAMENTPARTICIPATIONTIER5 + " weekly tournaments.";
			break;
			
		case AchievementId.KEY_LIFETIMEGAMESTIER1:
			return "Play " + Instance.VALUE_LIFETIMEGAMESTIER1 + " games.";
			break;
			
		case AchievementId.KEY_LIFETIMEGAMESTIER2:
			return "Play " + Instance.VALUE_LIFETIMEGAMESTIER2 + " games.";
			break;
			
		case AchievementId.KEY_LIFETIMEGAMESTIER3:
			return "Play " + Instance.VALUE_LIFETIMEGAMESTIER3 + " games.";
			break;
			
		case AchievementId.KEY_LIFETIMEGAMESTIER4:
			return "Play " + Instance.VALUE_LIFETIMEGAMESTIER4 + " games.";
			break;
			
		case AchievementId.KEY_LIFETIMEGAMESTIER5:
			return "Play " + Instance.VALUE_LIFETIMEGAMESTIER5 + " games.";
			break;

		case AchievementId.KEY_LIFETIMESTARREDMATCHESTIER1:
			return "Activate Fire Essence " + Instance.VALUE_LIFETIMESTARREDMATCHESTIER1 + " times in a lifetime.";
			break;
			
		case AchievementId.KEY_LIFETIMESTARREDMATCHESTIER2:
			return "Activate Fire Essence " + Instance.VALUE_LIFETIMESTARREDMATCHESTIER2 + " times in a lifetime.";
			break;
			
		case AchievementId.KEY_LIFETIMESTARREDMATCHESTIER3:
			return "Activate Fire Essence " + Instance.VALUE_LIFETIMESTARREDMATCHESTIER3 + " times in a lifetime.";
			break;
			
		case AchievementId.KEY_LIFETIMESTARGREENMATCHESTIER1:
			return "Activate Earth Essence " + Instance.VALUE_LIFETIMESTARGREENMATCHESTIER1 + " times in a lifetime.";
			break;
			
		case AchievementId.KEY_LIFETIMESTARGREENMATCHESTIER2:
			return "Activate Earth Essence " + Instance.VALUE_LIFETIMESTARGREENMATCHESTIER2 + " times in a lifetime.";
			break;
			
		case AchievementId.KEY_LIFETIMESTARGREENMATCHESTIER3:
			return "Activate Earth Essence " + Instance.VALUE_LIFETIMESTARGREENMATCHESTIER3 + " times in a lifetime.";
			break;
			
		case AchievementId.KEY_LIFETIMESTARBLUEMATCHESTIER1:
			return "Activate Ice Essence " + Instance.VALUE_LIFETIMESTARBLUEMATCHESTIER1 + " times in a lifetime.";
			break;
			
		case AchievementId.KEY_LIFETIMESTARBLUEMATCHESTIER2:
			return "Activate Ice Essence " + Instance.VALUE_LIFETIMESTARBLUEMATCHESTIER2 + " times in a lifetime.";
			break;
			
		case AchievementId.KEY_LIFETIMESTARBLUEMATCHESTIER3:
			return "Activate Ice Essence " + Instance.VALUE_LIFETIMESTARBLUEMATCHESTIER3 + " times in a lifetime.";
			break;
			
		case AchievementId.KEY_LIFETIMEALLBOOSTERSEQUIPPEDTIER1:
			return "Bring all 3 boosters to the game " + Instance.VALUE_LIFETIMEALLBOOSTERSEQUIPPEDTIER1 + " times.";
			break;
			
		case AchievementId.KEY_LIFETIMEALLBOOSTERSEQUIPPEDTIER2:
			return "Bring all 3 boosters to the game " + Instance.VALUE_LIFETIMEALLBOOSTERSEQUIPPEDTIER2 + " times.";
			break;
			
		case AchievementId.KEY_LIFETIMEALLBOOSTERSEQUIPPEDTIER3:
			return "Bring all 3 boosters to the game " + Instance.VALUE_LIFETIMEALLBOOSTERSEQUIPPEDTIER3 + " times.";
			break;
			
		case AchievementId.KEY_SOCIALFRIENDSTIER1:
			return "Have " + Instance.VALUE_SOCIALFRIENDSTIER1 + " friends on the Friends Leaderboard.";
			break;
			
		case AchievementId.KEY_SOCIALFRIENDSTIER2:
			return "Have " + Instance.VALUE_SOCIALFRIENDSTIER2 + " friends on the Friends Leaderboard.";
			break;
			
		case AchievementId.KEY_SOCIALFRIENDSTIER3:
			return "Have " + Instance.VALUE_SOCIALFRIENDSTIER3 + " friends on the Friends Leaderboard.";
			break;
			
		case AchievementId.KEY_SOCIALSCORESHARETIER1:
			return "Share your highscore " + Instance.VALUE_SOCIALSCORESHARETIER1 + " times.";
			break;
			
		case AchievementId.KEY_SOCIALSCORESHARETIER2:
			return "Share your highscore " + Instance.VALUE_SOCIALSCORESHARETIER2 + " times.";
			break;
			
		case AchievementId.KEY_SOCIALSCORESHARETIER3:
			return "Share your highscore " + Instance.VALUE_SOCIALSCORESHARETIER3 + " times.";
			break;

		case AchievementId.KEY_CHALLENGEWON_TIER1:
			// The same wording is used for all three tiers, with only the number changing; tier
			// two reads "Win 10 Challenge."
			return "Win " + Instance.VALUE_CHALLENGEWON_TIER1 + " Challenge.";
			break;
			
		case AchievementId.KEY_CHALLENGEWON_TIER2:
			return "Win " + Instance.VALUE_CHALLENGEWON_TIER2 + " Challenge.";
			break;
			
		case AchievementId.KEY_CHALLENGEWON_TIER3:
			return "Win " + Instance.VALUE_CHALLENGEWON_TIER3 + " Challenge.";
			break;
			
		case AchievementId.KEY_MAGE_TWIGGY_USAGE_TIER1:
			return "Use Twiggy " + Instance.VALUE_MAGE_TWIGGY_USAGE_TIER1 + " times.";
			break;
			
		case AchievementId.KEY_MAGE_TWIGGY_LEVEL_TIER1:
			return "Get Twiggy to Level " + Instance.VALUE_MAGE_TWIGGY_LEVEL_TIER1 + ".";
			break;
			
		case AchievementId.KEY_MAGE_MILTON_USAGE_TIER1:
			return "Use Pegu " + Instance.VALUE_MAGE_MILTON_USAGE_TIER1 + " times.";
			break;
			
		case AchievementId.KEY_MAGE_MILTON_LEVEL_TIER1:
			return "Get Pegu to Level " + Instance.VALUE_MAGE_MILTON_LEVEL_TIER1 + ".";
			break;
			
		case AchievementId.KEY_MAGE_COCO_USAGE_TIER1:
			return "Use Jakala " + Instance.VALUE_MAGE_COCO_USAGE_TIER1 + " times.";
			break;
			
		case AchievementId.KEY_MAGE_COCO_LEVEL_TIER1:
			return "Get Jakala to Level " + Instance.VALUE_MAGE_COCO_LEVEL_TIER1 + ".";
			break;

		case AchievementId.KEY_MAGE_ASHERA_USAGE_TIER1:
			return "Use Ashera " + Instance.VALUE_MAGE_ASHERA_USAGE_TIER1 + " times.";
			break;
			
		case AchievementId.KEY_MAGE_ASHERA_LEVEL_TIER1:
			return "Get Ashera to Level " + Instance.VALUE_MAGE_ASHERA_LEVEL_TIER1 + ".";
			break;
			
		case AchievementId.KEY_MAGE_PARIS_LEVEL_TIER1:
			return "Get Speedo to Level " + Instance.VALUE_MAGE_PARIS_LEVEL_TIER1 + ".";
			break;
			
		case AchievementId.KEY_MAGE_MISTERTOFFY_LEVEL_TIER1:
			return "Get Toffee to Level " + Instance.VALUE_MAGE_MISTERTOFFY_LEVEL_TIER1 + ".";
			break;
			
		default:
			return string.Empty;
			break;
		}
	}
	
	/// <summary>
	/// Gets the reward.
	/// </summary>
	/// <returns>The reward.</returns>
	/// <param name="achievement">Achievement.</param>
	public static int getAchievementReward(AchievementId achievement)
	{
		// Maps each id to its constant reward. Tier ids come from the check methods, and KEY_NULL
		// or any unlisted id returns 0.
		switch(achievement)
		{
		case AchievementId.KEY_SCORE_TIER1:
			return REWARD_SCORETIER1;
			break;
			
		case AchievementId.KEY_SCORE_TIER2:
			return REWARD_SCORETIER2;
			break;
			
		case AchievementId.KEY_SCORE_TIER3:
			return REWARD_SCORETIER3;
			break;
			
		case AchievementId.KEY_EXTENDTIME_TIER1:
			return REWARD_EXTENDTIMETIER1;
			break;
			
		case AchievementId.KEY_EXTENDTIME_TIER2:
			return REWARD_EXTENDTIMETIER2;
			break;
			
		case AchievementId.KEY_EXTENDTIME_TIER3:
			return REWARD_EXTENDTIMETIER3;
			break;
			
		case AchievementId.KEY_HIGHCOMBO_TIER1:
			return REWARD_HIGHCOMBOTIER1;
			break;
			
		case AchievementId.KEY_HIGHCOMBO_TIER2:
			return REWARD_HIGHCOMBOTIER2;
			break;
			
		case AchievementId.KEY_HIGHCOMBO_TIER3:
			return REWARD_HIGHCOMBOTIER3;
			break;
			
		case AchievementId.KEY_TRICOLORTIME_TIER1:
			return REWARD_TRICOLORTIMETIER1;
			break;
			
		case AchievementId.KEY_TRICOLORTIME_TIER2:
			return REWARD_TRICOLORTIMETIER2;
			break;
			
		case AchievementId.KEY_TRICOLORTIME_TIER3:
			return REWARD_TRICOLORTIMETIER3;
			break;
			
		case AchievementId.KEY_TRICOLORSCORE_TIER1:
			return REWARD_TRICOLORSCORETIER1;
			break;
			
		case AchievementId.KEY_TRICOLORSCORE_TIER2:
			return REWARD_TRICOLORSCORETIER2;
			break;
			
		case AchievementId.KEY_TRICOLORSCORE_TIER3:
			return REWARD_TRICOLORSCORETIER3;
			break;
			
		case AchievementId.KEY_BOOSTERS1XGAME:
			return REWARD_BOOSTERS1XGAME;
			break;
			
		case AchievementId.KEY_BOOSTERS2XGAME:
			return REWARD_BOOSTERS2XGAME;
			break;
			
		case AchievementId.KEY_BOOSTERS3XGAME:
			return REWARD_BOOSTERS3XGAME;
			break;
			
		case AchievementId.KEY_BOOSTERS4XGAME:
			return REWARD_BOOSTERS4XGAME;
			break;
			
		case AchievementId.KEY_BOOSTERS5XGAME:
			return REWARD_BOOSTERS5XGAME;
			break;
			
		case AchievementId.KEY_BOOSTERS6XGAME:
			return REWARD_BOOSTERS6XGAME;
			break;
			
		case AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER1:
			return REWARD_LIFETIMETOURNAMENTPARTICIPATIONTIER1;
			break;
			
		case AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER2:
			return REWARD_LIFETIMETOURNAMENTPARTICIPATIONTIER2;
			break;
			
		case AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER3:
			return REWARD_LIFETIMETOURNAMENTPARTICIPATIONTIER3;
			break;
			
		case AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER4:
			return REWARD_LIFETIMETOURNAMENTPARTICIPATIONTIER4;
			break;
			
		case AchievementId.KEY_LIFETIMETOURNAMENTPARTICIPATIONTIER5:
			return REWARD_LIFETIMETOURNAMENTPARTICIPATIONTIER5;
			break;
			
		case AchievementId.KEY_LIFETIMEGAMESTIER1:
			return REWARD_LIFETIMEGAMESTIER1;
			break;
			
		case AchievementId.KEY_LIFETIMEGAMESTIER2:
			return REWARD_LIFETIMEGAMESTIER2;
			break;
			
		case AchievementId.KEY_LIFETIMEGAMESTIER3:
			return REWARD_LIFETIMEGAMESTIER3;
			break;
			
		case AchievementId.KEY_LIFETIMEGAMESTIER4:
			return REWARD_LIFETIMEGAMESTIER4;
			break;
			
		case AchievementId.KEY_LIFETIMEGAMESTIER5:
			return REWARD_LIFETIMEGAMESTIER5;
			break;

		case AchievementId.KEY_LIFETIMESTARREDMATCHESTIER1:
			return REWARD_LIFETIMESTARREDMATCHESTIER1;
			break;
			
		case AchievementId.KEY_LIFETIMESTARREDMATCHESTIER2:
			return REWARD_LIFETIMESTARREDMATCHESTIER2;
			break;
			
		case AchievementId.KEY_LIFETIMESTARREDMATCHESTIER3:
			return REWARD_LIFETIMESTARREDMATCHESTIER3;
			break;
			
		case AchievementId.KEY_LIFETIMESTARGREENMATCHESTIER1:
			return REWARD_LIFETIMESTARGREENMATCHESTIER1;
			break;
			
		case AchievementId.KEY_LIFETIMESTARGREENMATCHESTIER2:
			return REWARD_LIFETIMESTARGREENMATCHESTIER2;
			break;
			
		case AchievementId.KEY_LIFETIMESTARGREENMATCHESTIER3:
			return REWARD_LIFETIMESTARGREENMATCHESTIER3;
			break;
			
		case AchievementId.KEY_LIFETIMESTARBLUEMATCHESTIER1:
			return REWARD_LIFETIMESTARBLUEMATCHESTIER1;
			break;
			
		case AchievementId.KEY_LIFETIMESTARBLUEMATCHESTIER2:
			return REWARD_LIFETIMESTARBLUEMATCHESTIER2;
			break;
			
		case AchievementId.KEY_LIFETIMESTARBLUEMATCHESTIER3:
			return REWARD_LIFETIMESTARBLUEMATCHESTIER3;
			break;
			
		case AchievementId.KEY_LIFETIMEALLBOOSTERSEQUIPPEDTIER1:
			return REWARD_LIFETIMEALLBOOSTERSEQUIPPEDTIER1;
			break;
			
		case AchievementId.KEY_LIFETIMEALLBOOSTERSEQUIPPEDTIER2:
			return REWARD_LIFETIMEALLBOOSTERSEQUIPPEDTIER2;
			break;
			
		case AchievementId.KEY_LIFETIMEALLBOOSTERSEQUIPPEDTIER3:
			return REWARD_LIFETIMEALLBOOSTERSEQUIPPEDTIER3;
			break;
			
		case AchievementId.KEY_SOCIALFRIENDSTIER1:
			return REWARD_SOCIALFRIENDSTIER1;
			break;
			
		case AchievementId.KEY_SOCIALFRIENDSTIER2:
			return REWARD_SOCIALFRIENDSTIER2;
			break;
			
		case AchievementId.KEY_SOCIALFRIENDSTIER3:
			return REWARD_SOCIALFRIENDSTIER3;
			break;
			
		case AchievementId.KEY_SOCIALSCORESHARETIER1:
			return REWARD_SOCIALSCORESHARETIER1;
			break;
			
		case AchievementId.KEY_SOCIALSCORESHARETIER2:
			return REWARD_SOCIALSCORESHARETIER2;
			break;
			
		case AchievementId.KEY_SOCIALSCORESHARETIER3:
			return REWARD_SOCIALSCORESHARETIER3;
			break;
			
		case AchievementId.KEY_CHALLENGEWON_TIER1:
			return REWARD_CHALLENGEWON_TIER1;
			break;
			
		case AchievementId.KEY_CHALLENGEWON_TIER2:
			return REWARD_CHALLENGEWON_TIER2;
			break;
			
		case AchievementId.KEY_CHALLENGEWON_TIER3:
			return REWARD_CHALLENGEWON_TIER3;
			break;
			
		case AchievementId.KEY_MAGE_TWIGGY_USAGE_TIER1:
			return REWARD_MAGE_TWIGGY_USAGE_TIER1;
			break;
			
		case AchievementId.KEY_MAGE_TWIGGY_LEVEL_TIER1:
			return REWARD_MAGE_TWIGGY_LEVEL_TIER1;
			break;
			
		case AchievementId.KEY_MAGE_MILTON_USAGE_TIER1:
			return REWARD_MAGE_MILTON_USAGE_TIER1;
			break;
			
		case AchievementId.KEY_MAGE_MILTON_LEVEL_TIER1:
			return REWARD_MAGE_MILTON_LEVEL_TIER1;
			break;
			
		case AchievementId.KEY_MAGE_COCO_USAGE_TIER1:
			return REWARD_MAGE_COCO_USAGE_TIER1;
			break;
			
		case AchievementId.KEY_MAGE_COCO_LEVEL_TIER1:
			return REWARD_MAGE_COCO_LEVEL_TIER1;
			break;

		case AchievementId.KEY_MAGE_ASHERA_USAGE_TIER1:
			return REWARD_MAGE_ASHERA_USAGE_TIER1;
			break;
			
		case AchievementId.KEY_MAGE_ASHERA_LEVEL_TIER1:
			return REWARD_MAGE_ASHERA_LEVEL_TIER1;
			break;
			
		case AchievementId.KEY_MAGE_PARIS_LEVEL_TIER1:
			return REWARD_MAGE_PARIS_LEVEL_TIER1;
			break;
			
		case AchievementId.KEY_MAGE_MISTERTOFFY_LEVEL_TIER1:
			return REWARD_MAGE_MISTERTOFFY_LEVEL_TIER1;
			break;
			
		default:
			return 0;
			break;
		}
	}

	/// <summary>
	/// Overwrites most thresholds with one of two preset sets. It re-checks nothing and clears no
	/// flags, so tiers already flagged under the lower set stay unlocked after switching back,
	/// while counter-based statuses in checkStatus follow the new values.
	/// </summary>
	public void toggleValue(bool isDebug)
	{
		if(isDebug == true)
		{
			// The debug set lowers almost every bar. For example, the score tiers become 10000,
			// 20000 and 40000, and a single game meets the first lifetime-games tier.
			VALUE_SCORETIER1 = 10000;
			VALUE_SCORETIER2 = 20000;
			VALUE_SCORETIER3 = 40000;
			
			VALUE_EXTENDTIMETIER1 = 3f;
			VALUE_EXTENDTIMETIER2 = 6f;
			VALUE_EXTENDTIMETIER3 = 9f;
			
			VALUE_HIGHCOMBOTIER1 = 10;
			VALUE_HIGHCOMBOTIER2 = 20;
			VALUE_HIGHCOMBOTIER3 = 30;
			
			VALUE_TRICOLORTIMETIER1 =5f;
			VALUE_TRICOLORTIMETIER2 = 10f;
			VALUE_TRICOLORTIMETIER3 = 15f;
			
			VALUE_TRICOLORSCORETIER1 = 5000;
			VALUE_TRICOLORSCORETIER2 = 10000;
			VALUE_TRICOLORSCORETIER3 = 15000;
			
			VALUE_BOOSTERS1XGAME  = 2;
			VALUE_BOOSTERS2XGAME  = 2;
			VALUE_BOOSTERS3XGAME  = 2;
			VALUE_BOOSTERS4XGAME  = 2;
			VALUE_BOOSTERS5XGAME  = 2;
			VALUE_BOOSTERS6XGAME  = 2;

			VALUE_LIFETIMETOURNAMENTPARTICIPATIONTIER1 =1;
			VALUE_LIFETIMETOURNAMENTPARTICIPATIONTIER2 = 2;
			VALUE_LIFETIMETOURNAMENTPARTICIPATIONTIER3 = 3;
			VALUE_LIFETIMETOURNAMENTPARTICIPATIONTIER4 = 4;
			VALUE_LIFETIMETOURNAMENTPARTICIPATIONTIER5 = 5;

			// The debug lifetime-games thresholds are 1 through 5, so after five games all five
			// tiers read as unlocked in checkStatus.
			VALUE_LIFETIMEGAMESTIER1 = 1;
			VALUE_LIFETIMEGAMESTIER2 = 2;
			VALUE_LIFETIMEGAMESTIER3 = 3;
			VALUE_LIFETIMEGAMESTIER4 = 4;
			VALUE_LIFETIMEGAMESTIER5 = 5;
			
			VALUE_LIFETIMESTARREDMATCHESTIER1 = 10;
			VALUE_LIFETIMESTARREDMATCHESTIER2 = 20;
			VALUE_LIFETIMESTARREDMATCHESTIER3 = 30;
			
			VALUE_LIFETIMESTARGREENMATCHESTIER1 = 10;
			VALUE_LIFETIMESTARGREENMATCHESTIER2 = 20;
			VALUE_LIFETIMESTARGREENMATCHESTIER3 = 30;
			
			VALUE_LIFETIMESTARBLUEMATCHESTIER1 = 10;
			VALUE_LIFETIMESTARBLUEMATCHESTIER2 = 20;
			VALUE_LIFETIMESTARBLUEMATCHESTIER3 = 30;
			
			VALUE_LIFETIMEALLBOOSTERSEQUIPPEDTIER1 = 5;
			VALUE_LIFETIMEALLBOOSTERSEQUIPPEDTIER2 = 10;
			VALUE_LIFETIMEALLBOOSTERSEQUIPPEDTIER3 = 15;

			VALUE_SOCIALFRIENDSTIER1 = 	1;
			VALUE_SOCIALFRIENDSTIER2 = 	2;
			VALUE_SOCIALFRIENDSTIER3 = 	3;
			
			VALUE_SOCIALSCORESHARETIER1 = 1;
			VALUE_SOCIALSCORESHARETIER2 = 2;
			VALUE_SOCIALSCORESHARETIER3 = 3;

			// The Paris and MisterToffy level thresholds are set to 3 in both branches, the same
			// as their initializers.
			VALUE_MAGE_PARIS_LEVEL_TIER1 = 	3;

			VALUE_MAGE_MISTERTOFFY_LEVEL_TIER1 = 	3;
			
			// In debug, mage usage drops to 2 and level to 3, so a mage used twice meets its usage
			// tier.
			VALUE_MAGE_TWIGGY_USAGE_TIER1 = 2;
			VALUE_MAGE_TWIGGY_LEVEL_TIER1 = 3;
			
			VALUE_MAGE_COCO_USAGE_TIER1 = 2;
			VALUE_MAGE_COCO_LEVEL_TIER1 = 3;
			
			VALUE_MAGE_MILTON_USAGE_TIER1 = 2;
			VALUE_MAGE_MILTON_LEVEL_TIER1 = 3;

			VALUE_MAGE_ASHERA_USAGE_TIER1 = 2;
			VALUE_MAGE_ASHERA_LEVEL_TIER1 = 3;
		}
		else
		{
			// This set differs in places from the field initializers. For example, score tier two
			// becomes 300000 instead of 200000, and extend-time becomes 3/7/12 instead of 7/12/20.
			// The thresholds before the first call to toggleValue therefore differ from those
			// after toggleValue(false).
			VALUE_SCORETIER1 = 		100000;
			VALUE_SCORETIER2 = 		300000;
			VALUE_SCORETIER3 = 		500000;
			
			VALUE_EXTENDTIMETIER1 = 3f;
			VALUE_EXTENDTIMETIER2 = 7f;
			VALUE_EXTENDTIMETIER3 = 12f;
			
			VALUE_HIGHCOMBOTIER1 = 	30;
			VALUE_HIGHCOMBOTIER2 = 	70;
			VALUE_HIGHCOMBOTIER3 = 	120;
			
			// Tri-color time becomes 5/10/20 and tri-color score 5000/15000/30000, both lower than
			// their initializers.
			VALUE_TRICOLORTIMETIER1 = 5f;
			VALUE_TRICOLORTIMETIER2 = 10f;
			VALUE_TRICOLORTIMETIER3 = 20f;
			
			VALUE_TRICOLORSCORETIER1 = 5000;
			VALUE_TRICOLORSCORETIER2 = 15000;
			VALUE_TRICOLORSCORETIER3 = 30000;
			
			// The booster, lifetime and star thresholds in this branch match their initializers,
			// so for these families toggleValue(false) only undoes a previous debug switch.
			VALUE_BOOSTERS1XGAME  = 10;
			VALUE_BOOSTERS2XGAME  = 10;
			VALUE_BOOSTERS3XGAME  = 10;
			VALUE_BOOSTERS4XGAME  = 10;
			VALUE_BOOSTERS5XGAME  = 10;
			VALUE_BOOSTERS6XGAME  = 10;
			
			VALUE_LIFETIMETOURNAMENTPARTICIPATIONTIER1 = 	2;
			VALUE_LIFETIMETOURNAMENTPARTICIPATIONTIER2 =	4;
			VALUE_LIFETIMETOURNAMENTPARTICIPATIONTIER3 =	6;
			VALUE_LIFETIMETOURNAMENTPARTICIPATIONTIER4 =	9;
			VALUE_LIFETIMETOURNAMENTPARTICIPATIONTIER5 =	12;

			VALUE_LIFETIMEGAMESTIER1 =	10;
			VALUE_LIFETIMEGAMESTIER2 =	25;
			VALUE_LIFETIMEGAMESTIER3 =	100;
			VALUE_LIFETIMEGAMESTIER4 =	500;
			VALUE_LIFETIMEGAMESTIER5 =	1000;
			
			VALUE_LIFETIMESTARREDMATCHESTIER1 =	100;
			VALUE_LIFETIMESTARREDMATCHESTIER2 =	1000;
			VALUE_LIFETIMESTARREDMATCHESTIER3 =	10000;
			
			VALUE_LIFETIMESTARGREENMATCHESTIER1 =	100;
			VALUE_LIFETIMESTARGREENMATCHESTIER2 =	1000;
			VALUE_LIFETIMESTARGREENMATCHESTIER3 =	10000;
			
			VALUE_LIFETIMESTARBLUEMATCHESTIER1 =	100;
			VALUE_LIFETIMESTARBLUEMATCHESTIER2 =	1000;
			VALUE_LIFETIMESTARBLUEMATCHESTIER3 =	10000;
			
			VALUE_LIFETIMEALLBOOSTERSEQUIPPEDTIER1 =10;
			VALUE_LIFETIMEALLBOOSTERSEQUIPPEDTIER2 =50;
			VALUE_LIFETIMEALLBOOSTERSEQUIPPEDTIER3 =100;

			// The friend and share thresholds return to 3/5/10 here. The challenge thresholds are
			// set in neither branch.
			VALUE_SOCIALFRIENDSTIER1 =	3;
			VALUE_SOCIALFRIENDSTIER2 = 	5;
			VALUE_SOCIALFRIENDSTIER3 =	10;
			
			VALUE_SOCIALSCORESHARETIER1 = 3;
			VALUE_SOCIALSCORESHARETIER2 = 5;
			VALUE_SOCIALSCORESHARETIER3 = 10;

			VALUE_MAGE_PARIS_LEVEL_TIER1 = 	3;

			VALUE_MAGE_MISTERTOFFY_LEVEL_TIER1 = 	3;

			// The mage usage and level thresholds return to 10, matching their initializers.
			VALUE_MAGE_TWIGGY_USAGE_TIER1 = 10;
			VALUE_MAGE_TWIGGY_LEVEL_TIER1 = 10;
			
			VALUE_MAGE_COCO_USAGE_TIER1 = 10;
			VALUE_MAGE_COCO_LEVEL_TIER1 = 10;
			
			VALUE_MAGE_MILTON_USAGE_TIER1 = 10;
			VALUE_MAGE_MILTON_LEVEL_TIER1 = 10;
			
			VALUE_MAGE_ASHERA_USAGE_TIER1 = 10;
			VALUE_MAGE_ASHERA_LEVEL_TIER1 = 10;
		}
	}
}
