// Stands in for UnityEngine.Input: touches and keys that the host sets for one frame (SimulateTap, SimulateKey);
// no mouse.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Ended, Canceled }

	public enum KeyCode { Escape = 27 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static Touch[] touchesNow = new Touch[0];
		static Touch[] touchesNext = new Touch[0];
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static int touchCount { get { return touchesNow.Length; } }
		public static Touch GetTouch(int index) { return touchesNow[index]; }

		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		// A touch (finger 0) that begins this frame at that screen point and ends there the next frame.
		public static void SimulateTap(Vector2 position)
		{
			touchesNow = new[] { new Touch { fingerId = 0, position = position, phase = TouchPhase.Began } };
			touchesNext = new[] { new Touch { fingerId = 0, position = position, phase = TouchPhase.Ended } };
		}

		// Down for this frame.
		public static void SimulateKey(KeyCode key)
		{
			keysDown.Add(key);
		}

		internal static void EndFrame()
		{
			touchesNow = touchesNext;
			touchesNext = new Touch[0];
			keysDown.Clear();
		}

		internal static void Reset()
		{
			touchesNow = new Touch[0];
			touchesNext = new Touch[0];
			keysDown.Clear();
		}
	}
}
