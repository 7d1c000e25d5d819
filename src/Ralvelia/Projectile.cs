using UnityEngine;
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;

namespace Ralvelia
{
	// one shot, laser or missile in flight
	public class Projectile
	{
		const float HIT_RADIUS = 0.6f; // added to a target's size when checking a hit
		const float FADE_TIME = 0.15f; // alpha falls over the last part of its life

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

		public Vector2 velocity; // units a second
		public float damage;
		public float life; // seconds left
		public bool friendly; // hurts enemies (her shots, and enemy shots she knocked away), else hurts her
		public float homing; // turn toward the target, radians a second (0 = straight)
		public bool gravity; // falls (grenades)
		public bool beam; // drawn only: the eye laser, which hits through a ray cast

		Fixture ray_hit; // the nearest fixture HitRay found
		float ray_fraction; // how far along this frame's move it is

		public Projectile(RGame game)
		{
			this.game = game;
		}

		public void Update()
		{
			float dt = RGame.FRAMETIME_ACTUAL;
			life -= dt;
			if (life <= 0f)
			{
				alive = false;
				return;
			}
			if (beam)
			{
				return;
			}
			alpha = Mathf.Clamp01(life / FADE_TIME);

			Steer(dt);
			if (gravity)
			{
				velocity.y += game.phys_world.Gravity.Y * 2f * dt;
			}

			Vector2 next = position + velocity * dt;
			rotation = RGlobal.VectorToAngle2(velocity);

			// characters by distance
			if (friendly)
			{
				for (int i = 0; i < EnemyManager.MAX_ENEMIES; i++)
				{
					Enemy e = game.enemy_manager.enemy[i];
					if (e.alive && (e.position - next).magnitude < e.size + HIT_RADIUS)
					{
						HitEnemy(e, next);
						return;
					}
				}
			}
			else
			{
				Player p = game.player;
				if (p.alive && (p.position - next).magnitude < p.size + HIT_RADIUS)
				{
					Explode(next);
					return;
				}
			}

			// lines, doors and props by a ray cast along this frame's move
			ray_hit = null;
			ray_fraction = 1f;
			game.phys_world.RayCast(HitRay, position.ToFVec(), next.ToFVec());

			if (ray_hit != null)
			{
				Vector2 at = position + (next - position) * ray_fraction;
				PhysicsUserData pud = ray_hit.UserData as PhysicsUserData;
				if (pud != null && type != ProjectileType.ENEMY_MISSILE && type != ProjectileType.PLAYER_MISSILE)
				{
					Prop pr = game.prop_manager.prop[pud.obj_num];
					pr.damage_cold = type == ProjectileType.PLAYER_FREEZE;
					pr.ApplyDamageExplosion(damage, velocity.normalized * ProjectileManager.PUSH, at);
					Fizzle(at);
				}
				else
				{
					Explode(at);
				}
				return;
			}

			position = next;
			glow_offset = position - velocity.normalized * height;

			// gone past the level's borders
			if (position.x < game.lvl_border_left || position.x > game.lvl_border_right || position.y < game.lvl_border_top || position.y > game.lvl_border_bottom)
			{
				alive = false;
			}
		}

		// Update's ray: passes sensors and characters, keeps the nearest line, door or prop
		float HitRay(Fixture f, FVector2 pt, FVector2 n, float fr)
		{
			PhysicsUserData pud = f.UserData as PhysicsUserData;
			if (pud == null ? f.IsSensor : pud.obj_type != 1)
			{
				return -1f;
			}
			if (fr < ray_fraction)
			{
				ray_hit = f;
				ray_fraction = fr;
			}
			return fr;
		}

		// turns toward the nearest enemy (her missiles) or toward her (enemy missiles)
		void Steer(float dt)
		{
			if (homing <= 0f)
			{
				return;
			}
			Vector2 target;
			if (friendly)
			{
				target = game.ClosestEnemyPosition(position, ProjectileManager.HOMING_RANGE);
				if (target == Vector2.zero)
				{
					return;
				}
			}
			else
			{
				if (!game.CanFireAtPlayer())
				{
					return;
				}
				target = game.player.position;
			}
			float speed = velocity.magnitude;
			float a = RGlobal.VectorToAngle2(velocity);
			float want = RGlobal.VectorToAngle2(target - position);
			float turn = want - a;
			if (turn > Mathf.PI) { turn -= RGame.TAU_F; }
			else if (turn < -Mathf.PI) { turn += RGame.TAU_F; }
			a += Mathf.Clamp(turn, -homing * dt, homing * dt);
			velocity = RGlobal.AngleToVector(a) * speed;
		}

		void HitEnemy(Enemy e, Vector2 at)
		{
			switch (type)
			{
				case ProjectileType.PLAYER_LASER:
					e.ApplyDamageExplosion(damage, velocity.normalized * ProjectileManager.PUSH, true);
					Fizzle(at);
					break;
				case ProjectileType.PLAYER_FREEZE:
					e.ApplyDamageExplosion(damage, velocity.normalized * ProjectileManager.PUSH, true);
					e.Freeze();
					Fizzle(at);
					break;
				default:
					Explode(at);
					break;
			}
		}

		// a small hit effect, no blast
		void Fizzle(Vector2 at)
		{
			alive = false;
			game.pm_front.CreateBurst(at, 6, 15f, 0.6f, color1, color4, (int)AtlasIndex1.CIRCLE_GRADIENT2, 3f);
		}

		// missiles blow up: her blasts hurt robots and props, robot shots hurt her and props
		void Explode(Vector2 at)
		{
			alive = false;
			if (friendly)
			{
				game.EnemyExplosion(at, ProjectileManager.BLAST_RANGE, damage, damage * 0.3f, ProjectileManager.PUSH, type == ProjectileType.PLAYER_MISSILE);
				game.PropExplosion(at, ProjectileManager.BLAST_RANGE, damage, ProjectileManager.PUSH);
			}
			else
			{
				game.PlayerExplosion(at, ProjectileManager.BLAST_RANGE, damage, damage * 0.5f, ProjectileManager.PUSH);
				game.PropExplosion(at, ProjectileManager.BLAST_RANGE, damage, ProjectileManager.PUSH);
			}
			game.proj_manager.ExplosionEffect(at, 1f);
		}

		// knocked away by a punch or a dash: flies back and hurts robots
		public void Deflect(Vector2 dir)
		{
			friendly = true;
			homing = 0f;
			gravity = false;
			velocity = dir.normalized * Mathf.Max(velocity.magnitude, ProjectileManager.DEFLECT_SPEED);
			life = Mathf.Max(life, 1f);
		}
	}
}
