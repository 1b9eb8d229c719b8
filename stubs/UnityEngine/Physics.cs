// Stand-in for Unity's physics: colliders as world axis-aligned boxes, raycasts, a Rigidbody that
// integrates its velocity (no gravity: the world is flat), a CharacterController that moves its
// transform, and joints that hold data. The trigger/collision pass runs in Host.cs, and with it the
// resting of free bodies on what is under them (carried along by it, dropping back when it goes).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse }
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16,
		FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126
	}

	public class Collider : Component
	{
		public bool isTrigger;
		[SerializeField] bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public Rigidbody attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody>(); } }
		/// <summary>The local box (centre, size) before the transform is applied.</summary>
		internal virtual Bounds LocalBox() { return new Bounds(Vector3.zero, Vector3.one); }
		public Bounds bounds
		{
			get
			{
				Bounds local = LocalBox();
				Bounds world = new Bounds(transform.TransformPoint(local.center), Vector3.zero);
				for (int i = 0; i < 8; i++)
				{
					Vector3 c = local.center + new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1).Scaled(local.extents);
					world.Encapsulate(transform.TransformPoint(c));
				}
				return world;
			}
		}
		public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			float d;
			// As in Unity, a ray that starts inside a collider does not hit it.
			if (bounds.Contains(ray.origin) || !bounds.IntersectRay(ray, out d) || d > maxDistance) return false;
			// The hit normal is the reversed ray direction here, not the surface normal of the
			// face struck, as Unity reports it.
			hit = new RaycastHit { collider = this, distance = d, point = ray.GetPoint(d), normal = -ray.direction };
			return true;
		}
	}
	static class VectorExt
	{
		public static Vector3 Scaled(this Vector3 a, Vector3 b) { return Vector3.Scale(a, b); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Bounds LocalBox() { return new Bounds(center, size); }
	}
	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Bounds LocalBox() { return new Bounds(center, Vector3.one * radius * 2f); }
	}
	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f;
		internal override Bounds LocalBox() { return new Bounds(center, new Vector3(radius * 2f, height, radius * 2f)); }
	}
	public class WheelCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Bounds LocalBox() { return new Bounds(center, new Vector3(0.1f, radius * 2f, radius * 2f)); }
	}
	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f;
		internal override Bounds LocalBox() { return new Bounds(center, new Vector3(radius * 2f, height, radius * 2f)); }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f, drag, angularDrag = 0.05f;
		public bool isKinematic, useGravity = true, freezeRotation;
		public RigidbodyConstraints constraints;
		/// <summary>
		/// Velocity changes at once here, while Unity stores the force and applies it during the
		/// next physics step.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			float dt = Time.fixedDeltaTime;
			switch (mode)
			{
				case ForceMode.Force: velocity += force / mass * dt; break;
				case ForceMode.Acceleration: velocity += force * dt; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}

		/// <summary>One fixed step: velocity with drag moves the body; frozen axes stay.</summary>
		internal void Integrate(float dt)
		{
			if (isKinematic || constraints == RigidbodyConstraints.FreezeAll) return;
			velocity *= Math.Max(0f, 1f - drag * dt);
			Vector3 v = velocity;
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
			transform.position += v * dt;
			if (!freezeRotation && (constraints & RigidbodyConstraints.FreezeRotation) != RigidbodyConstraints.FreezeRotation && angularVelocity.sqrMagnitude > 0f)
			{
				angularVelocity *= Math.Max(0f, 1f - angularDrag * dt);
				transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
			}
		}
	}

	public struct JointSpring { public float spring, damper; }
	public struct JointLimits { public float min, max; }
	public class Joint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 axis = Vector3.right;
	}
	public class HingeJoint : Joint
	{
		public JointSpring spring;
		public JointLimits limits;
		public bool useSpring, useLimits;
	}

	public struct ContactPoint { public Vector3 point, normal; public Collider thisCollider, otherCollider; }
	public class Collision
	{
		public Collider collider { get; internal set; }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
		public Vector3 relativeVelocity { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point, normal;
		public float distance;
		public Transform transform
		{
			get
			{
				if (collider == null) return null;
				Rigidbody body = collider.attachedRigidbody;
				return body != null ? body.transform : collider.transform;
			}
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { return Raycast(ray.origin, ray.direction, out hit, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) { return Raycast(ray.origin, ray.direction, out hit, maxDistance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) { return Raycast(origin, direction, out hit, maxDistance, DefaultRaycastLayers); }
		/// <summary>The nearest active, enabled collider on a layer of the mask within the distance.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit();
			Ray ray = new Ray(origin, direction);
			bool found = false;
			foreach (Collider c in Host.ActiveColliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				RaycastHit h;
				if (c.Raycast(ray, out h, maxDistance) && (!found || h.distance < hit.distance)) { hit = h; found = true; }
			}
			return found;
		}
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Host.ActiveColliders())
			{
				RaycastHit h;
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.Raycast(ray, out h, maxDistance)) hits.Add(h);
			}
			// Hits come back sorted by distance, nearest first, whereas Unity leaves the order of
			// RaycastAll results undefined.
			return hits.OrderBy(h => h.distance).ToArray();
		}
	}
}
