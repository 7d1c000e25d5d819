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
		const float HP_BASE = 100f; // hp_max and pp_max before the pieces raise them
		const float FLIGHT_BOOST = 1.5f; // FASTER_FLIGHT booster: flying speed times this

		// anim_sets[0] frames (Anims/player)
		const int FRAME_STAND = 0;
		const int FRAME_WALK1 = 1;
		const int FRAME_WALK2 = 2;
		const int FRAME_AIR = 3;

		// combat (UpdateCombat)
		const float FLASH_DECAY = 2f; // health_flash and power_flash lost a second
		const float WEAPON_FLASH = 3f; // weapon_flash on a switch; the HUD names the weapon while it lasts
		const float POWER_REGEN = 4f; // power back a second
		const float PUNCH_REACH = 4f;
		const float PUNCH_HEIGHT = 1.5f;
		const float PUNCH_DMG = 10f;
		const float PUNCH_PUSH = 25f;
		const float PUNCH_TIME = 0.25f; // between punches
		const float CHARGE_DELAY = 0.2f; // held this long before charging starts
		const float CHARGE_TIME = 0.6f; // to full charge
		const float CHARGE_FULL = 1.5f; // charge_beam at full charge (the glow's size)
		const float CHARGED_MULT = 2.5f; // a charged punch's damage
		const float DASH_SPEED = 60f;
		const float DASH_TIME = 0.2f;
		const float DASH_COOLDOWN = 0.5f;
		const float KNOCK_TIME = 0.25f; // a hit moves her this long
		const float SHOT_SPEED = 60f;
		const float WEAPON_DMG = 15f;
		const float WAVE_RANGE = 12f;
		const float LASER_RANGE = 50f;
		const float LASER_TIME = 0.6f;
		const float LASER_HIT = 30f; // a laser touching her, × d_laser_damage
		const float LASER_PUSH = 25f;

		public RGame game;
		public FarseerPhysics.Dynamics.Body body;
		float anim_timer;
		float punch_timer, hold_time, dash_timer, dash_cooldown, knock_timer, invuln_timer, laser_timer;
		int hold_side; // fire button held: -1 left, 1 right, 0 none
		Vector2 dash_vel, knock_vel;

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
			hp_max = HP_BASE;
			pp_max = HP_BASE;
			hit_points = hp_max;
			power_points = pp_max;
			booster_max = 1;
			size = SIZE;
			draw_size = DRAW_SIZE;
		}

		// placed at the start of a game, a load or a continue: at the room's save console if it has
		// one, else at pos. A new game (not from_save) starts her fresh.
		public void Create(Vector2 pos, bool spawn_effect, bool from_save)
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
				hp_max = HP_BASE;
				pp_max = HP_BASE;
			}
			SetMaxima();

			Item console = game.item_manager.GetItemByType(ItemType.CONSOLE);
			position = console != null ? console.position : pos;
			facing_right = true;
			hit_points = hp_max;
			power_points = pp_max;
			spawn_fx = spawn_effect ? 1f : 0f;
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
			ResetCombat();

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
				if (booster_active[(int)PPGBooster.FASTER_FLIGHT])
				{
					v.X *= FLIGHT_BOOST;
					v.Y *= FLIGHT_BOOST;
				}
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
			UpdateCombat();
		}

		bool ground_hit; // GroundRay met something solid

		// something solid just below her feet
		bool OnGround()
		{
			ground_hit = false;
			Microsoft.Xna.Framework.FVector2 p1 = body.Position;
			Microsoft.Xna.Framework.FVector2 p2 = p1 + new Microsoft.Xna.Framework.FVector2(0f, size + 0.1f);
			game.phys_world.RayCast(GroundRay, p1, p2);
			return ground_hit;
		}

		// OnGround's ray: passes sensors, stops at anything else
		float GroundRay(FarseerPhysics.Dynamics.Fixture f, Microsoft.Xna.Framework.FVector2 p, Microsoft.Xna.Framework.FVector2 n, float fr)
		{
			if (f.IsSensor) { return -1f; }
			ground_hit = true;
			return 0f;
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

		// each level of RESTORE_HP / RESTORE_POWER (4 pieces) adds a quarter, as the HUD's bars grow
		public void SetMaxima()
		{
			hp_max = HP_BASE * (upgrade_level[PPGUpgrade.RESTORE_HP] + 4) * 0.25f;
			pp_max = HP_BASE * (upgrade_level[PPGUpgrade.RESTORE_POWER] + 4) * 0.25f;
		}

		public bool CanFly()
		{
			return upgrade_level[PPGUpgrade.ABILITY_FLY] > 0;
		}

		// combat: after moving, once a frame while alive
		void UpdateCombat()
		{
			float dt = RGame.FRAMETIME_ACTUAL;
			health_flash = Mathf.Max(0f, health_flash - FLASH_DECAY * dt);
			power_flash = Mathf.Max(0f, power_flash - FLASH_DECAY * dt);
			weapon_flash = Mathf.Max(0f, weapon_flash - dt);
			punch_timer -= dt;
			dash_cooldown -= dt;
			invuln_timer -= dt;
			invulnerable = invuln_timer > 0f;

			// power comes back slowly, faster with the recharge booster
			if (power_points < pp_max)
			{
				power_points = Mathf.Min(pp_max, power_points + POWER_REGEN * (booster_active[(int)PPGBooster.POWER_RECHARGE] ? 2f : 1f) * dt);
			}

			// her glow colours, her hands and eyes
			switch (girl)
			{
				case PPGirl.BLOSSOM: C_trail1 = game.C_laser1; C_trail2 = game.C_laser3; break;
				case PPGirl.BUBBLES: C_trail1 = game.C_ice1; C_trail2 = game.C_ice3; break;
				default: C_trail1 = game.C_wave1; C_trail2 = game.C_wave3; break;
			}
			float f = facing_right ? 1f : -1f;
			if (weapon_current == PPGWeapon.EYE_LASER && WeaponOwned())
			{
				charge_pos = position + new Vector2(f * 0.2f, -0.9f);
				charge_pos2 = position + new Vector2(f * 0.7f, -0.9f);
			}
			else
			{
				charge_pos = charge_pos2 = position + new Vector2(f * 1.4f, -0.3f);
			}

			Controller c = game.controller;
			if (c.button_girl_next == 1)
			{
				SwitchGirl(1);
			}
			else if (c.button_girl_prev == 1)
			{
				SwitchGirl(-1);
			}
			if (c.button_weapon == 1)
			{
				NextWeapon();
			}
			if (c.button_dash == 1 && upgrade_level[PPGUpgrade.ABILITY_DASH] > 0 && dash_cooldown <= 0f)
			{
				Dash();
			}
			UpdateFire(c.button_fire_left, c.button_fire_right, dt);
			if (laser_timer > 0f)
			{
				UpdateLaser(dt);
			}

			// a dash or a hit moves her instead of the controls
			shield = false;
			if (dash_timer > 0f)
			{
				dash_timer -= dt;
				body.LinearVelocity = dash_vel.ToFVec();
				shield = upgrade_level[PPGUpgrade.ABILITY_DASH_DEFLECT] > 0;
				if (shield)
				{
					game.proj_manager.DeflectNear(position, size + 2f, dash_vel, false);
				}
			}
			else if (knock_timer > 0f)
			{
				knock_timer -= dt;
				Microsoft.Xna.Framework.FVector2 v = body.LinearVelocity;
				v.X = knock_vel.x;
				if (CanFly())
				{
					v.Y = knock_vel.y;
				}
				body.LinearVelocity = v;
			}
		}

		// back to a calm state: a new body, after a door, a load or a continue
		void ResetCombat()
		{
			invulnerable = false;
			invuln_timer = 0f;
			shield = false;
			charge_beam = 0f;
			hold_side = 0;
			hold_time = 0f;
			punch_timer = 0f;
			dash_timer = 0f;
			dash_cooldown = 0f;
			knock_timer = 0f;
			laser_timer = 0f;
			health_flash = 0f;
			power_flash = 0f;
			game.death_filter = 0f;
		}

		// a press punches to that side; held, it charges (with ABILITY_CHARGE or a weapon); let go
		// fully charged, it fires her weapon, or lands a charged punch
		void UpdateFire(int left, int right, float dt)
		{
			if (left == 1 || right == 1)
			{
				hold_side = right == 1 ? 1 : -1;
				hold_time = 0f;
				charge_beam = 0f;
				facing_right = hold_side > 0;
				Punch(1f);
				return;
			}
			if (hold_side == 0)
			{
				return;
			}
			if ((hold_side > 0 ? right : left) == 2)
			{
				hold_time += dt;
				if (CanCharge() && hold_time > CHARGE_DELAY)
				{
					float rate = booster_active[(int)PPGBooster.CHARGE_BOOST] ? 1.5f : 1f;
					charge_beam = Mathf.Min(CHARGE_FULL, charge_beam + CHARGE_FULL / CHARGE_TIME * rate * dt);
				}
				return;
			}
			facing_right = hold_side > 0;
			if (charge_beam >= CHARGE_FULL)
			{
				if (WeaponOwned() && power_points >= WeaponCost())
				{
					FireWeapon();
				}
				else if (upgrade_level[PPGUpgrade.ABILITY_CHARGE] > 0)
				{
					punch_timer = 0f;
					if (Punch(CHARGED_MULT))
					{
						game.achieve_manager.AchieveAdd((int)AchieveType.VAR_CHARGED);
					}
				}
			}
			charge_beam = 0f;
			hold_side = 0;
		}

		bool CanCharge()
		{
			return upgrade_level[PPGUpgrade.ABILITY_CHARGE] > 0 || WeaponOwned();
		}

		// hits robots, props and (knocks away) shots in front of her; true if something was hit
		bool Punch(float mult)
		{
			if (upgrade_level[PPGUpgrade.ABILITY_PUNCH] <= 0 || punch_timer > 0f)
			{
				return false;
			}
			punch_timer = PUNCH_TIME;
			float f = facing_right ? 1f : -1f;
			Vector2 dir = new Vector2(f, 0f);
			float reach = PUNCH_REACH * (mult > 1f ? 1.5f : 1f);
			float dmg = PUNCH_DMG * mult * (upgrade_level[PPGUpgrade.ABILITY_PUNCH] > 1 ? 1.5f : 1f) * (booster_active[(int)PPGBooster.ATTACK_BOOST] ? 1.5f : 1f);
			bool hit = false;

			for (int i = 0; i < EnemyManager.MAX_ENEMIES; i++)
			{
				Enemy e = game.enemy_manager.enemy[i];
				if (e.alive && InReach(e.position, e.size, e.size, f, reach))
				{
					e.ApplyDamageExplosion(dmg, dir * PUNCH_PUSH, false);
					if (e.alive && e.boss == 0 && upgrade_level[PPGUpgrade.ABILITY_BASH] > 0)
					{
						e.Throw(dir);
					}
					hit = true;
				}
			}
			for (int i = 0; i < PropManager.MAX_PROPS; i++)
			{
				Prop p = game.prop_manager.prop[i];
				if (p.alive && !p.gone && InReach(p.position, p.size, p.size_tall, f, reach))
				{
					p.ApplyDamageExplosion(dmg, dir * PUNCH_PUSH, position + dir * reach);
					hit = true;
				}
			}
			// grenades always fly back; every shot with the punch shield
			if (game.proj_manager.DeflectNear(position + dir * (reach * 0.5f), reach, dir, upgrade_level[PPGUpgrade.ABILITY_PUNCH_DEFLECT] <= 0) > 0)
			{
				hit = true;
			}

			float rot = facing_right ? 0f : Mathf.PI;
			game.pm_ring.CreateRing(position, rot - 4f * RGame.ARC_SEGMENT, reach, 0.8f * mult, 1f, 8, 6f, 5f, C_trail1, C_trail2, game.C_white, (int)AtlasIndex1.RING_GRADIENT);
			if (hit)
			{
				game.pm_front.CreateBurst(position + dir * reach, 5, 15f, 0.6f, C_trail1, game.C_white, (int)AtlasIndex1.FX_STAR1, 3f);
			}
			return hit;
		}

		// a thing of half width w and half height h is in front of her, within reach
		bool InReach(Vector2 pos, float w, float h, float f, float reach)
		{
			Vector2 d = pos - position;
			return d.x * f > -w && Mathf.Abs(d.x) < reach + w && Mathf.Abs(d.y) < PUNCH_HEIGHT + h;
		}

		void Dash()
		{
			Vector2 dir = game.controller.stick_move;
			if (dir == Vector2.zero)
			{
				dir = new Vector2(facing_right ? 1f : -1f, 0f);
			}
			dash_vel = dir.normalized * DASH_SPEED;
			dash_timer = DASH_TIME;
			dash_cooldown = DASH_COOLDOWN;
			game.pm_back.CreateBurst(position, 8, 10f, 1.2f, C_trail1, C_trail2, (int)AtlasIndex1.BLOB2, 3f, true);
		}

		// the weapon of a firing mode: PPGWeapon.ENERGY, LASER or GIRL
		static int WeaponIndex(int mode)
		{
			switch (mode)
			{
				case PPGWeapon.ENERGY_BLAST: return PPGWeapon.ENERGY;
				case PPGWeapon.EYE_LASER: return PPGWeapon.LASER;
			}
			return PPGWeapon.GIRL;
		}

		// each girl's own weapon
		int GirlWeapon()
		{
			switch (girl)
			{
				case PPGirl.BLOSSOM: return PPGWeapon.GIRL_FREEZE;
				case PPGirl.BUBBLES: return PPGWeapon.GIRL_WAVE;
			}
			return PPGWeapon.GIRL_FIREBALL;
		}

		bool WeaponOwned()
		{
			return weapon_level[WeaponIndex(weapon_current)] > 0;
		}

		float WeaponCost()
		{
			return (WeaponIndex(weapon_current) == PPGWeapon.ENERGY ? 10f : 20f) * game.d_power_usage[game.diff_level];
		}

		// the next weapon she owns; the HUD names it while weapon_flash lasts
		void NextWeapon()
		{
			int w = WeaponIndex(weapon_current);
			for (int k = 1; k <= 3; k++)
			{
				int n = (w + k) % 3;
				if (weapon_level[n] > 0)
				{
					weapon_current = n == PPGWeapon.ENERGY ? PPGWeapon.ENERGY_BLAST : n == PPGWeapon.LASER ? PPGWeapon.EYE_LASER : GirlWeapon();
					weapon_flash = WEAPON_FLASH;
					charge_beam = 0f;
					return;
				}
			}
		}

		// the next (step 1) or previous (-1) unlocked girl: her frames, and her own weapon if the
		// girl weapon is in hand
		void SwitchGirl(int step)
		{
			if (!blossom_unlocked && !bubbles_unlocked)
			{
				return;
			}
			PPGirl[] order = { PPGirl.BUTTERCUP, PPGirl.BLOSSOM, PPGirl.BUBBLES };
			int i = System.Array.IndexOf(order, girl);
			do
			{
				i = (i + step + 3) % 3;
			}
			while ((order[i] == PPGirl.BLOSSOM && !blossom_unlocked) || (order[i] == PPGirl.BUBBLES && !bubbles_unlocked));
			girl = order[i];
			if (WeaponIndex(weapon_current) == PPGWeapon.GIRL)
			{
				weapon_current = GirlWeapon();
				weapon_flash = WEAPON_FLASH;
			}
			SetGirlFrames();
			spawn_fx = 0.5f;
		}

		// a full charge let go: the weapon in hand, paid for in power
		void FireWeapon()
		{
			power_points -= WeaponCost();
			power_flash = 1f;
			Vector2 dir = new Vector2(facing_right ? 1f : -1f, 0f);
			ProjectileManager pm = game.proj_manager;
			switch (weapon_current)
			{
				case PPGWeapon.ENERGY_BLAST:
					pm.CreateProj(ProjectileType.PLAYER_LASER, charge_pos, dir * SHOT_SPEED, WEAPON_DMG);
					break;
				case PPGWeapon.EYE_LASER:
					laser_timer = LASER_TIME;
					break;
				case PPGWeapon.GIRL_FIREBALL:
				{
					int n = pm.CreateProj(ProjectileType.PLAYER_MISSILE, charge_pos, dir * SHOT_SPEED * 0.6f, WEAPON_DMG * 1.5f);
					if (n > -1)
					{
						pm.proj[n].homing = 3f;
					}
					break;
				}
				case PPGWeapon.GIRL_WAVE:
					game.EnemyExplosion(position, WAVE_RANGE, WEAPON_DMG * 1.5f, WEAPON_DMG * 0.5f, PUNCH_PUSH, true);
					game.PropExplosion(position, WAVE_RANGE, WEAPON_DMG * 1.5f, PUNCH_PUSH);
					game.pm_ring.CreateRing(position, 0f, 1f, 1.5f, 0f, RingManager.FULL_RING, WAVE_RANGE * 3f, 3f, C_trail1, C_trail2, game.C_white, (int)AtlasIndex1.RING_GRADIENT);
					break;
				case PPGWeapon.GIRL_FREEZE:
					for (int i = -1; i <= 1; i++)
					{
						pm.CreateProj(ProjectileType.PLAYER_FREEZE, charge_pos, RGlobal.AngleToVector(RGlobal.VectorToAngle2(dir) + i * 0.15f) * SHOT_SPEED * 0.8f, WEAPON_DMG * 0.6f);
					}
					break;
			}
		}

		FarseerPhysics.Dynamics.Fixture laser_hit; // the nearest fixture LaserRay found
		float laser_fraction; // how far along the ray it is

		// UpdateLaser's ray: passes sensors and her own body (obj_type 4), keeps the nearest of the rest
		float LaserRay(FarseerPhysics.Dynamics.Fixture fx, Microsoft.Xna.Framework.FVector2 pt, Microsoft.Xna.Framework.FVector2 n, float fr)
		{
			PhysicsUserData pud = fx.UserData as PhysicsUserData;
			if (pud == null ? fx.IsSensor : pud.obj_type == 4)
			{
				return -1f;
			}
			if (fr < laser_fraction)
			{
				laser_hit = fx;
				laser_fraction = fr;
			}
			return fr;
		}

		// the eye laser: a ray from her eyes to the first thing in the way, which takes its damage
		void UpdateLaser(float dt)
		{
			laser_timer -= dt;
			Vector2 from = charge_pos2;
			Vector2 to = from + new Vector2(facing_right ? LASER_RANGE : -LASER_RANGE, 0f);
			laser_hit = null;
			laser_fraction = 1f;
			game.phys_world.RayCast(LaserRay, from.ToFVec(), to.ToFVec());
			Vector2 end = from + (to - from) * laser_fraction;
			if (laser_hit != null && laser_hit.UserData is PhysicsUserData)
			{
				game.ApplyDamageLaserPUD((PhysicsUserData)laser_hit.UserData, end);
			}
			game.proj_manager.CreateBeam(from, end, 0.25f);
		}

		public void ApplyDamageExplosion(float dmg, Vector2 push)
		{
			if (!alive || invulnerable)
			{
				return;
			}
			if (booster_active[(int)PPGBooster.DAMAGE_PROTECTION])
			{
				dmg *= 0.5f;
			}
			hit_points = Mathf.Max(0f, hit_points - dmg);
			health_flash = 1f;
			invuln_timer = game.d_player_flash[game.diff_level];
			invulnerable = true;
			if (push != Vector2.zero)
			{
				knock_vel = push;
				knock_timer = KNOCK_TIME;
			}
			game.pm_front.CreateBurst(position, 6, 15f, 0.8f, game.C_heart0, game.C_heart2, (int)AtlasIndex1.CIRCLE_GRADIENT2, 2.5f);
			if (hit_points <= 0f)
			{
				Die();
			}
		}

		// a laser beam touched her at pos: thrown to the side away from it
		public void ApplyDamageLaser(Vector2 pos)
		{
			float side = position.x != pos.x ? Mathf.Sign(position.x - pos.x) : (facing_right ? -1f : 1f);
			ApplyDamageExplosion(LASER_HIT * game.d_laser_damage[game.diff_level], new Vector2(side * LASER_PUSH, -LASER_PUSH * 0.3f));
		}

		// out of hit points: the game stops at the death menu (Continue from the last save or Main menu)
		void Die()
		{
			alive = false;
			dead = true;
			charge_beam = 0f;
			laser_timer = 0f;
			game.proj_manager.ExplosionEffect(position, 1.5f);
			game.death_filter = 1f;
			game.pause_state = 0;
			game.sub_state = 6;
			game.ui_manager.CreateUIElement(Vector2.zero, 8000, UIElementType.DEATH_MENU);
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
