// Stand-in for Unity's engine (not Unity's code): Physics with box colliders only: Collider, Ray, RaycastHit,
// Physics.Raycast, Physics.OverlapSphere, and the trigger enter/exit messages of each frame.
using System.Collections.Generic;

namespace UnityEngine
{
	// An axis-aligned box: size times the object's localScale, centred on its position.
	public class Collider : Component
	{
		public Vector3 size = Vector3.one;
		public bool isTrigger;
		bool enabledField = true;
		public bool enabled { get { return enabledField; } set { enabledField = value; } }

		public Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(size, transform.localScale)); } }

		internal bool isLive { get { return !destroyed && enabledField && gameObject.isLive; } }
	}

	public struct Ray
	{
		Vector3 originField, directionField;
		public Ray(Vector3 origin, Vector3 direction) { originField = origin; directionField = direction.normalized; }
		public Vector3 origin { get { return originField; } }
		public Vector3 direction { get { return directionField; } }
		public Vector3 GetPoint(float distance) { return originField + directionField * distance; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Vector3 point { get; internal set; }
	}

	public static class Physics
	{
		const int ignoreRaycastLayer = 2;

		static List<Collider> LiveColliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (Component c in Host.components)
			{
				Collider col = c as Collider;
				if (col != null && col.isLive) list.Add(col);
			}
			return list;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }

		// The nearest hit of an enabled collider on an active object, skipping layer 2 (Ignore Raycast); triggers count.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float best = distance;
			bool hit = false;
			foreach (Collider c in LiveColliders())
			{
				if (c.gameObject.layer == ignoreRaycastLayer) continue;
				float t;
				if (Enter(ray, c.bounds, out t) && t <= best)
				{
					best = t;
					hit = true;
					hitInfo.collider = c;
					hitInfo.point = ray.GetPoint(t);
				}
			}
			return hit;
		}

		// Where the ray enters the box (a ray that starts inside does not hit it).
		static bool Enter(Ray ray, Bounds b, out float tEnter)
		{
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			Vector3 o = ray.origin, d = ray.direction, lo = b.min, hi = b.max;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, los = { lo.x, lo.y, lo.z }, his = { hi.x, hi.y, hi.z };
			tEnter = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (System.Math.Abs(ds[i]) < 1e-9f)
				{
					if (os[i] < los[i] || os[i] > his[i]) return false;
					continue;
				}
				float t1 = (los[i] - os[i]) / ds[i], t2 = (his[i] - os[i]) / ds[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tmin) tmin = t1;
				if (t2 < tmax) tmax = t2;
			}
			if (tmin > tmax || tmin < 0f) return false;
			tEnter = tmin;
			return true;
		}

		// The colliders whose box comes within radius of the position (every layer).
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> result = new List<Collider>();
			foreach (Collider c in LiveColliders())
			{
				Bounds b = c.bounds;
				Vector3 lo = b.min, hi = b.max;
				Vector3 p = new Vector3(Mathf.Clamp(position.x, lo.x, hi.x), Mathf.Clamp(position.y, lo.y, hi.y), Mathf.Clamp(position.z, lo.z, hi.z));
				if ((p - position).sqrMagnitude <= radius * radius) result.Add(c);
			}
			return result.ToArray();
		}

		static List<KeyValuePair<Collider, Collider>> touching = new List<KeyValuePair<Collider, Collider>>();

		internal static void Reset() { touching.Clear(); }

		// Pairs that begin or stop overlapping, one of them a trigger, get OnTriggerEnter / OnTriggerExit
		// with the other collider (an exit too when one of them goes away).
		internal static void UpdateTriggers()
		{
			List<Collider> live = LiveColliders();
			List<KeyValuePair<Collider, Collider>> now = new List<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
					if ((live[i].isTrigger || live[j].isTrigger) && live[i].bounds.Intersects(live[j].bounds))
						now.Add(new KeyValuePair<Collider, Collider>(live[i], live[j]));
			List<KeyValuePair<Collider, Collider>> before = touching;
			touching = now;
			foreach (KeyValuePair<Collider, Collider> p in before)
				if (!Contains(now, p))
				{
					Send(p.Key, "OnTriggerExit", p.Value);
					Send(p.Value, "OnTriggerExit", p.Key);
				}
			foreach (KeyValuePair<Collider, Collider> p in now)
				if (!Contains(before, p))
				{
					Send(p.Key, "OnTriggerEnter", p.Value);
					Send(p.Value, "OnTriggerEnter", p.Key);
				}
		}

		static bool Contains(List<KeyValuePair<Collider, Collider>> list, KeyValuePair<Collider, Collider> p)
		{
			foreach (KeyValuePair<Collider, Collider> q in list)
				if (ReferenceEquals(q.Key, p.Key) && ReferenceEquals(q.Value, p.Value)) return true;
			return false;
		}

		static void Send(Collider to, string message, Collider other)
		{
			if (!to.destroyed && to.gameObject.isLive) Host.SendToObject(to.gameObject, message, other, true);
		}
	}
}
