using UnityEngine;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;

namespace Ralvelia
{
	// one block, crate, barrel, door, laser or switch in the room
	public class Prop
	{
		const float FLASH_DECAY = 3f; // damage_flash lost a second
		const float TRIGGER_TIME = 1f; // seconds a door takes to open
		const float BARREL_FUSE = 0.5f; // a hit barrel burns this long, then blows up
		const float BARREL_RANGE = 10f, BARREL_DMG = 40f, BARREL_MIN = 10f, BARREL_PUSH = 30f;
		const float LASER_DPS = 40f; // her eye laser, damage a second
		const float SWITCH_DELAY = 0.5f; // a blast switch answers one hit in this time
		const float PUSH_SCALE = 0.5f; // heavy blocks: speed gained per unit of push
		const float PUSH_DRAG = 4f; // share of a pushed block's speed lost a second
		const float FLASH_ON = 1.5f; // flashing lasers: seconds on (× d_auto_timer)
		const float FLASH_OFF = 1.5f; // seconds off, the last WARN of them showing the warning
		const float FLASH_WARN = 0.5f;

		public RGame game;
		public Body body;

		public bool alive;
		public PropType type;
		public Vector2 position;
		public Vector2 original_pos; // where it was created (STEEL_DOOR frame)
		public float rotation;
		public float size;
		public float size_tall;
		public Color color;
		public int room_id; // object index in the level file

		public float damage_flash;
		public bool damage_cold;
		public bool dying;
		public bool gone;
		public float flicker;
		public float laser_timer;
		public float trigger_anim; // 0 at rest .. 1 open
		public bool can_be_triggered;
		public bool was_triggered;

		public float hit_points;

		public string debug_text1 = "";
		public string debug_text2 = "";
		public string debug_text3 = "";

		float timer; // barrel fuse, switch delay, laser cycle
		float push_speed; // heavy blocks
		bool push_blocked; // PushRay met something solid

		public Prop(RGame game)
		{
			this.game = game;
		}

		// size, colour, hit points and body by kind
		public void Create(int n)
		{
			body = null;
			timer = 0f;
			push_speed = 0f;
			hit_points = 0f;
			bool solid = true;
			switch (type)
			{
				case PropType.CRATE:
					size = size_tall = 3f; hit_points = 20f; color = game.WorldColorCrate();
					break;
				case PropType.LIGHT_BLOCK:
					size = size_tall = 5f; hit_points = 10f; color = game.WorldColorBlockLight();
					break;
				case PropType.ICE_BLOCK:
					size = size_tall = 5f; hit_points = 15f; color = game.C_ice1;
					break;
				case PropType.HEAVY_BLOCK:
					size = size_tall = 5f; color = game.WorldColorBlockHeavy();
					break;
				case PropType.BARREL:
					size = size_tall = 2.5f; hit_points = 10f; color = game.WorldColorEquipment();
					break;
				case PropType.BLAST_SWITCH:
					size = size_tall = 2.5f; color = game.WorldColorEquipment();
					break;
				case PropType.ENERGY_DOOR:
					size = 1.5f; size_tall = 10f; color = game.WorldColorEquipment(); can_be_triggered = true;
					break;
				case PropType.STEEL_DOOR:
					size = 2f; size_tall = 9.5f; color = game.WorldColorEquipment(); can_be_triggered = true;
					break;
				case PropType.AUTOLASER_DOOR:
					size = 1f; size_tall = 10f; color = game.WorldColorEquipment(); can_be_triggered = true; solid = false;
					break;
				case PropType.AUTOLASER_FLASHING:
					size = 1f; size_tall = 10f; color = game.WorldColorEquipment(); solid = false;
					timer = FLASH_ON * game.d_auto_timer[game.diff_level];
					break;
			}
			if (solid)
			{
				PhysicsUserData pud = new PhysicsUserData();
				pud.obj_type = 1;
				pud.obj_num = n;
				body = BodyFactory.CreateRectangle(game.phys_world, size * 2f, size_tall * 2f, 1f, position.ToFVec(), pud);
				// she walks past a switch; shots and lasers still find it
				body.IsSensor = type == PropType.BLAST_SWITCH;
			}
		}

		public void Update()
		{
			float dt = RGame.FRAMETIME_ACTUAL;
			damage_flash = Mathf.Max(0f, damage_flash - FLASH_DECAY * dt);
			if (damage_flash <= 0f)
			{
				damage_cold = false;
			}
			flicker = Mathf.Max(0f, flicker - FLASH_DECAY * dt);
			timer -= dt;

			switch (type)
			{
				case PropType.BARREL:
					if (dying && timer <= 0f)
					{
						Explode();
					}
					break;
				case PropType.HEAVY_BLOCK:
					UpdatePush(dt);
					break;
				case PropType.AUTOLASER_FLASHING:
					// on for a while, off for a while, warning before it comes back
					if (timer <= 0f)
					{
						gone = !gone;
						timer = gone ? FLASH_OFF : FLASH_ON * game.d_auto_timer[game.diff_level];
					}
					laser_timer = gone && timer < FLASH_WARN ? timer / FLASH_WARN : 0f;
					if (!gone && timer < 0.2f)
					{
						flicker = 0.5f;
					}
					if (!gone)
					{
						LaserHits();
					}
					break;
				case PropType.AUTOLASER_DOOR:
					if (!gone)
					{
						LaserHits();
					}
					break;
			}

			// a triggered door opens, then lets everything through
			if (was_triggered && !gone)
			{
				trigger_anim = Mathf.Min(1f, trigger_anim + dt / TRIGGER_TIME);
				if (type == PropType.STEEL_DOOR)
				{
					SetPosition(original_pos - Vector2.up * (size_tall * 2f * trigger_anim));
				}
				if (trigger_anim >= 1f)
				{
					Open();
				}
			}
		}

		// the beam hurts what it crosses, top to bottom
		void LaserHits()
		{
			Vector2 top = position - Vector2.up * size_tall;
			Vector2 bottom = position + Vector2.up * size_tall;
			game.phys_world.RayCast(LaserRay, top.ToFVec(), bottom.ToFVec());
		}

		// LaserHits' ray: every character it crosses takes the laser's damage there
		float LaserRay(Fixture f, Microsoft.Xna.Framework.FVector2 pt, Microsoft.Xna.Framework.FVector2 n, float fr)
		{
			PhysicsUserData pud = f.UserData as PhysicsUserData;
			if (pud != null && pud.obj_type != 1)
			{
				game.ApplyDamageLaserPUD(pud, new Vector2(pt.X, pt.Y));
			}
			return 1f;
		}

		void SetPosition(Vector2 p)
		{
			position = p;
			if (body != null)
			{
				body.Position = p.ToFVec();
			}
		}

		// a pushed heavy block slides until something solid stops it
		void UpdatePush(float dt)
		{
			if (Mathf.Abs(push_speed) < 0.05f)
			{
				push_speed = 0f;
				return;
			}
			float dx = push_speed * dt;
			float dir = Mathf.Sign(dx);
			push_blocked = false;
			Vector2 from = position + Vector2.right * (dir * size * 0.9f);
			Vector2 to = position + Vector2.right * (dir * (size + Mathf.Abs(dx) + 0.05f));
			for (int k = -1; k <= 1; k++)
			{
				Vector2 off = Vector2.up * (k * size * 0.9f);
				game.phys_world.RayCast(PushRay, (from + off).ToFVec(), (to + off).ToFVec());
			}
			if (push_blocked)
			{
				push_speed = 0f;
				return;
			}
			SetPosition(position + Vector2.right * dx);
			push_speed *= Mathf.Max(0f, 1f - PUSH_DRAG * dt);
		}

		// UpdatePush's rays: pass sensors, the block itself and the characters; stop at anything else
		float PushRay(Fixture f, Microsoft.Xna.Framework.FVector2 pt, Microsoft.Xna.Framework.FVector2 n, float fr)
		{
			PhysicsUserData pud = f.UserData as PhysicsUserData;
			if (f.IsSensor || f.Body == body || (pud != null && pud.obj_type != 1))
			{
				return -1f;
			}
			push_blocked = true;
			return 0f;
		}

		public void Trigger()
		{
			if (was_triggered)
			{
				return;
			}
			was_triggered = true;
			MarkUsed();
			game.audio.PlayCue((int)RGAudioCue.TRAP_TRIGGER, 0.6f, 0f, false);
		}

		// used on an earlier visit: broken props are gone, doors stand open
		public void UseInstant()
		{
			switch (type)
			{
				case PropType.CRATE:
				case PropType.LIGHT_BLOCK:
				case PropType.ICE_BLOCK:
				case PropType.BARREL:
					Remove();
					break;
				case PropType.ENERGY_DOOR:
				case PropType.STEEL_DOOR:
				case PropType.AUTOLASER_DOOR:
					was_triggered = true;
					trigger_anim = 1f;
					if (type == PropType.STEEL_DOOR)
					{
						SetPosition(original_pos - Vector2.up * (size_tall * 2f));
					}
					Open();
					break;
			}
		}

		// fully open: no body, nothing drawn but the frame
		void Open()
		{
			gone = true;
			if (body != null)
			{
				game.phys_world.RemoveBody(body);
				body = null;
			}
		}

		void Remove()
		{
			alive = false;
			if (body != null)
			{
				game.phys_world.RemoveBody(body);
				body = null;
			}
		}

		void MarkUsed()
		{
			if (room_id >= 0)
			{
				game.MarkObjectUsed(room_id);
			}
		}

		public void ApplyDamageExplosion(float dmg, Vector2 push, Vector2 pos)
		{
			if (!alive || dmg <= 0f)
			{
				return;
			}
			switch (type)
			{
				case PropType.CRATE:
				case PropType.LIGHT_BLOCK:
				case PropType.ICE_BLOCK:
				case PropType.BARREL:
					if (dying)
					{
						return;
					}
					damage_flash = 1f;
					hit_points -= dmg;
					game.pm_front.CreateBurst(pos, 3, 10f, 0.6f, color, game.C_white, (int)AtlasIndex1.DEBRIS5, 2f);
					if (hit_points <= 0f)
					{
						Break();
					}
					break;
				case PropType.HEAVY_BLOCK:
					push_speed += push.x * PUSH_SCALE;
					damage_flash = 0.5f;
					break;
				case PropType.BLAST_SWITCH:
					if (timer <= 0f)
					{
						timer = SWITCH_DELAY;
						damage_flash = 1f;
						game.TriggerNearest(position);
					}
					break;
			}
		}

		// her eye laser, once a frame while it touches
		public void ApplyDamageLaser(Vector2 pos)
		{
			ApplyDamageExplosion(LASER_DPS * RGame.FRAMETIME_ACTUAL, Vector2.zero, pos);
		}

		// out of hit points: a barrel starts to burn, the rest fall apart (crates may drop an item)
		void Break()
		{
			if (type == PropType.BARREL)
			{
				dying = true;
				timer = BARREL_FUSE;
				return;
			}
			Vector2 c = position;
			game.pm_front.CreateBurst(c, 12, 20f, 1.5f, color, game.C_gray5, (int)AtlasIndex1.DEBRIS1, 1f);
			game.pm_back.CreateBurst(c, 6, 8f, 2.5f, game.C_gray4, game.C_gray6, (int)AtlasIndex1.CIRCLE_GRADIENT1, 1f);
			game.audio.PlayCue((int)UnityCueID.ACB_CUE_BLAST, 0.5f, 0.3f);
			MarkUsed();
			Remove();
			if (type == PropType.CRATE)
			{
				game.achieve_manager.AchieveAdd((int)AchieveType.VAR_DESTROY_X_BOXES);
				game.ItemDropMaybe(c);
			}
		}

		// a burnt-out barrel blows up and hurts robots, props and her
		void Explode()
		{
			MarkUsed();
			Remove();
			game.proj_manager.ExplosionEffect(position, 2f);
			game.audio.PlayCue((int)UnityCueID.ACB_CUE_BLAST, 1f, 0f);
			game.EnemyExplosion(position, BARREL_RANGE, BARREL_DMG, BARREL_MIN, BARREL_PUSH, false);
			game.PropExplosion(position, BARREL_RANGE, BARREL_DMG, BARREL_PUSH);
			game.PlayerExplosion(position, BARREL_RANGE, BARREL_DMG, BARREL_MIN, BARREL_PUSH);
		}
	}
}
