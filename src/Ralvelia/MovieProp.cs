using UnityEngine;

namespace Ralvelia
{
	// one sprite of a movie scene (atlas 9), drawn in UI space
	public class MovieProp
	{
		public bool alive;
		public Color color = Color.white;
		public string tex_name = ""; // AtlasIndex9 member name
		public int tex_index;
		public Vector2 pos;
		public Vector2 move; // per frame
		public float scl = 1f;
		public float rot;
		public float grow; // per frame
		public float spin; // per frame
	}
}
