// Stands in for the physics library's collision code: bounding boxes, a circle's overlap with
// edges and convex polygons, and ray casts against circles, edges and convex polygons.
using System;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Collision
{
	// Axis-aligned bounding box, used to skip shape pairs that cannot touch.
	public struct AABB
	{
		public FVector2 LowerBound;
		public FVector2 UpperBound;

		public static bool TestOverlap(AABB a, AABB b)
		{
			return a.LowerBound.X <= b.UpperBound.X && b.LowerBound.X <= a.UpperBound.X
				&& a.LowerBound.Y <= b.UpperBound.Y && b.LowerBound.Y <= a.UpperBound.Y;
		}
	}

	internal static class Geometry
	{
		// Overlaps shallower than this count as touching, not as contact.
		const float SLOP = 1e-6f;

		// How far, and along which unit normal, fixture a must move to stop overlapping b. Only
		// dynamic bodies move, and they are circles; b is an edge or a box (static circles are sensors).
		public static bool Penetration(Fixture a, Fixture b, out FVector2 normal, out float depth)
		{
			return CirclePolygon(a.world_center, ((CircleShape)a.Shape).Radius, b.world_verts, out normal, out depth) && depth > SLOP;
		}

		// Circle against a convex polygon or (two corners) a segment; normal points at the circle.
		static bool CirclePolygon(FVector2 c, float r, FVector2[] v, out FVector2 normal, out float depth)
		{
			normal = FVector2.Zero;
			depth = 0f;
			int n = v.Length;
			if (n < 2)
				return false;

			// Centre inside a polygon: leave through the nearest side.
			if (n >= 3)
			{
				float best = float.MinValue;
				for (int i = 0; i < n; i++)
				{
					FVector2 fn = FaceNormal(v, i);
					float sep = FVector2.Dot(c - v[i], fn);
					if (sep > best)
					{
						best = sep;
						normal = fn;
					}
				}
				if (best <= 0f)
				{
					depth = r - best;
					return true;
				}
			}

			// Otherwise from the nearest point on the outline.
			float best_sq = float.MaxValue;
			FVector2 closest = FVector2.Zero;
			int sides = n == 2 ? 1 : n;
			int side = 0;
			for (int i = 0; i < sides; i++)
			{
				FVector2 p = ClosestOnSegment(c, v[i], v[(i + 1) % n]);
				float dsq = (c - p).LengthSquared();
				if (dsq < best_sq)
				{
					best_sq = dsq;
					closest = p;
					side = i;
				}
			}
			float dist = (float)Math.Sqrt(best_sq);
			if (dist >= r)
				return false;
			if (dist > 0f)
				normal = (c - closest) / dist;
			else
			{
				// Centre exactly on the outline: use the side's perpendicular.
				FVector2 e = v[(side + 1) % n] - v[side];
				normal = new FVector2(e.Y, -e.X);
				normal.Normalize();
			}
			depth = r - dist;
			return true;
		}

		static FVector2 ClosestOnSegment(FVector2 c, FVector2 p, FVector2 q)
		{
			FVector2 e = q - p;
			float lsq = e.LengthSquared();
			if (lsq == 0f)
				return p;
			float t = Math.Clamp(FVector2.Dot(c - p, e) / lsq, 0f, 1f);
			return p + e * t;
		}

		// Unit normal of side i of a convex polygon, pointing away from its centre.
		static FVector2 FaceNormal(FVector2[] v, int i)
		{
			FVector2 centre = FVector2.Zero;
			for (int k = 0; k < v.Length; k++)
				centre += v[k];
			centre /= v.Length;
			FVector2 e = v[(i + 1) % v.Length] - v[i];
			FVector2 fn = new FVector2(e.Y, -e.X);
			fn.Normalize();
			if (FVector2.Dot(fn, v[i] - centre) < 0f)
				fn = -fn;
			return fn;
		}

		// Where the ray p1 -> p2 first enters the fixture, as a fraction of p1 -> p2 no greater than
		// max_fraction. Rays starting inside a circle or polygon do not hit it.
		public static bool RayCast(Fixture f, FVector2 p1, FVector2 p2, float max_fraction, out FVector2 normal, out float fraction)
		{
			normal = FVector2.Zero;
			fraction = 0f;
			FVector2 d = p2 - p1;
			CircleShape circle = f.Shape as CircleShape;
			if (circle != null)
			{
				FVector2 s = p1 - f.world_center;
				float b = FVector2.Dot(s, s) - circle.Radius * circle.Radius;
				float c = FVector2.Dot(s, d);
				float rr = FVector2.Dot(d, d);
				float sigma = c * c - rr * b;
				if (sigma < 0f || rr < float.Epsilon)
					return false;
				float t = -(c + (float)Math.Sqrt(sigma));
				if (t < 0f || t > max_fraction * rr)
					return false;
				fraction = t / rr;
				normal = s + d * fraction;
				normal.Normalize();
				return true;
			}

			FVector2[] v = f.world_verts;
			if (v.Length == 2)
			{
				FVector2 e = v[1] - v[0];
				FVector2 en = new FVector2(e.Y, -e.X);
				en.Normalize();
				float num = FVector2.Dot(en, v[0] - p1);
				float den = FVector2.Dot(en, d);
				if (den == 0f)
					return false;
				float t = num / den;
				if (t < 0f || t > max_fraction)
					return false;
				float lsq = e.LengthSquared();
				if (lsq == 0f)
					return false;
				float u = FVector2.Dot(p1 + d * t - v[0], e) / lsq;
				if (u < 0f || u > 1f)
					return false;
				fraction = t;
				// Face the side the ray came from.
				normal = num > 0f ? -en : en;
				return true;
			}
			if (v.Length < 3)
				return false;

			// Convex polygon: clip the ray against every side.
			float lower = 0f;
			float upper = max_fraction;
			int index = -1;
			for (int i = 0; i < v.Length; i++)
			{
				FVector2 fn = FaceNormal(v, i);
				float num = FVector2.Dot(fn, v[i] - p1);
				float den = FVector2.Dot(fn, d);
				if (den == 0f)
				{
					if (num < 0f)
						return false;
				}
				else if (den < 0f && num < lower * den)
				{
					lower = num / den;
					index = i;
				}
				else if (den > 0f && num < upper * den)
					upper = num / den;
				if (upper < lower)
					return false;
			}
			if (index < 0)
				return false;
			fraction = lower;
			normal = FaceNormal(v, index);
			return true;
		}
	}
}
