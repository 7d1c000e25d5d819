/*
 * Runs one robot or boss in a room. Create sets its size, hit points, movement, firing and sprite
 * parts from its type, scales hit points by difficulty, makes a physics circle and tells the game
 * about a boss. Update runs each frame: it reads the body's position, decays the timers, hands
 * bosses to the boss code, then either flies a thrown robot or handles contact, steering, turret
 * aim and firing. Every kind of damage goes through TakeDamage, which calls Kill at zero hit
 * points. Kill counts and wrecks the robot, while Remove just takes it out. stun_timer is shared
 * state that stops both steering and firing.
 */
using UnityEngine;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;

namespace Ralvelia
{
	// one robot or boss in the room
	public class Enemy
	{
		public const int NUM_PARTS = 7; // the draw code walks parts 0..6

		// how a kind moves and fires
		enum Move { WALK, HOP, FLY_KEEP, FLY_ABOVE, DRIFT, STILL, BOUNCE }
		enum Fire { NONE, AIMED, BURST, RING, GRENADE, HOMING, BOMB, MINE }

		const float PART_SCALE = 1.15f; // parts are drawn this much larger than the body
		const float ONSCREEN_BUFFER = 5f; // moves this far outside the view
		const float TURN = 4f; // fliers reach their wanted speed at this rate (× d_enemy_turn)
		const float TURRET_TURN = 3f; // radians a second (× d_enemy_turn)
		const float KEEP_DIST = 20f; // FLY_KEEP robots stay this far from her
		const float ABOVE_DIST = 22f; // FLY_ABOVE robots stay this far above her
		const float HOP_SPEED = 7f;
		const float JUMP_SPEED = 10f;
		const float SHOT_SPEED = 25f; // × d_enemy_shots
		const float SHOT_DMG = 10f; // × d_enemy_shot_dmg
		const float COLL_DMG = 15f; // touching her, × d_enemy_coll_dmg
		const float COLL_PUSH = 25f;
		const float HOMING = 1.5f; // radians a second, × d_enemy_homing
		const float LASER_DPS = 40f; // her eye laser, damage a second
		const float HIT_STUN = 0.25f; // seconds a hit stops the robot's own moves
		const float FREEZE_TIME = 2f; // ÷ d_enemy_stun
		const float THROW_SPEED = 45f; // a bashed robot flies this fast
		const float THROW_TIME = 0.8f;
		const float BASH_DMG = 20f;
		const float FLASH_DECAY = 3f; // damage_flash lost a second
		const float SPAWN_FX_DECAY = 1.5f;
		// a wrecked robot's blast with ABILITY_EXPLODE_ROBOTS
		const float BLAST_RANGE = 8f, BLAST_DMG = 25f, BLAST_MIN = 5f, BLAST_PUSH = 25f;
		// a mine going off against her
		const float MINE_RANGE = 6f, MINE_DMG = 25f, MINE_MIN = 8f, MINE_PUSH = 30f;

		public RGame game;
		/// <summary>
		/// Created in Create; Kill removes it from the world but keeps the reference, while Remove
		/// also sets it to null.
		/// </summary>
		public Body body;

		/// <summary>
		/// TakeDamage, Freeze and Kill do nothing while this is false; Kill and Remove clear it.
		/// </summary>
		public bool alive;
		public EnemyType type;
		public int variant; // value given by the level file
		public Vector2 position;
		public float rotation;
		public float size;
		public int room_id; // object index in the level file

		public EnemyPart[] parts; // 0 thruster flame, 4 main body, 5 face, 6 boss-1 flame
		public int face_variant; // face tint 0..10

		/// <summary>
		/// Set by Throw and cleared by EndThrow; while true, Update runs only UpdateThrown and
		/// TakeDamage applies no push.
		/// </summary>
		public bool thrown;
		public float damage_flash;
		public bool damage_cold;
		public float spawn_fx;
		public bool invulnerable;

		// bosses
		public int boss; // 0 = not a boss
		public int stage;
		public bool b_mojo;
		public float b_ratio;
		public float b_offset;
		public float rot_body;
		public int b_tex;

		// turrets
		public bool turret;
		public float rot_fire;

		public float hit_points;
		public float hp_max;

		public string debug_text1 = "";
		public string debug_text2 = "";
		public string debug_text3 = "";

		/// <summary>
		/// Chosen by Kind in Create according to the type.
		/// </summary>
		Move move;
		Fire fire;
		float speed; // units a second before d_enemy_move
		float refire; // seconds between shots before d_enemy_refire
		float fire_timer;
		float hop_timer;
		float stun_timer;
		float throw_timer;
		bool flies;
		/// <summary>
		/// True only for the length of one BashDamage call, so a Kill reached through it counts as
		/// a bash kill.
		/// </summary>
		bool bash_hit; // the damage being taken comes from a bashed robot
		int kill_weapon; // firing mode of the hit being taken, -1 = not her weapon
		Vector2 bounce_dir;

		/// <summary>
		/// Allocates all NUM_PARTS parts up front; only those that SetPart touches are marked used.
		/// </summary>
		public Enemy(RGame game)
		{
			this.game = game;
			parts = new EnemyPart[NUM_PARTS];
			for (int i = 0; i < NUM_PARTS; i++)
			{
				parts[i] = new EnemyPart();
			}
		}

		// kind, parts, hit points and body
		public void Create(int n, bool spawn_effect)
		{
			// Tint comes from variant modulo 11, e.g. variant 13 gives face 2.
			face_variant = variant % 11;
			spawn_fx = spawn_effect ? 1f : 0f;
			// First shot comes 1 to 2 seconds after creation, before the d_enemy_refire scaling.
			fire_timer = 1f + Random.Range(0f, 1f);
			hop_timer = Random.Range(0f, 1f);
			stun_timer = 0f;
			throw_timer = 0f;
			bash_hit = false;
			kill_weapon = -1;
			// With y down, this starts a bouncer moving up and, at random, left or right at 45
			// degrees.
			bounce_dir = new Vector2(Random.Range(0, 2) == 0 ? -0.7f : 0.7f, -0.7f);

			switch (type)
			{
				case EnemyType.HOPPER:
					// Kind arguments: radius, base hit points, movement, firing, speed, seconds
					// between shots, and whether it ignores gravity.
					Kind(2f, 30f, Move.HOP, Fire.AIMED, 8f, 2.5f, false);
					SetPart(1, AtlasIndex15.HOPPER_WHEEL1); SetPart(2, AtlasIndex15.HOPPER_BLADE1); SetPart(3, AtlasIndex15.HOPPER_TURRET1); SetPart(4, AtlasIndex15.HOPPER_BODY1); SetPart(5, AtlasIndex15.HOPPER_EYES1);
					turret = true;
					break;
				case EnemyType.BLADE:
					Kind(2f, 25f, Move.WALK, Fire.NONE, 14f, 0f, false);
					SetPart(1, AtlasIndex15.BLADE_WHEEL1); SetPart(2, AtlasIndex15.BLADE_BLADE1); SetPart(4, AtlasIndex15.BLADE_BODY1);
					break;
				case EnemyType.COWARD:
					Kind(1.8f, 20f, Move.FLY_KEEP, Fire.AIMED, 12f, 2f, true);
					SetPart(0, AtlasIndex15.COWARD_THRUSTER1); SetPart(3, AtlasIndex15.COWARD_TURRET2); SetPart(4, AtlasIndex15.COWARD_BODY1); SetPart(5, AtlasIndex15.COWARD_EYES1);
					break;
				case EnemyType.MINE:
					Kind(1.5f, 10f, Move.DRIFT, Fire.NONE, 4f, 0f, true);
					SetPart(0, AtlasIndex15.MINE_THRUSTER1); SetPart(2, AtlasIndex15.MINE_BLADE1); SetPart(4, AtlasIndex15.MINE_BODY1); SetPart(6, AtlasIndex15.MINE_BACK1);
					break;
				case EnemyType.CANNON:
					Kind(2.5f, 40f, Move.STILL, Fire.AIMED, 0f, 2f, true);
					SetPart(2, AtlasIndex15.CANNON_BLADE1); SetPart(3, AtlasIndex15.CANNON_TURRET1); SetPart(6, AtlasIndex15.CANNON_BACK1);
					turret = true;
					break;
				case EnemyType.BOMBER:
					Kind(2.5f, 35f, Move.FLY_ABOVE, Fire.MINE, 10f, 3f, true);
					SetPart(1, AtlasIndex15.BOMBER_WHEEL1); SetPart(2, AtlasIndex15.BOMBER_BLADE1); SetPart(4, AtlasIndex15.BOMBER_BODY1); SetPart(5, AtlasIndex15.BOMBER_EYES1);
					break;
				case EnemyType.TOSSER:
					Kind(2.2f, 30f, Move.WALK, Fire.GRENADE, 5f, 2.5f, false);
					SetPart(0, AtlasIndex15.TOSSER_THRUSTER1); SetPart(3, AtlasIndex15.TOSSER_TURRET1); SetPart(4, AtlasIndex15.TOSSER_BODY1); SetPart(5, AtlasIndex15.TOSSER_EYES1);
					break;
				case EnemyType.BLASTER:
					Kind(2.5f, 40f, Move.FLY_KEEP, Fire.BURST, 9f, 3f, true);
					SetPart(2, AtlasIndex15.BLASTER_BLADE1); SetPart(3, AtlasIndex15.BLASTER_TURRET1); SetPart(4, AtlasIndex15.BLASTER_BODY1); SetPart(5, AtlasIndex15.BLASTER_EYES1);
					turret = true;
					break;
				case EnemyType.JUMPER:
					Kind(2f, 30f, Move.HOP, Fire.NONE, 10f, 0f, false);
					SetPart(1, AtlasIndex15.JUMPER_WHEEL1); SetPart(2, AtlasIndex15.JUMPER_BLADE1); SetPart(4, AtlasIndex15.JUMPER_BODY1);
					break;
				case EnemyType.TANK:
					Kind(3f, 80f, Move.WALK, Fire.AIMED, 4f, 2.5f, false);
					SetPart(1, AtlasIndex15.TANK_WHEEL1); SetPart(3, AtlasIndex15.TANK_TURRET1); SetPart(4, AtlasIndex15.TANK_BODY1);
					turret = true;
					break;
				case EnemyType.VMISSILE:
					Kind(2.5f, 40f, Move.STILL, Fire.HOMING, 0f, 3.5f, true);
					SetPart(2, AtlasIndex15.VMISSILE_BLADE1); SetPart(3, AtlasIndex15.VMISSILE_TURRET1); SetPart(6, AtlasIndex15.VMISSILE_BACK1);
					turret = true;
					break;
				case EnemyType.RINGER:
					Kind(2.5f, 45f, Move.FLY_KEEP, Fire.RING, 8f, 3.5f, true);
					SetPart(2, AtlasIndex15.RINGER_BLADE1); SetPart(3, AtlasIndex15.RINGER_TURRET1); SetPart(4, AtlasIndex15.RINGER_BODY1); SetPart(5, AtlasIndex15.RINGER_EYES2);
					break;
				case EnemyType.BOUNCER:
					Kind(2f, 30f, Move.BOUNCE, Fire.NONE, 14f, 0f, true);
					SetPart(1, AtlasIndex15.BOUNCER_WHEEL1); SetPart(2, AtlasIndex15.BOUNCER_BLADE1); SetPart(3, AtlasIndex15.BOUNCER_TURRET1); SetPart(4, AtlasIndex15.BOUNCER_BODY1); SetPart(5, AtlasIndex15.BOUNCER_EYES1);
					break;
				case EnemyType.DROPPER:
					Kind(2.2f, 30f, Move.FLY_ABOVE, Fire.BOMB, 10f, 2.5f, true);
					SetPart(4, AtlasIndex15.DROPPER_BODY1);
					break;
				default: // bosses: only what their look needs; their fights belong to the boss code
					Kind(6f, 300f, Move.FLY_KEEP, Fire.BURST, 6f, 2f, true);
					b_ratio = 0.8f;
					switch (type)
					{
						case EnemyType.BOSS1:
							boss = 1; b_tex = (int)AtlasIndex15.B_BLOSSOM;
							SetPart(1, AtlasIndex15.BOSS_WHEEL1); SetPart(6, AtlasIndex15.BOSS_BLADE1); SetPart(3, AtlasIndex15.BOSS_TURRET1); SetPart(4, AtlasIndex15.BOSS_BODY1); SetPart(5, AtlasIndex15.BOSS_EYES1);
							break;
						case EnemyType.BOSS2:
							boss = 5; b_tex = (int)AtlasIndex15.B_BUBBLES;
							SetPart(1, AtlasIndex15.BOSS_WHEEL2); SetPart(3, AtlasIndex15.BOSS_TURRET2); SetPart(4, AtlasIndex15.BOSS_BODY2); SetPart(5, AtlasIndex15.BOSS_EYES2);
							break;
						case EnemyType.BOSS3:
							boss = 2; b_tex = (int)AtlasIndex15.B_MAYOR;
							SetPart(1, AtlasIndex15.BOSS_WHEEL3B); SetPart(2, AtlasIndex15.BOSS_BLADE3B); SetPart(4, AtlasIndex15.BOSS_BODY3A); SetPart(5, AtlasIndex15.BOSS_EYES3A);
							break;
						default:
							boss = 4; b_mojo = true; b_tex = (int)AtlasIndex15.B_MOJO;
							SetPart(2, AtlasIndex15.BOSS_BLADE4); SetPart(3, AtlasIndex15.BOSS_TURRET4); SetPart(4, AtlasIndex15.BOSS_BODY4); SetPart(5, AtlasIndex15.BOSS_EYES4); SetPart(6, AtlasIndex15.BOSS_BACK4);
							break;
					}
					break;
			}
			// Base hit points times the difficulty table; bosses use their own table, e.g. a
			// tank's 80 × d_enemy_hp[diff_level].
			hp_max *= boss > 0 ? game.d_boss_hp[game.diff_level] : game.d_enemy_hp[game.diff_level];
			hit_points = hp_max;

			PhysicsUserData pud = new PhysicsUserData();
			// obj_num lets physics callbacks find this robot again by its index n.
			pud.obj_type = 3;
			pud.obj_num = n;
			// Circle with the kind's size as radius and density 1.
			body = BodyFactory.CreateCircle(game.phys_world, size, 1f, position.ToFVec(), pud);
			body.BodyType = BodyType.Dynamic;
			// Fliers float; EndThrow puts this back after a throw has turned gravity off.
			body.IgnoreGravity = flies;
			if (boss > 0)
			{
				game.BossCreated(this);
			}
		}

		void Kind(float sz, float hp, Move m, Fire f, float spd, float rf, bool fly)
		{
			size = sz;
			hp_max = hp;
			move = m;
			fire = f;
			speed = spd;
			refire = rf;
			flies = fly;
		}

		// every part is drawn over the whole robot, turned by its own rot
		void SetPart(int slot, AtlasIndex15 idx)
		{
			EnemyPart p = parts[slot];
			p.used = true;
			p.idx = (int)idx;
			// Every part is scaled to the robot, e.g. size 2 gives sx = sy = 2.3.
			p.sx = p.sy = size * PART_SCALE;
			p.rot = 0f;
			// The main body in slot 4 takes C_enemy1 and every other part C_enemy1b.
			p.c = slot == 4 ? game.C_enemy1 : game.C_enemy1b;
		}

		public void Update()
		{
			float dt = RGame.FRAMETIME_ACTUAL;
			// Read back from physics first, so distances, aim and shot origins below all use this
			// frame's place.
			position = new Vector2(body.Position.X, body.Position.Y);
			damage_flash = Mathf.Max(0f, damage_flash - FLASH_DECAY * dt);
			spawn_fx = Mathf.Max(0f, spawn_fx - SPAWN_FX_DECAY * dt);
			invulnerable = spawn_fx > 0f; // shielded while the spawn effect plays
			// Both timers are allowed to go negative; only the <= 0 tests matter.
			stun_timer -= dt;
			hop_timer -= dt;
			if (stun_timer <= 0f)
			{
				damage_cold = false;
			}

			// Runs before the thrown check, so a boss gets its update even while flying from a
			// bash.
			if (boss > 0)
			{
				game.BossUpdate(this);
			}

			if (thrown)
			{
				UpdateThrown(dt);
				return;
			}

			Player p = game.player;
			Vector2 to = p.position - position;
			float dist = to.magnitude;
			// Falls back to Vector2.up when the two centres coincide, which keeps the aim from
			// dividing by zero.
			Vector2 dir = dist > 0f ? to / dist : Vector2.up;

			// touching her
			if (p.alive && dist < size + p.size)
			{
				if (type == EnemyType.MINE)
				{
					// A mine blows up on contact instead of hurting her by touch. kill_weapon -1
					// keeps this wreck out of the all-weapons tally.
					game.PlayerExplosion(position, MINE_RANGE, MINE_DMG, MINE_MIN, MINE_PUSH);
					kill_weapon = -1;
					Kill();
					return;
				}
				p.ApplyDamageExplosion(COLL_DMG * game.d_enemy_coll_dmg[game.diff_level], dir * COLL_PUSH);
			}

			bool on_screen = game.OnScreen(position, ONSCREEN_BUFFER);
			if (stun_timer <= 0f)
			{
				// Off screen or with her dead, a zero vector is passed, so walkers stop and fliers
				// ease to rest.
				Steer(on_screen && p.alive ? to : Vector2.zero, dir, dt);
			}

			// turrets and parts follow her
			float want = RGlobal.VectorToAngle2(dir);
			float turn = want - rot_fire;
			// Wraps the error into -π..π so the turret turns the short way.
			if (turn > Mathf.PI) { turn -= RGame.TAU_F; }
			else if (turn < -Mathf.PI) { turn += RGame.TAU_F; }
			// Clamping the error to ±1 rad gives full turn speed far from the target and slows the
			// turret near it, e.g. an error of 0.5 rad turns at 1.5 rad/s times the table.
			rot_fire += Mathf.Clamp(turn, -1f, 1f) * TURRET_TURN * game.d_enemy_turn[game.diff_level] * dt;
			if (parts[3].used)
			{
				parts[3].rot = rot_fire;
			}
			if (parts[1].used)
			{
				// Wheels roll by the distance travelled divided by the radius.
				parts[1].rot += body.LinearVelocity.X * dt / size;
			}
			rot_body = rotation;

			if (on_screen && stun_timer <= 0f && game.CanFireAtPlayer() && fire != Fire.NONE)
			{
				// A larger d_enemy_refire drains the timer faster, e.g. refire 2.5 with table 1.25
				// fires every 2 seconds.
				fire_timer -= dt * game.d_enemy_refire[game.diff_level];
				if (fire_timer <= 0f)
				{
					fire_timer = refire;
					// Turrets shoot along their lagging rot_fire; other kinds shoot straight at
					// her.
					Shoot(turret ? RGlobal.AngleToVector(rot_fire) : dir, to);
				}
			}
		}

		// sets the body's velocity for this kind; to = toward her (zero when off screen)
		void Steer(Vector2 to, Vector2 dir, float dt)
		{
			float spd = speed * game.d_enemy_move[game.diff_level];
			Microsoft.Xna.Framework.FVector2 v = body.LinearVelocity;
			Vector2 want = Vector2.zero;
			bool active = to != Vector2.zero;
			switch (move)
			{
				case Move.WALK:
				case Move.HOP:
					// Walkers go at full speed toward her horizontally and leave vertical speed to
					// gravity.
					v.X = active ? Mathf.Sign(to.x) * spd : 0f;
					// A hop needs the timer run out and ground below; jumpers leap higher and wait
					// 2 s instead of 1.2 s.
					if (active && move == Move.HOP && hop_timer <= 0f && OnGround())
					{
						v.Y = -(type == EnemyType.JUMPER ? JUMP_SPEED : HOP_SPEED);
						hop_timer = type == EnemyType.JUMPER ? 2f : 1.2f;
					}
					body.LinearVelocity = v;
					rotation = 0f;
					return;
				case Move.DRIFT:
					want = dir * spd;
					break;
				case Move.FLY_KEEP:
					want = Limit(to - dir * KEEP_DIST, spd);
					break;
				case Move.FLY_ABOVE:
					want = Limit(to - Vector2.up * ABOVE_DIST, spd);
					break;
				case Move.BOUNCE:
					// turns back off whatever stopped it
					if (Mathf.Abs(v.X) < 0.01f) { bounce_dir.x = -bounce_dir.x; }
					if (Mathf.Abs(v.Y) < 0.01f) { bounce_dir.y = -bounce_dir.y; }
					// Since bounce_dir is (±0.7, ±0.7), the speed is about 0.99 × spd.
					body.LinearVelocity = (bounce_dir * (active ? spd : 0f)).ToFVec();
					return;
			}
			if (!active)
			{
				want = Vector2.zero;
			}
			Vector2 cur = new Vector2(v.X, v.Y);
			// Closes TURN × table × dt of the gap to the wanted velocity each frame, e.g. 0.08 of
			// it when dt is 0.02; Min stops it overshooting when dt is large.
			cur += (want - cur) * Mathf.Min(1f, TURN * game.d_enemy_turn[game.diff_level] * dt);
			body.LinearVelocity = cur.ToFVec();
			// Tilt follows horizontal speed, e.g. 10 units/s leans 0.2 rad, capped at ±0.4.
			rotation = Mathf.Clamp(cur.x * 0.02f, -0.4f, 0.4f);
		}

		/// <summary>
		/// Shortens v to length max, keeping its direction, e.g. (6, 8) with max 5 gives (3, 4).
		/// </summary>
		static Vector2 Limit(Vector2 v, float max)
		{
			float m = v.magnitude;
			return m > max ? v * (max / m) : v;
		}

		void Shoot(Vector2 aim, Vector2 to)
		{
			float spd = SHOT_SPEED * game.d_enemy_shots[game.diff_level];
			float dmg = SHOT_DMG * game.d_enemy_shot_dmg[game.diff_level];
			// Shots start on the edge of its circle along the aim.
			Vector2 from = position + aim * size;
			ProjectileManager pm = game.proj_manager;
			switch (fire)
			{
				case Fire.AIMED:
					pm.CreateProj(ProjectileType.ENEMY_MISSILE, from, aim * spd, dmg);
					break;
				case Fire.BURST:
					// Three shots, straight and ±0.25 rad either side.
					for (int i = -1; i <= 1; i++)
					{
						pm.CreateProj(ProjectileType.ENEMY_MISSILE, from, RGlobal.AngleToVector(RGlobal.VectorToAngle2(aim) + i * 0.25f) * spd, dmg);
					}
					break;
				case Fire.RING:
					// Eight shots 45 degrees apart at 0.8 speed, from its rim, ignoring aim.
					for (int i = 0; i < 8; i++)
					{
						Vector2 d = RGlobal.AngleToVector(i * RGame.TAU_F / 8f);
						pm.CreateProj(ProjectileType.ENEMY_MISSILE, position + d * size, d * spd * 0.8f, dmg);
					}
					break;
				case Fire.HOMING:
				{
					// n is the new projectile's index; the check skips -1, where no projectile is
					// made.
					int n = pm.CreateProj(ProjectileType.ENEMY_MISSILE, from, aim * spd * 0.6f, dmg);
					if (n > -1)
					{
						pm.proj[n].homing = HOMING * game.d_enemy_homing[game.diff_level];
					}
					break;
				}
				case Fire.GRENADE:
					// Lobbed from its top (y down), with sideways speed 0.8 × the distance to her,
					// capped at the shot speed.
					pm.CreateGrenade(position - Vector2.up * size, new Vector2(Mathf.Clamp(to.x * 0.8f, -spd, spd), -spd * 0.8f), dmg);
					break;
				case Fire.BOMB:
					// Dropped from its underside with a small downward speed.
					pm.CreateGrenade(position + Vector2.up * size, Vector2.up * 2f, dmg);
					break;
				case Fire.MINE:
					// d_enemy_mine in 20 drops a mine
					if (Random.Range(0, 20) < game.d_enemy_mine[game.diff_level])
					{
						// Spawned 1.5 units below its bottom edge.
						game.enemy_manager.CreateEnemy(position + Vector2.up * (size + 1.5f), EnemyType.MINE, 0, false);
					}
					break;
			}
		}

		/// <summary>
		/// Written by GroundRay during the ray cast and read back by OnGround.
		/// </summary>
		bool ground_hit; // GroundRay met something solid

		// something solid just below
		bool OnGround()
		{
			ground_hit = false;
			Microsoft.Xna.Framework.FVector2 p1 = body.Position;
			// The ray runs from the centre to 0.2 past the bottom of the circle.
			Microsoft.Xna.Framework.FVector2 p2 = p1 + new Microsoft.Xna.Framework.FVector2(0f, size + 0.2f);
			game.phys_world.RayCast(GroundRay, p1, p2);
			return ground_hit;
		}

		// OnGround's ray: passes sensors, its own body and the characters; stops at anything else
		float GroundRay(Fixture f, Microsoft.Xna.Framework.FVector2 pt, Microsoft.Xna.Framework.FVector2 n, float fr)
		{
			// Returning -1 makes Farseer ignore this fixture and go on; returning 0 ends the cast.
			// && binds tighter than ||, so obj_type is only tested when UserData is a
			// PhysicsUserData.
			if (f.IsSensor || f.Body == body || f.UserData is PhysicsUserData && ((PhysicsUserData)f.UserData).obj_type != 1)
			{
				return -1f;
			}
			ground_hit = true;
			return 0f;
		}

		// knocked flying by her bash: hurts the robots it hits and itself
		public void Throw(Vector2 dir)
		{
			thrown = true;
			throw_timer = THROW_TIME;
			body.IgnoreGravity = true;
			// dir only sets the direction; speed is always THROW_SPEED.
			body.LinearVelocity = (dir.normalized * THROW_SPEED).ToFVec();
		}

		void UpdateThrown(float dt)
		{
			throw_timer -= dt;
			Vector2 v = new Vector2(body.LinearVelocity.X, body.LinearVelocity.Y);
			// The first living robot it overlaps ends the throw, and the two take bash damage
			// pushed apart.
			for (int i = 0; i < EnemyManager.MAX_ENEMIES; i++)
			{
				Enemy o = game.enemy_manager.enemy[i];
				if (o == this || !o.alive || (o.position - position).magnitude > o.size + size)
				{
					continue;
				}
				EndThrow();
				o.BashDamage(v.normalized * ProjectileManager.PUSH);
				BashDamage(-v.normalized * ProjectileManager.PUSH);
				return;
			}
			// stopped by a wall
			if (v.magnitude < THROW_SPEED * 0.5f)
			{
				EndThrow();
				BashDamage(Vector2.zero);
				return;
			}
			// Otherwise the throw just ends after THROW_TIME with no damage.
			if (throw_timer <= 0f)
			{
				EndThrow();
			}
		}

		// a bashed robot hit: its wreck counts as a bash kill
		void BashDamage(Vector2 push)
		{
			bash_hit = true;
			// weapon false sets kill_weapon to -1, so a bash kill never counts as a weapon kill.
			ApplyDamageExplosion(BASH_DMG, push, false);
			bash_hit = false;
		}

		void EndThrow()
		{
			thrown = false;
			body.IgnoreGravity = flies;
		}

		// her freeze ray: stopped and iced over for a while
		public void Freeze()
		{
			if (!alive)
			{
				return;
			}
			damage_cold = true;
			// Higher difficulty values shorten the freeze, e.g. a table value of 2 gives 1 second.
			stun_timer = FREEZE_TIME / game.d_enemy_stun[game.diff_level];
			body.LinearVelocity = Microsoft.Xna.Framework.FVector2.Zero;
		}

		public void ApplyDamageExplosion(float dmg, Vector2 push, bool weapon)
		{
			// Recorded before the damage so a resulting Kill can credit her current weapon.
			kill_weapon = weapon ? game.player.weapon_current : -1;
			TakeDamage(dmg, push);
		}

		// her eye laser, once a frame while it touches
		public void ApplyDamageLaser(Vector2 pos)
		{
			kill_weapon = PPGWeapon.EYE_LASER;
			// Called once a frame, so damage adds up to 40 a second of contact.
			TakeDamage(LASER_DPS * RGame.FRAMETIME_ACTUAL, Vector2.zero);
			game.pm_front.CreateParticle(pos, RGlobal.RandomUnitVector() * 8f, new Vector2(0.5f, 0.5f), 0f, game.C_laser2, (int)AtlasIndex1.CIRCLE_GRADIENT2, 4f);
		}

		void TakeDamage(float dmg, Vector2 push)
		{
			if (!alive || invulnerable)
			{
				return;
			}
			hit_points -= dmg;
			damage_flash = 1f;
			// Pushes add to the current velocity and stop its own moves for at least HIT_STUN,
			// without shortening a longer freeze.
			if (push != Vector2.zero && !thrown)
			{
				body.LinearVelocity += (push * game.d_enemy_push[game.diff_level]).ToFVec();
				stun_timer = Mathf.Max(stun_timer, HIT_STUN);
			}
			if (hit_points <= 0f)
			{
				Kill();
			}
		}

		// wrecked: counted, maybe drops an item; the room's last one clears it
		public void Kill()
		{
			// Guard so a second Kill in the same frame, e.g. a blast after a bash, doesn't count
			// or drop twice.
			if (!alive)
			{
				return;
			}
			alive = false;
			game.phys_world.RemoveBody(body);

			game.robots_destroyed++;
			game.achieve_manager.AchieveAdd((int)AchieveType.VAR_DESTROY_X_ROBOTS);
			if (kill_weapon >= 0)
			{
				game.achieve_manager.AchieveVariety((int)AchieveType.VAR_X_ROBOTS_ALL_WEAPONS, kill_weapon);
			}
			if (thrown || bash_hit)
			{
				game.achieve_manager.AchieveAdd((int)AchieveType.VAR_DESTROY_X_ROBOTS_BASH);
			}
			game.ItemDropMaybe(position);

			game.proj_manager.ExplosionEffect(position, size * 0.5f);
			game.pm_front.CreateBurst(position, 8, 20f, 0.8f, parts[4].c, game.C_gray5, (int)AtlasIndex1.DEBRIS1, 1f);
			game.audio.PlayCue((int)UnityCueID.ACB_CUE_BLAST, 0.8f, 0f);

			// Reported after the counters and effects; the manager decides whether the room is
			// cleared.
			game.enemy_manager.EnemyKilled();

			if (game.player.upgrade_level[PPGUpgrade.ABILITY_EXPLODE_ROBOTS] > 0)
			{
				game.EnemyExplosion(position, BLAST_RANGE, BLAST_DMG, BLAST_MIN, BLAST_PUSH, false);
			}
			if (boss > 0)
			{
				game.BossDefeated(this);
			}
		}

		// gone without a trace (cleared rooms, the boss already beaten)
		public void Remove()
		{
			// No counters, drops, effects or boss notice, unlike Kill.
			alive = false;
			game.phys_world.RemoveBody(body);
			body = null;
		}
	}
}
