// Stand-in of Unity 4's physics for the game's scripts, not a physics solver: colliders are
// axis-aligned bounds, rigidbodies move by their velocity and fall, a CharacterController stands on
// the top of what is below it. Trigger and collision messages are found each frame by Host.cs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if (rb) return rb;
				}
				return null;
			}
		}

		// The Rigidbody or CharacterController that carries this collider, if any.
		internal Component body
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent) {
					Component c = (Component)t.GetComponent<Rigidbody>() ?? t.GetComponent<CharacterController>();
					if (c) return c;
				}
				return null;
			}
		}

		internal virtual Vector3 Extents { get { return Vector3.zero; } }
		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		internal Vector3 Center { get { return transform.TransformPoint(LocalCenter); } }
		internal Vector3 Min { get { return Center - Extents; } }
		internal Vector3 Max { get { return Center + Extents; } }

		internal bool Overlaps(Collider other, float slack)
		{
			Vector3 a0 = Min, a1 = Max, b0 = other.Min, b1 = other.Max;
			return a0.x < b1.x + slack && b0.x < a1.x + slack && a0.y < b1.y + slack && b0.y < a1.y + slack
				&& a0.z < b1.z + slack && b0.z < a1.z + slack;
		}

		internal bool Contains(Vector3 p)
		{
			Vector3 a = Min, b = Max;
			return p.x > a.x && p.x < b.x && p.y > a.y && p.y < b.y && p.z > a.z && p.z < b.z;
		}

		internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }

		internal override void CopyFrom(Component source, Func<object, object> map)
		{
			Collider c = (Collider)source;
			enabled = c.enabled;
			isTrigger = c.isTrigger;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 Extents { get { return Abs(Vector3.Scale(transform.lossyScale, size / 2)); } }
		internal override void CopyFrom(Component source, Func<object, object> map)
		{
			base.CopyFrom(source, map);
			center = ((BoxCollider)source).center;
			size = ((BoxCollider)source).size;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 Extents
		{
			// The sphere is treated as the box around it, so its corners touch things, unlike
			// Unity's true sphere.
			get { Vector3 s = Abs(transform.lossyScale); return Vector3.one * radius * Math.Max(s.x, Math.Max(s.y, s.z)); }
		}
		internal override void CopyFrom(Component source, Func<object, object> map)
		{
			base.CopyFrom(source, map);
			center = ((SphereCollider)source).center;
			radius = ((SphereCollider)source).radius;
		}
	}

	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class ControllerColliderHit
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Vector3 moveDirection { get; internal set; }
	}

	public class CharacterController : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2;
		public bool isGrounded { get; private set; }
		public CollisionFlags collisionFlags { get; private set; }
		float fallSpeed;

		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 Extents
		{
			get { Vector3 s = Abs(transform.lossyScale); return new Vector3(radius * s.x, Math.Max(height / 2, radius) * s.y, radius * s.z); }
		}

		// Moves by motion and stands on the top of a solid collider that it reaches from above.
		public CollisionFlags Move(Vector3 motion)
		{
			float bottomBefore = Min.y;
			transform.position += motion;
			isGrounded = false;
			collisionFlags = CollisionFlags.None;
			Collider ground = null;
			float top = float.MinValue;
			foreach (Collider c in Physics.Solids()) {
				if (c.body == this || c.transform.IsChildOf(transform)) continue;
				Vector3 a = Min, b = Max, c0 = c.Min, c1 = c.Max;
				if (a.x >= c1.x || c0.x >= b.x || a.z >= c1.z || c0.z >= b.z) continue;
				if (c1.y >= a.y - 0.01f && c1.y <= bottomBefore + 0.01f && c1.y > top) { top = c1.y; ground = c; }
			}
			if (ground != null) {
				if (top > Min.y) transform.position += new Vector3(0, top - Min.y, 0);
				isGrounded = true;
				collisionFlags = CollisionFlags.Below;
				fallSpeed = 0;
				Host.Send(gameObject, "OnControllerColliderHit", new ControllerColliderHit {
					collider = ground, moveDirection = motion.normalized }, true, false);
			}
			return collisionFlags;
		}

		internal override void CopyFrom(Component source, Func<object, object> map)
		{
			base.CopyFrom(source, map);
			CharacterController c = (CharacterController)source;
			center = c.center;
			radius = c.radius;
			height = c.height;
		}

		// Moves at speed along the ground, with gravity.
		public bool SimpleMove(Vector3 speed)
		{
			fallSpeed += Physics.gravity.y * Time.deltaTime;
			Move(new Vector3(speed.x, fallSpeed, speed.z) * Time.deltaTime);
			return isGrounded;
		}
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity = Vector3.zero;
		public Vector3 angularVelocity = Vector3.zero;
		public bool useGravity = true;
		public bool isKinematic;
		public float mass = 1;

		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			switch (mode) {
			case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
			case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
			case ForceMode.Impulse: velocity += force / mass; break;
			default: velocity += force; break;
			}
		}
		public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.TransformDirection(force), mode); }
		/// <summary>
		/// Moves at once, unlike Unity, which moves the body at the next physics step.
		/// </summary>
		public void MovePosition(Vector3 position) { transform.position = position; }

		internal override void CopyFrom(Component source, Func<object, object> map)
		{
			Rigidbody r = (Rigidbody)source;
			velocity = r.velocity;
			useGravity = r.useGravity;
			isKinematic = r.isKinematic;
			mass = r.mass;
		}
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public ContactPoint[] contacts { get; internal set; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider.transform; } }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		internal static List<Collider> Colliders()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject go in Host.Live())
				foreach (Component c in go.components)
					if (c is Collider && ((Collider)c).enabled && !c.destroyed) all.Add((Collider)c);
			return all;
		}

		internal static IEnumerable<Collider> Solids() { return Colliders().FindAll(c => !c.isTrigger); }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity); }

		// Hits the nearest collider's bounds; colliders that hold the origin are passed, as in Unity.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = float.PositiveInfinity;
			foreach (Collider c in Colliders()) {
				if (c.Contains(origin)) continue;
				float t;
				if (Slab(origin, d, c.Min, c.Max, out t) && t <= distance && t < best) {
					best = t;
					hitInfo = new RaycastHit { collider = c, distance = t, point = origin + d * t };
				}
			}
			return hitInfo.collider != null;
		}

		static bool Slab(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float t)
		{
			float near = 0, far = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(ds[i]) < 1e-8f) {
					if (os[i] < mins[i] || os[i] > maxs[i]) { t = 0; return false; }
					continue;
				}
				float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			t = near;
			return near <= far;
		}
	}

	public static class LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 } };
		// Each name gets a number of its own.
		public static int NameToLayer(string layerName)
		{
			// An unknown name gets a new number instead of -1, unlike Unity; the first such name
			// gets 7 + 1 = 8, the next 9.
			if (!layers.ContainsKey(layerName)) layers[layerName] = 7 + layers.Count;
			return layers[layerName];
		}
	}
}
