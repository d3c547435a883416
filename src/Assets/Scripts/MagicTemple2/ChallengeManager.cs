/*
 * Keeps the player's challenge list in playerData.challengeData and the rules around it: creating
 * sent and received records, expiring them after a time window, limiting repeat sends per round,
 * counting wins and raising achievement popups. getCyrivoIdsFromFbIds and
 * getCyrivoIdsFromGoogleIds start an SDK lookup of opponent ids. The static parsers turn JSON
 * replies into ChallengePotentialOpponentData, and trimPlayerFromOpponentList drops the player
 * themself. sendChallengeNotification packs a ChallengeData into a push payload and an analytics
 * event. Instance methods use pdm, which is set only in Awake; the static helpers read
 * PlayerDataManager.Instance directly.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Newtonsoft.Json;

public class ChallengeManager : MonoBehaviour {
	private static ChallengeManager instance = null;
	/// <summary>
	/// Lazily creates a persistent GameObject carrying this component. AddComponent runs Awake
	/// before returning, while instance is still null, so Awake sets instance and pdm itself. The
	/// assignment here then stores the same object.
	/// </summary>
	public static ChallengeManager Instance
	{
		get{
			if(instance == null){
				GameObject go = new GameObject();
				instance = go.AddComponent<ChallengeManager>();
				
				go.name = "singleton_challengemanager";
				DontDestroyOnLoad(go);
			}
			return instance;
		}
	}
	
	private PlayerDataManager pdm;
	
	/// <summary>
	/// A second ChallengeManager destroys its own GameObject, so only the first stays registered.
	/// Unity's bool check on instance also treats a destroyed manager as absent, letting a new one
	/// take over.
	/// </summary>
	void Awake(){
		if(instance){
			Destroy(gameObject);
			return;
		}
		instance = this;
		this.pdm = PlayerDataManager.Instance;
	}

    /// <summary>
    /// Deserializes a JSON array into opponent records. Each of the four caught exception types is
    /// logged and turns into a null return, so callers must null-check. Other exception types
    /// propagate.
    /// </summary>
    public static List<ChallengePotentialOpponentData> parseChallengeesJson(string str)
	{
        try
        {
            return JsonConvert.DeserializeObject<List<ChallengePotentialOpponentData>> (str);
        }
        catch (JsonSerializationException e)
        {
            GameHelper.LogError("Challenges.parseChallengees Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
            return null;
        }
        catch (InvalidCastException e)
        {
            GameHelper.LogError("Challenges.parseChallengees Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
            return null;
        }
        catch (NullReferenceException e)
        {
            GameHelper.LogError("Challenges.parseChallengees Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
            return null;
        }
        catch (JsonReaderException e)
        {
            GameHelper.LogError("Challenges.parseChallengees Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
            return null;
        }
	}
    
    /// <summary>
    /// Converts a JSON object with keys like "FB|123" and id lists as values into opponent records.
    /// For {"FB|123":["abc"]}, the record gets fbId "123" and cyrivoId "abc". A key without '|'
    /// gives an empty fbId, and a null or empty value list gives an empty cyrivoId. The literal
    /// JSON null makes foreach throw NullReferenceException, which, like the other caught types,
    /// becomes a logged null return.
    /// </summary>
    public static List<ChallengePotentialOpponentData> parseFriendsCyrivoIdsJson(string str)
	{
        try
        {
            Dictionary<string, List<string>> results = JsonConvert.DeserializeObject<Dictionary<string, List<string>>> (str);
            //You have to create this new List<ChallengePotentialOpponentData>, because this parsing we are trying to
            //parse is a Dictionary, not a List<ChallengePotentialOpponentData>.
            List<ChallengePotentialOpponentData> oppList = new List<ChallengePotentialOpponentData>();
            foreach(KeyValuePair<string, List<string>> kvp in results)
            {
                string fbId = string.Empty;
                string cyrivoIdFromFB = string.Empty;
                string romanNickname = string.Empty;
                
                if(kvp.Value != null && kvp.Value.Count > 0)
                    cyrivoIdFromFB = kvp.Value[0];
                
                // Only the second piece is kept, so "FB|123|x" still yields "123".
                string[] separatedKey = kvp.Key.Split(new char[]{'|'});
                if(separatedKey.Length >= 2)
                    fbId = separatedKey[1];
                
                ChallengePotentialOpponentData opp = new ChallengePotentialOpponentData();
                opp.cyrivoId = cyrivoIdFromFB;
                opp.fbId = fbId;
                opp.gameId = Convert.ToInt32("8");

                //Try to find the user's nickname in Friends.
                string id1 = fbId;
                if(PlayerDataManager.Instance.tempFriendsPlayersInfo != null &&
                   PlayerDataManager.Instance.tempFriendsPlayersInfo.Count > 0)
                {
                    // The scan never breaks, so if several friend entries share the fbId, the last
                    // one's display name wins.
                    for(int gp_idx=0; gp_idx<PlayerDataManager.Instance.tempFriendsPlayersInfo.Count; gp_idx++)
                    {
                        if(PlayerDataManager.Instance.tempFriendsPlayersInfo[gp_idx] != null)
                        {
                            if(string.Compare(PlayerDataManager.Instance.tempFriendsPlayersInfo[gp_idx].playerId, id1)==0)
                            {
                                romanNickname = PlayerDataManager.Instance.tempFriendsPlayersInfo[gp_idx].displayName;                                
                            }
                        }
                    }
                }
                
                //If the user is not found, a default nickname is used.
                if(string.IsNullOrEmpty(romanNickname) || string.Compare(romanNickname.ToLower().Trim(), "null")==0)
                {
                    // The random name lives only in this record, so the same friend can get a
                    // different default each time the JSON is parsed.
                    romanNickname = getDefaultNicknameFromCyrivoId(opp.cyrivoId);                
                }

                //Send it to the opp object.
                opp.userName = romanNickname;

                oppList.Add(opp);
            }
            
            return oppList;
        }
        catch (JsonSerializationException e)
        {
            GameHelper.LogError("Challenges.parseChallengees Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
            return null;
        }
        catch (InvalidCastException e)
        {
            GameHelper.LogError("Challenges.parseChallengees Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
            return null;
        }
        catch (NullReferenceException e)
        {
            GameHelper.LogError("Challenges.parseChallengees Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
            return null;
        }
        catch (JsonReaderException e)
        {
            GameHelper.LogError("Challenges.parseChallengees Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
            return null;
        }
	}
    
    /// <summary>
    /// Walks backward so RemoveAt doesn't shift unvisited items. An entry goes if its cyrivoId
    /// equals the player's bsbId or its fbId equals the player's googleId. string.Compare treats
    /// two nulls as equal, so null on both sides also removes an entry. The passed list is changed
    /// in place and the same object is returned.
    /// </summary>
    public static List<ChallengePotentialOpponentData> trimPlayerFromOpponentList(List<ChallengePotentialOpponentData> oppList)
    {   
        for(int i=oppList.Count-1; i>-1; i--)
        {
            if(string.Compare(oppList[i].cyrivoId, PlayerDataManager.Instance.playerData.bsbId)==0)
                oppList.RemoveAt(i);
            else if(string.Compare(oppList[i].fbId, PlayerDataManager.Instance.playerData.googleId)==0)
                oppList.RemoveAt(i);
        }
        
        return oppList;
    }
    
    /// <summary>
    /// Removes every entry that Equals cData, meaning the same challengeId, challengeType and
    /// opponentCyrivoId; it loops backward so removals keep indices valid. Player data is not saved
    /// here.
    /// </summary>
    public static void removeChallenge(ChallengeData cData)
    {
        List<ChallengeData> cList = PlayerDataManager.Instance.playerData.challengeData;
        if(cList != null)
        {
            for(int cId=cList.Count-1; cId>-1; cId--)
            {
                if(cList[cId].Equals(cData))
                    cList.RemoveAt(cId);
            }
        }
    }
    
    /// <summary>
    /// Builds "Player_" plus four digits, each drawn from Random.Range(0,10) whose upper bound is
    /// exclusive, e.g. "Player_0473". Each call draws new digits, so one id can get different names
    /// on different calls.
    /// </summary>
    public static string getDefaultNicknameFromCyrivoId(string cyrivoId)
    {
        string digits4 = string.Empty;
        for(int i=0; i<4; i++)
            digits4 = digits4 + UnityEngine.Random.Range(0,10);
        
        return "Player_"+digits4;
    }
    
    /// <summary>
    /// Builds a push payload for the opponent and logs an analytics event. Only Sent and Received
    /// challenges are handled; any other challengeType returns before anything is sent. In
    /// custom_message, user1 is always the one who issued the challenge and user2 the one who
    /// answered, so the Received branch swaps the order used by Sent. key and keyScore follow the
    /// challenger the same way.
    /// </summary>
    public void sendChallengeNotification(ChallengeData cData)
    {
        ChallengeGCMNotification gcm = new ChallengeGCMNotification();
        gcm.mtype = "CUSTOM";
        gcm.promo_package = "com.cyrivo.games.magictemple2";
        gcm.type = "broadcast";
        
        string eventName = null;
        string key = string.Empty;
        string opp = string.Empty;
        int keyScore = 0;
        int oppScore = 0;
        
        string idc = GameHelper.Instance.isUserFromIndia() ? "i" : "g";
        string age = 10.ToString();
        
        string source = (cData.challengeSource == ChallengeOpponentType.Friend) ? "f" : "a";
        string myImgUrl = cData.myPicUrl;
        // custom_message separates key and value with ':', so colons in picture URLs, such as the
        // one after the scheme, become '|' to keep each pair splittable.
        if(myImgUrl != null)    myImgUrl = myImgUrl.Replace(":", "|");
        string oppImgUrl = cData.opponentPicUrl;
        if(oppImgUrl != null)   oppImgUrl = oppImgUrl.Replace(":", "|");
        // Names are percent-escaped because Uri.EscapeDataString encodes ',' and ':', the
        // separators of custom_message; a null name becomes empty. The generic_message texts below
        // use the raw names.
        string myName = Uri.EscapeDataString(cData.myName ?? string.Empty);
        string oppName = Uri.EscapeDataString(cData.opponentName ?? string.Empty);
        
        if(cData.challengeType == ChallengeType.Sent)
        {
            gcm.username = "Magic Temple 2 - Challenge Received!";
            gcm.generic_message = "You've been challenged by " + cData.myName + ".";
            
            // The timestamp format uses '.' and '-' instead of ':', so it does not clash with the
            // key:value pairing.
            gcm.custom_message = "type:challenge,id:" + cData.challengeId +
                                        ",source:" + source +
                                        ",user1:" + cData.myCyrivoId + ",name1:" + myName + ",score1:" + cData.myScore + ",pic1:" + myImgUrl +
                                        ",user2:" + cData.opponentCyrivoId + ",name2:" + oppName + ",score2:" + cData.opponentScore + ",pic2:" + oppImgUrl +
                                        ",timestamp:" + cData.timestamp.ToString("MM/dd/yyyy-HH.mm.ss");
            
            eventName = "origin";
            key = cData.myCyrivoId;
            opp = cData.opponentCyrivoId;
            keyScore = cData.myScore;
            oppScore = cData.opponentScore;
        }
        else if(cData.challengeType == ChallengeType.Received)
        {
            // Stays empty for WAITING or EXPIRED, so such a Received challenge sends a
            // notification with an empty generic_message. Every text names myName, the local
            // player, as the subject.
            string challengeState = string.Empty;
            if(cData.state == ChallengeState.WIN)
                challengeState = cData.myName + " won the challenge.";
            else if(cData.state == ChallengeState.LOST)
                challengeState = cData.myName + " lost the challenge.";
            else if(cData.state == ChallengeState.DRAW)
                challengeState = "Your challenge with " + cData.myName + " has ended in a tie.";
                
            gcm.username = "Magic Temple 2 - Challenge Accepted!";
            gcm.generic_message = challengeState;
            
            gcm.custom_message = "type:challenge,id:" + cData.challengeId +
                                        ",source:" + source +
                                        ",user1:" + cData.opponentCyrivoId + ",name1:" + oppName + ",score1:" + cData.opponentScore + ",pic1:" + oppImgUrl +
                                        ",user2:" + cData.myCyrivoId + ",name2:" + myName + ",score2:" + cData.myScore + ",pic2:" + myImgUrl +
                                        ",timestamp:" + cData.timestamp.ToString("MM/dd/yyyy-HH.mm.ss");
            
            eventName = "response";
            key = cData.opponentCyrivoId;
            opp = cData.myCyrivoId;
            keyScore = cData.opponentScore;
            oppScore = cData.myScore;
        }
        else
        {
            return;
        }
        
        if(string.IsNullOrEmpty(eventName)) eventName = string.Empty;
        
        // The whole gcm object is serialized to JSON and delivered to the opponent's id only, with
        // the local name passed as sender.
        string finalMessage = JsonConvert.SerializeObject(gcm);
        GameHelper.Log(">> Challenge Notification message JSON: " + finalMessage);
        
        List<string> cyrivoIds = new List<string>();
        cyrivoIds.Add(cData.opponentCyrivoId);
        GamesSDKNamespace.GamesSDK.sendGCMNotification(cData.myName, finalMessage, cyrivoIds);
        
        // Event label: "GT_8_", then challenger id, answerer id, challengeId, and the timestamp as
        // ddMMyyyy digits, joined by underscores.
        string gcmProtocol = "GT_8_"+key+"_"+opp+"_"+cData.challengeId + "_" + cData.timestamp.ToString("ddMMyyyy");
        GamesSDKNamespace.GamesSDK.LogEvent("8", "user_challenge", source, gcmProtocol, eventName, key, keyScore.ToString(), opp, age, idc, oppScore.ToString());
    }
    
    /// <summary>
    /// Creates a Sent challenge stamped with UtcNow and a new id, using the given score for the
    /// player and 0 for the opponent, and appends it to the stored list. Picture URLs are built
    /// only when a Facebook id is present; otherwise they stay null. It neither saves player data
    /// nor adds the opponent to challengeRoundSentAmount, and it needs challengeData to be
    /// non-null.
    /// </summary>
    public ChallengeData createChallengeSend(int score, ChallengeOpponentType sourceType, ChallengePotentialOpponentData opponentData)
    {
        string challengeId = getNewChallengeId();
        
        string myPicUrl = null;
        if(string.IsNullOrEmpty(pdm.playerData.facebookId) == false)
            myPicUrl = "http://graph.facebook.com/" + pdm.playerData.facebookId + "/picture?type=square";
            
        string oppPicUrl = null;
        if(string.IsNullOrEmpty(opponentData.fbId) == false)
            oppPicUrl = "http://graph.facebook.com/" + opponentData.fbId + "/picture?type=square";
        
        DateTime now = DateTime.UtcNow;
        ChallengeData gcd = new ChallengeData(ChallengeType.Sent, sourceType, challengeId, now);
        gcd.setMyInfo(pdm.playerData.bsbId, pdm.playerData.accountNickname, score, myPicUrl);
        gcd.setOpponentInfo(opponentData.cyrivoId, opponentData.userName, 0, oppPicUrl);
        
        pdm.playerData.challengeData.Add(gcd);
        
        return gcd;
    }
    
    /// <summary>
    /// Records a challenge the player received. Only opponent fields and the given timestamp are
    /// set, so the player's own fields stay null or 0 until setMyInfo. The state starts as WAITING,
    /// and the record is appended without saving.
    /// </summary>
    public ChallengeData createChallengeReceived(string challengeId, ChallengeOpponentType sourceType, DateTime challengeTimestamp,
                                                 string oppCyrivoId, string oppUsername, int oppScore, string oppImgUrl = null)
    {
        ChallengeData gcd = new ChallengeData(ChallengeType.Received, sourceType, challengeId, challengeTimestamp);
        gcd.setOpponentInfo(oppCyrivoId, oppUsername, oppScore, oppImgUrl);
        
        pdm.playerData.challengeData.Add(gcd);
        
        return gcd;
    }
    
    /// <summary>
    /// Decides whether cyrivoId should be held back from sending. Only Sent challenges to that id
    /// still inside the time window count: a WAITING one blocks at once, and a finished one blocks
    /// only when the round count has reached lpChallengeLimitPerResetCycle. Example: with a limit
    /// of 2, the id listed twice this round and a LOST challenge to it from 5 hours ago, it returns
    /// true. With no such challenge in the window it returns false, whatever the count.
    /// </summary>
    public bool isChallengeSentToCyrivoId(string cyrivoId)
    {
        // Creates the list on first use, so this loop and later Add calls have a list to work on.
        if(pdm.playerData.challengeData == null)    pdm.playerData.challengeData = new List<ChallengeData>();
        
        int amountOfChallengesSent = this.getAmountOfChallengesSentToPlayer(cyrivoId);
        
        for(int i=0; i<pdm.playerData.challengeData.Count; i++)
        {
            if(pdm.playerData.challengeData[i].challengeType == ChallengeType.Sent &&
               pdm.playerData.challengeData[i].opponentCyrivoId == cyrivoId &&
               Instance.isChallengeTimeExpired(pdm.playerData.challengeData[i].timestamp) == false)
            {
                //Only a click of a Challenge whose state is WAITING is considered as non-permitted to send
                //another challenge to the same user.
                if(pdm.playerData.challengeData[i].state == ChallengeState.WAITING)
                {
                    GameHelper.Log(" >> isChallengeSentToCyrivoId - [" + amountOfChallengesSent + "] challenges sent to [" + cyrivoId + "]. But a Challenge is still PENDING, so name removed.");
                    return true;
                }
                else
                {
                    if(amountOfChallengesSent >= pdm.lpChallengeLimitPerResetCycle.Value)
                    {
                        GameHelper.Log(" >> isChallengeSentToCyrivoId - [" + amountOfChallengesSent + "] challenges sent to [" + cyrivoId + "]. Quantity exceeded, so name removed.");
                        return true;
                    }
                }
            }
        }
        
        GameHelper.Log(" >> isChallengeSentToCyrivoId - [" + amountOfChallengesSent + "] challenges sent to [" + cyrivoId + "]. Sending to this user permitted.");
        return false;
    }

    //Given the List<GPGScore> fbList will get the opponent CyrivoIds for each of them and
    //construct ChallengePotentialOpponentData objects for all of them. The finished list
    //with opponent CyrivoIds will global variable PlayerDataManager.Instance.tempFriendsCyrivoIdsList,
    //and you can get this list via a pull to PlayerDataManager.Instance.tempFriendsCyrivoIdsList
    //inside a callback getFriendsCyrivoIdsCallback
    public void getCyrivoIdsFromGoogleIds(List<GPGScore> fbList)
    {
        List<string> scoresGplusIds = new List<string>();
        string idsLog = string.Empty;
            
        // Players with a null or empty playerId are skipped; the rest are passed to the SDK in
        // list order.
        for(int i=0; i<fbList.Count; i++)
        {
            if(string.IsNullOrEmpty(fbList[i].playerId) == false)
            {
                scoresGplusIds.Add(fbList[i].playerId);
                idsLog = idsLog + "("+fbList[i].playerId+")";
            }
        }
            
        GameHelper.Log(" ChallengeManager.getCyrivoIdsFromFbIds: " + idsLog);
        GamesSDKNamespace.GamesSDK.getCYRIVOIdsForGplusIds(scoresGplusIds);
    }
    
    //Given the List<Dictionary<string, object>> fbList will get the opponent CyrivoIds for each of them and
    //construct ChallengePotentialOpponentData objects for all of them. The finished list
    //with opponent CyrivoIds will global variable PlayerDataManager.Instance.tempFriendsCyrivoIdsList,
    //and you can get this list via a pull to PlayerDataManager.Instance.tempFriendsCyrivoIdsList
    //inside a callback getFriendsCyrivoIdsCallback
    public void getCyrivoIdsFromFbIds(List<Dictionary<string, object>> fbList)
    {
        List<string> scoresFbIds = new List<string>();
        string idsLog = string.Empty;
            
        foreach(Dictionary<string, object> namedUser in fbList)
        {
            // Every entry needs a "uid" key: the Dictionary indexer throws KeyNotFoundException
            // otherwise, and a null value throws on ToString.
            if(string.IsNullOrEmpty(namedUser["uid"].ToString()) == false)
            {
                // The "FB|" prefix matches the key format that parseFriendsCyrivoIdsJson splits on
                // '|'.
                scoresFbIds.Add("FB|" + namedUser["uid"].ToString());
                idsLog = idsLog + "(FB|" + namedUser["uid"].ToString() + ")";
            }
        }
            
        GameHelper.Log(" ChallengeManager.getCyrivoIdsFromFbIds: " + idsLog);
        GamesSDKNamespace.GamesSDK.getCYRIVOIdsForFBIds(scoresFbIds);
    }
    
    /// <summary>
    /// The id is the tournament id for now, then "_", then challengeStatSentLifetime, e.g. "37_12".
    /// The counter is only read here, so two calls with no change to it give the same id.
    /// </summary>
    private string getNewChallengeId()
    {        
        int weekId = TournamentChecker.GetTournamentIDFromDateTime(DateTime.UtcNow);
        
        string newChallId = weekId.ToString() +"_"+ pdm.playerData.challengeStatSentLifetime.ToString();
        GameHelper.Log(" >> Generated new challenge id: " + newChallId);
        
        return newChallId;
    }
    
    /// <summary>
    /// A time-expired challenge counts as stale only while WAITING or EXPIRED. WIN, LOST and DRAW
    /// records stay regardless of age, so trimChallengeListOfExpired keeps them.
    /// </summary>
    public bool isChallengeExpired(ChallengeData cData)
    {
        if(this.isChallengeTimeExpired(cData.timestamp))
        {
            if(cData.state == ChallengeState.WAITING || cData.state == ChallengeState.EXPIRED)
                return true;
        }
        
        return false;
    }
    
    /// <summary>
    /// The valid window is more than -1 and at most 22 hours between challengeTimestamp and UtcNow.
    /// Examples: 5 hours ago gives 5, not expired; 23 hours ago is expired; 2 hours in the future
    /// gives -2, expired. Subtract ignores DateTime.Kind, so a local-time stamp is off by the zone
    /// difference.
    /// </summary>
    public bool isChallengeTimeExpired(DateTime challengeTimestamp)
    {
        TimeSpan hDiff = DateTime.UtcNow.Subtract(challengeTimestamp);
        
        GameHelper.Log(" >> isChallengeTimeExpired - ChallengeTime of [" + challengeTimestamp.ToString() + "] has hoursDiff of [" + hDiff.TotalHours + "]");
        if(hDiff.TotalHours > -1 && hDiff.TotalHours <= 22)
            return false;
        else
            return true;
    }
    
    /// <summary>
    /// The backward loop keeps indices valid while removing. Player data is not saved here.
    /// </summary>
    public void trimChallengeListOfExpired()
    {
        if(pdm.playerData.challengeData == null)    return;
        
        for(int i=pdm.playerData.challengeData.Count-1; i>-1; i--)
        {
            if(this.isChallengeExpired(pdm.playerData.challengeData[i]))
                pdm.playerData.challengeData.RemoveAt(i);
        }
    }
    
    /// <summary>
    /// Round counts reset when the day id for now differs from the stored challengeRoundId. The
    /// list is cleared or created first, then the id is updated, so the reset happens once per id
    /// change. Calling this before isChallengeSentToCyrivoId keeps a previous day's sends out of
    /// the limit.
    /// </summary>
    public void updateChallengeRoundLimits()
    {
        int nowDayId = TournamentChecker.GetDayIDFromDateTime(DateTime.UtcNow);
        
        if(pdm.playerData.challengeRoundId != nowDayId)
        {
            if(pdm.playerData.challengeRoundSentAmount != null)
            {
                pdm.playerData.challengeRoundSentAmount.Clear();
            }
            else
            {
                pdm.playerData.challengeRoundSentAmount = new List<string>();
            }
            
            pdm.playerData.challengeRoundId = nowDayId;
        }
    }

    /// <summary>
    /// Bumps both the weekly and lifetime win counts and saves, then checks achievements against
    /// the lifetime total.
    /// </summary>
    public void addChallengeWon(){
        pdm.playerData.challengeWonThisWeek++;
        pdm.playerData.challengeWonLifetime++;
		PlayerDataManager.Instance.savePlayerData();
        this.checkAchievements(pdm.playerData.challengeWonLifetime);
    }

    public int getChallengeWon(){
		return pdm.playerData.challengeWonThisWeek;
	}

	/// <summary>
	/// Only the weekly count is reset; the lifetime count, which drives achievements, is kept.
	/// </summary>
	public void resetChallengeWon(){
		pdm.playerData.challengeWonThisWeek = 0;
		PlayerDataManager.Instance.savePlayerData();
	}
    
    /// <summary>
    /// challengeRoundSentAmount holds one id per send, so counting matching entries gives the sends
    /// to that player this round. If the player's id appears three times, the result is 3; a null
    /// list gives 0.
    /// </summary>
    public int getAmountOfChallengesSentToPlayer(string cyrivoId)
    {
        if(pdm.playerData.challengeRoundSentAmount == null)  return 0;
        
        int amountSentToUsr = 0;
        for(int i=0; i<pdm.playerData.challengeRoundSentAmount.Count; i++)
        {
            if(string.Compare(pdm.playerData.challengeRoundSentAmount[i], cyrivoId)==0)
            {
                amountSentToUsr++;
            }
        }
        
        return amountSentToUsr;
    }

    /// <summary>
    /// Takes the status of the three tiers, lets AchievementsManager update with the win count,
    /// then takes the status again. Each tier whose status changed gets a popup. The first snapshot
    /// must come before checkChallengeWon, or no change would be seen.
    /// </summary>
    private void checkAchievements(int challengeWon)
    {
        AchievementsManager achievementsManager = AchievementsManager.Instance;

        Boolean[] resultBefore = new Boolean[3];
        Boolean[] resultAfter = new Boolean[3];
        
        // [STATUS] Check before.
        resultBefore[0] = achievementsManager.checkStatus(AchievementId.KEY_CHALLENGEWON_TIER1);
        resultBefore[1] = achievementsManager.checkStatus(AchievementId.KEY_CHALLENGEWON_TIER2);
        resultBefore[2] = achievementsManager.checkStatus(AchievementId.KEY_CHALLENGEWON_TIER3);
        
        // [UPDATE]
        achievementsManager.checkChallengeWon(challengeWon, true);
        
        // [STATUS] Check after.
        resultAfter[0] = achievementsManager.checkStatus(AchievementId.KEY_CHALLENGEWON_TIER1);
        resultAfter[1] = achievementsManager.checkStatus(AchievementId.KEY_CHALLENGEWON_TIER2);
        resultAfter[2] = achievementsManager.checkStatus(AchievementId.KEY_CHALLENGEWON_TIER3);
        
        // Shows achievement popup regardless of the platform.
        if (resultBefore[0] != resultAfter[0])
        {
            DialogManager.Instance.showAchievement(AchievementId.KEY_CHALLENGEWON_TIER1, null);
        }

        if (resultBefore[1] != resultAfter[1])
        {
            DialogManager.Instance.showAchievement(AchievementId.KEY_CHALLENGEWON_TIER2, null);
        }

        if (resultBefore[2] != resultAfter[2])
        {
            DialogManager.Instance.showAchievement(AchievementId.KEY_CHALLENGEWON_TIER3, null);
        }
    }
}
