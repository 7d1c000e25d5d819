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

			for (int i = 0; i < room_data.Length; i++)
			{
				SaveRoomData d = room_data[i];
				SaveRoomData o = s.room_data[i];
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

		public void SaveCurrentGameToSlot()
		{
		}

		public void LoadFromSlotToCurrentGame()
		{
		}

		public void UpdateStats()
		{
		}
	}
}
