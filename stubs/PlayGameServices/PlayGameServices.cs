// Stand-in for the Prime31 Google Play Game Services plugin (PlayGameServices): signs in the local player of the players
// file, keeps submitted scores and unlocked achievements in a file of the data folder, and ranks leaderboards from them
// and the players file's scores.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using StandIns;
using UnityEngine;

public static class PlayGameServices {
	class SavedData {
		public Dictionary<string, long> scores = new Dictionary<string, long>();	// leaderboard id -> best submitted score
		public List<string> achievements = new List<string>();
	}

	static bool signedIn;

	static PlayGameServices() {
		Engine.OnReset += () => { signedIn = false; };
	}

	public static void authenticate() {
		signedIn = true;
		GPGManager.authenticationSucceeded(PlayersFile.Load().local.googleId);
	}

	public static void signOut() {
		signedIn = false;
	}

	public static bool isSignedIn() {
		return signedIn;
	}

	public static GPGPlayerInfo getLocalPlayerInfo() {
		if (!signedIn) return null;
		GPGPlayerInfo info = new GPGPlayerInfo();
		info.name = PlayersFile.Load().local.name;
		return info;
	}

	public static void submitScore(string leaderboardId, long score) {
		if (!signedIn) return;
		SavedData data = load();
		long best;
		if (!data.scores.TryGetValue(leaderboardId, out best) || score > best) {
			data.scores[leaderboardId] = score;
			save(data);
		}
	}

	public static void unlockAchievement(string achievementId, bool showsCompletionNotification) {
		if (!signedIn) return;
		SavedData data = load();
		if (!data.achievements.Contains(achievementId)) {
			data.achievements.Add(achievementId);
			save(data);
		}
	}

	public static void showShareDialog(string prefillText, string urlToShare) {
		GPGManager.finishedSharing(null);
	}

	public static void loadScoresForLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool isSocial) {
		loadScoresForLeaderboard(leaderboardId, timeScope, isSocial, false);
	}

	// Every time scope ranks the all-time best scores; the window is the whole (small) leaderboard.
	public static void loadScoresForLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool isSocial, bool personalWindow) {
		if (!signedIn) {
			GPGManager.loadScoresFailed(leaderboardId, "not signed in");
			return;
		}

		PlayersData players = PlayersFile.Load();
		List<GPGScore> list = new List<GPGScore>();

		long best;
		long localBest = 0;
		if (players.local.scores.TryGetValue(leaderboardId, out best)) localBest = best;
		if (load().scores.TryGetValue(leaderboardId, out best) && best > localBest) localBest = best;
		if (localBest > 0) list.Add(entry(leaderboardId, players.local, localBest));

		foreach (PlayerRecord p in players.players) {
			if (isSocial && !p.friend) continue;
			if (p.scores.TryGetValue(leaderboardId, out best)) list.Add(entry(leaderboardId, p, best));
		}

		List<GPGScore> sorted = list.OrderByDescending(s => s.value).ToList();
		for (int i = 0; i < sorted.Count; i++) {
			sorted[i].rank = i + 1;
			sorted[i].formattedRank = (i + 1).ToString("N0", CultureInfo.InvariantCulture);
		}

		GPGManager.loadScoresSucceeded(sorted);
	}

	static GPGScore entry(string leaderboardId, PlayerRecord p, long score) {
		GPGScore s = new GPGScore();
		s.leaderboardId = leaderboardId;
		s.playerId = p.googleId;
		s.displayName = p.name;
		s.avatarUrl = p.avatarUrl;
		s.avatarUrlHiRes = p.avatarUrl;
		s.value = score;
		s.formattedScore = score.ToString("N0", CultureInfo.InvariantCulture);
		return s;
	}

	static string dataPath() {
		return Path.Combine(Application.persistentDataPath, "playgames.json");
	}

	static SavedData load() {
		string path = dataPath();
		if (!File.Exists(path)) return new SavedData();
		return JsonConvert.DeserializeObject<SavedData>(File.ReadAllText(path));
	}

	static void save(SavedData data) {
		File.WriteAllText(dataPath(), JsonConvert.SerializeObject(data, Formatting.Indented));
	}
}
