// Stand-in for the Tapjoy Unity plugin (TapjoyPlugin, TapjoyViewType): no offer or ad is ever shown and no points are
// ever earned; the calls log and return, and no event is ever raised.
using System;
using UnityEngine;

public enum TapjoyViewType {
}

public class TapjoyPlugin : MonoBehaviour {
	public static event Action connectCallSucceeded;
	public static event Action connectCallFailed;
	public static event Action<int> getTapPointsSucceeded;
	public static event Action getTapPointsFailed;
	public static event Action<int> spendTapPointsSucceeded;
	public static event Action spendTapPointsFailed;
	public static event Action awardTapPointsSucceeded;
	public static event Action awardTapPointsFailed;
	public static event Action<int> tapPointsEarned;
	public static event Action showOffersFailed;
	public static event Action getFullScreenAdSucceeded;
	public static event Action getFullScreenAdFailed;
	public static event Action getDisplayAdSucceeded;
	public static event Action getDisplayAdFailed;
	public static event Action videoAdStarted;
	public static event Action videoAdFailed;
	public static event Action videoAdCompleted;
	public static event Action<TapjoyViewType> viewOpened;
	public static event Action<TapjoyViewType> viewClosed;

	public static void EnableLogging(bool enable) {
		Debug.Log("Tapjoy: EnableLogging " + enable);
	}

	public static void RequestTapjoyConnect(string appId, string secretKey) {
		Debug.Log("Tapjoy: RequestTapjoyConnect " + appId);
	}

	public static void GetTapPoints() {
		Debug.Log("Tapjoy: GetTapPoints");
	}
}
