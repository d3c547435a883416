// Stands in for small UnityEngine types: Screen (sleep timeout), Texture/Texture2D (no pixels),
// MissingReferenceException.
using System;

namespace UnityEngine
{
	public static class Screen
	{
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public class MissingReferenceException : SystemException
	{
		public MissingReferenceException(string message) : base(message) { }
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }

		public bool LoadImage(byte[] data) { return true; }
	}
}
