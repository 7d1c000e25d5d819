using UnityEngine;

namespace Ralvelia
{
	// one sprite particle of a ParticleManager
	public class Particle
	{
		public bool alive;
		public Vector2 position;
		public Vector2 scale;
		public float rotation;
		public Color color; // alpha is the fade
		public int tex_index; // atlas 1
		public bool resize; // shrinks with alpha instead of fading

		public Vector2 velocity; // units a second
		public float spin; // radians a second
		public float fade; // alpha lost a second
	}
}
