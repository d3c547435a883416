// Stands in for UnityEngine's physics picking: Camera (screen point = world x,y), Ray, RaycastHit, Collider,
// BoxCollider, Physics.Raycast (the nearest active box on a layer in the mask containing the point), LayerMask.
using System;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin { get; set; }

		public Ray(Vector3 origin, Vector3 direction) : this()
		{
			this.origin = origin;
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return (object)collider == null ? null : collider.transform; } }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;

		// The active camera tagged MainCamera, else the first enabled camera of an active object.
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (GameObject go in Engine.objects)
				{
					if (!go.activeInHierarchy) continue;
					foreach (Component c in go.components)
					{
						Camera camera = c as Camera;
						if ((object)camera == null || !camera.enabled) continue;
						if (go.tag == "MainCamera") return camera;
						if ((object)first == null) first = camera;
					}
				}
				return first;
			}
		}

		// From (x, y, -1000) along +z.
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(new Vector3(position.x, position.y, -1000f), Vector3.forward); }
	}

	public static class Physics
	{
		// The hit is the box nearest the camera (smallest world z of its front face) whose world box (center and
		// size scaled by lossyScale around the transform's position) contains the ray's x,y.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool hit = false;
			float nearest = float.MaxValue;
			Vector3 origin = ray.origin;
			foreach (GameObject go in Engine.objects)
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Component c in go.components)
				{
					BoxCollider box = c as BoxCollider;
					if ((object)box == null || !box.enabled) continue;
					Vector3 scale = go.tf.lossyScale;
					Vector3 center = go.tf.position + Vector3.Scale(box.center, scale);
					Vector3 size = Vector3.Scale(box.size, scale);
					float halfX = Math.Abs(size.x) / 2f, halfY = Math.Abs(size.y) / 2f;
					float front = center.z - Math.Abs(size.z) / 2f;
					if (Math.Abs(origin.x - center.x) > halfX || Math.Abs(origin.y - center.y) > halfY) continue;
					float along = front - origin.z;
					if (along < 0f || along > distance || front >= nearest) continue;
					nearest = front;
					hitInfo = new RaycastHit { collider = box };
					hit = true;
				}
			}
			return hit;
		}
	}

	public struct LayerMask
	{
		// Unity's built-in layers, then the game's from 8 up (at the first NameToLayer call).
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null,
			null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null,
			null, null, null, null, null, null, null, null };

		int mask;

		public int value { get { return mask; } set { mask = value; } }

		public static implicit operator LayerMask(int intVal) { LayerMask m = new LayerMask(); m.mask = intVal; return m; }

		public static int NameToLayer(string layerName) { return AddLayer(layerName); }

		// The layer of that name, given the next free number from 8 if it has none yet (-1 when all are taken).
		static int AddLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			int index = Array.IndexOf(names, layerName);
			if (index >= 0) return index;
			for (int i = 8; i < names.Length; i++)
				if (names[i] == null) { names[i] = layerName; return i; }
			return -1;
		}
	}
}
