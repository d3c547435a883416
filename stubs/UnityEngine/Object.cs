// Stands in for UnityEngine.Object: Unity's "fake null" (a destroyed object compares == null and is false as a bool),
// Destroy (end of frame), DestroyImmediate, DontDestroyOnLoad and Instantiate (a deep copy, see Resources.cs).
using System;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public string name
		{
			get { Component c = this as Component; return c != null ? c.go.name : objectName; }
			set { Component c = this as Component; if (c != null) c.go.name = value; else objectName = value; }
		}

		// Unity throws this when a script touches a destroyed object through the engine.
		internal void Check()
		{
			if (destroyed)
				throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.");
		}

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return destroyed ? "null" : name + " (" + GetType().FullName + ")"; }

		// At the end of the frame (Engine.Step): OnDisable, OnDestroy, children too.
		public static void Destroy(Object obj)
		{
			if (IsNull(obj)) return;
			if (!Engine.toDestroy.Contains(obj)) Engine.toDestroy.Add(obj);
		}

		public static void DestroyObject(Object obj) { Destroy(obj); }

		public static void DestroyImmediate(Object obj)
		{
			if (!IsNull(obj)) Engine.DestroyNow(obj);
		}

		// Keeps a root object across scene loads.
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component) go = ((Component)target).go;
			if ((object)go != null) go.keep = true;
		}

		// The first object of that type on an active scene object, in creation order.
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.objects)
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) return go;
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		public static Object Instantiate(Object original)
		{
			return Copy(original, false, Vector3.zero, Quaternion.identity);
		}

		static Object Copy(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is GameObject) return Resources.Copy((GameObject)original, null, place, position, rotation);
			if (original is Component) return Resources.Copy(((Component)original).go, (Component)original, place, position, rotation);
			Object copy = (Object)original.MemberwiseClone();
			copy.destroyed = false;
			return copy;
		}
	}
}
