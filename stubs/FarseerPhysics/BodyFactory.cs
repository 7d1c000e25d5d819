// Stands in for the physics library's body factory. Every body starts Static; the caller sets
// BodyType. The user data goes on both the body and its fixture. Bodies have no mass here, so
// density is not used.
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Factories
{
	public static class BodyFactory
	{
		// A body at the origin holding the segment start -> end (world coordinates).
		public static Body CreateEdge(World world, FVector2 start, FVector2 end, object userData = null)
		{
			Body body = new Body(world, userData);
			new Fixture(body, new EdgeShape(start, end), userData);
			return body;
		}

		public static Body CreateCircle(World world, float radius, float density, FVector2 position, object userData = null)
		{
			Body body = new Body(world, userData);
			body.Position = position;
			new Fixture(body, new CircleShape(radius), userData);
			return body;
		}

		// A width x height box centred on position.
		public static Body CreateRectangle(World world, float width, float height, float density, FVector2 position, object userData = null)
		{
			Body body = new Body(world, userData);
			body.Position = position;
			float hw = width * 0.5f;
			float hh = height * 0.5f;
			Vertices box = new Vertices();
			box.Add(new FVector2(-hw, -hh));
			box.Add(new FVector2(hw, -hh));
			box.Add(new FVector2(hw, hh));
			box.Add(new FVector2(-hw, hh));
			new Fixture(body, new PolygonShape(box), userData);
			return body;
		}
	}
}
