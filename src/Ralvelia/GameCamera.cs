using UnityEngine;

namespace Ralvelia
{
	// the view onto the level: follows the player in play, shakes, and drives the engine camera and listener
	public class GameCamera
	{
		// UI units per level unit at scale 1: the background is drawn ×8 scrolling at 0.5 and the
		// foreground ×16 scrolling at 1, so the level itself moves 8 UI units per level unit.
		public const float VIEW_SCALE = 8f;
		const float SHAKE_DECAY = 0.8f; // shake flips side and shrinks by this each update
		const float SHAKE_MIN = 0.01f;

		public RGame game;

		public Vector2 screen_center; // level coordinates, y down
		public float scale = 1f; // zoom, > 1 = closer
		public Vector2 shake; // offset added to the engine camera
		public Vector2 limit_tl; // range of screen_center in play, from the level borders
		public Vector2 limit_br;
		public Vector2 border_tl; // visible rectangle (smaller x and y)
		public Vector2 border_br;

		public GameCamera(RGame game)
		{
			this.game = game;
		}

		public void InitializeCamera(Vector2 center)
		{
			screen_center = center;
			scale = 1f;
			shake = Vector2.zero;
			limit_tl = limit_br = center;
			UpdateBorders();
		}

		// half the visible size in level units
		Vector2 HalfView()
		{
			float s = scale > 0f ? scale : 1f;
			return new Vector2(RGame.UI_RIGHT / (VIEW_SCALE * s), RGame.UI_BOTTOM / (VIEW_SCALE * s));
		}

		// May run twice a frame in play; following and clamping give the same result both times.
		public void Update()
		{
			if (game.game_state == RGame.GameState.GS_GAMEPLAY)
			{
				UpdateLimits();
				if (game.player != null)
				{
					screen_center.x = Mathf.Clamp(game.player.position.x, limit_tl.x, limit_br.x);
					screen_center.y = Mathf.Clamp(game.player.position.y, limit_tl.y, limit_br.y);
				}
			}
			UpdateBorders();

			if (shake.sqrMagnitude < SHAKE_MIN * SHAKE_MIN) { shake = Vector2.zero; }
			else { shake = shake * -SHAKE_DECAY; }

			game.game_manager.camera_script.UpdateCamera(screen_center + shake, scale);
			game.audio.UpdateCamera(screen_center);
		}

		// screen_center may go from the level borders inset by half the view; a level smaller than
		// the view is centred
		void UpdateLimits()
		{
			Vector2 half = HalfView();
			limit_tl = new Vector2(game.lvl_border_left + half.x, game.lvl_border_top + half.y);
			limit_br = new Vector2(game.lvl_border_right - half.x, game.lvl_border_bottom - half.y);
			if (limit_tl.x > limit_br.x) { limit_tl.x = limit_br.x = (game.lvl_border_left + game.lvl_border_right) * 0.5f; }
			if (limit_tl.y > limit_br.y) { limit_tl.y = limit_br.y = (game.lvl_border_top + game.lvl_border_bottom) * 0.5f; }
		}

		void UpdateBorders()
		{
			Vector2 half = HalfView();
			border_tl = screen_center - half;
			border_br = screen_center + half;
		}
	}
}
