// Stands in for UnityEngine.Component, Behaviour and MonoBehaviour: the component's object, `enabled`,
// coroutines and Invoke by method name. Lifecycle messages are sent by Engine (Engine.cs).
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal bool waiting;        // added while a scene or copy is built: Awake/OnEnable wait until it ends
		internal bool awoken;         // Awake ran
		internal bool enabledCalled;  // OnEnable ran and OnDisable did not yet
		internal bool started;        // Start ran

		public GameObject gameObject { get { Check(); return go; } }
		public Transform transform { get { Check(); return go.tf; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(false); }

		internal virtual bool isEnabled { get { return true; } }
	}

	public class Behaviour : Component
	{
		bool enabledValue = true;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				if (destroyed || waiting || !awoken) return;
				if (value) Engine.Activate(this);
				else Engine.Deactivate(this);
			}
		}

		internal override bool isEnabled { get { return enabledValue; } }
	}

	public class MonoBehaviour : Behaviour
	{
		// The body runs at once up to its first yield. Not on an inactive object (Unity logs an error).
		public Coroutine StartCoroutine(IEnumerator routine) { return Scheduler.Start(this, routine, null); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			if (!Engine.Call(this, methodName, value, out object routine) || !(routine is IEnumerator))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Scheduler.Start(this, (IEnumerator)routine, methodName);
		}

		// Stops only the coroutines started with that method name.
		public void StopCoroutine(string methodName) { Scheduler.Stop(this, methodName); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { Scheduler.AddInvoke(this, methodName, time, repeatRate); }
	}
}
