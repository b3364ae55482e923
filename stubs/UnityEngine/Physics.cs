// Stand-in for the Unity engine's physics (sphere colliders, bodies, ground plane, raycasts, layers): not the real engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center;

		internal Vector3 worldCenter => transform.position + transform.rotation * center;
	}

	public class CharacterController : Collider
	{
	}

	public enum ForceMode
	{
		Force,
		Impulse
	}

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public bool useGravity = true;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			// The force goes into velocity at once here, while Unity applies it during the next
			// physics step.
			velocity += force / mass * (mode == ForceMode.Impulse ? 1 : Time.fixedDeltaTime);
		}
	}

	public class Collision
	{
		internal Collision(Collider other)
		{
			collider = other;
		}

		public Collider collider { get; }
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	public struct Ray
	{
		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}

		public Vector3 origin { get; }
		public Vector3 direction { get; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
		public Transform transform => collider == null ? null : collider.transform;
	}

	public struct LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int>
		{
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }
		};

		public int value;

		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };

		/// <summary>
		/// A name that is not built in gets the next free user layer from 8 on, the same each time.
		/// </summary>
		public static int NameToLayer(string layerName)
		{
			if (!layers.TryGetValue(layerName, out int layer))
			{
				layers[layerName] = layer = layers.Count + 4;
			}
			return layer;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static Dictionary<long, SphereCollider[]> touching = new Dictionary<long, SphereCollider[]>();

		/// <summary>
		/// The nearest sphere within reach on a layer of the mask; a sphere that holds the origin is not hit.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -1)
		{
			// Only sphere colliders are tested, and the default mask of -1 includes the Ignore
			// Raycast layer, unlike Unity, which tests every collider and skips that layer by
			// default.
			hitInfo = default;
			foreach (SphereCollider c in Engine.All<SphereCollider>())
			{
				Vector3 o = ray.origin - c.worldCenter;
				float b = Vector3.Dot(o, ray.direction), inside = o.sqrMagnitude - c.radius * c.radius;
				float t = -b - System.MathF.Sqrt(System.Math.Max(0, b * b - inside));
				if (c.enabled && (layerMask & 1 << c.gameObject.layer) != 0 && inside > 0 && b * b >= inside && t >= 0 && t <= maxDistance)
				{
					maxDistance = t;
					hitInfo = new RaycastHit { point = ray.origin + ray.direction * t, distance = t, collider = c };
				}
			}
			return hitInfo.collider != null;
		}

		static bool Moves(Collider c)
		{
			Rigidbody body = c.rigidbody;
			return body && !body.isKinematic;
		}

		static void Both(SphereCollider a, SphereCollider b, string message)
		{
			bool collision = message == "OnCollisionEnter";
			Engine.SendTo(a.gameObject, message, collision ? new Collision(b) : b);
			Engine.SendTo(b.gameObject, message, collision ? new Collision(a) : a);
		}

		internal static void Step(float dt)
		{
			foreach (Rigidbody body in Engine.All<Rigidbody>())
			{
				if (!body.isKinematic)
				{
					if (body.useGravity)
					{
						body.velocity += gravity * dt;
					}
					Vector3 p = body.transform.position + body.velocity * dt;
					// A body sinking below y = 0 is held there as if on a ground plane, which
					// Unity does not add.
					if (p.y < 0 && body.velocity.y <= 0)
					{
						p.y = 0;
						body.velocity.y = 0;
					}
					body.transform.position = p;
				}
			}
			var spheres = new List<SphereCollider>(Engine.All<SphereCollider>()).FindAll(c => c.enabled);
			var now = new Dictionary<long, SphereCollider[]>();
			for (int i = 0; i < spheres.Count; i++)
			{
				for (int j = i + 1; j < spheres.Count; j++)
				{
					SphereCollider a = spheres[i], b = spheres[j];
					if (Vector3.Distance(a.worldCenter, b.worldCenter) >= a.radius + b.radius)
					{
						continue;
					}
					long key = (long)System.Math.Min(a.id, b.id) << 32 | (long)System.Math.Max(a.id, b.id);
					bool was = touching.ContainsKey(key);
					now[key] = new[] { a, b };
					// Trigger messages need no Rigidbody in the pair here, and OnCollisionStay and
					// OnCollisionExit never come, unlike Unity.
					if (a.isTrigger || b.isTrigger)
					{
						if (!was)
						{
							Both(a, b, "OnTriggerEnter");
						}
						Both(a, b, "OnTriggerStay");
					}
					else if (!was && (Moves(a) || Moves(b)))
					{
						Both(a, b, "OnCollisionEnter");
					}
				}
			}
			foreach (var pair in touching)
			{
				if (!now.ContainsKey(pair.Key) && (pair.Value[0].isTrigger || pair.Value[1].isTrigger))
				{
					Both(pair.Value[0], pair.Value[1], "OnTriggerExit");
				}
			}
			touching = now;
		}
	}
}
