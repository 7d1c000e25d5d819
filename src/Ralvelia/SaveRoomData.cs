using UnityEngine;

namespace Ralvelia
{
	// the saved state of one room; flags packs the bools and the usable count
	public class SaveRoomData
	{
		// flags: bit 0 visited, bit 1 cleared, bit 2 has_items, bits 4-7 num_usables; 0 = nothing stored
		const int F_VISITED = 1;
		const int F_CLEARED = 2;
		const int F_HAS_ITEMS = 4;
		const int USABLES_SHIFT = 4;

		public int flags;
		public bool visited;
		public bool cleared;
		public bool has_items;
		public int num_usables;
		public int[] usable_objects; // object indexes used in this room

		public SaveRoomData()
		{
			usable_objects = new int[RGame.USABLES_PER_ROOM];
			for (int i = 0; i < usable_objects.Length; i++)
			{
				usable_objects[i] = -1;
			}
		}

		// bools and num_usables -> flags
		public void EncodeFlags()
		{
			int n = Mathf.Clamp(num_usables, 0, RGame.USABLES_PER_ROOM);
			flags = 0;
			if (visited)
			{
				flags |= F_VISITED;
			}
			if (cleared)
			{
				flags |= F_CLEARED;
			}
			if (has_items)
			{
				flags |= F_HAS_ITEMS;
			}
			flags |= n << USABLES_SHIFT;
		}

		// flags -> bools and num_usables
		public void DecodeFlags()
		{
			visited = (flags & F_VISITED) != 0;
			cleared = (flags & F_CLEARED) != 0;
			has_items = (flags & F_HAS_ITEMS) != 0;
			num_usables = Mathf.Clamp((flags >> USABLES_SHIFT) & 15, 0, RGame.USABLES_PER_ROOM);
		}
	}
}
