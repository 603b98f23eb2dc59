// Stand-in for the Unity engine, which can't be had here.
// Box colliders as boxes on the world axes, rigidbody gravity, triggers and raycasts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126
	}

	public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal virtual void Bounds(out Vector3 min, out Vector3 max) { min = max = transform.position; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		/// <summary>
		/// The box stays aligned with the world axes because only its centre follows the transform,
		/// whereas Unity's box turns with the object's rotation.
		/// </summary>
		internal override void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.TransformPoint(center);
			Vector3 half = new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)) / 2f;
			min = c - half;
			max = c + half;
		}
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		/// <summary>
		/// This value is stored but no step here reads it, unlike Unity, where it changes how
		/// moving bodies are checked for contact.
		/// </summary>
		public CollisionDetectionMode collisionDetectionMode;
		float fallSpeed;

		internal void Fall(float dt)
		{
			if (!useGravity || (constraints & RigidbodyConstraints.FreezePositionY) != 0) { fallSpeed = 0; return; }
			fallSpeed += Physics.gravity * dt;
			transform.position += Vector3.down * (fallSpeed * dt);
		}
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

		/// <summary>Reads the layer names the host set in Engine.layerNames; -1 when none has that name.</summary>
		public static int NameToLayer(string layerName) { return Array.IndexOf(Engine.layerNames, layerName); }
	}

	public static class Physics
	{
		/// <summary>
		/// Unity's Physics.gravity is a settable vector; here it is a fixed magnitude that Fall
		/// applies along Vector3.down.
		/// </summary>
		public const float gravity = 9.81f;
		static readonly bool[,] ignored = new bool[32, 32];

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			ignored[layer1, layer2] = ignored[layer2, layer1] = ignore;
		}

		/// <summary>The nearest enabled collider on a layer in the mask, leaving out those the ray starts inside.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				c.Bounds(out Vector3 min, out Vector3 max);
				float enter = Enter(ray, min, max);
				if (enter < 0 || enter > distance || (found && enter >= hitInfo.distance)) continue;
				found = true;
				hitInfo = new RaycastHit { distance = enter, point = ray.origin + ray.direction * enter, collider = c };
			}
			return found;
		}

		/// <summary>Where the ray enters the box, or -1 when it misses or starts inside.</summary>
		static float Enter(Ray ray, Vector3 min, Vector3 max)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z };
			float[] hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return -1;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near > far || near < 0 ? -1 : near;
		}

		internal static List<Collider> Colliders()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject go in Engine.Live())
				foreach (Component c in go.components)
					if (c is Collider col && col.enabled && !col.destroyed) all.Add(col);
			return all;
		}

		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset() { touching = new HashSet<(Collider, Collider)>(); }

		/// <summary>Gravity, then trigger enter, stay and exit messages for this frame.</summary>
		internal static void Step(float dt)
		{
			foreach (GameObject go in Engine.Live())
				foreach (Component c in go.components.ToArray())
					if (c is Rigidbody body && !body.destroyed) body.Fall(dt);

			List<Collider> all = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					// Only pairs that include a trigger are tested, so solid colliders pass
					// through each other with no collision messages. Unlike Unity, neither side
					// needs a Rigidbody for trigger messages.
					if (!a.isTrigger && !b.isTrigger) continue;
					if (a.transform.root == b.transform.root) continue;
					if (ignored[a.gameObject.layer, b.gameObject.layer]) continue;
					a.Bounds(out Vector3 amin, out Vector3 amax);
					b.Bounds(out Vector3 bmin, out Vector3 bmax);
					if (amin.x < bmax.x && amax.x > bmin.x && amin.y < bmax.y && amax.y > bmin.y && amin.z < bmax.z && amax.z > bmin.z)
						now.Add((a, b));
				}
			foreach ((Collider a, Collider b) in now)
			{
				string message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
				Send(a, b, message);
			}
			foreach ((Collider a, Collider b) in touching)
				if (!now.Contains((a, b)) && a && b && a.enabled && b.enabled) Send(a, b, "OnTriggerExit");
			touching = now;
		}

		static void Send(Collider a, Collider b, string message)
		{
			if (!a || !b) return;
			Engine.SendMessage(a.gameObject, message, b);
			if (!a || !b) return;
			Engine.SendMessage(b.gameObject, message, a);
		}
	}
}
