// Stands in for UnityEngine.Resources: prefabs that the host registers by path (built once, lazily, outside the
// scene, with no lifecycle), blank placeholders for other assets; and Instantiate's deep copy of a hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Func<GameObject>> builders = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> built = new Dictionary<string, GameObject>();

		internal static void Register(string path, Func<GameObject> build) { builders[path] = build; }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		// Each load of a placeholder is a new blank asset: nothing is kept to unload.
		public static void UnloadAsset(Object assetToUnload) { }

		// A registered prefab (or its component of that type); a new blank asset of the asked type; null for an
		// unknown GameObject path.
		public static Object Load(string path, Type systemTypeInstance)
		{
			GameObject prefab = Prefab(path);
			bool wantsObject = systemTypeInstance.IsAssignableFrom(typeof(GameObject));
			bool wantsComponent = typeof(Component).IsAssignableFrom(systemTypeInstance);
			if ((object)prefab != null && (wantsObject || wantsComponent))
				return wantsObject ? prefab : prefab.GetComponent(systemTypeInstance);
			if (wantsObject || wantsComponent || systemTypeInstance.IsAbstract || systemTypeInstance.GetConstructor(Type.EmptyTypes) == null)
				return null;
			Object asset = (Object)Activator.CreateInstance(systemTypeInstance);
			asset.name = path.Substring(path.LastIndexOf('/') + 1);
			return asset;
		}

		static GameObject Prefab(string path)
		{
			GameObject prefab;
			if (built.TryGetValue(path, out prefab)) return prefab;
			Func<GameObject> build;
			if (!builders.TryGetValue(path, out build)) return null;
			Engine.prefabDepth++;
			try { prefab = build(); }
			finally { Engine.prefabDepth--; }
			built[path] = prefab;
			return prefab;
		}

		// Built prefabs are dropped: they are built again when next loaded.
		internal static void Reset()
		{
			foreach (GameObject prefab in built.Values)
				if ((object)prefab != null) MarkDestroyed(prefab);
			built.Clear();
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.tf.children) MarkDestroyed(child.go);
		}

		// ---- Instantiate ----

		static readonly object Keep = new object();  // CopyValue: the copy keeps its own (constructed) value

		// New objects and components; every component's fields copied (public and private, base classes too);
		// references into the copied hierarchy point at the copies (in arrays and lists too), others are kept.
		// Awake/OnEnable of the copies run when the whole copy is built.
		internal static Object Copy(GameObject original, Component wanted, bool place, Vector3 position, Quaternion rotation)
		{
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> sources = new List<Component>();
			Engine.BeginBuild();
			try
			{
				GameObject root = CopyObject(original, null, map, sources);
				root.name = original.name + "(Clone)";
				root.tf.localPosition = place ? position : original.tf.position;
				root.tf.localRotation = place ? rotation : original.tf.rotation;
				foreach (Component c in sources)
				{
					Component copy = (Component)map[c];
					CopyFields(c, copy, c.GetType(), map, 0);
					if (c is Behaviour) ((Behaviour)copy).enabled = ((Behaviour)c).enabled;
				}
				return (object)wanted == null ? root : (Object)map[wanted];
			}
			finally
			{
				Engine.EndBuild();
			}
		}

		static GameObject CopyObject(GameObject from, Transform parent, Dictionary<object, object> map, List<Component> sources)
		{
			GameObject to = new GameObject(from.name);
			to.tag = from.tag;
			to.layer = from.layer;
			to.active = from.active;
			map[from] = to;
			map[from.tf] = to.tf;
			to.tf.localPosition = from.tf.localPosition;
			to.tf.localRotation = from.tf.localRotation;
			to.tf.localScale = from.tf.localScale;
			if ((object)parent != null)
			{
				to.tf.parentT = parent;
				parent.children.Add(to.tf);
			}
			foreach (Component c in from.components)
			{
				if (c is Transform) continue;
				map[c] = to.AddComponent(c.GetType());
				sources.Add(c);
			}
			foreach (Transform child in from.tf.children) CopyObject(child.go, to.tf, map, sources);
			return to;
		}

		// Fields declared by the type and its bases, down to the engine's own classes. Readonly and
		// [NonSerialized] fields keep the copy's own values, as Unity does not serialize them.
		static void CopyFields(object from, object to, Type type, Dictionary<object, object> map, int depth)
		{
			for (Type t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					object value = CopyValue(f.GetValue(from), map, depth);
					if (value != Keep) f.SetValue(to, value);
				}
			}
		}

		// Values and strings as they are; engine objects remapped into the copy; arrays and List<T> copied
		// element by element; [Serializable] classes of the game copied field by field (Unity's depth limit);
		// anything else (dictionaries, delegates, other classes) is not serialized by Unity: Keep.
		static object CopyValue(object value, Dictionary<object, object> map, int depth)
		{
			if (value == null || value is string || value.GetType().IsValueType) return value;
			object copy;
			if (value is Object) return map.TryGetValue(value, out copy) ? copy : value;
			Type type = value.GetType();
			if (type.IsArray && type.GetArrayRank() == 1)
			{
				Array from = (Array)value;
				Type element = type.GetElementType();
				if (element.IsValueType || element == typeof(string)) return from.Clone();
				Array to = Array.CreateInstance(element, from.Length);
				for (int i = 0; i < from.Length; i++)
				{
					object item = CopyValue(from.GetValue(i), map, depth);
					to.SetValue(item == Keep ? from.GetValue(i) : item, i);
				}
				return to;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList to = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
				{
					object itemCopy = CopyValue(item, map, depth);
					to.Add(itemCopy == Keep ? item : itemCopy);
				}
				return to;
			}
			if (depth < 7 && type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly
				&& !(type.Namespace ?? "").StartsWith("System"))
			{
				copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(type, true)
					: RuntimeHelpers.GetUninitializedObject(type);
				CopyFields(value, copy, type, map, depth + 1);
				return copy;
			}
			return Keep;
		}
	}
}
