// Plain stand-in for Unity 4's physics (not PhysX): colliders are axis-aligned boxes around their transform,
// CharacterController.Move stops at non-trigger colliders, triggers send OnTriggerEnter/Exit, Raycast tests boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }

	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal abstract Vector3 Extents { get; }
		internal abstract Vector3 Center { get; }
		/// <summary>
		/// The bounds are an axis-aligned box around the transformed centre, with extents that are
		/// neither rotated nor scaled. A turned or scaled collider therefore keeps the same box,
		/// while Unity's colliders turn and scale with their transform.
		/// </summary>
		internal Vector3 Min { get { return transform.TransformPoint(Center) - Extents; } }
		internal Vector3 Max { get { return transform.TransformPoint(Center) + Extents; } }
		internal bool Live { get { return !destroyed && enabled && !owner.destroyed && !owner.isPrefab && owner.activeInHierarchy; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Vector3 Extents { get { return size * 0.5f; } }
		internal override Vector3 Center { get { return center; } }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float height = 2f;
		public float radius = 0.5f;
		internal override Vector3 Extents { get { return new Vector3(radius, Math.Max(height, 2 * radius) * 0.5f, radius); } }
		internal override Vector3 Center { get { return center; } }
	}

	public class CharacterController : Collider
	{
		public Vector3 center { get; set; }
		public float height { get; set; } = 2f;
		public float radius = 0.5f;
		public bool isGrounded { get; private set; }
		public Vector3 velocity { get; private set; }
		public CollisionFlags collisionFlags { get; private set; }
		internal override Vector3 Extents { get { return new Vector3(radius, Math.Max(height, 2 * radius) * 0.5f, radius); } }
		internal override Vector3 Center { get { return center; } }

		/// <summary>
		/// Unity's controller slides along surfaces and climbs steps and slopes. This one moves
		/// along x, then y, then z, and each axis stops flush against the first non-trigger box in
		/// the way. Other character controllers never block it.
		/// </summary>
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 start = transform.position;
			CollisionFlags flags = CollisionFlags.None;
			List<ControllerColliderHit> hits = new List<ControllerColliderHit>();
			for (int axis = 0; axis < 3; axis++)
			{
				float d = axis == 0 ? motion.x : axis == 1 ? motion.y : motion.z;
				if (d == 0f) continue;
				Collider blocker = null;
				Vector3 min = Min, max = Max;
				foreach (Collider other in Physics.Colliders())
				{
					if (other == this || other.isTrigger || other is CharacterController || Physics.Ignored(this, other)) continue;
					Vector3 omin = other.Min, omax = other.Max;
					bool across = true;
					for (int a = 0; a < 3; a++)
						if (a != axis && (Get(max, a) <= Get(omin, a) + 1e-4f || Get(min, a) >= Get(omax, a) - 1e-4f)) across = false;
					if (!across) continue;
					if (d > 0 && Get(max, axis) <= Get(omin, axis) + 1e-3f && Get(max, axis) + d > Get(omin, axis))
					{ d = Get(omin, axis) - Get(max, axis); blocker = other; }
					else if (d < 0 && Get(min, axis) >= Get(omax, axis) - 1e-3f && Get(min, axis) + d < Get(omax, axis))
					{ d = Get(omax, axis) - Get(min, axis); blocker = other; }
				}
				Vector3 step = Vector3.zero;
				Set(ref step, axis, d);
				transform.position = transform.position + step;
				if (blocker == null) continue;
				Vector3 normal = Vector3.zero;
				Set(ref normal, axis, Get(motion, axis) > 0 ? -1f : 1f);
				flags |= axis != 1 ? CollisionFlags.Sides : Get(motion, axis) > 0 ? CollisionFlags.Above : CollisionFlags.Below;
				hits.Add(new ControllerColliderHit(blocker, normal, motion.normalized));
			}
			isGrounded = (flags & CollisionFlags.Below) != 0;
			collisionFlags = flags;
			velocity = Time.deltaTime > 0f ? (transform.position - start) / Time.deltaTime : Vector3.zero;
			foreach (ControllerColliderHit hit in hits) gameObject.SendMessage("OnControllerColliderHit", hit, SendMessageOptions.DontRequireReceiver);
			return flags;
		}

		static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }
		static void Set(ref Vector3 v, int axis, float value) { if (axis == 0) v.x = value; else if (axis == 1) v.y = value; else v.z = value; }
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public bool isKinematic;
		public Vector3 velocity { get; set; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider.transform; } }
	}

	public class ControllerColliderHit
	{
		internal ControllerColliderHit(Collider collider, Vector3 normal, Vector3 moveDirection)
		{
			this.collider = collider; this.normal = normal; this.moveDirection = moveDirection;
		}
		public Collider collider { get; private set; }
		public Transform transform { get { return collider.transform; } }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Vector3 normal { get; private set; }
		public Vector3 moveDirection { get; private set; }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		const int DefaultRaycastLayers = ~(1 << 2);
		internal static readonly HashSet<Tuple<Collider, Collider>> ignored = new HashSet<Tuple<Collider, Collider>>();
		internal static readonly HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		internal static List<Collider> Colliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Host.objects)
				foreach (Component c in go.components)
					if (c is Collider && ((Collider)c).Live) list.Add((Collider)c);
			return list;
		}

		internal static bool Ignored(Collider a, Collider b)
		{
			return ignored.Contains(Tuple.Create(a, b)) || ignored.Contains(Tuple.Create(b, a));
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
		{
			if (ignore) ignored.Add(Tuple.Create(collider1, collider2));
			else { ignored.Remove(Tuple.Create(collider1, collider2)); ignored.Remove(Tuple.Create(collider2, collider1)); }
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			return Raycast(origin, direction, out hitInfo, distance, DefaultRaycastLayers);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			float best = float.MaxValue;
			foreach (Collider c in Colliders())
			{
				if (c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector3 min = c.Min, max = c.Max;
				float enter = 0f, exit = float.MaxValue;
				bool inside = true, miss = false;
				for (int a = 0; a < 3 && !miss; a++)
				{
					float o = a == 0 ? origin.x : a == 1 ? origin.y : origin.z;
					float d = a == 0 ? dir.x : a == 1 ? dir.y : dir.z;
					float lo = a == 0 ? min.x : a == 1 ? min.y : min.z;
					float hi = a == 0 ? max.x : a == 1 ? max.y : max.z;
					if (o < lo || o > hi) inside = false;
					if (Math.Abs(d) < 1e-8f) { if (o < lo || o > hi) miss = true; continue; }
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (miss || inside || enter > exit || enter > distance || enter >= best) continue;
				best = enter;
				// Only the collider is recorded. This RaycastHit has no point, normal or distance,
				// which Unity's hit info carries.
				hitInfo = new RaycastHit { collider = c };
			}
			return best != float.MaxValue;
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
			return amin.x < bmax.x && amax.x > bmin.x && amin.y < bmax.y && amax.y > bmin.y && amin.z < bmax.z && amax.z > bmin.z;
		}

		static bool Moves(Collider c) { return c is CharacterController || c.gameObject.rigidbody != null; }

		// One physics step: rigidbodies move, then trigger contacts start and end.
		internal static void Step(float deltaTime)
		{
			// Rigidbodies only fall under gravity and drift at their velocity, and they pass
			// through colliders with no drag or collision response as Unity would give.
			// OnTriggerStay is never sent, only Enter and Exit.
			foreach (GameObject go in Host.objects.ToArray())
			{
				Rigidbody body = go.rigidbody;
				if (body == null || body.isKinematic || go.destroyed || !go.activeInHierarchy) continue;
				if (body.useGravity) body.velocity = body.velocity + new Vector3(0, -9.81f * deltaTime, 0);
				go.transform.position = go.transform.position + body.velocity * deltaTime;
			}
			List<Collider> colliders = Colliders();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = 0; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (i == j || !Moves(a) || (Moves(b) && j < i) || !(a.isTrigger || b.isTrigger)) continue;
					if (a.gameObject == b.gameObject || Ignored(a, b) || !Overlap(a, b)) continue;
					now.Add(b.isTrigger ? Tuple.Create(b, a) : Tuple.Create(a, b)); // the trigger's own object hears first: the pick-ups read hasTouched before the runner sets it
				}
			foreach (Tuple<Collider, Collider> pair in now)
				if (!touching.Contains(pair) && pair.Item1.Live && pair.Item2.Live)
				{
					touching.Add(pair);
					pair.Item1.gameObject.SendMessage("OnTriggerEnter", pair.Item2, SendMessageOptions.DontRequireReceiver);
					if (pair.Item2.Live) pair.Item2.gameObject.SendMessage("OnTriggerEnter", pair.Item1, SendMessageOptions.DontRequireReceiver);
				}
			foreach (Tuple<Collider, Collider> pair in new List<Tuple<Collider, Collider>>(touching))
			{
				if (now.Contains(pair) && pair.Item1.Live && pair.Item2.Live) continue;
				touching.Remove(pair);
				if (!pair.Item1.Live || !pair.Item2.Live) continue;
				pair.Item1.gameObject.SendMessage("OnTriggerExit", pair.Item2, SendMessageOptions.DontRequireReceiver);
				pair.Item2.gameObject.SendMessage("OnTriggerExit", pair.Item1, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
