using UnityEngine;

namespace Ralvelia
{
	// pool of sprite particles (one behind and one in front of the play layer)
	public class ParticleManager
	{
		public int MAX_PARTICLES; // pool size given by RGame (500)

		public RGame game;
		public Particle[] particle;

		public ParticleManager(RGame game, int max)
		{
			this.game = game;
			MAX_PARTICLES = max;
			particle = new Particle[max];
			for (int i = 0; i < max; i++)
			{
				particle[i] = new Particle();
			}
		}

		public void UpdateSparkle()
		{
		}

		public void DestroyAll()
		{
			for (int i = 0; i < MAX_PARTICLES; i++)
			{
				particle[i].alive = false;
			}
		}
	}
}
