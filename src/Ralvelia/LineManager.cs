using UnityEngine;

namespace Ralvelia
{
	// the level's collision lines
	public class LineManager
	{
		public const int MAX_LINES = 1000; // DrawCollisionLines loops to 1000

		public Line[] line;
		public int num_lines;
		public bool has_sky; // the level has sky lines
		public float sky_y; // the highest point of the sky lines: the girl flies no higher

		public LineManager(RGame game)
		{
			line = new Line[MAX_LINES];
			for (int i = 0; i < MAX_LINES; i++)
			{
				line[i] = new Line(game);
			}
		}

		public void DestroyAll()
		{
			for (int i = 0; i < MAX_LINES; i++)
			{
				line[i].alive = false;
			}
			num_lines = 0;
			has_sky = false;
		}

		// the level's sky lines (read, but dead and without a body) become its ceiling
		public void SetSkyLine()
		{
			has_sky = false;
			for (int i = 0; i < num_lines; i++)
			{
				if (line[i].alive)
				{
					continue;
				}
				float y = Mathf.Min(line[i].p1.y, line[i].p2.y);
				if (!has_sky || y < sky_y)
				{
					sky_y = y;
				}
				has_sky = true;
			}
		}
	}
}
