/*
 * Holds one saved game as plain fields and moves it to and from the running RGame.
 * SaveCurrentGameToSlot packs the area flags into area_progress bits, each room's recorded usable
 * objects to the front of its array, and the player's girls and boosters into small counts.
 * LoadFromSlotToCurrentGame unpacks the same encodings. Both methods call UpdateStats to recount
 * the visited and cleared rooms. CopyFrom duplicates another slot by value.
 */
using UnityEngine;

namespace Ralvelia
{
	// one saved game (3 local and 3 cloud slots)
	public class SaveSlot
	{
		public const int CURRENT_VERSION = 1;

		public RGame game;

		public int version;
		public int num_saves; // > 0 = slot used
		public int area_progress;
		public int robots_destroyed;
		public int diff_level;
		public int room_num;
		public SaveRoomData[] room_data; // MAX_ROOMS

		public bool pw_energy;
		public bool pw_laser;
		public bool pw_girl;
		public int p_girl_current;
		public int p_girl_max;
		public int p_weapon_current;
		public int p_coll_booster;
		public int p_coll_health;
		public int p_coll_power;
		public int p_booster_max;
		public int[] p_upgrades; // 11, indexed by PPGUpgrade
		public int[] p_boosters; // 5, indexed by PPGBooster

		public bool quest2;
		public int num_keys;

		// derived by UpdateStats
		public int rooms_visited;
		public int rooms_cleared;

		public SaveSlot(RGame game)
		{
			this.game = game;
			version = CURRENT_VERSION;
			room_data = new SaveRoomData[RGame.MAX_ROOMS];
			for (int i = 0; i < RGame.MAX_ROOMS; i++)
			{
				room_data[i] = new SaveRoomData();
			}
			// CopyFrom, save and load all loop over these two lengths. So the player's
			// upgrade_level, booster_got and booster_active arrays must have at least 11 and 5
			// entries.
			p_upgrades = new int[11];
			p_boosters = new int[5];
		}

		// copies every field; arrays are copied by content, never shared
		public void CopyFrom(SaveSlot s)
		{
			version = s.version;
			num_saves = s.num_saves;
			area_progress = s.area_progress;
			robots_destroyed = s.robots_destroyed;
			diff_level = s.diff_level;
			room_num = s.room_num;

			// This loop indexes s.room_data with this slot's length, so s must have at least as
			// many rooms.
			for (int i = 0; i < room_data.Length; i++)
			{
				SaveRoomData d = room_data[i];
				SaveRoomData o = s.room_data[i];
				// flags is copied along with the decoded fields, not re-encoded, so the copy keeps
				// the source's pair exactly as it was.
				d.flags = o.flags;
				d.visited = o.visited;
				d.cleared = o.cleared;
				d.has_items = o.has_items;
				d.num_usables = o.num_usables;
				System.Array.Copy(o.usable_objects, d.usable_objects, d.usable_objects.Length);
			}

			pw_energy = s.pw_energy;
			pw_laser = s.pw_laser;
			pw_girl = s.pw_girl;
			p_girl_current = s.p_girl_current;
			p_girl_max = s.p_girl_max;
			p_weapon_current = s.p_weapon_current;
			p_coll_booster = s.p_coll_booster;
			p_coll_health = s.p_coll_health;
			p_coll_power = s.p_coll_power;
			p_booster_max = s.p_booster_max;
			System.Array.Copy(s.p_upgrades, p_upgrades, p_upgrades.Length);
			System.Array.Copy(s.p_boosters, p_boosters, p_boosters.Length);

			quest2 = s.quest2;
			num_keys = s.num_keys;

			rooms_visited = s.rooms_visited;
			rooms_cleared = s.rooms_cleared;
		}

		// area_progress bits
		const int AREA_SEWER = 1;
		const int AREA_CITY = 2;
		const int AREA_FACTORY = 4;
		const int AREA_BEAT_MOJO = 8;
		const int AREA_PRE_MOJO = 16;

		// the current game -> this slot; every field is written (a new game reuses an old slot)
		public void SaveCurrentGameToSlot()
		{
			version = CURRENT_VERSION;
			num_saves = game.num_saves;
			room_num = game.room_num;
			diff_level = game.diff_level;
			quest2 = game.quest2;
			num_keys = game.num_keys;
			robots_destroyed = game.robots_destroyed;

			// area_progress is rebuilt from zero, so bits from an older game in this slot do not
			// survive. For example, sewer, factory and beaten Mojo give 1 | 4 | 8 = 13.
			area_progress = 0;
			if (game.visited_sewer) { area_progress |= AREA_SEWER; }
			if (game.visited_city) { area_progress |= AREA_CITY; }
			if (game.visited_factory) { area_progress |= AREA_FACTORY; }
			if (game.beat_mojo) { area_progress |= AREA_BEAT_MOJO; }
			if (game.played_pre_mojo) { area_progress |= AREA_PRE_MOJO; }

			for (int i = 0; i < RGame.MAX_ROOMS; i++)
			{
				SaveRoomData d = room_data[i];
				MapRoom mr = game.map_room[i];
				UsablesData u = game.room_usables[i];
				d.visited = mr.visited;
				d.cleared = mr.cleared;
				d.has_items = mr.has_items;

				// only the recorded entries, packed to the front
				d.num_usables = 0;
				// Every entry is cleared first, so entries left from an earlier save cannot remain
				// past the new count.
				for (int k = 0; k < RGame.USABLES_PER_ROOM; k++)
				{
					d.usable_objects[k] = -1;
				}
				// For example, if a room's entries start 7, -1, 3 and the rest are -1, the result
				// is usable_objects 7, 3, -1, ... with num_usables 2.
				for (int k = 0; k < RGame.USABLES_PER_ROOM; k++)
				{
					if (u.usable_object[k] != -1)
					{
						d.usable_objects[d.num_usables] = u.usable_object[k];
						d.num_usables++;
					}
				}
				// EncodeFlags clamps num_usables to USABLES_PER_ROOM before packing it into bits
				// 4-7.
				d.EncodeFlags();
			}

			Player p = game.player;
			// Only whether each weapon level is above zero is kept, and loading restores it as 1
			// or 0.
			pw_energy = p.weapon_level[PPGWeapon.ENERGY] > 0;
			pw_laser = p.weapon_level[PPGWeapon.LASER] > 0;
			pw_girl = p.weapon_level[PPGWeapon.GIRL] > 0;
			p_girl_current = (int)p.girl;
			// girls are unlocked in a fixed order (Blossom, then Bubbles), so a count is enough
			p_girl_max = 1 + (p.blossom_unlocked ? 1 : 0) + (p.bubbles_unlocked ? 1 : 0);
			p_weapon_current = p.weapon_current;
			p_coll_booster = p.coll_booster;
			p_coll_health = p.coll_health;
			p_coll_power = p.coll_power;
			p_booster_max = p.booster_max;
			for (int i = 0; i < p_upgrades.Length; i++)
			{
				p_upgrades[i] = p.upgrade_level[i];
			}
			// 0 = not got, 1 = got, 2 = got and switched on
			for (int i = 0; i < p_boosters.Length; i++)
			{
				p_boosters[i] = p.booster_got[i] ? (p.booster_active[i] ? 2 : 1) : 0;
			}

			UpdateStats();
		}

		// this slot -> the current game; resets what it refills, leaves the map's structure alone
		public void LoadFromSlotToCurrentGame()
		{
			game.num_saves = num_saves;
			game.room_num = room_num;
			game.diff_level = diff_level;
			game.quest2 = quest2;
			game.num_keys = num_keys;
			game.robots_destroyed = robots_destroyed;

			game.visited_sewer = (area_progress & AREA_SEWER) != 0;
			game.visited_city = (area_progress & AREA_CITY) != 0;
			game.visited_factory = (area_progress & AREA_FACTORY) != 0;
			game.beat_mojo = (area_progress & AREA_BEAT_MOJO) != 0;
			game.played_pre_mojo = (area_progress & AREA_PRE_MOJO) != 0;

			for (int i = 0; i < RGame.MAX_ROOMS; i++)
			{
				SaveRoomData d = room_data[i];
				MapRoom mr = game.map_room[i];
				UsablesData u = game.room_usables[i];
				mr.visited = d.visited;
				mr.cleared = d.cleared;
				mr.has_items = d.has_items;

				u.Reset();
				// The loop reads num_usables as stored, not from flags, and marks each restored
				// entry as used.
				for (int k = 0; k < d.num_usables; k++)
				{
					u.usable_object[k] = d.usable_objects[k];
					u.usable_used[k] = true;
				}
			}

			// The counts are recomputed from room_data before they are handed to the game's map
			// counters.
			UpdateStats();
			game.map_visit_count = rooms_visited;
			game.map_clear_count = rooms_cleared;

			Player p = game.player;
			p.weapon_level[PPGWeapon.ENERGY] = pw_energy ? 1 : 0;
			p.weapon_level[PPGWeapon.LASER] = pw_laser ? 1 : 0;
			p.weapon_level[PPGWeapon.GIRL] = pw_girl ? 1 : 0;
			p.girl = (PPGirl)p_girl_current;
			// Reverses the count: 1 unlocks neither girl, 2 only Blossom, and 3 both.
			p.blossom_unlocked = p_girl_max > 1;
			p.bubbles_unlocked = p_girl_max > 2;
			p.weapon_current = p_weapon_current;
			p.coll_booster = p_coll_booster;
			p.coll_health = p_coll_health;
			p.coll_power = p_coll_power;
			p.booster_max = p_booster_max;
			for (int i = 0; i < p_upgrades.Length; i++)
			{
				p.upgrade_level[i] = p_upgrades[i];
			}
			for (int i = 0; i < p_boosters.Length; i++)
			{
				// Reverses the 0/1/2 encoding: any value above 0 means got, and above 1 means
				// switched on.
				p.booster_got[i] = p_boosters[i] > 0;
				p.booster_active[i] = p_boosters[i] > 1;
			}
		}

		// rooms visited and cleared, from the rooms' bools
		public void UpdateStats()
		{
			// The counts restart from zero, so repeated calls do not accumulate.
			rooms_visited = 0;
			rooms_cleared = 0;
			for (int i = 0; i < room_data.Length; i++)
			{
				if (room_data[i].visited)
				{
					rooms_visited++;
				}
				if (room_data[i].cleared)
				{
					rooms_cleared++;
				}
			}
		}
	}
}
