/*
 * Provides a persistent singleton for account-related remote calls. It pushes the player's name
 * and phone number to ScoreoidManager: first it checks whether the player record exists, then it
 * updates or creates it. It also stores phone and nickname locally and reports login states. It
 * fetches the current server time and works out the active tournament from it through
 * TournamentChecker. Network replies arrive in private callbacks, and the tournament request keeps
 * its caller's handler in a field until the reply comes.
 */
using UnityEngine;
using Newtonsoft.Json;

#region Time Api
/// <summary>
/// Target for deserializing the time reply; only dateString is read, as a DateTime parsed by
/// Json.NET.
/// </summary>
[System.Serializable]
public class TimeApi{
	public object unixtime;
	public object utc_offset;
	public System.DateTime dateString;
	public object timezone;
}
#endregion

public class SocialNetworkManager : MonoBehaviour {
	
	#region Handlers
	/// <summary>
	/// Holds the handler of the latest tournament request; a second request made before the reply
	/// arrives replaces the first handler.
	/// </summary>
	private System.Action<string, ServerTournamentInfo> getTournamentInfoFromServerHandler;
	#endregion
	
	void Start(){
		
	}
	
	void Update(){
		
	}
	
	#region Singleton Behavior
	private static SocialNetworkManager instance = null;
	/// <summary>
	/// Created lazily on first access, on a new GameObject kept across scene loads. AddComponent
	/// runs Awake at once while instance is still null, so Awake stores the new component instead
	/// of destroying it.
	/// </summary>
	public static SocialNetworkManager Instance{
		get{
			if(instance == null){
				
				GameObject singletonSocialNetworkManager = new GameObject();
				instance = singletonSocialNetworkManager.AddComponent<SocialNetworkManager>();
				singletonSocialNetworkManager.name = "singleton_socialnetworkmanager";
			
				DontDestroyOnLoad(singletonSocialNetworkManager);
			}
			return instance;
		}
	}
	
	/// <summary>
	/// A second copy placed in a scene destroys its own GameObject, so only the first instance
	/// survives.
	/// </summary>
	void Awake(){
		if(instance){
			DestroyObject(gameObject);
			return;
		}
		instance = this;
	}
	#endregion

    /// <summary>
    /// The username is "fb_" plus the lower-cased accountId. The existence check's reply goes to
    /// onScoreoidCheckPlayerExists, which performs the write.
    /// </summary>
    public void updatePlayerRemoteInfo()
    {
        // update facebook names
        string playerName = "fb_" + PlayerDataManager.Instance.playerData.accountId.ToLower();

        ScoreoidManager.Instance.getPlayerEncrypted(playerName,
                                                    new System.Action<string, string, ScoreoidPlayer>(onScoreoidCheckPlayerExists));
    }

    /// <summary>
    /// Only saves locally and reports success at once; nothing is sent to the server here.
    /// </summary>
    public void storePhoneNumberInfo(string phoneNumber, string nickname, System.Action<bool> onLoginComplete)
    {
        PlayerDataManager.Instance.playerData.accountPhoneNumber = phoneNumber;
        PlayerDataManager.Instance.playerData.accountNickname = nickname;
        PlayerDataManager.Instance.savePlayerData();

        if(onLoginComplete != null)
        {
            onLoginComplete(true);
        }
    }

    /// <summary>
    /// Status "100" means the player exists, so the record is updated with the last argument false.
    /// Any other status, including errors, creates it with true. The phone number travels in the
    /// boost field.
    /// </summary>
    private void onScoreoidCheckPlayerExists(string statusCode, string errorMsg, ScoreoidPlayer playerInfo)
    {
        string playerName = "fb_" + PlayerDataManager.Instance.playerData.accountId.ToLower();

        ScoreoidPlayer testPlayer = new ScoreoidPlayer();

        // set variables
        testPlayer.username = playerName;
        testPlayer.first_name = PlayerDataManager.Instance.playerData.facebookName;
        testPlayer.boost = PlayerDataManager.Instance.playerData.accountPhoneNumber;

        if (string.Compare(statusCode, "100") == 0) // player already exists
        {
            ScoreoidManager.Instance.setPlayerEncrypted(testPlayer, new System.Action<string, string, ScoreoidSetResponse>(onScoreoidSetPlayerComplete), false);
        }

        else // create player
        {
            ScoreoidManager.Instance.setPlayerEncrypted(testPlayer, new System.Action<string, string, ScoreoidSetResponse>(onScoreoidSetPlayerComplete), true);
        }
    }

    /// <summary>
    /// The outcome is only logged; a null response is treated as failure.
    /// </summary>
    private void onScoreoidSetPlayerComplete(string statusCode, string errorMsg, ScoreoidSetResponse response)
    {
        if (response == null)
        {
            GameHelper.Log("RemoteSetPlayerComplete: FAILED (Code: " + statusCode + ", Mesg: " + errorMsg + ")");
        }
        else
        {
            GameHelper.Log("RemoteSetPlayerComplete: " + response.success + "(Code: " + statusCode + ", Mesg: " + errorMsg + ")");
        }
    }

    #region Login Status
    /// <summary>
    /// Always returns false.
    /// </summary>
    public bool isFacebookLoggedIn(){
		return false;
	}
    /// <summary>
    /// True when phone and nickname are both non-empty and the trimmed phone has at least 10
    /// characters. "12345 6789" trims to 10 and passes, while "123456789" fails. A null field
    /// throws on its Equals call, which is caught and gives false.
    /// </summary>
    public bool isPhoneDataLogged()
    {
        try
        {
            if (!PlayerDataManager.Instance.playerData.accountPhoneNumber.Equals(null) && !PlayerDataManager.Instance.playerData.accountNickname.Equals(null) && 
                !string.Compare(PlayerDataManager.Instance.playerData.accountPhoneNumber, string.Empty).Equals(0) && !string.Compare(PlayerDataManager.Instance.playerData.accountNickname.ToLower(), string.Empty).Equals(0) &&
                PlayerDataManager.Instance.playerData.accountPhoneNumber.Trim().Length >= 10)
            {
                return true;
            }
        }
        catch(System.NullReferenceException)
        {
            return false;
        }
                
        return false;
    }
	public bool isGPGSignedIn(){
		return PlayGameServices.isSignedIn();
	}
    public void getTournamentInfoFromServer(System.Action<string, ServerTournamentInfo> completionHandler)
    {
        this.getTournamentInfoFromServerHandler = completionHandler;
		// Sent as a raw POST; the reply goes to onGetTournamentInfoFromServerComplete.
		StartCoroutine(NetworkManager.postRequestRaw("http://www.timeapi.org/utc/now.json", onGetTournamentInfoFromServerComplete, null));
    }
	/// <summary>
	/// Each path calls the stored handler at most once. A non-"100" status or any error passes
	/// "status error" and null. Success passes the status code and the info. A
	/// NullReferenceException while building the info passes "0000" and null. A missing body or
	/// null parse passes the status and null.
	/// </summary>
	private void onGetTournamentInfoFromServerComplete(string statusCode, string error, string json){
		if(!statusCode.Equals("100") || error != null){
            if (this.getTournamentInfoFromServerHandler != null) { this.getTournamentInfoFromServerHandler(statusCode + " " + error, null); }
			return;
		}
		
		if(json != null){
			TimeApi serverUTCTime = JsonConvert.DeserializeObject<TimeApi>(json);
			
			if(serverUTCTime != null){
				try{
					// The server time is converted to UTC and kept in tempCurrentServerDateTime
					// before the tournament is derived from it.
					System.DateTime currServerDateTime = serverUTCTime.dateString.ToUniversalTime();
                    PlayerDataManager.Instance.tempCurrentServerDateTime = currServerDateTime;
					
					int currTournamentID = TournamentChecker.GetTournamentIDFromDateTime(currServerDateTime);
					ServerTournamentInfo tourInfo = TournamentChecker.GetTournamentInfoFromID(currTournamentID);
					// tournamentLeft spans from the server time to the tournament's last second;
					// TournamentChecker.Update counts it down afterwards.
					tourInfo.tournamentLeft = tourInfo.tournamentEnd.Subtract(currServerDateTime);
					
					if(this.getTournamentInfoFromServerHandler != null){ this.getTournamentInfoFromServerHandler(statusCode, tourInfo); }
					return;
				}
				catch(System.NullReferenceException){
					if(this.getTournamentInfoFromServerHandler != null){ this.getTournamentInfoFromServerHandler("0000", null); }
					return;
				}
			}
		}
        if (this.getTournamentInfoFromServerHandler != null) { this.getTournamentInfoFromServerHandler(statusCode, null); }
	}
	#endregion
}
