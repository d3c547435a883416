/*
 * Holds one challenge between the local player and an opponent: each side's name, id, score and
 * picture URL, plus the challenge's direction (sent or received), id, timestamp, source and state.
 * ChallengeManager creates these records through the constructors and setters and stores them in
 * the player's challenge list. When removing, it matches records with Equals.
 * ChallengesNotificationPanel reads the fields to build its rows. ChallengePotentialOpponentData
 * is the smaller record for someone who could be challenged, filled from JSON by
 * ChallengeManager's parsers.
 */
using System;

public class ChallengeData
{
    public string myName;
    public string myCyrivoId;
    public int myScore;
    public string myPicUrl;
    public string opponentName;
    public string opponentCyrivoId;
    public int opponentScore;
    public string opponentPicUrl;
    
    public ChallengeType challengeType;
    public string challengeId;
    public DateTime timestamp;
    public ChallengeOpponentType challengeSource;
    public ChallengeState state;
    
    public ChallengeData()
    {
        this.challengeType = ChallengeType.Received;
        this.challengeId = null;
        // This 1901 stamp lies far outside ChallengeManager's 22-hour window, so a record built
        // with this constructor counts as time-expired until its timestamp is set.
        this.timestamp = new DateTime(1901, 1, 1);
        this.state = ChallengeState.WAITING;
        this.challengeSource = ChallengeOpponentType.Global;
    }
    
    public ChallengeData(ChallengeType cType, ChallengeOpponentType source, string cId, DateTime dateTime)
    {
        this.challengeType = cType;
        this.challengeId = cId;
        this.timestamp = dateTime;
        this.state = ChallengeState.WAITING;
        this.challengeSource = source;
    }
    
    public void setMyInfo(string infCyrivoId, string infName, int infScore, string infPicUrl)
    {
        this.myCyrivoId = infCyrivoId;
        this.myName = infName;
        this.myScore = infScore;
        this.myPicUrl = infPicUrl;
    }
    
    /// <summary>
    /// This overload leaves myCyrivoId unchanged, so it only suits records whose id is already set
    /// or not needed.
    /// </summary>
    public void setMyInfo(string infName, int infScore, string infPicUrl)
    {
        this.myName = infName;
        this.myScore = infScore;
        this.myPicUrl = infPicUrl;
    }
    
    public void setState(ChallengeState infState)
    {
        this.state = infState;
    }
    
    public void setOpponentInfo(string infCyrivoId, string infName, int infScore, string infPicUrl)
    {
        this.opponentCyrivoId = infCyrivoId;
        this.opponentName = infName;
        this.opponentScore = infScore;
        this.opponentPicUrl = infPicUrl;
    }
    
    /// <summary>
    /// Two records are equal when challengeId, challengeType and opponentCyrivoId all match; names,
    /// scores, state and timestamp are ignored. So a Sent and a Received record with the same id
    /// differ, and ChallengeManager.removeChallenge drops every record sharing those three values.
    /// </summary>
    public override bool Equals(System.Object other)
    {
        ChallengeData objOther = (ChallengeData)other;
        
        if(this.challengeId == objOther.challengeId &&
           this.challengeType == objOther.challengeType &&
           this.opponentCyrivoId == objOther.opponentCyrivoId)
            return true;
        
        return false;
    }
    
    /// <summary>
    /// Produces a pipe-separated line used in log output. It leaves out both cyrivo ids and both
    /// picture URLs.
    /// </summary>
    public override string ToString()
    {
        string res = string.Empty;
        
        res = res + "ChallengeType: " + this.challengeType.ToString("G") + " | ";
        res = res + "ChallengeId: " + this.challengeId + " | ";
        res = res + "Source: " + this.challengeSource.ToString("G") + " | ";
        res = res + "State: " + this.state.ToString("G") + " | ";
        res = res + "Me: " + this.myName + "," + this.myScore + " | ";
        res = res + "Opp: " + this.opponentName + "," + this.opponentScore + " | ";
        res = res + "Time: " + this.timestamp.ToString() + " | ";
        
        return res;
    }
}

public class ChallengePotentialOpponentData
{
    public string cyrivoId;
    public int gameId;
    public int score;
    public string userName;
    public string fbId;
    
    public ChallengePotentialOpponentData(){}
}
