using UnityEngine;

namespace Ralvelia
{
	// Colours given as hue, saturation and brightness (all 0..1; hue is a fraction of a turn, 0 red)
	public static class HSBColor
	{
		public static Color ConvertToColor(float h, float s, float b)
		{
			h = (h - Mathf.Floor(h)) * 6f;
			int sector = (int)h % 6;
			float f = h - Mathf.Floor(h);
			float p = b * (1f - s);
			float q = b * (1f - s * f);
			float t = b * (1f - s * (1f - f));
			switch (sector)
			{
				case 0: return new Color(b, t, p, 1f);
				case 1: return new Color(q, b, p, 1f);
				case 2: return new Color(p, b, t, 1f);
				case 3: return new Color(p, q, b, 1f);
				case 4: return new Color(t, p, b, 1f);
				default: return new Color(b, p, q, 1f);
			}
		}
	}
}
