// Stands in for the physics library's vertex list (FarseerPhysics.Common.Vertices).
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Common
{
	// The corners of a convex polygon, in body-local coordinates.
	public class Vertices : List<FVector2>
	{
		public Vertices()
		{
		}
	}
}
