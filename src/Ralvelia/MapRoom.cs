using UnityEngine;

namespace Ralvelia
{
	// one room of the map: place, size, doors and visit state
	public class MapRoom
	{
		public const int MAX_DOORS = 16;

		public bool alive; // placed on the map
		public bool visited;
		public bool cleared;
		public bool has_items;
		public bool save; // has a save console
		public bool boss;
		public int world; // 1 cave, 2 sewer, 3 city, 4 factory
		public int width;
		public int height;
		public Vector2 center;

		public int num_doors;
		public int[] door_id; // target room, -1 = not linked
		public Vector2[] door_offset; // from the centre, x on a side wall
		public bool[] door_warp;
		public int[] door_keys;

		public MapRoom()
		{
			door_id = new int[MAX_DOORS];
			door_offset = new Vector2[MAX_DOORS];
			door_warp = new bool[MAX_DOORS];
			door_keys = new int[MAX_DOORS];
			Reset();
		}

		public void Reset()
		{
			alive = false;
			visited = false;
			cleared = false;
			has_items = false;
			save = false;
			boss = false;
			world = 0;
			width = 0;
			height = 0;
			center = Vector2.zero;

			num_doors = 0;
			for (int i = 0; i < MAX_DOORS; i++)
			{
				door_id[i] = -1;
				door_offset[i] = Vector2.zero;
				door_warp[i] = false;
				door_keys[i] = 0;
			}
		}
	}
}
