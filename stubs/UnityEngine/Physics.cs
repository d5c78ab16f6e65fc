// Stand-in for the Unity engine: colliders and physics queries on axis-aligned boxes, with no simulation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center, extents;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
		public Vector3 min => center - extents;
		public Vector3 max => center + extents;
		public bool Contains(Vector3 p) => p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		// A box as big as the transform's scale, centred on its position.
		public Bounds bounds => new Bounds(transform.position, Abs(transform.lossyScale));
		static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
	}
	public class BoxCollider : Collider { }

	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class CharacterController : Collider
	{
		public float height = 2f, radius = 0.5f;
		public Vector3 velocity { get; private set; }
		/// <summary>
		/// The transform moves by the whole motion and Move returns None every time in this stub,
		/// unlike Unity, which stops the controller at colliders and reports where it touched them.
		/// </summary>
		public CollisionFlags Move(Vector3 motion)
		{
			transform.position += motion;
			velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
			return CollisionFlags.None;
		}
	}

	public class ControllerColliderHit
	{
		public CharacterController controller;
		public Collider collider;
		public GameObject gameObject => collider.gameObject;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject => collider.gameObject;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		// An impulse away from the explosion, falling off with distance, and lifted by upwardsModifier.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
			Vector3 d = transform.position - from;
			float falloff = explosionRadius > 0f ? 1f - Mathf.Clamp01((transform.position - explosionPosition).magnitude / explosionRadius) : 1f;
			velocity += d.normalized * explosionForce * falloff;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics
	{
		static IEnumerable<Collider> Active() => Host.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled);

		public static Collider[] OverlapSphere(Vector3 position, float radius) => Active().Where(c =>
		{
			Bounds b = c.bounds;
			var closest = new Vector3(Mathf.Clamp(position.x, b.min.x, b.max.x), Mathf.Clamp(position.y, b.min.y, b.max.y), Mathf.Clamp(position.z, b.min.z, b.max.z));
			return (closest - position).sqrMagnitude <= radius * radius;
		}).ToArray();

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity) => Raycast(origin, direction, out _, maxDistance);
		// The nearest collider the ray enters within maxDistance; a ray that starts inside a collider does not hit it.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
		{
			hitInfo = default;
			direction = direction.normalized;
			float best = maxDistance;
			foreach (var c in Active())
			{
				Bounds b = c.bounds;
				if (b.Contains(origin)) continue;
				float near = 0f, far = float.MaxValue;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					if (Math.Abs(direction[i]) < 1e-8f) { miss = origin[i] < b.min[i] || origin[i] > b.max[i]; continue; }
					float t1 = (b.min[i] - origin[i]) / direction[i], t2 = (b.max[i] - origin[i]) / direction[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
					miss = near > far;
				}
				if (!miss && near <= best)
				{
					best = near;
					hitInfo = new RaycastHit { collider = c, point = origin + direction * near, distance = near };
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class TerrainData : Object
	{
		float[,,] alphamaps = new float[1, 1, 1];
		public Vector3 size = new Vector3(1, 1, 1);
		public int alphamapWidth => alphamaps.GetLength(1);
		public int alphamapHeight => alphamaps.GetLength(0);
		public int alphamapLayers => alphamaps.GetLength(2);
		/// <summary>
		/// SetAlphamaps ignores x and y here and replaces the whole map with a copy of the one
		/// given, unlike Unity, which writes the given block into the existing map starting at that
		/// offset.
		/// </summary>
		public void SetAlphamaps(int x, int y, float[,,] map) => alphamaps = (float[,,])map.Clone();
		public float[,,] GetAlphamaps(int x, int y, int width, int height)
		{
			var r = new float[height, width, alphamapLayers];
			for (int j = 0; j < height; j++)
				for (int i = 0; i < width; i++)
					for (int k = 0; k < alphamapLayers; k++) r[j, i, k] = alphamaps[y + j, x + i, k];
			return r;
		}
	}

	public class Terrain : Behaviour
	{
		// Set by the host; Unity sets it to the scene's terrain.
		public static Terrain activeTerrain;
		public TerrainData terrainData;
	}
}
