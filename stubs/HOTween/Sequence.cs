// Stands in for HOTween 1.x's Sequence: tweeners placed on a timeline (Append, Insert, AppendInterval) and played as
// one tween. A sequence starts paused. The tweeners it holds leave HOTween's own list and move only with it; when it
// starts, each takes its start values in the order they were added, as if the ones before had already played.
using System;
using System.Collections.Generic;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
	public class Sequence : ABSTweenComponent
	{
		class Item
		{
			public float start;
			public float length;
			public ABSTweenComponent tween;
			public float last;
		}

		readonly List<Item> items = new List<Item>();
		float lastTime;

		public Sequence(SequenceParms p_parms)
		{
			p_parms.ApplyTo(this);
			isPaused = true;
			HOTween.Add(this);
		}

		// These return the sequence's new duration.
		public float Append(ABSTweenComponent p_twMember) { return Insert(duration, p_twMember); }

		public float AppendInterval(float p_duration)
		{
			duration += p_duration;
			return duration;
		}

		public float Insert(float p_time, ABSTweenComponent p_twMember)
		{
			p_twMember.inSequence = true;
			HOTween.Remove(p_twMember);
			float length = p_twMember.loops < 0 ? p_twMember.duration : p_twMember.fullDuration;
			items.Add(new Item { start = p_time, length = length, tween = p_twMember });
			duration = Math.Max(duration, p_time + length);
			return duration;
		}

		protected override void Startup()
		{
			foreach (Item it in items)
			{
				it.tween.ignoreCallbacks = true;
				it.tween.GoTo(it.length);
			}
			for (int i = items.Count - 1; i >= 0; i--)
			{
				items[i].tween.GoTo(0f);
				items[i].tween.ignoreCallbacks = false;
				items[i].last = -1f;
			}
			lastTime = 0f;
		}

		// Forward, the members are set in the order they were added; backward (a restarted or yoyo loop), in reverse.
		// A member not reached yet is left alone, unless it has to go back to its start.
		protected override void Apply(float time)
		{
			if (time >= lastTime)
			{
				for (int i = 0; i < items.Count; i++) Step(items[i], time);
			}
			else
			{
				for (int i = items.Count - 1; i >= 0; i--) Step(items[i], time);
			}
			lastTime = time;
		}

		static void Step(Item it, float time)
		{
			if (it.tween.destroyed) return;
			float local = time < it.start ? -1f : Math.Min(time - it.start, it.length);
			if (local == it.last) return;
			it.last = local;
			it.tween.GoTo(Math.Max(local, 0f));
		}

		protected override void OnKill()
		{
			foreach (Item it in items) it.tween.Kill();
		}
	}
}
