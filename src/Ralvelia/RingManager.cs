using UnityEngine;

namespace Ralvelia
{
	// pool of ring arc effects
	public class RingManager
	{
		public int MAX_RINGS; // pool size given by RGame (50)

		public RGame game;
		public Ring[] ring;

		public RingManager(RGame game, int max)
		{
			this.game = game;
			MAX_RINGS = max;
			ring = new Ring[max];
			for (int i = 0; i < max; i++)
			{
				ring[i] = new Ring();
			}
		}

		public void Update()
		{
		}

		public void DestroyAll()
		{
			for (int i = 0; i < MAX_RINGS; i++)
			{
				ring[i].alive = false;
			}
		}
	}
}
