using UnityEngine;

namespace Ralvelia
{
	// the tiles of one layer (-1 bg2, 0 bg, 1 level back, 2 level front, 3 fg) and its atlas
	public class TileManager
	{
		public int MAX_TILES = 1024;

		public RGame game;
		public int layer;
		public Tile[] tiles;
		public int num_tiles;
		public int atlas_index;
		public int atlas_old = -1; // atlas loaded last, -1 = none

		public TileManager(RGame game, int layer)
		{
			this.game = game;
			this.layer = layer;
			tiles = new Tile[MAX_TILES];
			for (int i = 0; i < MAX_TILES; i++)
			{
				tiles[i] = new Tile();
			}
		}

		public void DestroyAll()
		{
			for (int i = 0; i < MAX_TILES; i++)
			{
				tiles[i].alive = false;
			}
			num_tiles = 0;
		}

		public void LoadTexture()
		{
		}

		public void LoadTextureWWW()
		{
		}
	}
}
