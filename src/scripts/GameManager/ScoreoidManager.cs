/*
 * Sends player, score, rank and leaderboard requests to the Scoreoid web API from one persistent
 * Unity object, and reports each result through a callback instead of a return value. Each public
 * method starts a coroutine that builds a query string holding the API key and the request
 * parameters, encrypts it with Encrypt, and posts it as form field "s" next to a plain "game_id"
 * field to the base URL plus an endpoint name. The coroutine yields every frame until the request
 * finishes. It then either reports the transport error or passes the reply through Decrypt and
 * deserializes the JSON into the expected type. Callbacks receive a string status ("100" on
 * success; "0000", "0101", "0003" or "502" otherwise), the request error text, and the parsed data
 * or a null or -1 placeholder. Several requests read the tournament window and account data from
 * PlayerDataManager, so that state must be ready before they are called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using Newtonsoft.Json;

/// <summary>
/// Derives from MonoBehaviour because every request runs as a coroutine, and StartCoroutine needs a
/// live component.
/// </summary>
public class ScoreoidManager : MonoBehaviour {
	
	/// <summary>
	/// Encrypt and Decrypt both turn this constant into the DES key with ASCII encoding. It must
	/// give exactly 8 bytes, the DES key size, or assigning Key throws.
	/// </summary>
	private const string SCOREOID_SECRET_KEY = "CHANGEME";
	/// <summary>
	/// Sent unencrypted as the "game_id" form field on every request. The API key below travels
	/// only inside the encrypted "s" field.
	/// </summary>
	private const string SCOREOID_GAME_ID = "YOUR_GAME_ID";
	private const string SCOREOID_API_KEY = "YOUR_API_KEY";
	/// <summary>
	/// Each request URL is this base plus one of the endpoint names below, for example the base
	/// followed by "getPlayerRank" for rank lookups.
	/// </summary>
	private const string SCOREOID_SERVER_API_BASE = "https://api.scoreoid.com/v1/";
	/// <summary>
	/// Player updates post here; setPlayerEncryptedCoroutine switches to the createPlayer endpoint
	/// only when isCreate is true.
	/// </summary>
	private const string SCOREOID_SERVER_SET_PLAYER = "editPlayer";
	private const string SCOREOID_SERVER_CREATE_PLAYER = "createPlayer";
	private const string SCOREOID_SERVER_GET_PLAYER = "getPlayer";
	private const string SCOREOID_CREATE_SCORE = "createScore";
	/// <summary>
	/// Three requests share this endpoint: global scores, the player's own score and friend scores.
	/// They differ only in limit and the usernames filter.
	/// </summary>
	private const string SCOREOID_GET_GLOBAL_SCORES = "getBestScores";
	private const string SCOREOID_GET_RANK = "getPlayerRank";
	
	/// <summary>
	/// Set either by Awake, when a component is added to any object, or by the lazy creation in
	/// Instance.
	/// </summary>
	private static ScoreoidManager instance = null;
	
	/// <summary>
	/// Creates a hidden holder object on first access. AddComponent runs Awake at once, and because
	/// instance is still null there, Awake stores the new component before the assignment below.
	/// DontDestroyOnLoad keeps pending coroutines and the singleton alive across scene loads.
	/// </summary>
	public static ScoreoidManager Instance{
		get{
			if(instance == null){
				GameObject go = new GameObject();
				instance = go.AddComponent<ScoreoidManager>();
				go.name = "singleton_scoreoidmanager";
				
				DontDestroyOnLoad(go);
			}
			
			return instance;
		}
	}
	
	/// <summary>
	/// When a second copy appears, for example placed in a scene after Instance already made one,
	/// its whole GameObject is destroyed so only the first survives. The early return keeps the
	/// field pointing at the original. The Unity bool test treats a destroyed component as absent.
	/// </summary>
	void Awake() {
        if (instance){
			Destroy(gameObject);
			return;
        }
		
		instance = this;
    }
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	/// <summary>
	/// Reverses Encrypt: Base64 text is decoded to bytes, decrypted with DES in ECB mode, PKCS7
	/// padding is removed, and the result is read as ASCII. A wrong key or damaged ciphertext makes
	/// the decryptor throw CryptographicException, which every response handler catches.
	/// </summary>
	public static string Decrypt(string encryptedString)
    {
        DESCryptoServiceProvider desCrypto = new DESCryptoServiceProvider();
		// Mode, padding and key must stay identical in Encrypt and Decrypt, because replies are
		// decrypted with the same settings used to encrypt requests. ECB uses no IV, so none is
		// set.
		desCrypto.Mode = CipherMode.ECB;
		desCrypto.Padding = PaddingMode.PKCS7;
		desCrypto.Key = System.Text.ASCIIEncoding.ASCII.GetBytes(SCOREOID_SECRET_KEY);
		try
		{
			// Base64 decoding happens inside the try, so malformed reply text raises
			// FormatException here and is converted below.
			using(MemoryStream stream = new MemoryStream(Convert.FromBase64String(encryptedString)))
            {
				using(CryptoStream cryptStream = new CryptoStream(stream, desCrypto.CreateDecryptor(), CryptoStreamMode.Read))
                {
					// Bytes outside the ASCII range decode to '?', so only ASCII plaintext comes
					// back unchanged.
					using(StreamReader clearTextStream = new StreamReader(cryptStream, Encoding.ASCII))
                    {
						return clearTextStream.ReadToEnd();	
                    }
                }
            }
		}
		catch(FormatException e)
		{
			GameHelper.LogError("Error formatting string from server during decryption.");
			// Wraps the format error as a CryptographicException, keeping the original as the
			// inner exception, so the callers' CryptographicException handlers report bad Base64
			// the same way as failed decryption.
			throw new CryptographicException(e.Message, e);
		}
    }
  
    /// <summary>
    /// Returns Base64 text. The plaintext is padded up to a multiple of 8 bytes, and a full extra
    /// block is added when it is already aligned. A 16-byte query therefore becomes 24 encrypted
    /// bytes, which Base64 turns into 32 characters.
    /// </summary>
    public static string Encrypt(string decryptedString)
    {
        DESCryptoServiceProvider desCrypto = new DESCryptoServiceProvider();
		desCrypto.Mode = CipherMode.ECB;
		desCrypto.Padding = PaddingMode.PKCS7;
		desCrypto.Key = System.Text.ASCIIEncoding.ASCII.GetBytes(SCOREOID_SECRET_KEY);
		
		using(MemoryStream stream = new MemoryStream())
        {
			using(CryptoStream cryptStream = new CryptoStream(stream, desCrypto.CreateEncryptor(), CryptoStreamMode.Write))
            {
				// Uses Encoding.Default here while Decrypt reads ASCII. Queries built only from
				// ASCII characters encode the same either way.
				byte[] buffer = System.Text.Encoding.Default.GetBytes(decryptedString);
				cryptStream.Write(buffer, 0, buffer.Length);
				// Must run before ToArray. The last block and its padding are written only when
				// the final block is flushed, so without this the server would receive truncated
				// ciphertext.
				cryptStream.FlushFinalBlock();
				return Convert.ToBase64String(stream.ToArray());
            }
        }
    }
	
	/// <summary>
	/// Returns at once; completeFunc fires later from the coroutine. isCreate selects the
	/// createPlayer endpoint instead of editPlayer.
	/// </summary>
	public void setPlayerEncrypted(ScoreoidPlayer playerInfo, Action<string, string, ScoreoidSetResponse> completeFunc, bool isCreate = false)
	{
		StartCoroutine(setPlayerEncryptedCoroutine(playerInfo, completeFunc, isCreate));
	}
	/// <summary>
	/// Success gives "100" and the parsed reply. A transport or JSON failure gives "0000" with
	/// null. A decryption or Base64 failure gives "0101". Exceptions of any other type end the
	/// coroutine without a callback.
	/// </summary>
	private IEnumerator setPlayerEncryptedCoroutine(ScoreoidPlayer playerInfo, Action<string, string, ScoreoidSetResponse> completeFunc, bool isCreate = false)
	{
		//Build a WWWForm for storing data
		WWWForm form = new WWWForm();
		//Add game id
		form.AddField("game_id", SCOREOID_GAME_ID);
		//Add secret fields
		string dataString = "api_key=" + SCOREOID_API_KEY + "&response=json&username="+ Uri.EscapeDataString(playerInfo.username ?? string.Empty) + "&first_name=" + Uri.EscapeDataString(playerInfo.first_name ?? string.Empty);
		// username and first_name are always sent, with null replaced by an empty string. boost is
		// added only when it is non-null and non-empty, so an empty boost leaves the field out of
		// the query.
		if (playerInfo.boost != null && string.Compare(playerInfo.boost, string.Empty) != 0){
			dataString += "&boost=" + Uri.EscapeDataString(playerInfo.boost);
		}

		// The whole query, API key included, is sent only as this Base64 ciphertext in field "s".
		dataString = ScoreoidManager.Encrypt(dataString);
		form.AddField("s", dataString);
		
		//Web serverURL
		string serverUrl = SCOREOID_SERVER_API_BASE + SCOREOID_SERVER_SET_PLAYER;
		if (isCreate){
			serverUrl = SCOREOID_SERVER_API_BASE + SCOREOID_SERVER_CREATE_PLAYER;
		}
		GameHelper.Log(" >>> SetPlayer (Scoreoid Server API): " + serverUrl);
		
		//Network call
		using(WWW www = new WWW(serverUrl, form)) {
			    // Polls once per frame. The yield returns control to Unity, so the game keeps
			    // running while the request is pending.
			    while (!www.isDone){
					yield return null;
				}
				
				//Manage response i.e errors
				if (www.error != null){
					// Transport or HTTP failures are reported as "0000", with Unity's error text
					// as the second callback argument.
					GameHelper.Log("Scoreoid Error: " + www.error);
					if (completeFunc != null){
						completeFunc("0000", www.error, null);//Remote DB Error.
					}
				}
				else
				{
					string output = (www.error==null ) ? www.text : null;
					GameHelper.Log("GetPlayer RemoteOutput: " + output);
			    	
					try{
						// The reply body is itself encrypted, so it is decrypted before JSON
						// parsing. A decryption failure lands in the CryptographicException
						// handler below, and a malformed JSON body in the JsonException handler.
						ScoreoidSetResponse response = JsonConvert.DeserializeObject<ScoreoidSetResponse>(ScoreoidManager.Decrypt(output));
						if (completeFunc != null){
							completeFunc("100", www.error, response);//Response code means OK.
						}
					}
					catch(JsonException e){
						GameHelper.LogError("ServerURL: " + serverUrl + " - Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
						if (completeFunc != null){
							completeFunc("0000", www.error, null);//Remote DB Error.
						}
					}
					catch(InvalidCastException e){
						GameHelper.LogError("ServerURL: " + serverUrl + " - Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
						if (completeFunc != null){
							completeFunc("0000", www.error, null);//Remote DB Error.
						}
					}
					catch(NullReferenceException e){
						GameHelper.LogError("ServerURL: " + serverUrl + " - Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
						if (completeFunc != null){
							completeFunc("0000", www.error, null);//Remote DB Error.
						}
					}
					catch(System.Security.Cryptography.CryptographicException e){
						// Catches DES failures and the Base64 errors that Decrypt rethrows as
						// CryptographicException, and reports both as "0101", unlike the "0000"
						// used for JSON problems.
						GameHelper.LogError("ServerURL: " + serverUrl + " - Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
						if (completeFunc != null){
							completeFunc("0101", www.error, null);//Mojo Data is corrupt.
						}
					}
				}
			}
	}
	
	/// <summary>
	/// Looks up one player by username. The callback receives the Player of the first array
	/// element, or null with a failure code.
	/// </summary>
	public void getPlayerEncrypted(string username, Action<string, string, ScoreoidPlayer> completeFunc)
	{
		StartCoroutine(getPlayerEncryptedCoroutine(username, completeFunc));
	}
	private IEnumerator getPlayerEncryptedCoroutine(string username, Action<string, string, ScoreoidPlayer> completeFunc)
	{
		//Build a WWWForm for storing data
		WWWForm form = new WWWForm();
		//Add game id
		form.AddField("game_id", SCOREOID_GAME_ID);
		//Add secret fields
		string dataString = "api_key=" + SCOREOID_API_KEY + "&response=json&username="+ username;
		// The username is appended to the query exactly as given, with no escaping.
		dataString = ScoreoidManager.Encrypt(dataString);
		form.AddField("s", dataString);
		//Web serverURL
		string serverUrl = SCOREOID_SERVER_API_BASE + SCOREOID_SERVER_GET_PLAYER;
		GameHelper.Log(" GetPlayer Scoreoid Server API: " + serverUrl);
		
		//Network call
		using(WWW www = new WWW(serverUrl, form)) {
			    while (!www.isDone){
					yield return null;
				}
				
				//Manage response i.e errors
				if (www.error != null){
					GameHelper.Log("Scoreoid Error: " + www.error);
					if (completeFunc != null){
						completeFunc("0000", www.error, null);//Remote DB Error.
					}
				}
				else
				{
					string output = (www.error==null )? www.text : null;
					GameHelper.Log("GetPlayer RemoteOutput: " + output);
			    	
					try{
						// This endpoint replies with a JSON array, so the reply is parsed as an
						// array even though only one player is wanted.
						ScoreoidGetPlayerResponse[] response = JsonConvert.DeserializeObject<ScoreoidGetPlayerResponse[]>(ScoreoidManager.Decrypt(output));
						// A null or empty array means no matching player. That is reported as
						// "0000" with a null message, the same code used for transport errors.
						if (response != null && response.Length > 0){
							if (completeFunc != null){
								completeFunc("100", www.error, response[0].Player);//Response code means OK.
							}
						}else{
							if (completeFunc != null){
								completeFunc("0000", www.error, null);//No player.
							}
						}
					}
					catch(JsonSerializationException e){
						// Every failure after a successful download, whether serialization, parse,
						// cast, null or decryption, is reported as "0101" here, unlike
						// setPlayerEncryptedCoroutine, which reserves "0101" for decryption.
						GameHelper.LogError("ServerURL: " + serverUrl + " - Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
						if (completeFunc != null){
							completeFunc("0101", www.error, null);//Mojo Data is corrupt.
						}
					}
					catch(FormatException e){
						GameHelper.LogError("ServerURL: " + serverUrl + " - Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
						if (completeFunc != null){
							completeFunc("0101", www.error, null);//Mojo Data is corrupt.
						}
					}
					catch(JsonReaderException e){
						GameHelper.LogError("ServerURL: " + serverUrl + " - Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
						if (completeFunc != null){
							completeFunc("0101", www.error, null);//Mojo Data is corrupt.
						}
					}
					catch(InvalidCastException e){
						GameHelper.LogError("ServerURL: " + serverUrl + " - Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
						if (completeFunc != null){
							completeFunc("0101", www.error, null);//Mojo Data is corrupt.
						}
					}
					catch(NullReferenceException e){
						GameHelper.LogError("ServerURL: " + serverUrl + " - Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
						if (completeFunc != null){
							completeFunc("0101", www.error, null);//Mojo Data is corrupt.
						}
					}
					catch(System.Security.Cryptography.CryptographicException e){
						GameHelper.LogError("ServerURL: " + serverUrl + " - Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
						if (completeFunc != null){
							completeFunc("0101", www.error, null);//Mojo Data is corrupt.
						}
					}
				}
			}
	}
	
	/// <summary>
	/// Submits a score for username. customData is optional and, when present, travels as JSON in
	/// the data parameter.
	/// </summary>
	public void setScoreEncrypted(string username, int score, ScoreoidScoreCustomData customData, Action<string, string, ScoreoidSetResponse> completeFunc)
	{
		StartCoroutine(setScoreEncryptedCoroutine(username, score, customData, completeFunc));
	}
	private IEnumerator setScoreEncryptedCoroutine(string username, int score, ScoreoidScoreCustomData customData, Action<string, string, ScoreoidSetResponse> completeFunc)
	{
		//Build a WWWForm for storing data
		WWWForm form = new WWWForm();
		//Add game id
		form.AddField("game_id", SCOREOID_GAME_ID);
		//Add secret fields
		string dataString = "api_key=" + SCOREOID_API_KEY + "&response=json&username="+ username + "&score=" + score;
		// The custom data is serialized to JSON and appended without escaping. A score of 1200
		// with no custom data yields a query ending in "&score=1200".
		if (customData != null){
			string actualCustomData = Newtonsoft.Json.JsonConvert.SerializeObject(customData);
			dataString += "&data=" + actualCustomData;
		}
		dataString = ScoreoidManager.Encrypt(dataString);
		form.AddField("s", dataString);
		//Web serverURL
		string serverUrl = SCOREOID_SERVER_API_BASE + SCOREOID_CREATE_SCORE;
		GameHelper.Log("Scoreoid Server API: " + serverUrl);
		
		//Network call
		using(WWW www = new WWW(serverUrl, form)){
			    while (!www.isDone){
					yield return null;
				}
				
				//Manage response i.e errors
				if (www.error != null){
					GameHelper.Log("Scoreoid Error: " + www.error);
					if (completeFunc != null){
						completeFunc("0000", www.error, null);//Remote DB Error.
					}
				}
				else
				{
					string output = (www.error==null )? www.text : null;
					GameHelper.Log("RemoteOutput: " + output);
					try{
						// Every failure in this request, decryption included, is reported as
						// "0000". No "0101" code is used here.
						ScoreoidSetResponse response = JsonConvert.DeserializeObject<ScoreoidSetResponse>(ScoreoidManager.Decrypt(output));
						if (completeFunc != null){
							completeFunc("100", www.error, response);//Response code means OK.
						}
					}
					catch(JsonException e){
						GameHelper.LogError("ServerURL: " + serverUrl + " - Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
						if (completeFunc != null){
							completeFunc("0000", www.error, null);//Remote DB Error.
						}
					}
					catch(InvalidCastException e){
						GameHelper.LogError("ServerURL: " + serverUrl + " - Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
						if (completeFunc != null){
							completeFunc("0000", www.error, null);//Remote DB Error.
						}
					}
					catch(NullReferenceException e){
						GameHelper.LogError("ServerURL: " + serverUrl + " - Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
						if (completeFunc != null){
							completeFunc("0000", www.error, null);//Remote DB Error.
						}
					}
					catch(System.Security.Cryptography.CryptographicException e){
						GameHelper.LogError("ServerURL: " + serverUrl + " - Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
						if (completeFunc != null){
							completeFunc("0000", www.error, null);//Remote DB Error.
						}
					}
				}
			}
	}
	
	/// <summary>
	/// Fetches up to 100 scores, highest first, optionally limited to a date window. dateRange can
	/// be null.
	/// </summary>
	public void getGlobalScoresEncrypted(Action<string, string, ScoreoidPlayerScore[]> completeFunc, ServerTournamentInfo dateRange = null)
	{
		StartCoroutine(getGlobalScoresEncryptedCoroutine(completeFunc, dateRange));
	}
	private IEnumerator getGlobalScoresEncryptedCoroutine(Action<string, string, ScoreoidPlayerScore[]> completeFunc, ServerTournamentInfo dateRange = null)
	{
		//Build a WWWForm for storing data
		WWWForm form = new WWWForm();
		
		//Add game id
		form.AddField("game_id", SCOREOID_GAME_ID);
		
		//Add secret fields
		string dataString = "api_key=" + SCOREOID_API_KEY + "&response=json&order_by=score&order=desc&limit=100";
		
		// Date window rule: an explicit dateRange wins. Without one, PlayerDataManager's
		// tempTournamentInfo is used if set. If neither exists, no date filter is sent and scores
		// from all dates are returned.
		if(dateRange == null && PlayerDataManager.Instance.tempTournamentInfo!=null){
			//Only show scores for today (today shows combined score)
			dataString += "&start_date=" + PlayerDataManager.Instance.tempTournamentInfo.tournamentStart.ToString("yyyy-MM-dd");
			// end_date is the day before tournamentEnd, so the request covers the days from
			// tournamentStart up to the day before tournamentEnd.
			dataString += "&end_date=" + PlayerDataManager.Instance.tempTournamentInfo.tournamentEnd.AddDays(-1).ToString("yyyy-MM-dd");
			
		}else if(dateRange != null){
			//Only show scores for the week (weekly shows combined score)
			dataString += "&start_date=" + dateRange.tournamentStart.ToString("yyyy-MM-dd");
			dataString += "&end_date=" + dateRange.tournamentEnd.AddDays(-1).ToString("yyyy-MM-dd");
		}
		
		//Web serverURL
		string serverUrl = SCOREOID_SERVER_API_BASE + SCOREOID_GET_GLOBAL_SCORES;
		GameHelper.Log("Scoreoid Server API: " + serverUrl);
		
		// Encryption happens after the date window is appended, because the parameters are fixed
		// once the query is encrypted.
		dataString = ScoreoidManager.Encrypt(dataString);
		form.AddField("s", dataString);
		
		//Network call
		using(WWW www = new WWW(serverUrl, form)) {
			    while (!www.isDone)
					yield return null;
				
				//Manage response i.e errors
				if (www.error != null){
					GameHelper.Log("Scoreoid Error: " + www.error);
					if (completeFunc != null){
						completeFunc("0000", www.error, null);//Remote DB Error.
					}
				}
				else
				{
					string output = (www.error==null )? www.text : null;
					GameHelper.Log("RemoteOutput: " + output);
					try{
						// If the decrypted JSON is the literal null, response is null and is
						// passed to the callback with "100"; callers must handle a null array.
						ScoreoidPlayerScore[] response = JsonConvert.DeserializeObject<ScoreoidPlayerScore[]>(ScoreoidManager.Decrypt(output));
						if (completeFunc != null){
							completeFunc("100", www.error, response);//Response code means OK.
						}
					}
					catch(JsonSerializationException e){
						GameHelper.LogError("ServerURL: " + serverUrl + " - Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
						if (completeFunc != null){
							completeFunc("0000", www.error, null);//Remote DB Error.
						}
					}
					catch(InvalidCastException e){
						GameHelper.LogError("ServerURL: " + serverUrl + " - Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
						if (completeFunc != null){
							completeFunc("0000", www.error, null);//Remote DB Error.
						}
					}
					catch(NullReferenceException e){
						GameHelper.LogError("ServerURL: " + serverUrl + " - Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
						if (completeFunc != null){
							completeFunc("0000", www.error, null);//Remote DB Error.
						}
					}
					catch(System.Security.Cryptography.CryptographicException e){
						GameHelper.LogError("ServerURL: " + serverUrl + " - Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
						if (completeFunc != null){
							completeFunc("0000", www.error, null);//Remote DB Error.
						}
					}
					catch(Exception e){
						// This final catch-all means any other exception after download is also
						// reported as "0000" instead of ending the coroutine silently.
						GameHelper.LogError("ServerURL: " + serverUrl + " - Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
						if (completeFunc != null){
							completeFunc("0000", www.error, null);//Remote DB Error.
						}
					}
				}
			}
	}
	
	/// <summary>
	/// Fetches the signed-in Facebook player's best score in the chosen window. The callback also
	/// receives dateRange back, so one handler can tell concurrent weekly and daily requests apart.
	/// </summary>
	public void getMyScoreEncrypted(Action<string, string, ScoreoidPlayerScore, ServerTournamentInfo> completeFunc, ServerTournamentInfo dateRange = null)
	{
		StartCoroutine(getMyScoreEncryptedCoroutine(completeFunc, dateRange));
	}
	private IEnumerator getMyScoreEncryptedCoroutine(Action<string, string, ScoreoidPlayerScore, ServerTournamentInfo> completeFunc, ServerTournamentInfo dateRange = null)
	{
		string userId = null;
		// Only a Facebook account with an active Facebook login gets a user id, of the form "fb_"
		// plus accountId. Every other case reports "0003" before any network call. completeFunc is
		// called on these paths without a null check, so callers must pass one.
		if(PlayerDataManager.Instance.playerData.accountType == AccountLoginType.Facebook){
			if(SocialNetworkManager.Instance.isFacebookLoggedIn()){
				userId = "fb_" + PlayerDataManager.Instance.playerData.accountId;
			}else{
				completeFunc("0003", "Login to Facebook to see your scores!", null, dateRange);//No facebook logged in
				yield break;
			}
		}else{
			completeFunc("0003","Login to Facebook to see your scores!", null, dateRange);//No facebook logged in
			yield break;
		}
		
		//Build a WWWForm for storing data
		WWWForm form = new WWWForm();
		
		//Add game id
		form.AddField("game_id", SCOREOID_GAME_ID);
		
		//Add secret fields
		string dataString = "api_key=" + SCOREOID_API_KEY + "&response=json&order_by=score&order=desc&limit=1";
		
		// Same window rule as the global scores request: dateRange first, then tempTournamentInfo,
		// otherwise no date filter.
		if(dateRange == null && PlayerDataManager.Instance.tempTournamentInfo!=null){
			//Only show scores for today (today shows combined score)
			dataString += "&start_date=" + PlayerDataManager.Instance.tempTournamentInfo.tournamentStart.ToString("yyyy-MM-dd");
			dataString += "&end_date=" + PlayerDataManager.Instance.tempTournamentInfo.tournamentEnd.AddDays(-1).ToString("yyyy-MM-dd");
		}else if(dateRange != null){
			//Only show scores for the week (weekly shows combined score)
			dataString += "&start_date=" + dateRange.tournamentStart.ToString("yyyy-MM-dd");
			dataString += "&end_date=" + dateRange.tournamentEnd.AddDays(-1).ToString("yyyy-MM-dd");
		}
		
		// Restricts the best-scores query to this single user. Combined with limit=1, the reply
		// holds at most that user's top entry.
		dataString += "&usernames=" + userId;
		
		//Web serverURL
		string serverUrl = SCOREOID_SERVER_API_BASE + SCOREOID_GET_GLOBAL_SCORES;
		GameHelper.Log("Scoreoid Server API: " + serverUrl);
		
		dataString = ScoreoidManager.Encrypt(dataString);
		form.AddField("s", dataString);
		
		//Network call
		using(WWW www = new WWW(serverUrl, form)) {
			    while (!www.isDone)
					yield return null;
				
				//Manage response i.e errors
				if (www.error != null){
					GameHelper.Log("Scoreoid Error: " + www.error);
					if (completeFunc != null){
						completeFunc("0000", www.error, null, dateRange);//Remote DB Error.
					}
				}
				else
				{
					string output = (www.error==null )? www.text : null;
					GameHelper.Log("RemoteOutput: " + output);
					try{
						ScoreoidPlayerScore[] response = JsonConvert.DeserializeObject<ScoreoidPlayerScore[]>(ScoreoidManager.Decrypt(output));
						// An empty or null array means the user has no score in the window. That
						// is reported as "502" with a message meant for display, not as an error.
						if (response != null && response.Length>0){
							if (completeFunc != null){
								completeFunc("100", www.error, response[0], dateRange);//Response code means OK.
							}
						}else{
							if (completeFunc != null){
								completeFunc("502", "You've not set a score for this week! Set it now!", null, dateRange);//No Rank
							}
						}
					}
					catch(JsonException e){
						GameHelper.LogError("ServerURL: " + serverUrl + " - Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
						if (completeFunc != null){
							completeFunc("0000", www.error, null, dateRange);//Remote DB Error.
						}
					}
					catch(InvalidCastException e){
						GameHelper.LogError("ServerURL: " + serverUrl + " - Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
						if (completeFunc != null){
							completeFunc("0000", www.error, null, dateRange);//Remote DB Error.
						}
					}
					catch(NullReferenceException e){
						GameHelper.LogError("ServerURL: " + serverUrl + " - Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
						if (completeFunc != null){
							completeFunc("0000", www.error, null, dateRange);//Remote DB Error.
						}
					}
					catch(System.Security.Cryptography.CryptographicException e){
						GameHelper.LogError("ServerURL: " + serverUrl + " - Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
						if (completeFunc != null){
							completeFunc("0000", www.error, null, dateRange);//Remote DB Error.
						}
					}
				}
			}
	}
	
	/// <summary>
	/// Fetches the signed-in Facebook player's rank. The callback's int is the rank on success and
	/// -1 in every other case.
	/// </summary>
	public void getMyRankEncrypted(Action<string, string, int> completeFunc, ServerTournamentInfo dateRange = null)
	{
		StartCoroutine(getMyRankEncryptedCoroutine(completeFunc, dateRange));
	}
	private IEnumerator getMyRankEncryptedCoroutine(Action<string, string, int> completeFunc, ServerTournamentInfo dateRange = null)
	{
		string userId = null;
		// Same Facebook gate as getMyScoreEncryptedCoroutine: without a logged-in Facebook
		// account, "0003" and -1 are reported at once and completeFunc must be non-null.
		if(PlayerDataManager.Instance.playerData.accountType == AccountLoginType.Facebook){
			if(SocialNetworkManager.Instance.isFacebookLoggedIn()){
				userId = "fb_" + PlayerDataManager.Instance.playerData.accountId;
			}else{
				completeFunc("0003", "Login to Facebook to see your scores!", -1);//No facebook logged in
				yield break;
			}
		}else{
			completeFunc("0003","Login to Facebook to see your scores!", -1);//No facebook logged in
			yield break;
		}
		
		//Build a WWWForm for storing data
		WWWForm form = new WWWForm();
		
		//Add game id
		form.AddField("game_id", SCOREOID_GAME_ID);
		
		//Add secret fields
		string dataString = "api_key=" + SCOREOID_API_KEY + "&response=json&username="+ userId;
		
		// The rank is computed over the same date window rule as the score requests, so rank and
		// score stay consistent for one dateRange.
		if(dateRange == null && PlayerDataManager.Instance.tempTournamentInfo!=null){
			//Only show scores for today (today shows combined score)
			dataString += "&start_date=" + PlayerDataManager.Instance.tempTournamentInfo.tournamentStart.ToString("yyyy-MM-dd");
			dataString += "&end_date=" + PlayerDataManager.Instance.tempTournamentInfo.tournamentEnd.AddDays(-1).ToString("yyyy-MM-dd");
		}else if(dateRange != null){
			//Only show scores for the week (weekly shows combined score)
			dataString += "&start_date=" + dateRange.tournamentStart.ToString("yyyy-MM-dd");
			dataString += "&end_date=" + dateRange.tournamentEnd.AddDays(-1).ToString("yyyy-MM-dd");
		}
		dataString = ScoreoidManager.Encrypt(dataString);
		form.AddField("s", dataString);
		
		//Web serverURL
		string serverUrl = SCOREOID_SERVER_API_BASE + SCOREOID_GET_RANK;
		GameHelper.Log("Scoreoid Server API: " + serverUrl);
		
		
	
		//Network call
		using(WWW www = new WWW(serverUrl, form)) {
			    while (!www.isDone)
					yield return null;
				
				//Manage response i.e errors
				if (www.error != null){
					GameHelper.Log("Scoreoid Error: " + www.error);
					if (completeFunc != null){
						completeFunc("0000", www.error, -1);//Remote DB Error.
					}
				}
				else
				{
					string output = (www.error==null )? www.text : null;
					GameHelper.Log("RemoteOutput: " + output);
					try{
						// Unlike the score requests, the rank reply is a single JSON object, not
						// an array; only its rank field is passed on.
						ScoreoidPlayerRank response = JsonConvert.DeserializeObject<ScoreoidPlayerRank>(ScoreoidManager.Decrypt(output));
						if (response != null){
							if (completeFunc != null){
								completeFunc("100", www.error, response.rank);//Response code means OK.
							}
						}else{
							if (completeFunc != null){
								// A null parse result, for example a JSON null reply, is treated
								// as "no score yet" and reported as "502" with rank -1.
								completeFunc("502", "You've not set a score for this week! Set it now!", -1);//No Rank
							}
						}
					}
					catch(JsonException e){
						GameHelper.LogError("ServerURL: " + serverUrl + " - Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
						if (completeFunc != null){
							completeFunc("0000", www.error, -1);//Remote DB Error.
						}
					}
					catch(InvalidCastException e){
						GameHelper.LogError("ServerURL: " + serverUrl + " - Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
						if (completeFunc != null){
							completeFunc("0000", www.error, -1);//Remote DB Error.
						}
					}
					catch(NullReferenceException e){
						GameHelper.LogError("ServerURL: " + serverUrl + " - Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
						if (completeFunc != null){
							completeFunc("0000", www.error, -1);//Remote DB Error.
						}
					}
					catch(System.Security.Cryptography.CryptographicException e){
						GameHelper.LogError("ServerURL: " + serverUrl + " - Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
						if (completeFunc != null){
							completeFunc("0000", www.error, -1);//Remote DB Error.
						}
					}
				}
			}
	}
	
	/// <summary>
	/// Fetches up to 100 scores limited to the given players, in the same date window rule as the
	/// global scores request.
	/// </summary>
	public void getFriendScoresEncrypted(List<ScoreoidPlayer> playerList, Action<string, string, ScoreoidPlayerScore[]> completeFunc, ServerTournamentInfo dateRange = null)
	{
		StartCoroutine(getFriendScoresEncryptedCoroutine(playerList, completeFunc, dateRange));
	}
	/// <summary>
	/// Public, unlike the other coroutines, so another coroutine can yield on it directly instead
	/// of going through getFriendScoresEncrypted.
	/// </summary>
	public IEnumerator getFriendScoresEncryptedCoroutine(List<ScoreoidPlayer> playerList, Action<string, string, ScoreoidPlayerScore[]> completeFunc, ServerTournamentInfo dateRange = null)
	{
		//Build a WWWForm for storing data
		WWWForm form = new WWWForm();
		
		//Add game id
		form.AddField("game_id", SCOREOID_GAME_ID);
		
		//Add secret fields
		string dataString = "api_key=" + SCOREOID_API_KEY + "&response=json&order_by=score&order=desc&limit=100";
		
		if(dateRange == null && PlayerDataManager.Instance.tempTournamentInfo!=null){
			//Only show scores for today (today shows combined score)
			dataString += "&start_date=" + PlayerDataManager.Instance.tempTournamentInfo.tournamentStart.ToString("yyyy-MM-dd");
			dataString += "&end_date=" + PlayerDataManager.Instance.tempTournamentInfo.tournamentEnd.AddDays(-1).ToString("yyyy-MM-dd");
			
		}else if(dateRange != null){
			//Only show scores for the week (weekly shows combined score)
			dataString += "&start_date=" + dateRange.tournamentStart.ToString("yyyy-MM-dd");
			dataString += "&end_date=" + dateRange.tournamentEnd.AddDays(-1).ToString("yyyy-MM-dd");
		}
		
		string usernameFields = string.Empty;
		// Joins usernames with commas and no trailing comma: players "a", "b" and "c" give
		// "a,b,c". A null username adds nothing between its commas. A null playerList throws here,
		// before any request.
		for(int i=0;i<playerList.Count;i++){
			usernameFields += playerList[i].username;
			if(i!=playerList.Count -1){
				usernameFields += ",";
			}
		}
		
		// With an empty list, or only empty usernames, no usernames filter is sent, so the request
		// returns the same top 100 as the global scores request.
		if(string.Compare(usernameFields, string.Empty) != 0){
			dataString += "&usernames=" + usernameFields;
		}
		
		dataString = ScoreoidManager.Encrypt(dataString);
		form.AddField("s", dataString);
		
		//Web serverURL
		string serverUrl = SCOREOID_SERVER_API_BASE + SCOREOID_GET_GLOBAL_SCORES;
		GameHelper.Log("Scoreoid Server API: " + serverUrl);
		
		
		
		//Network call
		using(WWW www = new WWW(serverUrl, form)) {
			    while (!www.isDone)
					yield return null;
				
				//Manage response i.e errors
				if (www.error != null){
					GameHelper.Log("Scoreoid Error: " + www.error);
					if (completeFunc != null){
						completeFunc("0000", www.error, null);//Remote DB Error.
					}
				}
				else
				{
					string output = (www.error==null )? www.text : null;
					GameHelper.Log("RemoteOutput: " + output);
					try{
						// As with global scores, a JSON null reply reaches the callback as a null
						// array with "100".
						ScoreoidPlayerScore[] response = JsonConvert.DeserializeObject<ScoreoidPlayerScore[]>(ScoreoidManager.Decrypt(output));
						if (completeFunc != null){
							completeFunc("100", www.error, response);//Response code means OK.
						}
					}
					catch(JsonSerializationException e){
						GameHelper.LogError("ServerURL: " + serverUrl + " - Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
						if (completeFunc != null){
							completeFunc("0000", www.error, null);//Remote DB Error.
						}
					}
					catch(InvalidCastException e){
						GameHelper.LogError("ServerURL: " + serverUrl + " - Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
						if (completeFunc != null){
							completeFunc("0000", www.error, null);//Remote DB Error.
						}
					}
					catch(NullReferenceException e){
						GameHelper.LogError("ServerURL: " + serverUrl + " - Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
						if (completeFunc != null){
							completeFunc("0000", www.error, null);//Remote DB Error.
						}
					}
					catch(System.Security.Cryptography.CryptographicException e){
						GameHelper.LogError("ServerURL: " + serverUrl + " - Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
						if (completeFunc != null){
							completeFunc("0000", www.error, null);//Remote DB Error.
						}
					}
					catch(Exception e){
						GameHelper.LogError("ServerURL: " + serverUrl + " - Error: " + e.ToString() + ". StackTrace: " + e.StackTrace);
						if (completeFunc != null){
							completeFunc("0000", www.error, null);//Remote DB Error.
						}
					}
				}
			}
	}
	
	/// <summary>
	/// Flattens one leaderboard entry into a Hashtable with fixed keys. The count fields always
	/// start at 0, and fbid stays 0 unless the custom data carries a Facebook id. A null Player or
	/// Score throws NullReferenceException.
	/// </summary>
	public Hashtable getHastableFromScoreoidPlayerScore(ScoreoidPlayerScore sPlayerScore){
		Hashtable ht = new Hashtable();
		// Add throws on a duplicate key. These keys are all distinct, and later steps overwrite
		// fbid by indexer instead of adding it again.
		ht.Add("name", sPlayerScore.Player.first_name);
		ht.Add("score", sPlayerScore.Score.score);
		ht.Add("alltimescore", 0);
		ht.Add("platinum", 0);
		ht.Add("gold", 0);
		ht.Add("silver", 0);
		ht.Add("bronze", 0);
		ht.Add("fbid", 0);
		
		if(sPlayerScore.Score.data != null){
			// The stored score data is turned back into text and parsed as the same custom data
			// type that setScoreEncryptedCoroutine serialized. Malformed data throws a
			// JsonException that is not caught here.
			ScoreoidScoreCustomData customData = JsonConvert.DeserializeObject<ScoreoidScoreCustomData>(sPlayerScore.Score.data.ToString());
			
			if(customData != null){
				if(customData.profile_pic != null){
					ht.Add("pic_square", customData.profile_pic);
				}
				
				if(customData.nickname != null){
					ht.Add("nickname", customData.nickname);
				}
				
				if(customData.facebook_id != null){
					// Indexer assignment replaces the 0 placeholder. Add would throw, because
					// "fbid" is already present.
					ht["fbid"] = customData.facebook_id;
				}
			}
		}
		
		// Ensures "pic_square" is always present. An entry without a profile picture in its custom
		// data gets a fixed default avatar address.
		if(!ht.ContainsKey("pic_square")){
			ht.Add("pic_square","https://profile-pics.example/default_avatar.jpg");
		}
		
		return ht;
	}
}
