using UnityEngine;

namespace Ralvelia
{
	// one ring arc effect of a RingManager
	public class Ring
	{
		public bool alive;
		public bool flash; // draw with color_flash
		public Vector2 position;
		public float rotation;
		public float radius;
		public float thickness;
		public float pinch;
		public int segments;
		public Color color1;
		public Color color2;
		public Color color_flash;
		public int tex_index;

		public float grow; // radius gained a second
		public float spin; // radians a second
		public float fade; // alpha (and share of the thickness) lost a second
		public float flash_time; // seconds left drawn with color_flash
	}
}
