// Stands in for UnityEngine.Time: simulated time. Each Engine.Step advances it by Engine.FrameStep of real time;
// deltaTime and time are scaled by timeScale, realtimeSinceStartup is not.
namespace UnityEngine
{
	public static class Time
	{
		internal static double now;   // scaled
		internal static double real;  // unscaled
		static float delta;
		static int frames;
		static float scale = 1f;

		public static float deltaTime { get { return delta; } }
		public static float realtimeSinceStartup { get { return (float)real; } }
		public static int frameCount { get { return frames; } }
		public static float timeScale { get { return scale; } set { scale = value; } }

		internal static void Tick()
		{
			frames++;
			real += Engine.FrameStep;
			delta = Engine.FrameStep * scale;
			now += delta;
		}

		internal static void Reset()
		{
			now = real = 0;
			delta = 0f;
			frames = 0;
			scale = 1f;
		}
	}
}
