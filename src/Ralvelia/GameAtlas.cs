using System.Globalization;
using System.IO;
using UnityEngine;

namespace Ralvelia
{
	// one sprite sheet: pixel rectangles of its sprites and the UVs, sizes and pivots derived from them
	public class GameAtlas
	{
		public int width; // sheet size in pixels
		public int height;
		public AtlasCoord[] coordinates; // sprite rectangles in pixels, origin at the top left of the sheet

		public int num_entries;
		public string[] names; // lower-case sprite names, filled by RGame after InitAtlasInfo
		public Vector2[] left_top; // UV of the top left corner (v grows upward, so this y goes to the upper vertices)
		public Vector2[] right_bottom; // UV of the bottom right corner
		public Vector2[] sprite_size; // width and height in pixels; draw scales are multiples of it
		public Vector2[] pivot; // anim part attachment point, offset from the sprite centre in half-extents (y down)

		public GameAtlas()
		{
			// atlases that are never initialised stay empty
			coordinates = new AtlasCoord[0];
			InitAtlasInfo();
		}

		// derives the per-sprite tables from coordinates and the sheet size
		public void InitAtlasInfo()
		{
			num_entries = coordinates.Length;
			names = new string[num_entries];
			left_top = new Vector2[num_entries];
			right_bottom = new Vector2[num_entries];
			sprite_size = new Vector2[num_entries];
			pivot = new Vector2[num_entries];

			float w = width > 0 ? width : 1;
			float h = height > 0 ? height : 1;
			for (int i = 0; i < num_entries; i++)
			{
				AtlasCoord c = coordinates[i];
				names[i] = string.Empty;
				left_top[i] = new Vector2(c.left / w, 1f - c.top / h);
				right_bottom[i] = new Vector2((c.left + c.width) / w, 1f - (c.top + c.height) / h);
				sprite_size[i] = new Vector2(c.width, c.height);
				pivot[i] = Vector2.zero;
			}
		}

		// Pivots/Pivot<slot>.txt: a count, then per sprite three lines: name, x, y.
		// Sprites not in the file keep (0,0); a missing file leaves every pivot at (0,0).
		public void LoadPivotData(int slot)
		{
			TextAsset asset = (TextAsset)Resources.Load("Pivots" + RGame.DIR_SEP + "Pivot" + slot, typeof(TextAsset));
			if (asset == null)
			{
				return;
			}
			StringReader r = new StringReader(asset.text);
			string line = r.ReadLine();
			if (line == null)
			{
				return;
			}
			int n = int.Parse(line.Trim(), CultureInfo.InvariantCulture);
			for (int k = 0; k < n; k++)
			{
				string name = r.ReadLine();
				string sx = r.ReadLine();
				string sy = r.ReadLine();
				if (sy == null)
				{
					break; // file ends early: keep what was read
				}
				name = name.Trim().ToLower();
				float x = float.Parse(sx.Trim(), CultureInfo.InvariantCulture);
				float y = float.Parse(sy.Trim(), CultureInfo.InvariantCulture);
				for (int i = 0; i < num_entries; i++)
				{
					if (names[i] == name)
					{
						pivot[i] = new Vector2(x, y);
					}
				}
			}
		}
	}
}
