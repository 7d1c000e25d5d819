using UnityEngine;

namespace Ralvelia
{
	// one collision line of the level, p1 to p2 in room coordinates
	public class Line
	{
		public RGame game;

		public bool alive;
		public Vector2 p1;
		public Vector2 p2;

		public Line(RGame game)
		{
			this.game = game;
		}

		// adds a static edge p1 -> p2 to the physics world
		public void CreateBody()
		{
			FarseerPhysics.Factories.BodyFactory.CreateEdge(game.phys_world,
				new Microsoft.Xna.Framework.FVector2(p1.x, p1.y),
				new Microsoft.Xna.Framework.FVector2(p2.x, p2.y));
		}
	}
}
