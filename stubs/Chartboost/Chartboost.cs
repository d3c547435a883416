// Stand-in for the Chartboost Android plugin (ChartboostAndroid, ChartboostAndroidManager, CBLocation): no ad is ever
// shown; the calls log and return, and no event is ever raised.
using System;
using UnityEngine;

public class CBLocation {
	public static readonly CBLocation Default = new CBLocation("Default");

	private string name;

	private CBLocation(string name) {
		this.name = name;
	}

	public override string ToString() {
		return name;
	}
}

public static class ChartboostAndroid {
	public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession) {
		Debug.Log("Chartboost: init " + appId);
	}

	public static void cacheInterstitial(CBLocation location) {
		Debug.Log("Chartboost: cacheInterstitial " + location);
	}
}

public static class ChartboostAndroidManager {
	public static event Action<CBLocation> didFailToCacheInterstitialEvent;
	public static event Action<CBLocation> didCacheInterstitialEvent;
	public static event Action<string> didFinishInterstitialEvent;
	public static event Action didFailToCacheMoreAppsEvent;
	public static event Action didCacheMoreAppsEvent;
	public static event Action<string> didFinishMoreAppsEvent;
}
