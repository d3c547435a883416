// Stands in for CameraFade (the Unify community wiki script): no overlay is drawn; a fade only keeps time and calls its
// finish callback once delay + duration of scaled time have passed. Like the original's single instance, a new fade
// replaces the one in progress.
using System;
using UnityEngine;

public static class CameraFade
{
	static Action onFadeFinish;
	static float remaining;
	static bool fading;

	static CameraFade()
	{
		Engine.FadeTick += Tick;
		Engine.OnReset += Reset;
	}

	public static void StartAlphaFade(Color newScreenOverlayColor, bool isFadeIn, float fadeDuration, float fadeDelay, Action OnFadeFinish)
	{
		// With no duration the original only sets the overlay colour, and calls nothing.
		if (fadeDuration <= 0f) return;
		onFadeFinish = OnFadeFinish;
		remaining = fadeDelay + fadeDuration;
		fading = true;
	}

	static void Tick(float deltaTime)
	{
		if (!fading) return;
		remaining -= deltaTime;
		if (remaining > 0.0001f) return;
		fading = false;
		Action finish = onFadeFinish;
		onFadeFinish = null;
		if (finish != null) finish();
	}

	static void Reset()
	{
		fading = false;
		onFadeFinish = null;
	}
}
