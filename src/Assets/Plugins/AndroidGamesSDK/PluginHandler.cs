using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using GamesSDKNamespace;

// Receives the Games SDK's answers: the Android plugin calls UnitySendMessage("PluginHandler", method, string).
public class PluginHandler : MonoBehaviour {

	public static string bsbid;
	public static string gameid = "8";

	public bool isLoggedIn = false;

	private System.Action<bool> loginCallback;

	private static PluginHandler instance = null;
	public static PluginHandler Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject();
				instance = go.AddComponent<PluginHandler>();
				go.name = "PluginHandler";
				DontDestroyOnLoad(go);
			}

			return instance;
		}
	}

	void Awake()
	{
		if (instance)
		{
			Destroy(this.gameObject);
			return;
		}
		instance = this;
	}

	// Starts the SDK on the next frame, then logs the player in. The callback gets the login result.
	public void DelayedStart(System.Action<bool> callback)
	{
		loginCallback = callback;
		StartCoroutine(startSDK());
	}

	private IEnumerator startSDK()
	{
		yield return null;

		GamesSDK.initialize("YOUR_GOOGLE_PROJECT_ID", Debug.isDebugBuild);
		GamesSDK.login();
	}

	// SDK: the player is logged in, with his SDK id.
	void onLoginSuccess(string sdkId)
	{
		GameHelper.Log("PluginHandler.onLoginSuccess: " + sdkId);

		bsbid = sdkId;
		isLoggedIn = true;

		PlayerDataManager pdm = PlayerDataManager.Instance;
		pdm.playerData.bsbId = sdkId;
		pdm.savePlayerData();

		// messages waiting for the player (challenges and their results)
		GamesSDK.getCustomNotification();

		if (loginCallback != null)
		{
			loginCallback(true);
		}
	}

	// SDK: answer to getCanonicalIds, {"G+|<googleId>":["<sdkId>"],...}
	void onCanonicalIds(string json)
	{
		showOpponents(ChallengeOpponentType.Friend, ChallengeManager.parseFriendsCyrivoIdsJson(json));
	}

	// SDK: answer to getChallengees, [{"cyrivoId":..,"gameId":8,"score":..,"userName":..,"fbId":..}]
	void onChallengees(string json)
	{
		showOpponents(ChallengeOpponentType.Global, ChallengeManager.parseChallengeesJson(json));
	}

	private void showOpponents(ChallengeOpponentType opponentType, List<ChallengePotentialOpponentData> oppList)
	{
		PlayerDataManager.Instance.challengeOpponent = oppList;

		GameObject obj = GameObject.FindGameObjectWithTag("ChallengeOpponentSelector");
		if (obj != null)
		{
			ChallengesSelectorPanel panel = obj.GetComponent<ChallengesSelectorPanel>();
			if (panel != null)
			{
				panel.showOpponents(opponentType, oppList);
			}
		}
	}

	// SDK: a message for the player, one ChallengeGCMNotification JSON.
	void onCustomNotification(string json)
	{
		ChallengeGCMNotification gcm = null;
		try
		{
			gcm = JsonConvert.DeserializeObject<ChallengeGCMNotification>(json);
		}
		catch (JsonException e)
		{
			GameHelper.LogError("PluginHandler.onCustomNotification Error: " + e.ToString());
			return;
		}

		if (gcm == null || gcm.custom_message == null || !gcm.custom_message.StartsWith("type:challenge"))
		{
			return;
		}

		// "type:challenge,id:..,source:f|a,user1:..,name1:..,score1:..,pic1:..,user2:..,name2:..,score2:..,pic2:..,timestamp:MM/dd/yyyy-HH.mm.ss"
		Dictionary<string, string> msg = new Dictionary<string, string>();
		foreach (string pair in gcm.custom_message.Split(','))
		{
			int idx = pair.IndexOf(':');
			if (idx > 0)
			{
				msg[pair.Substring(0, idx)] = pair.Substring(idx + 1);
			}
		}

		string challengeId = getValue(msg, "id");
		ChallengeOpponentType source = getValue(msg, "source") == "f" ? ChallengeOpponentType.Friend : ChallengeOpponentType.Global;
		string user1 = getValue(msg, "user1");
		string user2 = getValue(msg, "user2");

		PlayerDataManager pdm = PlayerDataManager.Instance;
		List<ChallengeData> cList = pdm.playerData.challengeData;

		if (!string.IsNullOrEmpty(user1) && user1 == pdm.playerData.bsbId)
		{
			// The answer to a challenge the player sent: user2 played it.
			ChallengeData sent = null;
			for (int i = 0; i < cList.Count; i++)
			{
				if (cList[i].challengeType == ChallengeType.Sent && cList[i].challengeId == challengeId && cList[i].opponentCyrivoId == user2)
				{
					sent = cList[i];
				}
			}

			if (sent == null || sent.state != ChallengeState.WAITING)
			{
				return;
			}

			sent.opponentScore = getInt(msg, "score2");
			if (sent.myScore > sent.opponentScore)
			{
				sent.setState(ChallengeState.WIN);
			}
			else if (sent.myScore < sent.opponentScore)
			{
				sent.setState(ChallengeState.LOST);
			}
			else
			{
				sent.setState(ChallengeState.DRAW);
			}
		}
		else
		{
			// A new challenge from user1.
			for (int i = 0; i < cList.Count; i++)
			{
				if (cList[i].challengeType == ChallengeType.Received && cList[i].challengeId == challengeId && cList[i].opponentCyrivoId == user1)
				{
					return;
				}
			}

			DateTime timestamp;
			if (!DateTime.TryParseExact(getValue(msg, "timestamp"), "MM/dd/yyyy-HH.mm.ss", CultureInfo.InvariantCulture,
			                            DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out timestamp))
			{
				timestamp = DateTime.UtcNow;
			}

			string pic1 = getValue(msg, "pic1");
			if (pic1 != null)	pic1 = pic1.Replace("|", ":");
			string name1 = getValue(msg, "name1");
			if (name1 != null)	name1 = Uri.UnescapeDataString(name1);

			ChallengeManager.Instance.createChallengeReceived(challengeId, source, timestamp, user1, name1, getInt(msg, "score1"), pic1);
		}

		pdm.savePlayerData();

		DialogManager.Instance.showMessageDualButtonsChallenge(gcm.username, gcm.generic_message, "Later", "View", GameHelper.Instance.onChallengeModalClicked);
	}

	private static string getValue(Dictionary<string, string> msg, string key)
	{
		string val;
		if (msg.TryGetValue(key, out val) && val.Length > 0)
		{
			return val;
		}
		return null;
	}

	private static int getInt(Dictionary<string, string> msg, string key)
	{
		int val = 0;
		int.TryParse(getValue(msg, key), out val);
		return val;
	}
}
