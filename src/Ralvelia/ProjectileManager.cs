using UnityEngine;

namespace Ralvelia
{
	// pool of projectiles
	public class ProjectileManager
	{
		public const int MAX_PROJS = 128;

		public const float PUSH = 20f; // push given by a hit or a blast
		public const float BLAST_RANGE = 5f; // missiles and grenades
		public const float HOMING_RANGE = 40f; // her missiles look this far for a robot
		public const float DEFLECT_SPEED = 40f; // a knocked-away shot flies at least this fast
		const float LIFE = 3f; // seconds a shot flies

		public RGame game;
		public Projectile[] proj;

		public ProjectileManager(RGame game)
		{
			this.game = game;
			proj = new Projectile[MAX_PROJS];
			for (int i = 0; i < MAX_PROJS; i++)
			{
				proj[i] = new Projectile(game);
			}
		}

		// a shot of type t from pos moving at vel; the look comes from the type. Returns its index, or
		// -1 if the pool is full
		public int CreateProj(ProjectileType t, Vector2 pos, Vector2 vel, float damage)
		{
			for (int i = 0; i < MAX_PROJS; i++)
			{
				if (proj[i].alive)
				{
					continue;
				}
				Projectile p = proj[i];
				p.type = t;
				p.position = pos;
				p.velocity = vel;
				p.rotation = RGlobal.VectorToAngle2(vel);
				p.damage = damage;
				p.life = LIFE;
				p.alpha = 1f;
				p.homing = 0f;
				p.gravity = false;
				p.beam = false;
				p.friendly = t != ProjectileType.ENEMY_MISSILE;
				p.t2_scale = Vector2.one;
				p.glow_offset = pos;
				switch (t)
				{
					case ProjectileType.PLAYER_LASER: // energy blast
						p.width = 0.6f;
						p.height = 1.4f;
						p.color1 = game.C_laser1; p.color2 = game.C_laser2; p.color3 = game.C_laser3; p.color4 = game.C_laser4;
						p.tex_index = (int)AtlasIndex1.FX_BALL1;
						p.tex_index2 = (int)AtlasIndex1.CIRCLE_GRADIENT2;
						p.t2_scale = new Vector2(1.6f, 1.3f);
						break;
					case ProjectileType.PLAYER_FREEZE:
						p.width = 0.8f;
						p.height = 0.8f;
						p.color1 = game.C_ice1; p.color2 = game.C_ice2; p.color3 = game.C_ice3; p.color4 = game.C_ice4;
						p.tex_index = (int)AtlasIndex1.FX_STAR1;
						p.tex_index2 = (int)AtlasIndex1.CIRCLE_GRADIENT2;
						p.t2_scale = new Vector2(2f, 2f);
						break;
					case ProjectileType.PLAYER_MISSILE: // fireball
						p.width = 0.9f;
						p.height = 0.9f;
						p.color1 = game.C_fire0; p.color2 = game.C_fire1; p.color3 = game.C_fire2; p.color4 = game.C_fire3;
						p.tex_index = (int)AtlasIndex1.FX_BALL2;
						p.tex_index2 = (int)AtlasIndex1.CIRCLE_GRADIENT2;
						p.t2_scale = new Vector2(1.8f, 1.8f);
						break;
					case ProjectileType.ENEMY_MISSILE:
						p.width = 0.7f;
						p.height = 1.2f;
						p.color1 = game.C_bad1; p.color2 = game.C_bad2; p.color3 = game.C_bad3; p.color4 = game.C_bad4;
						p.tex_index = game.opt_classic ? (int)AtlasIndex1.CLASSIC_PROJ_MISSILE1 : (int)AtlasIndex1.PROJ_MISSILE1;
						p.tex_index2 = -1;
						break;
				}
				p.alive = true;
				return i;
			}
			return -1;
		}

		// a robot's grenade: lobbed, falls, blows up where it lands
		public int CreateGrenade(Vector2 pos, Vector2 vel, float damage)
		{
			int n = CreateProj(ProjectileType.ENEMY_MISSILE, pos, vel, damage);
			if (n > -1)
			{
				proj[n].gravity = true;
				proj[n].width = proj[n].height = 0.9f;
				proj[n].tex_index = game.opt_classic ? (int)AtlasIndex1.CLASSIC_PROJ_GRENADE1 : (int)AtlasIndex1.PROJ_GRENADE1;
			}
			return n;
		}

		// the eye laser's look for one frame, from p1 to p2 (its hits come from the ray cast)
		public int CreateBeam(Vector2 p1, Vector2 p2, float width)
		{
			Vector2 d = p2 - p1;
			int n = CreateProj(ProjectileType.PLAYER_LASER, (p1 + p2) * 0.5f, d, 0f);
			if (n > -1)
			{
				Projectile p = proj[n];
				p.beam = true;
				p.life = RGame.FRAMETIME_ACTUAL * 0.5f; // drawn this frame, gone at the next update
				p.width = width;
				p.height = d.magnitude * 0.5f;
				p.tex_index = (int)AtlasIndex1.FX_BEAM1;
				p.tex_index2 = (int)AtlasIndex1.FX_BEAM2;
				p.t2_scale = new Vector2(2f, 1f);
			}
			return n;
		}

		// enemy shots (or only grenades) within range of pos fly off along dir (punches, the dash
		// shield); returns how many
		public int DeflectNear(Vector2 pos, float range, Vector2 dir, bool grenades_only)
		{
			int n = 0;
			for (int i = 0; i < MAX_PROJS; i++)
			{
				Projectile p = proj[i];
				if (p.alive && !p.friendly && (p.gravity || !grenades_only) && (p.position - pos).magnitude < range)
				{
					p.Deflect(dir.sqrMagnitude > 0f ? dir : -p.velocity);
					n++;
				}
			}
			return n;
		}

		// flash, fire, smoke and a ring
		public void ExplosionEffect(Vector2 pos, float size)
		{
			game.pm_front.CreateBurst(pos, 14, 25f * size, 1.5f * size, game.C_fire0, game.C_fire3, (int)AtlasIndex1.CIRCLE_GRADIENT2, 1.5f, true);
			game.pm_back.CreateBurst(pos, 8, 10f * size, 2.5f * size, game.C_gray3, game.C_gray6, (int)AtlasIndex1.CIRCLE_GRADIENT1, 1f);
			game.pm_ring.CreateRing(pos, 0f, 1.5f * size, 1.2f * size, 0f, RingManager.FULL_RING, 30f * size, 3f, game.C_fire1, game.C_fire3, game.C_white, (int)AtlasIndex1.RING_GRADIENT);
			game.Overbrighten(0.15f * size);
			game.game_camera.shake = RGlobal.RandomUnitVector() * 0.5f * size;
		}

		public void Update()
		{
			for (int i = 0; i < MAX_PROJS; i++)
			{
				if (proj[i].alive)
				{
					proj[i].Update();
				}
			}
		}

		public void DestroyAll()
		{
			for (int i = 0; i < MAX_PROJS; i++)
			{
				proj[i].alive = false;
			}
		}
	}
}
