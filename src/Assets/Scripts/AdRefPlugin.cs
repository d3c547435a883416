/*
 * Reads a stored install-referrer string on Android by calling a static Java helper with the
 * current Unity activity and two Java strings, a prefs name and a key.
 */
using UnityEngine;
using System;


public class AdRefPlugin
{
	public static string getInstallReferrer()
	{
		string retrunMessage = string.Empty;
		using AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	    using AndroidJavaObject currentActivityObject = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
		
		using AndroidJavaClass sourceClass  = new AndroidJavaClass("com.brirenex.shivaproject.AdRefTracking");         
	    using AndroidJavaObject _StringPrefsName = new AndroidJavaObject("java.lang.String", "AdRefTracking");
		using AndroidJavaObject _StringPrefsValue = new AndroidJavaObject("java.lang.String", "INSTALL_REFERRER");

	    // Each using declaration releases its Java reference when the method returns, after the
	    // value is logged.
	    retrunMessage = sourceClass.CallStatic<string> ("getPrefsValue", currentActivityObject, _StringPrefsName, _StringPrefsValue);
	    Console.WriteLine("Got the InstallReferrer: " + retrunMessage);
		return retrunMessage;
	}
}
