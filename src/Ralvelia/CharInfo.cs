using UnityEngine;

namespace Ralvelia
{
	// one glyph of a bitmap font, in pixels of the font's own texture (BMFont layout)
	public struct CharInfo
	{
		public int x; // rectangle in the font texture, origin at the top left
		public int y;
		public int width;
		public int height;
		public int xoffset; // from the pen to the left edge of the glyph
		public int yoffset; // from the top of the line to the top edge of the glyph
		public int xadvance; // pen move after the glyph
	}
}
