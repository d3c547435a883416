using UnityEngine;
using Newtonsoft.Json;

/// <summary>
/// Saved data: each value is kept as JSON in PlayerPrefs under its key.
/// </summary>
public static class DataManager
{
	private static JsonSerializerSettings jsonSettings = new JsonSerializerSettings
	{
		// a loaded list replaces the one the constructor made, and strings stay as they were written
		ObjectCreationHandling = ObjectCreationHandling.Replace,
		DateParseHandling = DateParseHandling.None
	};

	// The value saved under key, or null (default) when there is none
	public static T Load<T>(string key)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			return default(T);
		}
		return JsonConvert.DeserializeObject<T>(PlayerPrefs.GetString(key), jsonSettings);
	}

	public static void Save<T>(string key, T value)
	{
		PlayerPrefs.SetString(key, JsonConvert.SerializeObject(value, jsonSettings));
	}

	// Write the saved data to storage
	public static void ForceSaveData()
	{
		PlayerPrefs.Save();
	}
}
