/*
 * The custom-data class carries a profile picture, nickname and Facebook id. The score class holds
 * its fields as strings, plus a created timestamp and untyped data.
 */
using System;
public class ScoreoidScoreCustomData
{
	public string profile_pic;
	public string nickname;
	public string facebook_id;
}

public class ScoreoidScore {
	public string score;
	public string platform;
	public string difficulty;
	public string leaderboard;	
	public DateTime created;
	public object data;
}
