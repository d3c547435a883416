// Stands in for UnityEngine.GameObject: components (polymorphic look-up), active state with OnEnable/OnDisable,
// SendMessage by reflection, tags, layers and the static finds (active objects only).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly Transform tf;
		internal bool active = true;
		internal bool isPrefab;  // built by a registered prefab: outside the scene, no lifecycle
		internal bool keep;      // DontDestroyOnLoad

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			isPrefab = Engine.prefabDepth > 0;
			tf = new Transform();
			tf.go = this;
			components.Add(tf);
			if (!isPrefab) Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public Transform transform { get { Check(); return tf; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && ((object)tf.parentT == null || tf.parentT.go.activeInHierarchy); }
		}

		// OnEnable/OnDisable on the components of this object and its active children; going inactive stops
		// their coroutines; the first activation of a never-awakened object runs Awake then OnEnable.
		public void SetActive(bool value)
		{
			Check();
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (activeInHierarchy != was) Engine.ActiveChanged(this, !was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		// On an active object Awake and OnEnable run before this returns, except while a scene or a copy is built.
		public Component AddComponent(Type componentType)
		{
			Check();
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this;
			components.Add(c);
			if (isPrefab) return c;
			Engine.components.Add(c);
			if (Engine.buildDepth > 0)
			{
				c.waiting = true;
				Engine.pendingAwake.Add(c);
			}
			else if (activeInHierarchy)
			{
				Engine.Activate(c);
			}
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			Check();
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		// Depth first, this object included; only active objects.
		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }

		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy) return null;
			Component c = GetComponent(type);
			if ((object)c != null) return c;
			foreach (Transform child in tf.children)
			{
				c = child.go.GetComponentInChildren(type);
				if ((object)c != null) return c;
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			Check();
			List<T> found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}

		void Collect<T>(List<T> found, bool includeInactive) where T : Component
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in components)
				if (c is T) found.Add((T)c);
			foreach (Transform child in tf.children) child.go.Collect(found, includeInactive);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		// Every component that has the method (private too, the most derived declaration). Not sent to inactive objects.
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Check();
			bool received = false;
			if (activeInHierarchy)
			{
				foreach (Component c in components.ToArray())
					if (!c.destroyed && Engine.Call(c, methodName, value, out object result)) received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) { return Engine.FindObject(name, false); }

		// The first active object with that tag, in creation order.
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.objects)
				if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}
	}
}
