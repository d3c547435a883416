// Stands in for UnityEngine.Application: scene loads (taken at the end of the frame by Engine.Step), Quit (asks the
// host to end the run), the data folder (env MAGICTEMPLE_DATA, else ~/.magictemple2), not Android, OpenURL logged.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";

		public static void LoadLevel(string name) { Engine.PendingScene = name; }

		public static void Quit()
		{
			Engine.QuitRequested = true;
			Engine.SendToAll("OnApplicationQuit", null);
			PlayerPrefs.Save();
		}

		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("MAGICTEMPLE_DATA");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".magictemple2");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}
}
