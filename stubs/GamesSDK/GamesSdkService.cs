// Stands in for the vendor "Games SDK" Android service (Java class com.cyrivo.games.sdkwrapper.GamesSDKInit) that
// GamesSDK.cs calls through AndroidJavaClass. Its accounts, opponents and waiting messages come from the players file
// (MAGICTEMPLE_PLAYERS); the messages it is given and those it has delivered are kept in gamessdk.json under
// Application.persistentDataPath. AndroidJavaObject calls Install() the first time any Java class is used.
// Answers go the way the Java side answers Unity, UnitySendMessage("PluginHandler", method, string), on the next frame:
//   onLoginSuccess(string sdkId)        initGamesSDK: the local player is logged in with his sdkId
//   onCanonicalIds(string json)         getCanonicalIds: {"G+|<googleId>":["<sdkId>"],...} for the known ids asked
//   onChallengees(string json)          getChallengees: [{"cyrivoId":..,"gameId":8,"score":..,"userName":..,"fbId":<googleId>},...]
//   onCustomNotification(string json)   getCustomNotification: one ChallengeGCMNotification JSON per waiting message, each once
// A waiting message of the players file may say how long ago the other player sent it ("sentMinutesAgo": 30 beside its
// own fields): the message handed over has that time, counted back from now, as the timestamp of its custom_message.
// Every other call (LogStats, setFName, registerGPlusId, login, cancelAllNotifications, ...) is logged with Debug.Log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace StandIns
{
	public static class GamesSdkService
	{
		const string ClassName = "com.cyrivo.games.sdkwrapper.GamesSDKInit";

		class Kept
		{
			public string to;
			public string from;
			public string message;
		}

		class Store
		{
			public List<Kept> sent = new List<Kept>();
			public List<string> delivered = new List<string>();
		}

		public static void Install()
		{
			AndroidJavaObject.Register(ClassName, Handle);
		}

		static object Handle(string method, object[] args)
		{
			Debug.Log("GamesSDK: " + method + "(" + string.Join(", ", Strings(args, 0)) + ")");
			switch (method)
			{
				case "getInstance":
					return new AndroidJavaObject(ClassName);
				case "initGamesSDK":
					Answer("onLoginSuccess", PlayersFile.Load().local.sdkId);
					break;
				case "getCanonicalIds":
					GetCanonicalIds(Strings(args, 0));
					break;
				case "getChallengees":
					GetChallengees();
					break;
				case "sendGcmMsg":
					SendGcmMsg((string)args[0], (string)args[1], Strings(args, 2));
					break;
				case "getCustomNotification":
					GetCustomNotification();
					break;
			}
			return null;
		}

		static void GetCanonicalIds(List<string> ids)
		{
			PlayersData data = PlayersFile.Load();
			List<PlayerRecord> all = new List<PlayerRecord>(data.players);
			all.Add(data.local);
			Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();
			foreach (string id in ids)
			{
				foreach (PlayerRecord p in all)
				{
					if (!string.IsNullOrEmpty(p.googleId) && !string.IsNullOrEmpty(p.sdkId) && id == "G+|" + p.googleId)
						result[id] = new List<string> { p.sdkId };
				}
			}
			Answer("onCanonicalIds", JsonConvert.SerializeObject(result));
		}

		static void GetChallengees()
		{
			JArray result = new JArray();
			foreach (PlayerRecord p in PlayersFile.Load().players)
			{
				long best = 0;
				foreach (long score in p.scores.Values)
					best = Math.Max(best, score);
				result.Add(new JObject {
					{ "cyrivoId", p.sdkId }, { "gameId", 8 }, { "score", best }, { "userName", p.name }, { "fbId", p.googleId } });
			}
			Answer("onChallengees", result.ToString(Formatting.None));
		}

		static void SendGcmMsg(string senderName, string message, List<string> receivers)
		{
			Store store = LoadStore();
			foreach (string to in receivers)
				store.sent.Add(new Kept { to = to, from = senderName, message = message });
			SaveStore(store);
		}

		static void GetCustomNotification()
		{
			PlayersData data = PlayersFile.Load();
			List<string> waiting = new List<string>();
			foreach (JObject msg in data.messages)
				waiting.Add(msg.ToString(Formatting.None));
			Store store = LoadStore();
			foreach (Kept kept in store.sent)
			{
				if (kept.to == data.local.sdkId)
					waiting.Add(kept.message);
			}
			foreach (string msg in waiting)
			{
				if (store.delivered.Contains(msg))
					continue;
				store.delivered.Add(msg);
				Answer("onCustomNotification", SentAt(msg));
			}
			SaveStore(store);
		}

		// The message as the server hands it over: "sentMinutesAgo" turned into its custom_message's timestamp (UTC).
		static string SentAt(string msg)
		{
			JObject json = JObject.Parse(msg);
			JToken minutes = json["sentMinutesAgo"];
			if (minutes == null)
				return msg;
			json.Remove("sentMinutesAgo");
			string stamp = DateTime.UtcNow.AddMinutes(-(double)minutes).ToString("MM/dd/yyyy-HH.mm.ss", CultureInfo.InvariantCulture);
			json["custom_message"] = Regex.Replace((string)json["custom_message"], "timestamp:[^,]*", "timestamp:" + stamp);
			return json.ToString(Formatting.None);
		}

		static string StorePath()
		{
			return Path.Combine(Application.persistentDataPath, "gamessdk.json");
		}

		static Store LoadStore()
		{
			string path = StorePath();
			return File.Exists(path) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(path)) : new Store();
		}

		static void SaveStore(Store store)
		{
			File.WriteAllText(StorePath(), JsonConvert.SerializeObject(store, Formatting.Indented));
		}

		// The Java side's UnitySendMessage: on the next frame, as the message crosses threads on the phone.
		static void Answer(string method, string arg)
		{
			Engine.NextFrame(() => {
				GameObject receiver = GameObject.Find("PluginHandler");
				if (receiver == null)
				{
					Debug.LogError("GamesSDK: no PluginHandler object for " + method);
					return;
				}
				receiver.SendMessage(method, arg);
			});
		}

		// The call's arguments from index 'from' as text; a string array (ids) is spread out.
		static List<string> Strings(object[] args, int from)
		{
			List<string> result = new List<string>();
			for (int i = from; i < args.Length; i++)
			{
				if (args[i] is string[])
					result.AddRange((string[])args[i]);
				else
					result.Add(args[i] == null ? "" : args[i].ToString());
			}
			return result;
		}
	}
}
