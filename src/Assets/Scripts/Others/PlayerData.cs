/*
 * Holds one player's saved state as plain public fields: account identity, booster and setting
 * flags, coins and scores, tournament and challenge progress, and ad and reminder bookkeeping. It
 * also covers alert badge counters and achievement tiers and counters. A new instance starts with
 * 100 coins, a selected mage of -1 and both install checkpoints true. Every list starts empty
 * except localReminderNotificationId. JsonFx is imported alongside these fields, and their public,
 * flat layout is what a serialized copy of the player would contain.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using JsonFx.Json;

public class PlayerData
{
	public bool isNewInstallCheckpoint1 = true;
	public bool isNewInstallCheckpoint2 = true;
	
	//Player State
	public string accountId = "0";
	public AccountLoginType accountType;
	public string countryCode;//sg
	public List<MageCustomData> playerMageData = new List<MageCustomData>();
	public List<int> mageRevealNotified = new List<int>();
	/// <summary>
	/// Starts at -1, a value no list index can take.
	/// </summary>
	public int playerSelectedMage = -1;
	public string accountNickname;
	public string accountPhoneNumber;
	public string bsbId;
	public string googleId;
	/// <summary>
	/// These three start as empty strings, while the other id and name strings have no initializer
	/// and start null.
	/// </summary>
	public string facebookId = string.Empty;
	public string facebookName = string.Empty;
	public string facebookPicture = string.Empty;
	
	//Booster States
	public bool boosterAvailableTime = false;
	public bool boosterAvailableGemEffect = false;
	public bool boosterAvailableCombo = false;
	public bool boosterAvailableHeadStart = false;
	public bool boosterAvailableFinalSurge;
	public bool boosterAvailableTempleBlessing;
	
	//Coin Boosters
	public bool coinMultiplier1;	
	
	//Game Data
	public int highscore;
	public int highscoreThisTournament;
	//Player State
	public int coins = 100;
	public float totalAmountSpent = 0;
	
	public bool settingBGM = true;
	public bool settingSFX = true;
	
	public int friendCount = 0;
	public int playerGlobalRank;
	public int playerFriendsRank;
	
	public string clientVersion = "1.0";
	
	public int dayId;
	public int tournamentId;
	public int prevTournamentId;
	public bool showTournamentResults = false;
	public bool isTournamentRewardsUnclaimed = false;
	/// <summary>
	/// Starts at a fixed early default, so any real timestamp compares later than it.
	/// </summary>
	public DateTime lastTournamentRewardInfoModalDateTime = new DateTime(1901, 1, 1);
	
	public double totalLifeTimePlaySession = 0; //in seconds
	public bool isLongAbsenceReturnRewardPending = false;
	
	public int ftueTracker = 0;
	
	public bool dailyCoinBox;
	
	public int dailyRewardDayId = 0;
	
	public int isActionFBPageLiked = 0;
	public int isActionGameFBPageLiked = 0;
	public int isActionReviewDone = 0;
	/// <summary>
	/// Kept as int rather than bool, like the other isAction fields above it.
	/// </summary>
	public int isActionDrariVoTwitterFollowed = 0;
	
	public bool isFacebookLoginRewardClaimed = false;
	public int adsMoreAppsClickCount = 0;
	public int scoreSocialShares = 0;
	
	/// <summary>
	/// Same early default as the other DateTime fields, so code comparing against it sees every
	/// real time as later.
	/// </summary>
	public DateTime dateTimeCurrentAdCycleStart = new DateTime(1901, 1, 1);
	
	public List<int> tournamentsParticipated = new List<int>();
	public List<FriendInviteInfo> socialUsersIdInvited = new List<FriendInviteInfo>();
	
	public List<MyBestScore> localHighscores = new List<MyBestScore>();
	
	public DateTime lastPlayedDateTime = new DateTime(1901, 1, 1);
	/// <summary>
	/// Unlike the other lists, this auto-property has no initializer and is null on a new instance,
	/// so it must be assigned before items are added.
	/// </summary>
	public List<int> localReminderNotificationId { get; set; }
	public List<int> loggedSessionsByUniqueDayID = new List<int>();
	
	//**********************************************************
	//Challenge system value
	//*********************************************************
	public int challengeWonThisWeek = 0;
	public int challengeWonLifetime=0;
	/// <summary>
	/// Starts empty; code reading it must handle a player with no entries.
	/// </summary>
	public List<ChallengeData> challengeData = new List<ChallengeData>();
	public List<string> challengeRoundSentAmount = new List<string>();
	
	public int challengeStatSentLifetime=0;
	public int challengeStatAcceptedLifetime=0;
	
	public int challengeRoundId = 0;
	
	//********************************************************
	
	//true tower reward obtained
	public bool ttrRewardsMisterToffy = false;
	public bool ttrRewardsTwiggy = false; 
	public bool ttrRewardsMilton = false;
	public bool ttrRewardsCoco = false;
	public bool ttrRewardsAshera = false;
	
	/// <summary>
	/// Shares the early default used by the other DateTime fields.
	/// </summary>
	public DateTime lastTTRModalDateTime = new DateTime(1901, 1, 1);
	
	//Cash Shop Badges
	public int alertBadgeCashShop = 0; //if there is a cash shop item unpurchased, else this should be 0.
	/// <summary>
	/// Counters rather than flags, like alertBadgeCashShop, with 0 meaning nothing to show.
	/// </summary>
	public int alertBadgeRankings = 0;
	public int alertBadgeSettings = 0;
	public int alertBadgeAchievements = 0; //if there is an unclaimed achievement, else this should be 0.
	
	public int alertBadgeCashShopItemLikeGame = 0;
	public int alertBadgeCashShopItemRateGame = 0;
	public int alertBadgeCashShopItemLikeMojo = 0;
	public int alertBadgeCashShopItemFollowMojo = 0;
	
	public int alertBadgeSettingsHelp = 0;
	
	//Achievement Data
	public bool achievementScoreTier1 = false;
	public bool achievementScoreTier2 = false;
	public bool achievementScoreTier3 = false;
	
	public bool achievementExtendTimeTier1 = false;
	public bool achievementExtendTimeTier2 = false;
	public bool achievementExtendTimeTier3 = false;
	
	public bool achievementHighComboTier1 = false;
	public bool achievementHighComboTier2 = false;
	public bool achievementHighComboTier3 = false;
	
	public bool achievementRedMatchesSingleGameTier1 = false;
	public bool achievementRedMatchesSingleGameTier2 = false;
	public bool achievementRedMatchesSingleGameTier3 = false;
	
	public bool achievementGreenMatchesSingleGameTier1 = false;
	public bool achievementGreenMatchesSingleGameTier2 = false;
	public bool achievementGreenMatchesSingleGameTier3 = false;
	
	public bool achievementBlueMatchesSingleGameTier1 = false;
	public bool achievementBlueMatchesSingleGameTier2 = false;
	public bool achievementBlueMatchesSingleGameTier3 = false;
	
	public bool achievementTriColorTimeTier1 = false;
	public bool achievementTriColorTimeTier2 = false;
	public bool achievementTriColorTimeTier3 = false;
	
	public bool achievementTriColorScoreTier1 = false;
	public bool achievementTriColorScoreTier2 = false;
	public bool achievementTriColorScoreTier3 = false;
	
	/// <summary>
	/// Ints, unlike the bool tier flags grouped around them.
	/// </summary>
	public int achievementBoosters1XGame;
	public int achievementBoosters2XGame;
	public int achievementBoosters3XGame;
	public int achievementBoosters4XGame;
	public int achievementBoosters5XGame;
	public int achievementBoosters6XGame;
	
	/// <summary>
	/// Five tiers here, where the other achievement groups have three.
	/// </summary>
	public bool achievementLifetimeTournamentParticipationTier1 = false;
	public bool achievementLifetimeTournamentParticipationTier2 = false;
	public bool achievementLifetimeTournamentParticipationTier3 = false;
	public bool achievementLifetimeTournamentParticipationTier4 = false;
	public bool achievementLifetimeTournamentParticipationTier5 = false;
	
	/// <summary>
	/// The loading screen reads this: with N games played and N below the tip count, it shows tip N
	/// instead of a random one.
	/// </summary>
	public int achievementLifetimeGames = 0;
	public int achievementLifetimeStarRedMatches = 0;
	public int achievementLifetimeStarGreenMatches = 0;
	public int achievementLifetimeStarBlueMatches = 0;
	public int achievementLifetimeAllBoostersEquipped = 0;
	
	public bool achievementSocialFriendsTier1 = false;
	public bool achievementSocialFriendsTier2 = false;
	public bool achievementSocialFriendsTier3 = false;
	
	public bool achievementSocialScoreShareTier1 = false;
	public bool achievementSocialScoreShareTier2 = false;
	public bool achievementSocialScoreShareTier3 = false;
	
	/// <summary>
	/// Like the other tier groups, each flag starts false on a new instance.
	/// </summary>
	public bool achievementChallengeWonTier1 = false;
	public bool achievementChallengeWonTier2 = false;
	public bool achievementChallengeWonTier3 = false;
}
