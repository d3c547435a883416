// Stands in for UnityEngine.PlayerPrefs: values kept in memory, read from and written by Save() to
// playerprefs.json in Application.persistentDataPath. Engine.Reset drops the cache (re-read on next use).
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
				{
					foreach (KeyValuePair<string, JToken> p in JObject.Parse(File.ReadAllText(FilePath)))
					{
						if (p.Value.Type == JTokenType.Integer) values[p.Key] = (int)(long)p.Value;
						else if (p.Value.Type == JTokenType.Float) values[p.Key] = (float)(double)p.Value;
						else if (p.Value.Type == JTokenType.String) values[p.Key] = (string)p.Value;
					}
				}
				return values;
			}
		}

		public static void SetString(string key, string value) { Values[key] = value; }

		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void Save()
		{
			using (StreamWriter file = File.CreateText(FilePath))
			using (JsonTextWriter json = new JsonTextWriter(file))
			{
				json.Formatting = Formatting.Indented;
				json.WriteStartObject();
				foreach (KeyValuePair<string, object> p in Values)
				{
					json.WritePropertyName(p.Key);
					json.WriteValue(p.Value);
				}
				json.WriteEndObject();
			}
		}

		internal static void Reset() { values = null; }
	}
}
