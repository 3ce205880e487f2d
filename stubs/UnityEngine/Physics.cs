// Stand-in for Unity's 3D physics: colliders (world AABBs), Rigidbody integration, CharacterController.Move, raycasts and trigger/collision messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Approximates Unity's 3D physics with axis-aligned world boxes. Each collider reduces to the
	/// box around its shape, and movement, landing, raycasts, overlap queries and contact messages
	/// all test those boxes rather than true shapes, so rotated or round colliders can report hits
	/// where Unity would miss. Simulate first integrates each Rigidbody on an active object, then
	/// compares box contacts against the set kept from the previous step to choose Enter, Stay or
	/// Exit messages. Reset clears that set and restores gravity and the trigger-query flag.
	/// </summary>
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }
	public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }
	[System.Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Collider : Component
	{
		internal bool m_Enabled = true;
		public bool isTrigger;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public Bounds bounds { get { return WorldBounds(); } }
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (var t = transform; t != null; t = t.m_Parent)
				{
					var rb = t.gameObject.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}
		internal virtual Bounds WorldBounds() { return new Bounds(transform.position, Vector3.zero); }
		internal bool Live { get { return m_Enabled && !m_Destroyed && gameObject.activeInHierarchy; } }

		internal static Bounds BoxBounds(Transform t, Vector3 center, Vector3 size)
		{
			Vector3 e = size * 0.5f, mn = Vector3.one * float.PositiveInfinity, mx = Vector3.one * float.NegativeInfinity;
			for (int i = 0; i < 8; i++)
			{
				var p = t.TransformPoint(center + new Vector3((i & 1) != 0 ? e.x : -e.x, (i & 2) != 0 ? e.y : -e.y, (i & 4) != 0 ? e.z : -e.z));
				mn = Vector3.Min(mn, p); mx = Vector3.Max(mx, p);
			}
			var b = new Bounds(); b.SetMinMax(mn, mx); return b;
		}
		internal static Bounds CapsuleBounds(Vector3 c, Vector3 axis, float r, float h)
		{
			var half = axis * Mathf.Max(h * 0.5f - r, 0f);
			return new Bounds(c, (new Vector3(Mathf.Abs(half.x), Mathf.Abs(half.y), Mathf.Abs(half.z)) + new Vector3(r, r, r)) * 2f);
		}
		internal static Vector3 AbsScale(Transform t) { var s = t.lossyScale; return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero, size = Vector3.one;
		internal override Bounds WorldBounds() { return BoxBounds(transform, center, size); }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		internal override Bounds WorldBounds()
		{
			var s = AbsScale(transform);
			float r = radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z));
			return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * r));
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f, height = 2f;
		public int direction = 1;
		internal override Bounds WorldBounds()
		{
			var s = AbsScale(transform);
			int d = Mathf.Clamp(direction, 0, 2);
			float r = radius * Mathf.Max(s[(d + 1) % 3], s[(d + 2) % 3]);
			var axis = transform.rotation * (d == 0 ? Vector3.right : d == 1 ? Vector3.up : Vector3.forward);
			return CapsuleBounds(transform.TransformPoint(center), axis, r, Mathf.Max(height * s[d], 2f * r));
		}
	}

	public class MeshCollider : Collider
	{
		/// <summary>
		/// The mesh is ignored: the bounds are the transformed unit cube at the object's origin,
		/// whereas Unity collides with the mesh's own shape.
		/// </summary>
		internal override Bounds WorldBounds() { return BoxBounds(transform, Vector3.zero, Vector3.one); }
	}

	public class CharacterController : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f, height = 2f, stepOffset = 0.3f;
		public bool detectCollisions = true;

		internal override Bounds WorldBounds()
		{
			var s = AbsScale(transform);
			float r = radius * Mathf.Max(s.x, s.z);
			return CapsuleBounds(transform.TransformPoint(center), Vector3.up, r, Mathf.Max(height * s.y, 2f * r));
		}

		// Moves sideways (x then z, stopping at walls higher than stepOffset, stepping onto lower ones), then vertically
		// (landing on the highest solid top under the feet, or stopping under a ceiling).
		public CollisionFlags Move(Vector3 motion)
		{
			if (!Live) { Debug.LogWarning("CharacterController.Move called on inactive controller"); return CollisionFlags.None; }
			// Unity sweeps the capsule and slides along surfaces of any angle. Here only box faces
			// block motion, there are no slopes, and the x and z axes are clamped one after the
			// other.
			var start = transform.position;
			var flags = CollisionFlags.None;
			var others = Physics.LiveColliders().Where(c => !c.isTrigger && !c.transform.IsChildOf(transform)).Select(c => c.WorldBounds()).ToList();
			var b = WorldBounds();
			Vector3 d = Vector3.zero;
			const float eps = 1e-4f;
			for (int axis = 0; axis <= 2; axis += 2)
			{
				float m = motion[axis];
				if (m == 0f) continue;
				var step = Vector3.zero; step[axis] = m;
				var moved = Shift(b, d + step);
				float lift = 0f;
				foreach (var o in others)
				{
					if (!Physics.Overlap(moved, o, eps) || Physics.Overlap(Shift(b, d), o, eps)) continue;
					float feet = moved.min.y;
					if (o.max.y - feet <= stepOffset) { lift = Mathf.Max(lift, o.max.y - feet); continue; }
					float allowed = m > 0f ? o.min[axis] - Shift(b, d).max[axis] : o.max[axis] - Shift(b, d).min[axis];
					if (m > 0f) m = Mathf.Clamp(allowed, 0f, m); else m = Mathf.Clamp(allowed, m, 0f);
					flags |= CollisionFlags.Sides;
					step[axis] = m; moved = Shift(b, d + step);
				}
				d[axis] = m;
				if (lift > 0f) d.y += lift;
			}
			var cur = Shift(b, d);
			float my = motion.y;
			if (my <= 0f)
			{
				float best = float.NegativeInfinity;
				foreach (var o in others)
					if (Physics.OverlapXZ(cur, o, eps) && o.max.y <= cur.min.y + stepOffset && o.max.y >= cur.min.y + my - eps && o.max.y > best) best = o.max.y;
				if (!float.IsNegativeInfinity(best)) { my = best - cur.min.y; flags |= CollisionFlags.Below; }
			}
			else
			{
				foreach (var o in others)
					if (Physics.OverlapXZ(cur, o, eps) && o.min.y >= cur.max.y - eps && o.min.y < cur.max.y + my) { my = Mathf.Max(0f, o.min.y - cur.max.y); flags |= CollisionFlags.Above; }
			}
			d.y += my;
			transform.position = start + d;
			return flags;
		}
		static Bounds Shift(Bounds b, Vector3 d) { b.center += d; return b; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f, drag = 0f, angularDrag = 0.05f, maxAngularVelocity = 7f;
		public bool useGravity = true, isKinematic, detectCollisions = true;
		public RigidbodyConstraints constraints;
		internal Vector3 m_Force, m_Impulse, m_Torque, m_AngularImpulse;

		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
		public void AddForce(Vector3 f, ForceMode mode)
		{
			float m = mass > 0f ? mass : 1f;
			switch (mode)
			{
				case ForceMode.Force: m_Force += f / m; break;
				case ForceMode.Acceleration: m_Force += f; break;
				case ForceMode.Impulse: m_Impulse += f / m; break;
				default: m_Impulse += f; break;
			}
		}
		// The inertia tensor is taken as mass * identity.
		public void AddTorque(Vector3 t) { AddTorque(t, ForceMode.Force); }
		public void AddTorque(Vector3 t, ForceMode mode)
		{
			float m = mass > 0f ? mass : 1f;
			if (mode == ForceMode.Force) m_Torque += t / m;
			else if (mode == ForceMode.Acceleration) m_Torque += t;
			else m_AngularImpulse += mode == ForceMode.Impulse ? t / m : t;
		}

		internal void Integrate(float dt)
		{
			Vector3 force = m_Force, impulse = m_Impulse, torque = m_Torque, angImpulse = m_AngularImpulse;
			m_Force = m_Impulse = m_Torque = m_AngularImpulse = Vector3.zero;
			if (isKinematic) return;
			var v = velocity + impulse + (force + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
			v *= Mathf.Max(0f, 1f - drag * dt);
			var c = constraints;
			if ((c & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
			if ((c & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
			if ((c & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
			var w = (angularVelocity + angImpulse + torque * dt) * Mathf.Max(0f, 1f - angularDrag * dt);
			if ((c & RigidbodyConstraints.FreezeRotationX) != 0) w.x = 0f;
			if ((c & RigidbodyConstraints.FreezeRotationY) != 0) w.y = 0f;
			if ((c & RigidbodyConstraints.FreezeRotationZ) != 0) w.z = 0f;
			if (w.magnitude > maxAngularVelocity) w = w.normalized * maxAngularVelocity;
			angularVelocity = w;
			var d = v * dt;
			if (d.y < 0f) d.y = Land(d.y, ref v);
			velocity = v;
			transform.position += d;
			if (w.sqrMagnitude > 0f) transform.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w) * transform.rotation;
		}
		// A falling body stops on the highest solid top it would sink into (no bounce, no sideways contact).
		float Land(float dy, ref Vector3 v)
		{
			var own = Physics.LiveColliders().Where(c => !c.isTrigger && c.attachedRigidbody == this).ToList();
			if (own.Count == 0) return dy;
			var b = own[0].WorldBounds();
			foreach (var c in own) b.Encapsulate(c.WorldBounds());
			float best = float.NegativeInfinity;
			foreach (var o in Physics.LiveColliders())
			{
				if (o.isTrigger || own.Contains(o) || o.attachedRigidbody == this) continue;
				var ob = o.WorldBounds();
				if (Physics.OverlapXZ(b, ob, 1e-4f) && ob.max.y <= b.min.y + 0.05f && ob.max.y >= b.min.y + dy - 1e-4f && ob.max.y > best) best = ob.max.y;
			}
			if (float.IsNegativeInfinity(best)) return dy;
			v.y = 0f;
			return best - b.min.y;
		}
	}

	/// <summary>
	/// Carries only the other collider; Unity's contact points, impulse and relative velocity are
	/// absent.
	/// </summary>
	public class Collision
	{
		internal Collider m_Collider;
		public Collider collider { get { return m_Collider; } }
		public Rigidbody rigidbody { get { return m_Collider.attachedRigidbody; } }
		public GameObject gameObject { get { var rb = rigidbody; return rb != null ? rb.gameObject : m_Collider.gameObject; } }
	}

	/// <summary>
	/// Holds only point, distance and collider, with point where the ray enters the collider's
	/// world box; Unity's hit normal and other fields are absent.
	/// </summary>
	public struct RaycastHit
	{
		internal Vector3 m_Point;
		internal float m_Distance;
		internal Collider m_Collider;
		public Vector3 point { get { return m_Point; } }
		public float distance { get { return m_Distance; } }
		public Collider collider { get { return m_Collider; } }
		public Transform transform
		{
			get
			{
				if (m_Collider == null) return null;
				var rb = m_Collider.attachedRigidbody;
				return rb != null ? rb.transform : m_Collider.transform;
			}
		}
	}

	public static partial class Physics
	{
		public const int DefaultRaycastLayers = -5, AllLayers = -1;
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		public static bool queriesHitTriggers = true;
		static Dictionary<(Collider, Collider), bool> s_Touching = new Dictionary<(Collider, Collider), bool>();

		internal static void Reset() { s_Touching.Clear(); gravity = new Vector3(0f, -9.81f, 0f); queriesHitTriggers = true; }

		internal static List<Collider> LiveColliders()
		{
			var list = new List<Collider>();
			foreach (var go in Host.SceneObjects())
				if (go.activeInHierarchy)
					foreach (var c in go.m_Components) if (c is Collider col && col.Live) list.Add(col);
			return list;
		}
		internal static bool Overlap(Bounds a, Bounds b, float eps)
		{
			Vector3 an = a.min, ax = a.max, bn = b.min, bx = b.max;
			for (int i = 0; i < 3; i++) if (an[i] >= bx[i] - eps || ax[i] <= bn[i] + eps) return false;
			return true;
		}
		internal static bool OverlapXZ(Bounds a, Bounds b, float eps)
		{
			Vector3 an = a.min, ax = a.max, bn = b.min, bx = b.max;
			return an.x < bx.x - eps && ax.x > bn.x + eps && an.z < bx.z - eps && ax.z > bn.z + eps;
		}
		static bool Touch(Bounds a, Bounds b, float eps)
		{
			Vector3 an = a.min, ax = a.max, bn = b.min, bx = b.max;
			for (int i = 0; i < 3; i++) if (an[i] > bx[i] + eps || ax[i] < bn[i] - eps) return false;
			return true;
		}

		// ---- queries ----
		static bool Hits(Collider c, int layerMask, QueryTriggerInteraction q)
		{
			if ((layerMask & (1 << c.gameObject.layer)) == 0) return false;
			if (c.isTrigger && (q == QueryTriggerInteraction.Ignore || (q == QueryTriggerInteraction.UseGlobal && !queriesHitTriggers))) return false;
			return true;
		}
		// Slab test; no hit when the box holds the origin (as Unity ignores colliders the ray starts in), a flat or
		// point box at the origin too. An origin on the face it enters by (feet resting on a top) hits at distance 0,
		// as a controller's skin keeps it outside.
		internal static bool RayBox(Bounds b, Vector3 o, Vector3 d, out float dist)
		{
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			Vector3 mn = b.min, mx = b.max;
			dist = 0f;
			int axis = -1;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(d[i]) < 1e-12f) { if (o[i] < mn[i] || o[i] > mx[i]) return false; continue; }
				float t1 = (mn[i] - o[i]) / d[i], t2 = (mx[i] - o[i]) / d[i];
				float near = Mathf.Min(t1, t2), far = Mathf.Max(t1, t2);
				if (near > tmin) { tmin = near; axis = i; }
				if (far < tmax) tmax = far;
				if (tmin > tmax) return false;
			}
			if (axis < 0 || tmin < -1e-4f || tmax <= 1e-4f) return false;
			dist = Mathf.Max(tmin, 0f);
			return true;
		}
		static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, QueryTriggerInteraction q)
		{
			var hits = new List<RaycastHit>();
			if (direction.sqrMagnitude == 0f) return hits;
			var dir = direction.normalized;
			foreach (var c in LiveColliders())
			{
				if (!Hits(c, layerMask, q)) continue;
				// Tests each collider's world box rather than its shape, so a ray that misses a
				// sphere's surface but crosses its box still hits.
				if (RayBox(c.WorldBounds(), origin, dir, out float dist) && dist <= maxDistance)
					hits.Add(new RaycastHit { m_Point = origin + dir * dist, m_Distance = dist, m_Collider = c });
			}
			return hits.OrderBy(h => h.m_Distance).ToList();
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(origin, direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers, QueryTriggerInteraction.UseGlobal); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers, QueryTriggerInteraction.UseGlobal); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
		{
			var hits = Cast(origin, direction, maxDistance, layerMask, queryTriggerInteraction);
			hitInfo = hits.Count > 0 ? hits[0] : default(RaycastHit);
			return hits.Count > 0;
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance); }

		public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, AllLayers, QueryTriggerInteraction.UseGlobal); }
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
		{
			// Measures the squared distance from the position to each collider's world box, not to
			// its shape, so box corners count as inside. Results come nearest first.
			return LiveColliders().Where(c => Hits(c, layerMask, queryTriggerInteraction))
				.Select(c => new { c, d = c.WorldBounds().SqrDistance(position) }).Where(x => x.d <= radius * radius)
				.OrderBy(x => x.d).Select(x => x.c).ToArray();
		}

		// ---- simulation ----
		internal static void Simulate(float dt)
		{
			foreach (var go in Host.SceneObjects())
				if (go.activeInHierarchy)
					foreach (var c in go.m_Components.ToList()) if (c is Rigidbody rb && !rb.m_Destroyed) rb.Integrate(dt);

			var cols = LiveColliders();
			var bounds = cols.Select(c => c.WorldBounds()).ToList();
			var now = new Dictionary<(Collider, Collider), bool>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					if (a.GetInstanceID() > b.GetInstanceID()) { var t = a; a = b; b = t; }
					// Contact means the world boxes touch or overlap within 1e-4. Unlike Unity,
					// where contacts follow real shapes, boxes that only share a face or an edge
					// also report a contact.
					if (Interacts(a, b, out bool trigger) && Touch(a == cols[i] ? bounds[i] : bounds[j], a == cols[i] ? bounds[j] : bounds[i], 1e-4f))
						now[(a, b)] = trigger;
				}
			var events = new List<(Collider, Collider, bool, string)>();
			foreach (var kv in now) events.Add((kv.Key.Item1, kv.Key.Item2, kv.Value, s_Touching.ContainsKey(kv.Key) ? "Stay" : "Enter"));
			foreach (var kv in s_Touching)
				if (!now.ContainsKey(kv.Key) && kv.Key.Item1.Live && kv.Key.Item2.Live) events.Add((kv.Key.Item1, kv.Key.Item2, kv.Value, "Exit"));
			s_Touching = now;
			foreach (var (a, b, trigger, phase) in events)
			{
				if (trigger) { SendTo(a, "OnTrigger" + phase, b); SendTo(b, "OnTrigger" + phase, a); }
				else { SendTo(a, "OnCollision" + phase, new Collision { m_Collider = b }); SendTo(b, "OnCollision" + phase, new Collision { m_Collider = a }); }
			}
		}

		// Unity's rules: triggers need a Rigidbody (kinematic too) or CharacterController on one side; collisions need a non-kinematic Rigidbody.
		static bool Interacts(Collider a, Collider b, out bool trigger)
		{
			trigger = a.isTrigger || b.isTrigger;
			if (a.gameObject == b.gameObject) return false;
			Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
			if (ra != null && ra == rb) return false;
			if ((ra != null && !ra.detectCollisions) || (rb != null && !rb.detectCollisions)) return false;
			if ((a is CharacterController && (b.transform.IsChildOf(a.transform) || !((CharacterController)a).detectCollisions))
				|| (b is CharacterController && (a.transform.IsChildOf(b.transform) || !((CharacterController)b).detectCollisions))) return false;
			if (trigger) return ra != null || rb != null || a is CharacterController || b is CharacterController;
			return (ra != null && !ra.isKinematic) || (rb != null && !rb.isKinematic);
		}
		static void SendTo(Collider c, string message, object arg)
		{
			if (!c.Live) return;
			Host.Send(c.gameObject, message, arg);
			var rb = c.attachedRigidbody;
			if (rb != null && rb.gameObject != c.gameObject && rb.gameObject.activeInHierarchy) Host.Send(rb.gameObject, message, arg);
		}
	}
}
