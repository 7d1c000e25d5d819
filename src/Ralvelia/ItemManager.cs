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
		bool console_touch; // she was on the save console last frame (a room starts with her on it)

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

				switch (t)
				{
					case ItemType.BOOSTER:
						it.tex_index = game.GetBoosterTexture1(sub_type);
						break;
					case ItemType.COLLECTIBLE_BOOSTER:
						// the room's bonus moves it through its body (MoveCollectible)
						it.body = FarseerPhysics.Factories.BodyFactory.CreateCircle(game.phys_world, it.size, 1f, pos.ToFVec());
						it.body.IsSensor = true;
						break;
					case ItemType.CB_POSSIBLE:
						// a room not cleared before may move its booster piece here when cleared
						if (!game.cb_completed)
						{
							game.cb_possible = true;
						}
						break;
					case ItemType.CONSOLE:
						// a boss room's console shows once the boss is beaten
						it.boss_hidden = sub_type > 1 && !game.cb_completed;
						console_touch = true;
						break;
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

			// what she touches
			Player p = game.player;
			for (int i = 0; i < MAX_ITEMS; i++)
			{
				Item it = item[i];
				if (p.alive && it.alive && it.type != ItemType.DOOR && (p.position - it.position).magnitude < p.size + it.size)
				{
					it.Use();
				}
			}

			// the save console saves once each time she steps onto it
			Item console = GetItemByType(ItemType.CONSOLE);
			bool on_console = console != null && !console.boss_hidden && p.alive && (p.position - console.position).magnitude < p.size + console.size;
			if (on_console && !console_touch)
			{
				game.audio.PlayCue((int)UnityCueID.ACB_CUE_SAVE, 1f, 0f);
				if (game.diff_level == (int)DLevel.HARD)
				{
					game.achieve_manager.AchieveAdd((int)AchieveType.MST_HARD_1ST_SAVE); // a save on hard
				}
				game.SaveGameToCurrentSlot();
			}
			console_touch = on_console;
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

		// where the room's bonus moves the booster piece: the CB_POSSIBLE marker nearest to her, else
		// where the piece already is
		public Vector2 GetBestCBPosition()
		{
			Vector2 best = Vector2.zero;
			float best_dist = -1f;
			for (int i = 0; i < MAX_ITEMS; i++)
			{
				if (item[i].alive && item[i].type == ItemType.CB_POSSIBLE)
				{
					float d = (item[i].position - game.player.position).sqrMagnitude;
					if (best_dist < 0f || d < best_dist)
					{
						best = item[i].position;
						best_dist = d;
					}
				}
			}
			if (best_dist < 0f)
			{
				Item cb = GetItemByType(ItemType.COLLECTIBLE_BOOSTER);
				if (cb != null)
				{
					best = cb.position;
				}
			}
			return best;
		}

		// the room's trap is over: it stays done
		public void MarkTrapComplete()
		{
			for (int i = 0; i < MAX_ITEMS; i++)
			{
				if (item[i].alive && item[i].type == ItemType.TRAP)
				{
					game.MarkObjectUsed(item[i].room_id);
					item[i].UseInstant();
				}
			}
		}

		// the boss is beaten: the room's save console shows
		public void UnhideSave()
		{
			for (int i = 0; i < MAX_ITEMS; i++)
			{
				if (item[i].alive && item[i].type == ItemType.CONSOLE)
				{
					item[i].boss_hidden = false;
				}
			}
		}
	}
}
