using UnityEngine;

namespace Ralvelia
{
	// one girl posed in a movie scene, drawn with DrawAnimFrame
	public class MovieGirl
	{
		public bool alive;
		public bool facing_right;
		public int anim_frame;
		public Vector2 pos;
		public Vector2 move; // per frame
		public float scl = 1f;
		public float rot;
		public float grow; // per frame
		public float spin; // per frame
	}
}
