using UnityEngine;
using System;
using System.Collections.Generic;

public class LocalNotificationsManager : MonoBehaviour
{
	/*
	IMPORTANT DEVELOPER NOTES
	
	(1) Note that this is a singleton class.  Call Instance to make sure this object
	has been created.
	(2) It keeps the notifications scheduled on the device, by id.
	*/

	private class LocalNotification
	{
		public string title;
		public string subtitle;
		public string ticker;
		public DateTime fireTime;
	}

	private Dictionary<int, LocalNotification> notifications = new Dictionary<int, LocalNotification>();
	private int lastNotificationId = 0;

	public LocalNotificationsManager() {}

	private static LocalNotificationsManager instance = null;
	public static LocalNotificationsManager Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject();
				instance = go.AddComponent<LocalNotificationsManager>();
				go.name = "singleton_localnotificationsmanager";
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

	// Schedule a notification secondsFromNow; returns its id
	public int scheduleNotification(string title, string subtitle, string ticker, long secondsFromNow)
	{
		LocalNotification notification = new LocalNotification();
		notification.title = title;
		notification.subtitle = subtitle;
		notification.ticker = ticker;
		notification.fireTime = DateTime.Now.AddSeconds(secondsFromNow);

		lastNotificationId++;
		notifications[lastNotificationId] = notification;
		Debug.Log("[Notification " + lastNotificationId + "] scheduled at " + notification.fireTime + ": " + title + " - " + subtitle);
		return lastNotificationId;
	}

	// Cancel a scheduled notification
	public void removeNotification(int id)
	{
		if (notifications.Remove(id))
		{
			Debug.Log("[Notification " + id + "] removed");
		}
	}
}
