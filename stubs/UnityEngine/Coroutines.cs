// Stands in for Unity's coroutines and Invoke: YieldInstruction, WaitForSeconds, Coroutine, and the scheduler that
// Engine.Step runs each frame (after the Updates). Waits use scaled time; an exception is logged and ends that call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;  // set when started by name: StopCoroutine(name) stops only these
		internal bool done;
		internal object waitFor;     // what the body yielded last
		internal int yieldFrame;
		internal double resumeTime;  // for WaitForSeconds
	}

	internal static class Scheduler
	{
		const double Epsilon = 1e-5;

		static readonly List<Coroutine> running = new List<Coroutine>();
		static readonly List<InvokeCall> invokes = new List<InvokeCall>();

		class InvokeCall
		{
			public MonoBehaviour owner;
			public string methodName;
			public double due;
			public float repeatRate;  // 0: once
			public bool cancelled;
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (owner.go.isPrefab || !owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.go.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			running.Add(c);
			Resume(c);
			return c;
		}

		static void Resume(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e)
			{
				c.done = true;
				Engine.LogException(e);
				return;
			}
			object y = c.routine.Current;
			c.yieldFrame = Time.frameCount;
			c.waitFor = y;
			if (y is WaitForSeconds) c.resumeTime = Time.now + ((WaitForSeconds)y).seconds;
			else if (y is IEnumerator) c.waitFor = Start(c.owner, (IEnumerator)y, null);
		}

		// null or anything else: the next frame.
		static bool Ready(Coroutine c)
		{
			if (Time.frameCount <= c.yieldFrame) return false;
			if (c.waitFor is WaitForSeconds) return Time.now >= c.resumeTime - Epsilon;
			if (c.waitFor is Coroutine) return ((Coroutine)c.waitFor).done;
			if (c.waitFor is WWW) return ((WWW)c.waitFor).isDone;
			return true;
		}

		internal static void RunCoroutines()
		{
			foreach (Coroutine c in running.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed) c.done = true;
				else if (Ready(c)) Resume(c);
			}
			running.RemoveAll(c => c.done);
		}

		// methodName null: all of the owner's coroutines.
		internal static void Stop(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine c in running)
				if (ReferenceEquals(c.owner, owner) && (methodName == null || c.methodName == methodName)) c.done = true;
		}

		// The object went inactive.
		internal static void StopObject(GameObject go)
		{
			foreach (Coroutine c in running)
				if (ReferenceEquals(c.owner.go, go)) c.done = true;
		}

		internal static void AddInvoke(MonoBehaviour owner, string methodName, float time, float repeatRate)
		{
			invokes.Add(new InvokeCall { owner = owner, methodName = methodName, due = Time.now + time, repeatRate = repeatRate });
		}

		internal static void RunInvokes()
		{
			foreach (InvokeCall i in invokes.ToArray())
			{
				if (i.cancelled) continue;
				if (i.owner.destroyed) { i.cancelled = true; continue; }
				if (Time.now < i.due - Epsilon) continue;
				if (i.repeatRate > 0f) i.due += i.repeatRate;
				else i.cancelled = true;
				if (!Engine.Call(i.owner, i.methodName, null, out object result))
					Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.methodName + " couldn't be called.");
			}
			invokes.RemoveAll(i => i.cancelled);
		}

		internal static void Reset()
		{
			running.Clear();
			invokes.Clear();
		}
	}
}
