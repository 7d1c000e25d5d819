using UnityEngine;

namespace Ralvelia
{
	// the level's collision lines
	public class LineManager
	{
		public const int MAX_LINES = 1000; // DrawCollisionLines loops to 1000

		public RGame game;
		public Line[] line;
		public int num_lines;

		public LineManager(RGame game)
		{
			this.game = game;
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
		}

		public void SetSkyLine()
		{
		}
	}
}
