using UnityEngine;

namespace Ralvelia
{
	// one shot, laser or missile in flight
	public class Projectile
	{
		public RGame game;

		public bool alive;
		public ProjectileType type;
		public Vector2 position;
		public float rotation;
		public float width;
		public float height;
		public float alpha;
		public Color color1;
		public Color color2;
		public Color color3;
		public Color color4;
		public int tex_index; // -1 = layer off
		public int tex_index2; // -1 = layer off
		public Vector2 t2_scale; // size of the second layer relative to width/height
		public Vector2 glow_offset; // where missile exhaust glows are drawn

		public Projectile(RGame game)
		{
			this.game = game;
		}
	}
}
