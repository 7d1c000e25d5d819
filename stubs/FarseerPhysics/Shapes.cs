// Stands in for the physics library's collision shapes (FarseerPhysics.Collision.Shapes).
// Shapes are centred on their body; the body's position places them in the world.
using System;
using FarseerPhysics.Common;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Collision.Shapes
{
	public abstract class Shape
	{
		// Half the thinnest extent: a step may move the shape this far without skipping an edge.
		internal abstract float Thickness { get; }
	}

	public class CircleShape : Shape
	{
		public float Radius;

		public CircleShape(float radius)
		{
			Radius = radius;
		}

		internal override float Thickness
		{
			get { return Radius; }
		}
	}

	// A line segment.
	public class EdgeShape : Shape
	{
		public FVector2 Vertex1;
		public FVector2 Vertex2;

		public EdgeShape(FVector2 start, FVector2 end)
		{
			Vertex1 = start;
			Vertex2 = end;
		}

		internal override float Thickness
		{
			get { return 0f; }
		}
	}

	// A convex polygon (boxes are four-cornered polygons).
	public class PolygonShape : Shape
	{
		public Vertices Vertices;

		public PolygonShape(Vertices vertices)
		{
			Vertices = vertices;
		}

		internal override float Thickness
		{
			get
			{
				// Smallest distance from the centre to a side.
				float t = float.MaxValue;
				for (int i = 0; i < Vertices.Count; i++)
				{
					FVector2 p = Vertices[i];
					FVector2 e = Vertices[(i + 1) % Vertices.Count] - p;
					float len = e.Length();
					if (len > 0f)
						t = Math.Min(t, Math.Abs(p.X * e.Y - p.Y * e.X) / len);
				}
				return t == float.MaxValue ? 0f : t;
			}
		}
	}
}
