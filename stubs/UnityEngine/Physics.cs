// Stand-in for the game engine's UnityEngine API (console, simulated time): colliders as boxes, raycasts, trigger/collision messages, rigidbodies as state.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}

		public Vector3 GetPoint(float d) { return origin + direction * d; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.attachedRigidbody != null ? collider.attachedRigidbody.transform : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
		public Collider thisCollider;
		public Collider otherCollider;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
		public Vector3 relativeVelocity;
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
		public Transform transform { get { return gameObject.transform; } }
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public bool isKinematic;
		public Vector3 velocity;
		// Forces are only kept: no solver moves the body.
		public Vector3 force;

		public void AddForce(Vector3 f) { force += f; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public virtual Bounds bounds { get { return Physics.Box(transform, Vector3.zero, Vector3.one); } }

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if (rb != null)
						return rb;
				}
				return null;
			}
		}

		// Live: enabled, on an active object, not destroyed.
		internal bool Live { get { return this != null && enabled && gameObject.activeInHierarchy; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		public override Bounds bounds { get { return Physics.Box(transform, center, size); } }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;

		/// <summary>
		/// Raycasts and overlap checks use this box, so a capsule acts as its bounding box and
		/// always stands upright along the local Y axis; Unity tests the real capsule shape and
		/// lets its axis be set.
		/// </summary>
		public override Bounds bounds { get { return Physics.Box(transform, center, new Vector3(2f * radius, System.Math.Max(height, 2f * radius), 2f * radius)); } }
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

		// Axis-aligned world box around the oriented box (local centre c, size s) of a transform.
		internal static Bounds Box(Transform t, Vector3 c, Vector3 s)
		{
			Vector3 e = Vector3.Scale(s, t.lossyScale) * 0.5f;
			Quaternion r = t.rotation;
			Vector3 ax = r * Vector3.right, ay = r * Vector3.up, az = r * Vector3.forward, w = Vector3.zero;
			for (int i = 0; i < 3; i++)
				w[i] = Mathf.Abs(ax[i] * e.x) + Mathf.Abs(ay[i] * e.y) + Mathf.Abs(az[i] * e.z);
			return new Bounds(t.TransformPoint(c), w * 2f);
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(ray, distance, layerMask, out hit);
		}

		public static bool Raycast(Ray ray, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit hit;
			return Cast(ray, distance, layerMask, out hit);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(new Ray(origin, direction), distance, layerMask, out hit);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit hit;
			return Cast(new Ray(origin, direction), distance, layerMask, out hit);
		}

		static List<Collider> LiveColliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
				if (c.Live)
					list.Add(c);
			return list;
		}

		// Nearest live collider box along the ray within distance and mask; a box holding the origin is skipped.
		static bool Cast(Ray ray, float distance, int layerMask, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (Collider c in LiveColliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				Bounds b = c.bounds;
				float d;
				if (b.Contains(ray.origin) || !b.IntersectRay(ray, out d) || d > distance || d >= best)
					continue;
				best = d;
				hit.collider = c;
				hit.distance = d;
				hit.point = ray.GetPoint(d);
				hit.normal = FaceNormal(b, hit.point);
			}
			return hit.collider != null;
		}

		static Vector3 FaceNormal(Bounds b, Vector3 p)
		{
			Vector3 q = p - b.center, e = b.extents, n = Vector3.zero;
			float best = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float gap = System.Math.Abs(e[i] - System.Math.Abs(q[i]));
				if (gap < best)
				{
					best = gap;
					n = Vector3.zero;
					n[i] = q[i] < 0f ? -1f : 1f;
				}
			}
			return n;
		}

		sealed class PairKey : IEqualityComparer<(Collider, Collider)>
		{
			public bool Equals((Collider, Collider) p, (Collider, Collider) q)
			{
				return (ReferenceEquals(p.Item1, q.Item1) && ReferenceEquals(p.Item2, q.Item2))
					|| (ReferenceEquals(p.Item1, q.Item2) && ReferenceEquals(p.Item2, q.Item1));
			}

			public int GetHashCode((Collider, Collider) p)
			{
				return RuntimeHelpers.GetHashCode(p.Item1) ^ RuntimeHelpers.GetHashCode(p.Item2);
			}
		}

		// Overlapping pairs from the last step; the value is true for a trigger pair.
		static Dictionary<(Collider, Collider), bool> pairs = new Dictionary<(Collider, Collider), bool>(new PairKey());

		// Once per fixed step: enter/exit messages for pairs whose boxes start/stop overlapping.
		internal static void Simulate()
		{
			List<Collider> live = LiveColliders();
			HashSet<Collider> alive = new HashSet<Collider>(live, ReferenceEqualityComparer.Instance);
			List<(Collider, Collider, bool, bool)> events = new List<(Collider, Collider, bool, bool)>();
			foreach (var kv in new List<KeyValuePair<(Collider, Collider), bool>>(pairs))
			{
				Collider a = kv.Key.Item1, b = kv.Key.Item2;
				if (!alive.Contains(a) || !alive.Contains(b))
					pairs.Remove(kv.Key);
				else if (!a.bounds.Intersects(b.bounds))
				{
					pairs.Remove(kv.Key);
					if (kv.Value)
						events.Add((a, b, true, false));
				}
			}
			Bounds[] boxes = new Bounds[live.Count];
			Rigidbody[] bodies = new Rigidbody[live.Count];
			for (int i = 0; i < live.Count; i++)
			{
				boxes[i] = live[i].bounds;
				bodies[i] = live[i].attachedRigidbody;
			}
			for (int i = 0; i < live.Count; i++)
			{
				for (int j = i + 1; j < live.Count; j++)
				{
					Collider a = live[i], b = live[j];
					if (ReferenceEquals(a.gameObject, b.gameObject) || (bodies[i] != null && ReferenceEquals(bodies[i], bodies[j])))
						continue;
					// isKinematic is not checked, so two kinematic bodies, or a kinematic body and
					// a static collider, get OnCollisionEnter here; Unity sends no collision
					// messages for those pairs.
					bool trigger = a.isTrigger || b.isTrigger;
					// Unity sends trigger messages only when one side has a rigidbody, so two
					// colliders with no rigidbody can trigger here but not in Unity.
					if (!trigger && bodies[i] == null && bodies[j] == null)
						continue;
					if (pairs.ContainsKey((a, b)) || !boxes[i].Intersects(boxes[j]))
						continue;
					pairs[(a, b)] = trigger;
					events.Add((a, b, trigger, true));
				}
			}
			foreach (var ev in events)
			{
				Deliver(ev.Item1, ev.Item2, ev.Item3, ev.Item4);
				Deliver(ev.Item2, ev.Item1, ev.Item3, ev.Item4);
			}
		}

		// Sends to self's object, and to its rigidbody's object if that is another one.
		static void Deliver(Collider self, Collider other, bool trigger, bool enter)
		{
			if (self == null || other == null)
				return;
			object arg = other;
			string msg = trigger ? (enter ? "OnTriggerEnter" : "OnTriggerExit") : "OnCollisionEnter";
			if (!trigger)
			{
				Bounds a = self.bounds, b = other.bounds;
				Vector3 lo = Vector3.Max(a.min, b.min), hi = Vector3.Min(a.max, b.max);
				Vector3 p = (lo + hi) * 0.5f;
				Rigidbody ra = self.attachedRigidbody, rb = other.attachedRigidbody;
				arg = new Collision
				{
					collider = other,
					contacts = new ContactPoint[] { new ContactPoint { point = p, normal = FaceNormal(b, p), thisCollider = self, otherCollider = other } },
					relativeVelocity = (rb != null ? rb.velocity : Vector3.zero) - (ra != null ? ra.velocity : Vector3.zero),
				};
			}
			GameObject go = self.gameObject;
			go.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody body = self.attachedRigidbody;
			if (body != null && !ReferenceEquals(body.gameObject, go) && body.gameObject != null)
				body.gameObject.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
		}
	}
}
