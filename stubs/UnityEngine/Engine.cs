// Stands in for the Unity player itself: the host-facing Engine (scene and prefab registry, the frame loop, reset)
// and the lifecycle rules every object follows: Awake/OnEnable/Start/Update/OnDisable/OnDestroy and messages are
// found by reflection on the object's runtime type (public or private, the most derived declaration only).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameStep = 1f / 30f;

		public static string PendingScene;  // set by Application.LoadLevel, taken at the end of the frame
		public static bool QuitRequested;   // set by Application.Quit; the host ends the run

		public static event Action<string> SceneLoaded;
		public static event Action<float> TweenTick;  // scaled deltaTime
		public static event Action<float> FadeTick;   // scaled deltaTime
		public static event Action OnReset;           // stand-ins clear their static state

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Action> nextFrame = new List<Action>();
		static readonly Dictionary<(Type, string, Type), MethodInfo> messages = new Dictionary<(Type, string, Type), MethodInfo>();

		internal static readonly List<GameObject> objects = new List<GameObject>();    // live scene objects, creation order
		internal static readonly List<Component> components = new List<Component>();  // their components but Transform
		internal static readonly List<Component> pendingAwake = new List<Component>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static int buildDepth;   // > 0 while a scene or a copy is built: Awake/OnEnable wait
		internal static int prefabDepth;  // > 0 while a registered prefab is built: its objects are prefabs

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		public static void RegisterPrefab(string path, Func<GameObject> build) { Resources.Register(path, build); }

		// Destroys every root object not kept by DontDestroyOnLoad, builds the scene, then runs Awake/OnEnable
		// in creation order. An unknown name is logged and the current scene stays.
		public static void LoadScene(string name)
		{
			Action build;
			if (name == null || !scenes.TryGetValue(name, out build))
			{
				Debug.LogError("scene not built: " + name);
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && (object)go.tf.parentT == null && !go.keep) DestroyNow(go);
			Application.loadedLevelName = name;
			BeginBuild();
			try { build(); }
			finally { EndBuild(); }
			if (SceneLoaded != null) SceneLoaded(name);
		}

		// One frame: NextFrame actions, Starts due, Updates, LateUpdates, coroutines, invokes, tweens, fades,
		// deferred destroys, a pending scene load, then the one-frame input is cleared.
		public static void Step()
		{
			WWW.Settle();
			Time.Tick();
			Action[] actions;
			lock (nextFrame)
			{
				actions = nextFrame.ToArray();
				nextFrame.Clear();
			}
			foreach (Action action in actions)
			{
				try { action(); }
				catch (Exception e) { LogException(e); }
			}
			foreach (Component c in components.ToArray())
			{
				if (c.destroyed || !c.enabledCalled || c.started) continue;
				c.started = true;
				object routine;
				if (Call(c, "Start", null, out routine) && routine is IEnumerator && c is MonoBehaviour)
					((MonoBehaviour)c).StartCoroutine((IEnumerator)routine);
			}
			SendToStarted("Update");
			SendToStarted("LateUpdate");
			Scheduler.RunCoroutines();
			Scheduler.RunInvokes();
			Tick(TweenTick);
			Tick(FadeTick);
			while (toDestroy.Count > 0)
			{
				Object[] batch = toDestroy.ToArray();
				toDestroy.Clear();
				foreach (Object obj in batch) DestroyNow(obj);
			}
			if (PendingScene != null)
			{
				string scene = PendingScene;
				PendingScene = null;
				LoadScene(scene);
			}
			Input.EndFrame();
		}

		// Frames until that much real time passed.
		public static void Advance(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / (double)FrameStep - 0.001);
			for (int i = 0; i < frames && !QuitRequested; i++) Step();
		}

		// Runs at the beginning of the next Step (plugin events).
		public static void NextFrame(Action action)
		{
			lock (nextFrame) nextFrame.Add(action);
		}

		// OnApplicationPause(paused) to every live component (host 'pause'/'resume').
		public static void SendPause(bool paused) { SendToAll("OnApplicationPause", paused); }

		// Every object destroyed at once (no callbacks), built prefabs dropped, time, input, PlayerPrefs cache and
		// flags cleared; then OnReset.
		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			components.Clear();
			pendingAwake.Clear();
			toDestroy.Clear();
			buildDepth = 0;
			prefabDepth = 0;
			lock (nextFrame) nextFrame.Clear();
			PendingScene = null;
			QuitRequested = false;
			Application.loadedLevelName = "";
			Resources.Reset();
			Scheduler.Reset();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reset();
			if (OnReset != null) OnReset();
		}

		// Live scene objects (not prefabs), in creation order.
		public static List<GameObject> SceneObjects() { return new List<GameObject>(objects); }

		// The first active object with that name; "A/B" = child B of an object named A. A copy's "(Clone)" suffix
		// may be left out.
		public static GameObject Find(string nameOrPath) { return FindObject(nameOrPath, true); }

		internal static GameObject FindObject(string path, bool ignoreClone)
		{
			string[] parts = path.Split('/');
			foreach (GameObject go in objects)
			{
				if (!go.activeInHierarchy) continue;
				Transform t = go.tf;
				int i = parts.Length - 1;
				for (; i >= 0 && (object)t != null; i--, t = t.parentT)
					if (!NameIs(t.go.name, parts[i], ignoreClone)) break;
				if (i < 0 || (i == 0 && parts[0] == "" && (object)t == null)) return go;
			}
			return null;
		}

		static bool NameIs(string name, string wanted, bool ignoreClone)
		{
			return name == wanted || (ignoreClone && name == wanted + "(Clone)");
		}

		static void Tick(Action<float> tick)
		{
			if (tick == null) return;
			try { tick(Time.deltaTime); }
			catch (Exception e) { LogException(e); }
		}

		// ---- lifecycle ----

		internal static void BeginBuild() { buildDepth++; }

		// When the outermost build ends: Awake then OnEnable of each waiting component, in creation order.
		internal static void EndBuild()
		{
			if (--buildDepth > 0) return;
			while (pendingAwake.Count > 0)
			{
				Component[] batch = pendingAwake.ToArray();
				pendingAwake.Clear();
				foreach (Component c in batch) c.waiting = false;
				foreach (Component c in batch) Activate(c);
			}
		}

		// Awake the first time its object is active; OnEnable when also enabled.
		internal static void Activate(Component c)
		{
			if (c.destroyed || c.waiting || c.go.isPrefab || !c.go.activeInHierarchy) return;
			if (!c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake");
			}
			if (!c.destroyed && !c.enabledCalled && c.isEnabled && c.go.activeInHierarchy)
			{
				c.enabledCalled = true;
				Call(c, "OnEnable");
			}
		}

		internal static void Deactivate(Component c)
		{
			if (!c.enabledCalled) return;
			c.enabledCalled = false;
			Call(c, "OnDisable");
		}

		// The object's activeInHierarchy changed: its components and its children that are active themselves.
		internal static void ActiveChanged(GameObject go, bool active)
		{
			if (go.isPrefab || go.destroyed) return;
			foreach (Component c in go.components.ToArray())
			{
				if (active) Activate(c);
				else Deactivate(c);
			}
			if (!active) Scheduler.StopObject(go);
			foreach (Transform child in go.tf.children.ToArray())
				if (child.go.active && !child.go.destroyed) ActiveChanged(child.go, active);
		}

		// Destroy now: OnDisable, then OnDestroy (for components that woke), on the object and all its children.
		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component single = obj as Component;
			if (single is Transform)
			{
				Debug.LogError("Destroying the transform component is not allowed.");
				return;
			}
			if ((object)single != null)
			{
				Deactivate(single);
				if (single.awoken && !single.destroyed) Call(single, "OnDestroy");
				single.destroyed = true;
				single.go.components.Remove(single);
				components.Remove(single);
				return;
			}
			if ((object)go == null)
			{
				obj.destroyed = true;
				return;
			}
			List<GameObject> all = new List<GameObject>();
			Gather(go, all);
			foreach (GameObject g in all)
				foreach (Component c in g.components.ToArray()) Deactivate(c);
			foreach (GameObject g in all)
				foreach (Component c in g.components.ToArray())
					if (c.awoken && !c.destroyed) Call(c, "OnDestroy");
			foreach (GameObject g in all)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			if ((object)go.tf.parentT != null) go.tf.parentT.children.Remove(go.tf);
			objects.RemoveAll(g => g.destroyed);
			components.RemoveAll(c => c.destroyed);
		}

		static void Gather(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (Transform child in go.tf.children) Gather(child.go, all);
		}

		static void SendToStarted(string message)
		{
			foreach (Component c in components.ToArray())
				if (!c.destroyed && c.enabledCalled && c.started) Call(c, message);
		}

		internal static void SendToAll(string message, object arg)
		{
			object result;
			foreach (Component c in components.ToArray())
				if (!c.destroyed && c.awoken && c.go.activeInHierarchy) Call(c, message, arg, out result);
		}

		// ---- messages ----

		internal static void Call(Component c, string message)
		{
			object result;
			Call(c, message, null, out result);
		}

		// Calls the component's method of that name if it has one (false if not); an exception is logged.
		internal static bool Call(Component c, string message, object arg, out object result)
		{
			result = null;
			MethodInfo method = FindMessage(c.GetType(), message, arg);
			if (method == null) return false;
			ParameterInfo[] ps = method.GetParameters();
			object[] args = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
			{
				if (i == 0 && arg != null) args[i] = arg;
				else if (ps[i].HasDefaultValue) args[i] = ps[i].DefaultValue;
				else if (ps[i].ParameterType.IsValueType) args[i] = Activator.CreateInstance(ps[i].ParameterType);
			}
			try { result = method.Invoke(c, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { LogException(e); }
			return true;
		}

		// The most derived type declaring a usable method of that name wins. With an argument: a method taking it,
		// else a parameterless one. Without: a parameterless one, else one whose parameters all have defaults.
		static MethodInfo FindMessage(Type type, string name, object arg)
		{
			(Type, string, Type) key = (type, name, arg == null ? null : arg.GetType());
			MethodInfo found;
			if (messages.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(Object); t = t.BaseType)
			{
				int best = 0;
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					ParameterInfo[] ps = m.GetParameters();
					int score;
					if (arg != null)
						score = ps.Length == 0 ? 1 : ps[0].ParameterType.IsInstanceOfType(arg) && OptionalFrom(ps, 1) ? 2 : 0;
					else
						score = ps.Length == 0 ? 2 : OptionalFrom(ps, 0) ? 1 : 0;
					if (score > best)
					{
						best = score;
						found = m;
					}
				}
			}
			messages[key] = found;
			return found;
		}

		static bool OptionalFrom(ParameterInfo[] ps, int first)
		{
			for (int i = first; i < ps.Length; i++)
				if (!ps[i].HasDefaultValue) return false;
			return true;
		}

		internal static void LogException(Exception e) { Debug.LogError(e.ToString()); }
	}
}
