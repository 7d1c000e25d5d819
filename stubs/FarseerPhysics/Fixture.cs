// Stands in for the physics library's fixture: a shape attached to a body, with the user data
// the game routes hits by.
using System;
using FarseerPhysics.Collision;
using FarseerPhysics.Collision.Shapes;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Dynamics
{
	public class Fixture
	{
		public Body Body { get; private set; }
		public Shape Shape { get; private set; }
		public object UserData { get; set; }

		// Sensors are found by ray casts but neither block nor get blocked.
		public bool IsSensor { get; set; }

		// World-space placement, refreshed whenever the body moves.
		internal FVector2 world_center;
		internal FVector2[] world_verts = new FVector2[0];
		internal AABB aabb;

		public Fixture(Body body, Shape shape, object userData = null)
		{
			Body = body;
			Shape = shape;
			UserData = userData;
			body.FixtureList.Add(this);
			Synchronize();
		}

		internal void Synchronize()
		{
			FVector2 pos = Body.Position;
			world_center = pos;
			CircleShape circle = Shape as CircleShape;
			if (circle != null)
			{
				FVector2 r = new FVector2(circle.Radius, circle.Radius);
				aabb.LowerBound = pos - r;
				aabb.UpperBound = pos + r;
				return;
			}

			EdgeShape edge = Shape as EdgeShape;
			PolygonShape poly = Shape as PolygonShape;
			int n = edge != null ? 2 : poly.Vertices.Count;
			if (world_verts.Length != n)
				world_verts = new FVector2[n];
			for (int i = 0; i < n; i++)
			{
				FVector2 w = pos + (edge != null ? (i == 0 ? edge.Vertex1 : edge.Vertex2) : poly.Vertices[i]);
				world_verts[i] = w;
				if (i == 0)
				{
					aabb.LowerBound = w;
					aabb.UpperBound = w;
				}
				else
				{
					aabb.LowerBound = new FVector2(Math.Min(aabb.LowerBound.X, w.X), Math.Min(aabb.LowerBound.Y, w.Y));
					aabb.UpperBound = new FVector2(Math.Max(aabb.UpperBound.X, w.X), Math.Max(aabb.UpperBound.Y, w.Y));
				}
			}
		}
	}
}
