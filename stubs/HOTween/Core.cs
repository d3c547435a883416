// Stands in for HOTween 1.x (Holoville.HOTween.Core): the callback delegates and the base of tweeners and sequences,
// which keeps the time, the delay, the loops and the completion of a tween.
using System;
using Holoville.HOTween;

namespace Holoville.HOTween.Core
{
	public class TweenDelegate
	{
		public delegate void TweenCallback();
		public delegate void TweenCallbackWParms(TweenEvent p_callbackData);
	}

	public abstract class ABSTweenComponent
	{
		internal float duration;
		internal float delay;
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal bool autoKillOnComplete = true;
		internal TweenDelegate.TweenCallback onComplete;
		internal TweenDelegate.TweenCallbackWParms onCompleteWParms;
		internal object[] onCompleteParms;

		internal bool isComplete;
		internal bool ignoreCallbacks;
		internal bool inSequence;
		float delayElapsed;
		float elapsed;
		bool startupDone;

		public bool destroyed { get; private set; }
		public bool isPaused { get; internal set; }

		// Duration of all the loops (infinite with -1 loops), delay not included.
		public float fullDuration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }
		public float fullElapsed { get { return elapsed; } }

		public void Play() { isPaused = false; }

		public void Pause() { isPaused = true; }

		// Stops the tween where it is, with no callback.
		public void Kill()
		{
			if (destroyed) return;
			destroyed = true;
			HOTween.Remove(this);
			OnKill();
		}

		internal void SetCallbacks(TweenDelegate.TweenCallback callback, TweenDelegate.TweenCallbackWParms callbackWParms, object[] parms)
		{
			onComplete = callback;
			onCompleteWParms = callbackWParms;
			onCompleteParms = parms;
		}

		// One frame of HOTween's update: the delay first, then the tween's own time.
		internal void Tick(float deltaTime)
		{
			if (isPaused || isComplete) return;
			if (delayElapsed < delay)
			{
				delayElapsed += deltaTime;
				if (delayElapsed < delay) return;
				deltaTime = delayElapsed - delay;
			}
			GoTo(elapsed + deltaTime);
		}

		// Puts the tween at that time of its loops (the values are set), and completes it at the end.
		internal void GoTo(float time)
		{
			if (TargetGone())
			{
				Kill();
				return;
			}
			if (!startupDone)
			{
				startupDone = true;
				Startup();
			}
			if (time < 0f) time = 0f;
			bool complete = loops >= 0 && time >= fullDuration;
			if (complete) time = fullDuration;
			elapsed = time;
			int loop;
			float local;
			if (complete)
			{
				loop = Math.Max(loops - 1, 0);
				local = duration;
			}
			else if (duration <= 0f)
			{
				loop = 0;
				local = 0f;
			}
			else
			{
				loop = (int)(time / duration);
				local = time - loop * duration;
			}
			if (loopType == LoopType.Yoyo && loop % 2 == 1) local = duration - local;
			Apply(local);
			if (!complete)
			{
				isComplete = false;
				return;
			}
			if (isComplete) return;
			isComplete = true;
			if (ignoreCallbacks) return;
			if (onComplete != null) onComplete();
			else if (onCompleteWParms != null) onCompleteWParms(new TweenEvent(onCompleteParms));
		}

		protected virtual bool TargetGone() { return false; }

		// Runs once, at the first update after the delay.
		protected virtual void Startup() { }

		// Sets the values for that time of one loop (0..duration).
		protected abstract void Apply(float time);

		protected virtual void OnKill() { }
	}
}
