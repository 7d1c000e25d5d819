using UnityEngine;

namespace Ralvelia
{
	// pool of the room's items and doors
	public class ItemManager
	{
		public const int MAX_ITEMS = 64; // enough for the biggest room plus drops

		const float DEFAULT_SIZE = 2f; // size used when a caller passes 0
		const float DOOR_NEAR = 15f; // a door opens its panel when the girl is this close
		const float DOOR_ANIM_SPEED = 2f; // open_anim and lock_anim change per second

		public RGame game;
		public Item[] item;

		public ItemManager(RGame game)
		{
			this.game = game;
			item = new Item[MAX_ITEMS];
			for (int i = 0; i < MAX_ITEMS; i++)
			{
				item[i] = new Item(game);
			}
		}

		// takes the first free slot; returns its index, or -1 if the pool is full
		public int CreateItem(Vector2 pos, ItemType t, float size, int sub_type, int value = 0)
		{
			for (int i = 0; i < MAX_ITEMS; i++)
			{
				if (item[i].alive)
				{
					continue;
				}

				Item it = item[i];
				it.type = t;
				it.position = pos;
				it.size = size > 0f ? size : DEFAULT_SIZE;
				it.sub_type = sub_type;
				it.value = value;
				it.room_id = -1;
				it.important_item = false;
				it.tex_index = 0;
				it.body = null;
				it.cb_moved = false;
				it.boss_hidden = false;
				it.facing_right = false;
				it.open_anim = 0f;
				it.lock_anim = 0f;
				it.keys = 0;
				it.warp = false;
				it.save_door = false;
				it.debug_text1 = "";
				it.debug_text2 = "";
				it.debug_text3 = "";

				if (t == ItemType.DOOR)
				{
					// a door left of the room centre faces right, into the room
					it.facing_right = pos.x < 0f;

					// quest2: above NUM_QUEST_KEYS is a warp door, else the keys it needs
					if (game.quest2)
					{
						if (sub_type > RGame.NUM_QUEST_KEYS)
						{
							it.warp = true;
							it.keys = sub_type - RGame.NUM_QUEST_KEYS - 1;
						}
						else
						{
							it.keys = sub_type;
						}
					}

					// the panel: stops the girl while the door is locked (Update switches it)
					it.body = FarseerPhysics.Factories.BodyFactory.CreateRectangle(game.phys_world, RGame.DOOR_THICK, it.size * 2f, 1f, pos.ToFVec());
					it.body.Enabled = false;
				}

				// pickups that stay taken mark the room on the map
				switch (t)
				{
					case ItemType.UPGRADE:
					case ItemType.BOOSTER:
					case ItemType.COLLECTIBLE_POWER:
					case ItemType.COLLECTIBLE_HEALTH:
					case ItemType.COLLECTIBLE_BOOSTER:
					case ItemType.QUEST2_KEY:
					case ItemType.MAX_ENERGY_CELL:
						it.important_item = true;
						break;
				}

				it.alive = true;
				return i;
			}
			return -1;
		}

		public void Update()
		{
			for (int i = 0; i < MAX_ITEMS; i++)
			{
				if (item[i].alive && item[i].type == ItemType.DOOR)
				{
					UpdateDoor(item[i]);
				}
			}
		}

		// a locked door (room_locked, or in quest2 more keys than held) stops her; an open one she
		// walks into takes her to its room (the alt door when the level marks it 1, outside quest2)
		void UpdateDoor(Item it)
		{
			Player p = game.player;
			bool locked = game.room_locked || (game.quest2 && it.keys > game.num_keys);
			it.body.Enabled = locked;

			Vector2 d = p.position - it.position;
			bool near = p.alive && d.magnitude < DOOR_NEAR;
			float step = DOOR_ANIM_SPEED * RGame.FRAMETIME_ACTUAL;
			it.lock_anim = locked ? Mathf.Min(1f, it.lock_anim + step) : Mathf.Max(0f, it.lock_anim - step);
			if (!locked && near) { if (it.open_anim < 1f) { it.open_anim = Mathf.Min(1f, it.open_anim + step); } }
			else { it.open_anim = Mathf.Max(0f, it.open_anim - step); }

			if (!locked && p.alive && !game.room_goto_next
				&& Mathf.Abs(d.x) < p.size + RGame.DOOR_THICK && Mathf.Abs(d.y) < it.size)
			{
				game.PrepareForNextRoom(it.value, !game.quest2 && it.sub_type == 1);
			}
		}

		public void DestroyAll()
		{
			for (int i = 0; i < MAX_ITEMS; i++)
			{
				item[i].alive = false;
				item[i].body = null;
			}
		}

		// first live item of that type, or null
		public Item GetItemByType(ItemType t)
		{
			for (int i = 0; i < MAX_ITEMS; i++)
			{
				if (item[i].alive && item[i].type == t)
				{
					return item[i];
				}
			}
			return null;
		}

		// the door leading to room; alt asks for the second such door (the first if there is none)
		public Item GetDoorConnectedToRoom(int room, bool alt)
		{
			Item first = null;
			for (int i = 0; i < MAX_ITEMS; i++)
			{
				if (item[i].alive && item[i].type == ItemType.DOOR && item[i].value == room)
				{
					if (first == null)
					{
						first = item[i];
						if (!alt)
						{
							return first;
						}
					}
					else
					{
						return item[i];
					}
				}
			}
			return first;
		}

		public Vector2 GetBestCBPosition()
		{
			return Vector2.zero;
		}

		public void MarkTrapComplete()
		{
		}

		public void UnhideSave()
		{
		}
	}
}
