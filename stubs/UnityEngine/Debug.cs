// Stands in for UnityEngine.Debug: the log goes to standard output, one line each; errors prefixed "ERROR: ".
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }

		public static void Log(object message) { Console.WriteLine(Text(message)); }
		public static void LogWarning(object message) { Console.WriteLine("WARNING: " + Text(message)); }
		public static void LogError(object message) { Console.WriteLine("ERROR: " + Text(message)); }

		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
	}
}
