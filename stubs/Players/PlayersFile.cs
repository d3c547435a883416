// Stand-in for the servers' player data: the other players that the Play Games, Games SDK and web stand-ins know,
// read from the JSON file named by MAGICTEMPLE_PLAYERS (default: players.json beside the host).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandIns {
	public class PlayerRecord {
		public string googleId;
		public string sdkId;
		public string name;
		public bool friend;
		public string country;
		public string avatarUrl;
		public Dictionary<string, long> scores = new Dictionary<string, long>();
	}

	public class PlayersData {
		public PlayerRecord local;
		public List<PlayerRecord> players = new List<PlayerRecord>();
		public List<JObject> messages = new List<JObject>();
	}

	public static class PlayersFile {
		public static PlayersData Load() {
			string path = Environment.GetEnvironmentVariable("MAGICTEMPLE_PLAYERS");
			if (string.IsNullOrEmpty(path)) path = Path.Combine(AppContext.BaseDirectory, "players.json");
			return JsonConvert.DeserializeObject<PlayersData>(File.ReadAllText(path));
		}
	}
}
