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

		// url[] drawn by each layer (-1 bg2, 0 bg, 1 level back, 2 level front, 3 fg) and its tileset texture
		static readonly int[] LAYER_URL = { RGame.qid_bg_fore_mesh, RGame.qid_bg_back_mesh, RGame.qid_lb_mesh, RGame.qid_lf_mesh, RGame.qid_fg_mesh };
		static readonly string[] LAYER_TEX = { "tiles_bg", "tiles_bg", "tiles_level", "tiles_level", "tiles_fg" };

		// gives the layer the tileset of atlas_index, unless it has it already
		public void LoadTexture()
		{
			if (atlas_index == atlas_old)
			{
				return;
			}
			game.game_manager.SetTextureByName(game.url[LAYER_URL[layer + 1]], null, null, LAYER_TEX[layer + 1] + atlas_index, false);
			atlas_old = atlas_index;
		}

		// loads the tileset again
		public void LoadTextureWWW()
		{
			atlas_old = -1;
			LoadTexture();
		}
	}
}
