using UnityEngine;

namespace Ralvelia
{
	// one block, crate, barrel, door, laser or switch in the room
	public class Prop
	{
		public RGame game;

		public bool alive;
		public PropType type;
		public int variant; // value given by the level file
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

		public string debug_text1 = "";
		public string debug_text2 = "";
		public string debug_text3 = "";

		public Prop(RGame game)
		{
			this.game = game;
		}

		public void Trigger()
		{
		}

		public void UseInstant()
		{
		}

		public void ApplyDamageExplosion(float dmg, Vector2 push, Vector2 pos)
		{
		}

		public void ApplyDamageLaser(Vector2 pos)
		{
		}
	}
}
