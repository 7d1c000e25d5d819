using UnityEngine;

namespace Ralvelia
{
	// the girl the player controls: position, stats, upgrades and draw state
	public class Player
	{
		const float SIZE = 1.25f; // body radius; the feet are this far below position
		const float DRAW_SIZE = 0.5f; // scale of the animation frames
		const float WALK_SPEED = 20f; // units a second
		const float FLY_SPEED = 20f;
		const float WALK_FRAME_TIME = 0.15f; // seconds per step of the walk cycle
		const float SPAWN_FX_DECAY = 2f; // spawn_fx lost per second

		// anim_sets[0] frames (Anims/player)
		const int FRAME_STAND = 0;
		const int FRAME_WALK1 = 1;
		const int FRAME_WALK2 = 2;
		const int FRAME_AIR = 3;

		public RGame game;
		public FarseerPhysics.Dynamics.Body body;
		float anim_timer;

		public bool alive;
		public bool dead;

		public Vector2 position;
		public float rotation;
		public float size;
		public float draw_size;
		public bool facing_right;
		public int anim_frame_out; // index into anim_sets[0].frames

		public PPGirl girl;
		public bool blossom_unlocked;
		public bool bubbles_unlocked;

		public int[] upgrade_level; // indexed by PPGUpgrade, saved as PU0..PU10
		public int[] weapon_level; // indexed by PPGWeapon.ENERGY/LASER/GIRL
		public int weapon_current; // a PPGWeapon firing mode
		public float weapon_flash;

		public bool[] booster_got; // indexed by PPGBooster
		public bool[] booster_active;
		public int booster_max;

		public float hit_points;
		public float hp_max;
		public float power_points;
		public float pp_max;
		public float health_flash;
		public float power_flash;

		public bool invulnerable;
		public bool invisible;
		public bool shield;

		public float charge_beam;
		public Vector2 charge_pos;
		public Vector2 charge_pos2;
		public float spawn_fx;

		// collectibles taken (COLLECTIBLE_BOOSTER, _HEALTH, _POWER)
		public int coll_booster;
		public int coll_health;
		public int coll_power;

		public Color C_trail1;
		public Color C_trail2;

		public string debug_text1 = "";
		public string debug_text2 = "";
		public string debug_text3 = "";

		public Player(RGame game)
		{
			this.game = game;

			upgrade_level = new int[11];
			weapon_level = new int[3];
			booster_got = new bool[5];
			booster_active = new bool[5];

			// the HUD divides by these, so they start non-zero
			hp_max = 100f;
			pp_max = 100f;
			hit_points = hp_max;
			power_points = pp_max;
			booster_max = 1;
			size = SIZE;
			draw_size = DRAW_SIZE;
		}

		// placed at the start of a game, a load or a continue: at the room's save console if it has
		// one, else at pos. A new game (not from_save) starts her fresh. b: show the spawn effect.
		public void Create(Vector2 pos, bool b, bool from_save)
		{
			if (!from_save)
			{
				girl = PPGirl.BUTTERCUP;
				blossom_unlocked = false;
				bubbles_unlocked = false;
				for (int i = 0; i < upgrade_level.Length; i++) { upgrade_level[i] = 0; }
				for (int i = 0; i < weapon_level.Length; i++) { weapon_level[i] = 0; }
				weapon_current = 0;
				for (int i = 0; i < booster_got.Length; i++)
				{
					booster_got[i] = false;
					booster_active[i] = false;
				}
				booster_max = 1;
				coll_booster = 0;
				coll_health = 0;
				coll_power = 0;
				hp_max = 100f;
				pp_max = 100f;
			}

			Item console = game.item_manager.GetItemByType(ItemType.CONSOLE);
			position = console != null ? console.position : pos;
			facing_right = true;
			hit_points = hp_max;
			power_points = pp_max;
			spawn_fx = b ? 1f : 0f;
			Spawn();
		}

		// placed at pos after coming through a door, keeping her stats
		public void DoorSpawn(Vector2 pos, bool face_right)
		{
			position = pos;
			facing_right = face_right;
			Spawn();
		}

		// a new body at position (ClearLevel empties the physics world)
		void Spawn()
		{
			alive = true;
			dead = false;
			rotation = 0f;
			anim_timer = 0f;
			anim_frame_out = FRAME_STAND;

			PhysicsUserData pud = new PhysicsUserData();
			pud.obj_type = 4;
			pud.obj_num = 0;
			body = FarseerPhysics.Factories.BodyFactory.CreateCircle(game.phys_world, size, 1f, position.ToFVec(), pud);
			body.BodyType = FarseerPhysics.Dynamics.BodyType.Dynamic;
			SetGirlFrames();
		}

		// after the physics step: moves with the controller, walking under gravity or flying
		public void Update()
		{
			position = new Vector2(body.Position.X, body.Position.Y);
			spawn_fx = Mathf.Max(0f, spawn_fx - SPAWN_FX_DECAY * RGame.FRAMETIME_ACTUAL);

			Vector2 move = game.controller.stick_move;
			Microsoft.Xna.Framework.FVector2 v = body.LinearVelocity;
			v.X = move.x * WALK_SPEED;
			body.IgnoreGravity = CanFly();
			if (CanFly())
			{
				v.Y = move.y * FLY_SPEED;
				// no higher than the sky
				if (game.line_manager.has_sky && position.y - size < game.line_manager.sky_y && v.Y < 0f)
				{
					v.Y = 0f;
				}
			}
			body.LinearVelocity = v;

			if (move.x > 0f) { facing_right = true; }
			else if (move.x < 0f) { facing_right = false; }

			// standing, walking or in the air
			if (!OnGround())
			{
				anim_frame_out = FRAME_AIR;
			}
			else if (move.x != 0f)
			{
				anim_timer += RGame.FRAMETIME_ACTUAL;
				anim_frame_out = ((int)(anim_timer / WALK_FRAME_TIME)) % 2 == 0 ? FRAME_WALK1 : FRAME_WALK2;
			}
			else
			{
				anim_timer = 0f;
				anim_frame_out = FRAME_STAND;
			}
			SetGirlFrames();
		}

		// something solid just below her feet
		bool OnGround()
		{
			bool hit = false;
			Microsoft.Xna.Framework.FVector2 p1 = body.Position;
			Microsoft.Xna.Framework.FVector2 p2 = p1 + new Microsoft.Xna.Framework.FVector2(0f, size + 0.1f);
			game.phys_world.RayCast((f, p, n, fr) =>
			{
				if (f.IsSensor) { return -1f; }
				hit = true;
				return 0f;
			}, p1, p2);
			return hit;
		}

		// anim_sets[0] draws this girl's frames (movies leave another girl's there)
		void SetGirlFrames()
		{
			AnimSet a = game.anim_sets[0];
			switch (girl)
			{
				case PPGirl.BLOSSOM: a.frames = game.opt_classic ? a.frames_blossom_classic : a.frames_blossom; break;
				case PPGirl.BUBBLES: a.frames = game.opt_classic ? a.frames_bubbles_classic : a.frames_bubbles; break;
				case PPGirl.BUTTERCUP: a.frames = game.opt_classic ? a.frames_buttercup_classic : a.frames_buttercup; break;
			}
		}

		public bool CanFly()
		{
			return upgrade_level[PPGUpgrade.ABILITY_FLY] > 0;
		}

		public void ApplyDamageExplosion(float dmg, Vector2 push)
		{
		}

		public void ApplyDamageLaser(Vector2 pos)
		{
		}

		public int BoosterCollected()
		{
			return coll_booster;
		}

		public int HealthCollected()
		{
			return coll_health;
		}

		public int PowerCollected()
		{
			return coll_power;
		}

		// number of boosters switched on
		public int BoostersActive()
		{
			int n = 0;
			for (int i = 0; i < booster_active.Length; i++)
			{
				if (booster_active[i])
				{
					n++;
				}
			}
			return n;
		}
	}
}
