// Stand-in for the Prime31 Google Play Game Services plugin's data types (GPGScore, GPGPlayerInfo, GPGLeaderboardTimeScope).
using System;

public enum GPGLeaderboardTimeScope {
	ThisWeek = 2,
	ALL_TIME = 3
}

public class GPGPlayerInfo {
	public string name;
}

public class GPGScore {
	public string leaderboardId;
	public string playerId;
	public string displayName;
	public string avatarUrl;
	public string avatarUrlHiRes;
	public string formattedRank;
	public string formattedScore;
	public double writeTimestamp;
	public double value;
	public double rank;
}
