// Stand-in for Unity's physics: world-axis boxes (rotation ignored). Each fixed step, colliders
// under a Rigidbody are checked against the others and get OnTriggerEnter/Exit or OnCollisionEnter
// when boxes start or stop overlapping; ray and sphere casts return the nearest box hit.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Impulse }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.gameObject.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}

		internal virtual void Box(out Vector3 min, out Vector3 max) { min = max = transform.position; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override void Box(out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.TransformPoint(center);
			Vector3 s = Vector3.Scale(size, transform.lossyScale);
			Vector3 half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2;
			min = c - half;
			max = c + half;
		}
	}

	// Keeps its fields; nothing falls or flies.
	public class Rigidbody : Component
	{
		public bool useGravity;
		public bool isKinematic;
		public void AddForce(Vector3 force, ForceMode mode) { }
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Clear() { touching.Clear(); }

		static bool Live(Collider c) { return !c.destroyed && c.enabled && c.gameObject.activeInHierarchy; }

		internal static void Step()
		{
			List<Collider> live = Host.colliders.FindAll(Live);
			List<Rigidbody> bodies = live.ConvertAll(c => c.attachedRigidbody);
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < live.Count; i++)
			{
				Collider a = live[i];
				Rigidbody ra = bodies[i];
				if (ra == null) continue;
				Vector3 aMin, aMax;
				a.Box(out aMin, out aMax);
				for (int j = 0; j < live.Count; j++)
				{
					Collider b = live[j];
					if (j == i) continue;
					Rigidbody rb = bodies[j];
					if (rb == ra || (rb != null && j < i)) continue;
					Vector3 bMin, bMax;
					b.Box(out bMin, out bMax);
					if (aMin.x < bMax.x && bMin.x < aMax.x && aMin.y < bMax.y && bMin.y < aMax.y && aMin.z < bMax.z && bMin.z < aMax.z)
						now.Add(i < j ? (a, b) : (b, a));
				}
			}
			// Only trigger pairs get a message when they part here; Unity also sends
			// OnCollisionExit and the Stay messages, which never go out from this stub.
			foreach ((Collider, Collider) pair in touching)
				if (!now.Contains(pair) && Live(pair.Item1) && Live(pair.Item2)) Send(pair.Item1, pair.Item2, false);
			foreach ((Collider, Collider) pair in now)
				if (!touching.Contains(pair)) Send(pair.Item1, pair.Item2, true);
			touching = now;
		}

		static void Send(Collider a, Collider b, bool enter)
		{
			if (a.isTrigger || b.isTrigger)
			{
				string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
				Deliver(a.gameObject, message, b);
				Deliver(b.gameObject, message, a);
			}
			else if (enter)
			{
				Deliver(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
				Deliver(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
			}
		}

		static void Deliver(GameObject go, string message, object arg)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Host.Call((MonoBehaviour)c, message, arg);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = ~4)
		{
			return Cast(origin, 0, direction, out hitInfo, maxDistance, layerMask);
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Cast(origin, radius, direction, out hitInfo, maxDistance, layerMask);
		}

		// The nearest box within distance and mask, grown by the radius; boxes holding the origin
		// are skipped.
		static bool Cast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = float.PositiveInfinity;
			foreach (Collider c in Host.colliders)
			{
				if (!Live(c) || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector3 min, max;
				c.Box(out min, out max);
				Vector3 grow = new Vector3(radius, radius, radius);
				float t = Entry(origin, d, min - grow, max + grow);
				if (t >= 0 && t <= maxDistance && t < best)
				{
					best = t;
					hitInfo = new RaycastHit { collider = c };
				}
			}
			return hitInfo.collider != null;
		}

		static float Entry(Vector3 o, Vector3 d, Vector3 min, Vector3 max)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(dd[i]) < 1e-8f)
				{
					if (oo[i] < lo[i] || oo[i] > hi[i]) return -1;
					continue;
				}
				float t1 = (lo[i] - oo[i]) / dd[i], t2 = (hi[i] - oo[i]) / dd[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far && near >= 0 ? near : -1;
		}
	}
}
