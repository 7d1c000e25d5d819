// Stand-in for the game engine's ray and collider API: real ray-against-box maths, no physics world.
using System;

namespace UnityEngine
{
	// Half-line from origin along a unit direction.
	public struct Ray
	{
		Vector3 ray_origin;
		Vector3 ray_direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			ray_origin = origin;
			ray_direction = direction.normalized;
		}

		public Vector3 origin
		{
			get { return ray_origin; }
			set { ray_origin = value; }
		}

		public Vector3 direction
		{
			get { return ray_direction; }
			set { ray_direction = value.normalized; }
		}

		public Vector3 GetPoint(float distance)
		{
			return ray_origin + ray_direction * distance;
		}
	}

	// Where a ray met a collider.
	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public float distance { get; set; }
	}

	// A shape rays can hit.
	public class Collider : Component
	{
		// True when the ray meets the shape within maxDistance; a ray starting inside does not count.
		public virtual bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			return false;
		}
	}

	// Axis-aligned box at transform.position + center, sized size (both scaled by the transform).
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public Vector3 size { get; set; } = Vector3.one;

		public override bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			Vector3 pos = transform == null ? Vector3.zero : transform.position;
			Vector3 scale = transform == null ? Vector3.one : transform.localScale;
			Vector3 c = pos + Vector3.Scale(center, scale);
			Vector3 half = Vector3.Scale(size, scale) * 0.5f;
			half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));

			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { c.x - half.x, c.y - half.y, c.z - half.z };
			float[] hi = { c.x + half.x, c.y + half.y, c.z + half.z };

			// Slab test: the ray is inside all three slabs between t_near and t_far.
			float t_near = float.NegativeInfinity;
			float t_far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < lo[i] || o[i] > hi[i])
						return false;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i];
				float t2 = (hi[i] - o[i]) / d[i];
				if (t1 > t2)
				{
					float t = t1;
					t1 = t2;
					t2 = t;
				}
				t_near = Math.Max(t_near, t1);
				t_far = Math.Min(t_far, t2);
				if (t_near > t_far)
					return false;
			}

			// Behind the origin, or the origin is inside the box.
			if (t_near < 0f || t_near > maxDistance)
				return false;

			hit.distance = t_near;
			hit.point = ray.GetPoint(t_near);
			return true;
		}
	}
}
