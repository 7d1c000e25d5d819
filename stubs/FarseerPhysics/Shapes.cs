// Stands in for the physics library's collision shapes (FarseerPhysics.Collision.Shapes).
// Shapes are centred on their body; the body's position and rotation place them in the world.
using System;
using FarseerPhysics.Common;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Collision.Shapes
{
	public abstract class Shape
	{
		// Mass per unit area; mass = density * area.
		public float Density;

		internal abstract float Area { get; }

		// Half the thinnest extent: a step may move the shape this far without skipping an edge.
		internal abstract float Thickness { get; }
	}

	public class CircleShape : Shape
	{
		public float Radius;

		public CircleShape(float radius, float density)
		{
			Radius = radius;
			Density = density;
		}

		internal override float Area
		{
			get { return (float)Math.PI * Radius * Radius; }
		}

		internal override float Thickness
		{
			get { return Radius; }
		}
	}

	// A line segment; has no area, so it adds no mass.
	public class EdgeShape : Shape
	{
		public FVector2 Vertex1;
		public FVector2 Vertex2;

		public EdgeShape(FVector2 start, FVector2 end)
		{
			Vertex1 = start;
			Vertex2 = end;
		}

		internal override float Area
		{
			get { return 0f; }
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

		public PolygonShape(Vertices vertices, float density)
		{
			Vertices = vertices;
			Density = density;
		}

		internal override float Area
		{
			get
			{
				float a = 0f;
				for (int i = 0; i < Vertices.Count; i++)
				{
					FVector2 p = Vertices[i];
					FVector2 q = Vertices[(i + 1) % Vertices.Count];
					a += p.X * q.Y - q.X * p.Y;
				}
				return Math.Abs(a) * 0.5f;
			}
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
