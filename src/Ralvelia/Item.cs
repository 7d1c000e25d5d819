using UnityEngine;

namespace Ralvelia
{
	// one pickup, door or marker in the room
	public class Item
	{
		public RGame game;

		public bool alive;
		public ItemType type;
		public Vector2 position;
		public float size;
		public int sub_type; // UPGRADE: UpgradeSubType, BOOSTER: PPGBooster, HEALTH_UP/POWER_UP: 1 = mini, DOOR: level value l
		public int value; // DOOR: target room
		public int room_id; // object index in the level file
		public bool important_item;
		public int tex_index;
		public FarseerPhysics.Dynamics.Body body;

		public bool cb_moved;
		public bool boss_hidden;

		// doors
		public bool facing_right;
		public float open_anim;
		public float lock_anim;
		public int keys;
		public bool warp;
		public bool save_door;

		public string debug_text1 = "";
		public string debug_text2 = "";
		public string debug_text3 = "";

		public Item(RGame game)
		{
			this.game = game;
		}

		// taken on an earlier visit: gone without a trace
		public void UseInstant()
		{
			alive = false;
			if (body != null)
			{
				game.phys_world.RemoveBody(body);
				body = null;
			}
		}

		// moved by the room's bonus: draws the arrow to it
		public void PlayMoveEffect()
		{
			cb_moved = true;
		}
	}
}
