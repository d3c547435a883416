using UnityEngine;
using System;
using System.Collections.Generic;

namespace GamesSDKNamespace {
	public class GamesSDK {

		private static AndroidJavaClass _pluginClass;
		private static string googleProjectId = string.Empty;
		private static bool isInitialized = false;

		/// <summary>
		/// Initialize the Games SDK from unity.
		/// </summary>
		public static void initialize(string ProjectId, bool isInDev) {

			if (!isInitialized) {
				googleProjectId = ProjectId;
				AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
				Debug.Log ("In initialize googleProjectId: " + googleProjectId + " ProjectId : " + ProjectId);
				_pluginClass = new AndroidJavaClass("com.cyrivo.games.sdkwrapper.GamesSDKInit");
				Debug.Log("Setting google project id : "+ googleProjectId);
			
				_pluginClass.CallStatic("setGoogleProjectId", googleProjectId);
			
				if(isInDev)
				{
					_pluginClass.CallStatic("initGamesSDK", jo, "yes");
					
				}
				else{
					_pluginClass.CallStatic("initGamesSDK", jo, "no");
				}
				isInitialized=true;
			}
			
		}
		
		public static void initializePhone(bool isInDev) {
			Debug.Log ("Unity PHONE initialize");
			
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			
			_pluginClass = new AndroidJavaClass("com.cyrivo.games.sdkwrapper.GamesSDKInit");
			
			if(isInDev)
			{
				_pluginClass.CallStatic("initPhoneSDK", jo, "yes");
				
			}
			else{
				_pluginClass.CallStatic("initPhoneSDK", jo, "no");
			}
			isInitialized=true;
			
		}

		
		/// <summary>
		/// Gets the challenges.
		/// </summary>
		public static void getChallenges(int Score) {
			if (_pluginClass == null) {
				_pluginClass = new AndroidJavaClass("com.cyrivo.games.sdkwrapper.GamesSDKInit");	
			}
			_pluginClass.CallStatic("getChallengees",Score);
		}
		
		/// <summary>
		/// Sets the fName
		/// </summary>
		public static void setFirstName(string firstName) {
			if (_pluginClass == null) {
				_pluginClass = new AndroidJavaClass("com.cyrivo.games.sdkwrapper.GamesSDKInit");	
			}
			_pluginClass.CallStatic("setFName",firstName);
		}
		
		public static void setChallengeData(string key, string value){
			_pluginClass.CallStatic("setChallengeData", key, value);
		}
		
		public static void sendGCMNotification(string senderName, string message, List<string> cyrivoIds) {
			_pluginClass.CallStatic("sendGcmMsg", senderName, message, cyrivoIds.ToArray());
		}
		
		/// <summary>
		/// Sets the engagement id.
		/// </summary>
		public static void setEngagement(string engagementId) {
			_pluginClass.CallStatic("setEngagement", engagementId);
		}

		/// <summary>
		/// Register the specified facebookId against a cyrivoId.
		/// Usage is optional - SDK already does this as part of the initialization.
		/// </summary>
		public static void registerFBID(string fbId) {
			_pluginClass.CallStatic("registerFBID", fbId);
		}
		/// <summary>
		/// Register the specified google plusID against a cyrivoId.
		/// Usage is optional - SDK already does this as part of the initialization.
		/// </summary>
		public static void registerGPlusId(string registerGPlusId) {
			registerGPlusId = "G+|" + registerGPlusId; 
			_pluginClass.CallStatic("registerGPlusId", registerGPlusId);
		}

		public static void getCYRIVOIdsForFBIds(List<string> fbIds) {
			 _pluginClass.CallStatic("getCanonicalIds", fbIds.ToArray());
		}
		
		public static void getCYRIVOIdsForGplusIds(List<string> gplusIDs) {
			string[] ids = gplusIDs.ToArray();
			for(int i=0; i<ids.Length; i++){
				ids[i] = "G+|" + ids[i];		
			}
			_pluginClass.CallStatic("getCanonicalIds", ids);
		}
		/// <summary>
		/// Login the phone.
		/// </summary>
		public static void phoneLogin(string msisdn) {
			Debug.Log("Calling Phone Login from Unity");
			_pluginClass.CallStatic("phoneLogin", msisdn);
		}
		/// <summary>
		/// Check if the phone is logged in
		/// </summary>
		public static bool isPhoneLoggedIn() {
			Debug.Log("Calling isPhoneLoggedIn() from Unity");
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			AndroidJavaClass _pluginClass = new AndroidJavaClass("com.cyrivo.games.sdkwrapper.GamesSDKInit");
			AndroidJavaObject _pluginInstance = _pluginClass.CallStatic<AndroidJavaObject> ("getInstance");
			if (_pluginInstance.Call<int> ("isPhoneLoggedIn") > 0)
				return true;
			return false;
		}
		public static string getContactNumber() {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			AndroidJavaClass _pluginClass = new AndroidJavaClass("com.cyrivo.games.sdkwrapper.GamesSDKInit");
			return _pluginClass.CallStatic<string>("getContactNumber");
		}
		/// <summary>
		/// Get custom notifications when a user has logged in.
		/// </summary>
		public static void getCustomNotification() {
			Debug.Log("Calling getCustomNotification from Unity");
			_pluginClass.CallStatic("getCustomNotification");
		}
		
		/// <summary>
		/// Sets the login status
		/// </summary>
		public static void login() {
			Debug.Log("Calling Login from Unity");
			_pluginClass.CallStatic("login");
			
		}
		
		/// <summary>
		/// Sets the TTR referer
		/// </summary>
		public static void initTTR(string secretKey, string gameId){
			Debug.Log("Calling initTTR from Unity");
			_pluginClass.CallStatic("setTTRReferer", secretKey, gameId);
		}
		/// <summary>
		/// Opens the welcome page for TTR
		/// </summary>
		public static void openTTRPage() {
			Debug.Log("Calling openTTRPage from Unity");
			_pluginClass.CallStatic("openTTRPage");
		}		
		/// <summary>
		/// Shows the Verify dialogue to sign up for InOrbit's TTR service, SMS spend verification etc
		/// </summary>
		public static void openOTPDialog() {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			AndroidJavaClass _pluginClass = new AndroidJavaClass("com.cyrivo.games.otp_ttr.UnityWrapperOTP");
			Debug.Log("Calling openOTPDialog");
			AndroidJavaObject _pluginInstance = _pluginClass.CallStatic<AndroidJavaObject> ("getInstance");
			_pluginInstance.Call ("openOTPDialog", jo);
		}
		/// <summary>
		/// Sends the user's local bsbid and game id to set the app version in API.
		/// </summary>
		public static void SetUserAppVersion() {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			AndroidJavaClass _pluginClass = new AndroidJavaClass("com.cyrivo.games.sdkwrapper.GamesSDKInit");
			AndroidJavaObject _pluginInstance = _pluginClass.CallStatic<AndroidJavaObject> ("getInstance");
			_pluginInstance.Call ("setUserAppVersion", PluginHandler.bsbid, PluginHandler.gameid);
		}
				/// <summary>
		/// Gets the user's app version from API.
		/// </summary>
		public static string GetUserAppVersion() {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			AndroidJavaClass _pluginClass = new AndroidJavaClass("com.cyrivo.games.sdkwrapper.GamesSDKInit");
			AndroidJavaObject _pluginInstance = _pluginClass.CallStatic<AndroidJavaObject> ("getInstance");
			return _pluginInstance.Call<string> ("getUserAppVersion", "AppVersion", PluginHandler.bsbid, PluginHandler.gameid);
		}
			/// <summary>
		/// Set value for the user data in CYRIVO's hash map.
		/// </summary>
		public static void SetUserData(string key, string val) {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			AndroidJavaClass _pluginClass = new AndroidJavaClass("com.cyrivo.games.sdkwrapper.GamesSDKInit");
			AndroidJavaObject _pluginInstance = _pluginClass.CallStatic<AndroidJavaObject> ("getInstance");
			_pluginInstance.Call ("setUserData", key, val, PluginHandler.bsbid, PluginHandler.gameid);
		}
		/// <summary>
		/// Get user data as a hashMap from CYRIVO.
		/// </summary>
		public static void GetUserData(string key) {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			AndroidJavaClass _pluginClass = new AndroidJavaClass("com.cyrivo.games.sdkwrapper.GamesSDKInit");
			AndroidJavaObject _pluginInstance = _pluginClass.CallStatic<AndroidJavaObject> ("getInstance");
			_pluginInstance.Call ("getUserDataAsync", key, PluginHandler.bsbid, PluginHandler.gameid);
		}
		/// <summary>
		/// Build one-time generic notification pulled from InOrbit.
		/// </summary>
		public static void buildGenericNotification(string msg) {
			_pluginClass.CallStatic("buildGenericNotification",msg);
		}
		/// <summary>
		/// Build one-time cross promo notification pulled from InOrbit.
		/// </summary>
		public static void buildXPromoNotification(string msg, string packageName) {
			_pluginClass.CallStatic("buildGenericNotification", msg, packageName);
		}
		/// <summary>
		/// Cancel any notifications.
		/// </summary>
		public static void cancelNotification() {
			_pluginClass.CallStatic("cancelAllNotifications");
		}

        /// <summary>
        /// Logs the event stats through the SDK.
        /// </summary>
        public static void LogEvent(string arg1, string arg2 = null, string arg3 = null, string arg4 = null, string arg5 = null,
                string arg6 = null, string arg7 = null, string arg8 = null, string arg9 = null, string arg10 = null, string arg11 = null) {
            if (!isInitialized) {
                Console.WriteLine("SDK Not Initialized");
                return;
            }
            _pluginClass.CallStatic("LogStats", arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9, arg10, arg11);
        }		
	}
}
