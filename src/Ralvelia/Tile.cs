using UnityEngine;

namespace Ralvelia
{
	// one level tile: grid cell, atlas cell, quarter turns and flip
	public class Tile
	{
		public bool alive;
		public int px; // grid cells (x GRID_SZ)
		public int py;
		public int tx; // atlas cells (x TILE_SZ)
		public int ty;
		public int rot; // quarter turns 0..3
		public int flip; // 0 none, 1 h, 2 v, 3 both
	}
}
