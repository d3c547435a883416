// Stand-in for the Prime31 Google Play Game Services plugin's event manager (GPGManager): its events come on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GPGManager {
	public static event Action<string> authenticationSucceededEvent;
	public static event Action<string> authenticationFailedEvent;
	public static event Action<List<GPGScore>> loadScoresSucceededEvent;
	public static event Action<string, string> loadScoresFailedEvent;
	public static event Action<string> finishedSharingEvent;

	static GPGManager() {
		// a fresh app has no listeners (objects destroyed by Engine.Reset never unsubscribe)
		Engine.OnReset += () => {
			authenticationSucceededEvent = null;
			authenticationFailedEvent = null;
			loadScoresSucceededEvent = null;
			loadScoresFailedEvent = null;
			finishedSharingEvent = null;
		};
	}

	internal static void authenticationSucceeded(string playerId) {
		Engine.NextFrame(() => { if (authenticationSucceededEvent != null) authenticationSucceededEvent(playerId); });
	}

	internal static void loadScoresSucceeded(List<GPGScore> scores) {
		Engine.NextFrame(() => { if (loadScoresSucceededEvent != null) loadScoresSucceededEvent(scores); });
	}

	internal static void loadScoresFailed(string leaderboardId, string error) {
		Engine.NextFrame(() => { if (loadScoresFailedEvent != null) loadScoresFailedEvent(leaderboardId, error); });
	}

	internal static void finishedSharing(string error) {
		Engine.NextFrame(() => { if (finishedSharingEvent != null) finishedSharingEvent(error); });
	}
}
