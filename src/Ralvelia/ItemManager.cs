using UnityEngine;

namespace Ralvelia
{
	// pool of the room's items and doors
	public class ItemManager
	{
		public const int MAX_ITEMS = 64; // enough for the biggest room plus drops

		const float DEFAULT_SIZE = 2f; // size used when a caller passes 0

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
				}

				it.alive = true;
				return i;
			}
			return -1;
		}

		public void Update()
		{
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
