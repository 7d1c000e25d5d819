using UnityEngine;

namespace Ralvelia
{
	// which objects of one room were used (taken, broken, opened)
	public class UsablesData
	{
		public int[] usable_object; // object index in the level file, -1 = free entry
		public bool[] usable_used;

		public UsablesData()
		{
			usable_object = new int[RGame.USABLES_PER_ROOM];
			usable_used = new bool[RGame.USABLES_PER_ROOM];
			Reset();
		}

		public void Reset()
		{
			for (int i = 0; i < usable_object.Length; i++)
			{
				usable_object[i] = -1;
				usable_used[i] = false;
			}
		}
	}
}
