using UnityEngine;

namespace Ralvelia
{
	// pool of the room's enemies
	public class EnemyManager
	{
		public const int MAX_ENEMIES = 64;

		public RGame game;
		public Enemy[] enemy;

		public EnemyManager(RGame game)
		{
			this.game = game;
			enemy = new Enemy[MAX_ENEMIES];
			for (int i = 0; i < MAX_ENEMIES; i++)
			{
				enemy[i] = new Enemy(game);
			}
		}

		// takes the first free slot; returns its index, or -1 if the pool is full.
		public int CreateEnemy(Vector2 pos, EnemyType t, int variant, bool spawn_effect)
		{
			for (int i = 0; i < MAX_ENEMIES; i++)
			{
				if (enemy[i].alive)
				{
					continue;
				}

				Enemy e = enemy[i];
				e.type = t;
				e.variant = variant;
				e.position = pos;
				e.rotation = 0f;
				e.size = 0f;
				e.room_id = -1;
				for (int p = 0; p < Enemy.NUM_PARTS; p++)
				{
					e.parts[p].used = false;
				}
				e.face_variant = 0;
				e.thrown = false;
				e.damage_flash = 0f;
				e.damage_cold = false;
				e.spawn_fx = 0f;
				e.invulnerable = false;
				e.boss = 0;
				e.stage = 0;
				e.b_mojo = false;
				e.b_ratio = 0f;
				e.b_offset = 0f;
				e.rot_body = 0f;
				e.b_tex = 0;
				e.turret = false;
				e.rot_fire = 0f;
				e.debug_text1 = "";
				e.debug_text2 = "";
				e.debug_text3 = "";

				e.alive = true;
				e.Create(i, spawn_effect);
				return i;
			}
			return -1;
		}

		// a cleared room comes back with fewer robots: drops that share of them (bosses stay), spread
		// over the room's list
		public void RemoveSome(float fraction)
		{
			float share = 0f;
			for (int i = 0; i < MAX_ENEMIES; i++)
			{
				if (!enemy[i].alive || enemy[i].boss > 0)
				{
					continue;
				}
				share += fraction;
				if (share >= 1f)
				{
					share -= 1f;
					enemy[i].Remove();
				}
			}
		}

		public void Update()
		{
			for (int i = 0; i < MAX_ENEMIES; i++)
			{
				if (enemy[i].alive)
				{
					enemy[i].Update();
				}
			}
		}

		// after each kill: the room's last robot clears it, and opens a locked room
		public void EnemyKilled()
		{
			for (int i = 0; i < MAX_ENEMIES; i++)
			{
				if (enemy[i].alive)
				{
					return;
				}
			}
			game.MaybeDropCollectible();
			if (game.room_locked)
			{
				game.UnlockRoom();
			}
		}

		public void DestroyAll()
		{
			for (int i = 0; i < MAX_ENEMIES; i++)
			{
				if (enemy[i].alive)
				{
					enemy[i].Remove();
				}
			}
		}
	}
}
