// Stands in for HOTween 1.x's ease equations (Robert Penner's), for the eases the game uses and the default EaseOutQuad.
using System;
using Holoville.HOTween;

namespace Holoville.HOTween.Core
{
	internal static class EaseCurves
	{
		// t: time from the start (0..d), d: duration. Returns the eased fraction (1 at the end).
		public static float Evaluate(EaseType ease, float t, float d)
		{
			switch (ease)
			{
				case EaseType.Linear:
					return t / d;
				case EaseType.EaseInOutSine:
					return -0.5f * ((float)Math.Cos(Math.PI * t / d) - 1f);
				case EaseType.EaseOutExpo:
					return t == d ? 1f : 1f - (float)Math.Pow(2, -10f * t / d);
				case EaseType.EaseOutBounce:
					return Bounce(t / d);
				default:
					t /= d;
					return -t * (t - 2f);
			}
		}

		static float Bounce(float t)
		{
			if (t < 1f / 2.75f) return 7.5625f * t * t;
			if (t < 2f / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
			if (t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
			return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
		}
	}
}
