using UnityEngine;

namespace Ralvelia
{
	// pool of sprite particles (one behind and one in front of the play layer)
	public class ParticleManager
	{
		const float DRAG = 2f; // share of the speed lost a second

		public int MAX_PARTICLES; // pool size given by RGame (500)

		public Particle[] particle;

		public ParticleManager(RGame game, int max)
		{
			MAX_PARTICLES = max;
			particle = new Particle[max];
			for (int i = 0; i < max; i++)
			{
				particle[i] = new Particle();
			}
		}

		// a particle at pos moving at vel, losing fade alpha a second; returns its index, or -1 if the pool is full
		public int CreateParticle(Vector2 pos, Vector2 vel, Vector2 scale, float rotation, Color c, int tex, float fade, bool resize = false)
		{
			for (int i = 0; i < MAX_PARTICLES; i++)
			{
				if (particle[i].alive)
				{
					continue;
				}
				Particle p = particle[i];
				p.position = pos;
				p.velocity = vel;
				p.scale = scale;
				p.rotation = rotation;
				p.spin = Random.Range(-3f, 3f);
				p.color = c;
				p.tex_index = tex;
				p.fade = fade;
				p.resize = resize;
				p.alive = true;
				return i;
			}
			return -1;
		}

		// n particles flying out from pos in random directions, coloured between c1 and c2;
		// the graphics option scales the count (0 = none)
		public void CreateBurst(Vector2 pos, int n, float speed, float size, Color c1, Color c2, int tex, float fade, bool resize = false)
		{
			n = n * UnityManager.IPARTICLE / 2;
			for (int i = 0; i < n; i++)
			{
				float s = size * Random.Range(0.5f, 1f);
				CreateParticle(pos, RGlobal.RandomUnitVector() * speed * Random.Range(0.3f, 1f), new Vector2(s, s), Random.Range(0f, RGame.TAU_F), Color.Lerp(c1, c2, Random.Range(0f, 1f)), tex, fade * Random.Range(0.8f, 1.25f), resize);
			}
		}

		// particles move, slow down, spin and fade; they die once faded out
		public void UpdateSparkle()
		{
			float dt = RGame.FRAMETIME_ACTUAL;
			for (int i = 0; i < MAX_PARTICLES; i++)
			{
				Particle p = particle[i];
				if (!p.alive)
				{
					continue;
				}
				p.position += p.velocity * dt;
				p.velocity *= Mathf.Max(0f, 1f - DRAG * dt);
				p.rotation += p.spin * dt;
				p.color.a -= p.fade * dt;
				if (p.color.a <= 0f)
				{
					p.alive = false;
				}
			}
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
