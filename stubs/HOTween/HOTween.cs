// Stands in for HOTween 1.x (Holoville.HOTween): the tween manager, advanced every frame by the engine with the scaled
// deltaTime, and the parameters, events and enums the game uses.
using System;
using System.Collections.Generic;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween
{
	public enum EaseType { Linear, EaseInOutSine, EaseOutQuad, EaseOutExpo, EaseOutBounce }

	public enum LoopType { Restart, Yoyo }

	public class TweenEvent
	{
		readonly object[] mParms;

		internal TweenEvent(object[] parms) { mParms = parms; }

		public object[] parms { get { return mParms; } }
	}

	public static class HOTween
	{
		static readonly List<ABSTweenComponent> tweens = new List<ABSTweenComponent>();

		static HOTween()
		{
			Engine.TweenTick += Update;
			Engine.OnReset += Reset;
		}

		public static void Init(bool p_permanentInstance, bool p_renameInstanceToCountTweens, bool p_allowOverwriteManager) { }

		// Starts at once: the values are taken from the target when the tween starts (after its delay).
		public static Tweener To(object p_target, float p_duration, TweenParms p_parms)
		{
			Tweener tweener = new Tweener(p_target, p_duration, p_parms);
			Add(tweener);
			return tweener;
		}

		// Kills every tween and sequence, with no callback; returns how many.
		public static int Kill()
		{
			ABSTweenComponent[] all = tweens.ToArray();
			foreach (ABSTweenComponent t in all) t.Kill();
			return all.Length;
		}

		internal static void Add(ABSTweenComponent tween) { tweens.Add(tween); }

		internal static void Remove(ABSTweenComponent tween) { tweens.Remove(tween); }

		// Tweens added during this frame (by a callback) start moving on the next one.
		static void Update(float deltaTime)
		{
			foreach (ABSTweenComponent t in tweens.ToArray())
			{
				if (t.destroyed || t.inSequence) continue;
				t.Tick(deltaTime);
				if (t.isComplete && t.autoKillOnComplete) t.Kill();
			}
		}

		static void Reset()
		{
			Kill();
			tweens.Clear();
		}
	}

	public class TweenParms
	{
		internal class PropSpec
		{
			public string name;
			public object value;
		}

		internal readonly List<PropSpec> props = new List<PropSpec>();
		internal EaseType easeType = EaseType.EaseOutQuad;
		internal float delay;
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		TweenDelegate.TweenCallback onComplete;
		TweenDelegate.TweenCallbackWParms onCompleteWParms;
		object[] onCompleteParms;

		public TweenParms Prop(string p_propName, object p_endVal)
		{
			props.Add(new PropSpec { name = p_propName, value = p_endVal });
			return this;
		}

		public TweenParms Ease(EaseType p_easeType) { easeType = p_easeType; return this; }

		public TweenParms Delay(float p_delay) { delay = p_delay; return this; }

		public TweenParms Loops(int p_loops, LoopType p_loopType) { loops = p_loops; loopType = p_loopType; return this; }

		public TweenParms OnComplete(TweenDelegate.TweenCallback p_function)
		{
			onComplete = p_function;
			onCompleteWParms = null;
			return this;
		}

		public TweenParms OnComplete(TweenDelegate.TweenCallbackWParms p_function, params object[] p_funcParms)
		{
			onComplete = null;
			onCompleteWParms = p_function;
			onCompleteParms = p_funcParms;
			return this;
		}

		internal void ApplyTo(ABSTweenComponent tween)
		{
			tween.delay = delay;
			tween.loops = loops;
			tween.loopType = loopType;
			tween.SetCallbacks(onComplete, onCompleteWParms, onCompleteParms);
		}
	}

	public class SequenceParms
	{
		bool autoKill = true;
		int loops = 1;
		LoopType loopType = LoopType.Restart;
		TweenDelegate.TweenCallback onComplete;
		TweenDelegate.TweenCallbackWParms onCompleteWParms;
		object[] onCompleteParms;

		public SequenceParms AutoKill(bool p_active) { autoKill = p_active; return this; }

		public SequenceParms Loops(int p_loops, LoopType p_loopType) { loops = p_loops; loopType = p_loopType; return this; }

		public SequenceParms OnComplete(TweenDelegate.TweenCallback p_function)
		{
			onComplete = p_function;
			onCompleteWParms = null;
			return this;
		}

		public SequenceParms OnComplete(TweenDelegate.TweenCallbackWParms p_function, params object[] p_funcParms)
		{
			onComplete = null;
			onCompleteWParms = p_function;
			onCompleteParms = p_funcParms;
			return this;
		}

		internal void ApplyTo(ABSTweenComponent sequence)
		{
			sequence.autoKillOnComplete = autoKill;
			sequence.loops = loops;
			sequence.loopType = loopType;
			sequence.SetCallbacks(onComplete, onCompleteWParms, onCompleteParms);
		}
	}
}
