using UnityEngine;

namespace Ralvelia
{
	// one scene of a movie: backdrop, camera path, text lines, props and girls
	public class MovieScene
	{
		public const int NUM_LINES = 8;
		public const int NUM_PROPS = 8;
		public const int NUM_GIRLS = 3;

		public float show_time;
		public int bg_level = -1; // level shown as backdrop, -1 = solid color
		public Color color = Color.black;
		public Vector2 cam_pos;
		public float cam_scl = 1f;
		public Vector2 cam_move; // per frame
		public float cam_grow; // per frame
		public int fx_type = -1; // -1 = no effect
		public float fade_in;
		public float fade_out;
		public float fx_scl;

		public MovieLine[] lines;
		public MovieProp[] props;
		public MovieGirl[] girls; // 0 Blossom, 1 Bubbles, 2 Buttercup

		public MovieScene(RGame game)
		{
			lines = new MovieLine[NUM_LINES];
			for (int i = 0; i < NUM_LINES; i++)
			{
				lines[i] = new MovieLine();
			}

			props = new MovieProp[NUM_PROPS];
			for (int i = 0; i < NUM_PROPS; i++)
			{
				props[i] = new MovieProp();
			}

			girls = new MovieGirl[NUM_GIRLS];
			for (int i = 0; i < NUM_GIRLS; i++)
			{
				girls[i] = new MovieGirl();
			}
		}
	}
}
