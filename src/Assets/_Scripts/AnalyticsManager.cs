using UnityEngine;
using LeanplumSDK;

public class AnalyticsManager : MonoBehaviour
{
	/*
	IMPORTANT DEVELOPER NOTES
	
	(1) Note that this is a singleton class.  Call Instance to make sure this object
	has been created.
	(2) Events go to Leanplum's tracking.
	*/

	public AnalyticsManager() {}

	private static AnalyticsManager instance = null;
	public static AnalyticsManager Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject();
				instance = go.AddComponent<AnalyticsManager>();
				go.name = "singleton_analyticsmanager";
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

	// Track an event
	public void LogEvent(string eventName)
	{
		Debug.Log("[Analytics] " + eventName);
		Leanplum.Track(eventName);
	}

	// Track a change of the user's attribute
	public void updateUserAttribute(string key, bool value)
	{
		LogEvent(key + " (" + value + ")");
	}
}
