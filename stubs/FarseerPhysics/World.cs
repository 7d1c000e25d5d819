// Stands in for the physics library's world: holds the bodies, steps them under gravity and
// casts rays against their fixtures. Dynamic bodies are circles, stopped by static edges and
// boxes (not by static circles), and pass through each other.
using System;
using System.Collections.Generic;
using FarseerPhysics.Collision;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Dynamics
{
	public class World
	{
		// A step is split so no sub-step moves a shape further than its thickness.
		const int MAX_SUBSTEPS = 16;
		// Overlaps resolved per sub-step, deepest first.
		const int RESOLVE_PASSES = 4;
		// Thickness assumed for shapes without one (edges) when splitting a step.
		const float MIN_THICKNESS = 0.05f;

		public FVector2 Gravity { get; set; }
		public List<Body> BodyList { get; private set; }

		public World(FVector2 gravity)
		{
			Gravity = gravity;
			BodyList = new List<Body>();
		}

		internal void AddBody(Body body)
		{
			body.World = this;
			BodyList.Add(body);
		}

		public void RemoveBody(Body body)
		{
			if (body != null && BodyList.Remove(body))
				body.World = null;
		}

		// Removes every body.
		public void Clear()
		{
			foreach (Body b in BodyList)
				b.World = null;
			BodyList.Clear();
		}

		public void Step(float dt)
		{
			for (int i = 0; i < BodyList.Count; i++)
			{
				Body b = BodyList[i];
				if (!b.Enabled || b.BodyType == BodyType.Static)
					continue;

				FVector2 v = b.LinearVelocity;
				if (!b.IgnoreGravity)
					v += Gravity * dt;
				b.LinearVelocity = v;

				float thick = float.MaxValue;
				foreach (Fixture f in b.FixtureList)
					if (!f.IsSensor)
						thick = Math.Min(thick, f.Shape.Thickness);
				if (thick == float.MaxValue)
				{
					// Nothing solid: just move.
					b.Position += v * dt;
					continue;
				}
				thick = Math.Max(thick, MIN_THICKNESS);
				int n = (int)Math.Ceiling(v.Length() * dt / thick);
				n = Math.Clamp(n, 1, MAX_SUBSTEPS);
				for (int k = 0; k < n; k++)
				{
					b.Position += b.LinearVelocity * (dt / n);
					Resolve(b);
				}
			}
		}

		// Pushes a dynamic body out of the static shapes it overlaps, deepest overlap
		// first, and drops the part of its velocity that points into them.
		void Resolve(Body b)
		{
			for (int pass = 0; pass < RESOLVE_PASSES; pass++)
			{
				float depth = 0f;
				FVector2 normal = FVector2.Zero;
				foreach (Fixture fa in b.FixtureList)
				{
					if (fa.IsSensor)
						continue;
					foreach (Body other in BodyList)
					{
						if (other == b || !other.Enabled || other.BodyType == BodyType.Dynamic)
							continue;
						foreach (Fixture fb in other.FixtureList)
						{
							if (fb.IsSensor || !AABB.TestOverlap(fa.aabb, fb.aabb))
								continue;
							FVector2 n;
							float d;
							if (Geometry.Penetration(fa, fb, out n, out d) && d > depth)
							{
								depth = d;
								normal = n;
							}
						}
					}
				}
				if (depth <= 0f)
					return;
				b.Position += normal * depth;
				FVector2 v = b.LinearVelocity;
				float vn = FVector2.Dot(v, normal);
				if (vn < 0f)
					b.LinearVelocity = v - normal * vn;
			}
		}

		// Calls back for each fixture the segment point1 -> point2 enters. The callback's return
		// clips the ray: -1 ignores this fixture, 0 stops, a fraction shortens the ray to it, 1 goes
		// on at full length. Fixtures are visited in body order, not by distance.
		public void RayCast(RayCastCallback callback, FVector2 point1, FVector2 point2)
		{
			if (callback == null)
				return;
			float max_fraction = 1f;
			FVector2 d = point2 - point1;
			// A snapshot, so the callback may remove bodies.
			Body[] bodies = BodyList.ToArray();
			foreach (Body body in bodies)
			{
				if (!body.Enabled || body.World != this)
					continue;
				for (int i = 0; i < body.FixtureList.Count; i++)
				{
					Fixture f = body.FixtureList[i];
					FVector2 normal;
					float fraction;
					if (!Geometry.RayCast(f, point1, point2, max_fraction, out normal, out fraction))
						continue;
					float value = callback(f, point1 + d * fraction, normal, fraction);
					if (value == 0f)
						return;
					if (value > 0f)
						max_fraction = Math.Min(value, 1f);
				}
			}
		}
	}
}
