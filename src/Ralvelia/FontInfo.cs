using UnityEngine;

namespace Ralvelia
{
	// a 256-glyph bitmap font placed in an atlas sprite, with per-glyph draw tables
	public class FontInfo
	{
		public int char_res_w; // size of the font texture in pixels
		public int char_res_h;
		public int char_height; // line height in pixels
		public int char_base; // baseline, pixels below the line top

		public CharInfo[] char_infos;

		// Derived by InitTextUVs, in units of the draw scale: one unit is half a line
		// (char_height / 2 pixels), so text of scale s has a line height of 2s.
		public Vector2[] text_left_top; // UVs of the glyph inside the atlas (top v goes to the upper vertices)
		public Vector2[] text_right_bottom;
		public Vector2[] text_width_height; // half width and half height
		public Vector2[] text_offset; // x: pen to left edge; y: centre offset from the line (0, tuned by AdjustTextUVs*)
		public float[] text_advance; // half the pen move (the draw code doubles it)

		public FontInfo()
		{
			char_infos = new CharInfo[256];
			text_left_top = new Vector2[256];
			text_right_bottom = new Vector2[256];
			text_width_height = new Vector2[256];
			text_offset = new Vector2[256];
			text_advance = new float[256];
		}

		// derives the draw tables from char_infos, with the font texture placed at atlas sprite 'sprite'
		public void InitTextUVs(GameAtlas atlas, int sprite)
		{
			AtlasCoord sc = atlas.coordinates[sprite];
			float aw = atlas.width;
			float ah = atlas.height;
			// sheet pixels per font pixel (1 when the sprite is the font texture at full size)
			float sx = char_res_w > 0 ? sc.width / (float)char_res_w : 1f;
			float sy = char_res_h > 0 ? sc.height / (float)char_res_h : 1f;
			float unit = char_height > 0 ? char_height * 0.5f : 1f;

			for (int i = 0; i < 256; i++)
			{
				CharInfo ci = char_infos[i];
				float left = sc.left + ci.x * sx;
				float top = sc.top + ci.y * sy;
				float right = left + ci.width * sx;
				float bottom = top + ci.height * sy;
				text_left_top[i] = new Vector2(left / aw, 1f - top / ah);
				text_right_bottom[i] = new Vector2(right / aw, 1f - bottom / ah);

				text_width_height[i] = new Vector2(ci.width * 0.5f / unit, ci.height * 0.5f / unit);
				// Glyphs are centred on the line; yoffset is not used, as the hand-tuned shifts in
				// AdjustTextUVs* (descenders down, quotes up) expect.
				text_offset[i] = new Vector2(ci.xoffset / unit, 0f);
				text_advance[i] = ci.xadvance * 0.5f / unit;
			}
		}
	}
}
