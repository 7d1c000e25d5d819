using UnityEngine;

namespace Ralvelia
{
	// pool of ring arc effects
	public class RingManager
	{
		public const int FULL_RING = 32; // segments of ARC_SEGMENT that close a ring
		const float FLASH_TIME = 0.05f; // a new ring starts in color_flash

		public int MAX_RINGS; // pool size given by RGame (50)

		public Ring[] ring;

		public RingManager(RGame game, int max)
		{
			MAX_RINGS = max;
			ring = new Ring[max];
			for (int i = 0; i < max; i++)
			{
				ring[i] = new Ring();
			}
		}

		// an arc of segments (FULL_RING = a whole ring) from rotation on, growing and fading;
		// returns its index, or -1 if the pool is full
		public int CreateRing(Vector2 pos, float rotation, float radius, float thickness, float pinch, int segments, float grow, float fade, Color c1, Color c2, Color c_flash, int tex)
		{
			for (int i = 0; i < MAX_RINGS; i++)
			{
				if (ring[i].alive)
				{
					continue;
				}
				Ring r = ring[i];
				r.position = pos;
				r.rotation = rotation;
				r.radius = radius;
				r.thickness = thickness;
				r.pinch = pinch;
				r.segments = segments;
				r.grow = grow;
				r.spin = 0f;
				r.fade = fade;
				r.color1 = c1;
				r.color2 = c2;
				r.color_flash = c_flash;
				r.tex_index = tex;
				r.flash_time = FLASH_TIME;
				r.flash = true;
				r.alive = true;
				return i;
			}
			return -1;
		}

		// rings grow, turn, thin out and fade; they die once faded out
		public void Update()
		{
			float dt = RGame.FRAMETIME_ACTUAL;
			for (int i = 0; i < MAX_RINGS; i++)
			{
				Ring r = ring[i];
				if (!r.alive)
				{
					continue;
				}
				r.flash_time -= dt;
				r.flash = r.flash_time > 0f;
				r.radius += r.grow * dt;
				r.rotation += r.spin * dt;
				float a = r.color1.a;
				r.color1.a = Mathf.Max(0f, r.color1.a - r.fade * dt);
				r.color2.a = Mathf.Max(0f, r.color2.a - r.fade * dt);
				r.color_flash.a = Mathf.Max(0f, r.color_flash.a - r.fade * dt);
				if (a > 0f)
				{
					r.thickness *= r.color1.a / a;
				}
				if (r.color1.a <= 0f && r.color2.a <= 0f)
				{
					r.alive = false;
				}
			}
		}

		public void DestroyAll()
		{
			for (int i = 0; i < MAX_RINGS; i++)
			{
				ring[i].alive = false;
			}
		}
	}
}
