/*
 * Builds each frame of a scripted movie scene by filling a fixed sequence of meshes, each
 * bracketed by StartDrawing and EndDrawing: background gradient, parallax tile layers, level
 * tiles, effects, player frames, props, foreground tiles, then overlay flashes, letterbox bars,
 * subtitle lines, fade and UI. Most helpers read the shared scene state scenes[cur_scene], its
 * fx_type and props, along with scene_timer and the option flags opt_classic and
 * opt_flash_allowed. Tile-layer and subtitle helpers first record quadIndex, draw at raw
 * positions, and then shift, scale or tint only the quads added since that index. DrawProps draws
 * the gameplay props from prop_manager in the same quad style.
 */
using UnityEngine;

namespace Ralvelia
{
	// Graphic drawing functions
	///////////////////////////////////////////////////////

	public partial class RGame : MonoBehaviour
	{
		// Draw the game screen
		///////////////////////////////////////////////////////

		public void DrawMovie()
		{
			// Draw in front of left border (tile_bg_mesh)
			StartDrawing (url[qid_bg_mesh]);
			// The gradient needs all three conditions: it is not hidden, the scene has a
			// background level (bg_level above -1), and room_num is above -1. The other tile
			// passes only check bg_level.
			if (!hide_bg && scenes[cur_scene].bg_level > -1 && room_num > -1)
				DrawBGGradient ();
			EndDrawing();

			// Draw in front of left border (tile_bg_fore_mesh)
			StartDrawing (url[qid_bg_fore_mesh]);
			if (scenes[cur_scene].bg_level > -1)
				DrawBG2LayerTiles ();
			EndDrawing();

			// Draw in front of left border (tile_bg_fore_mesh)
			StartDrawing (url[qid_bg_back_mesh]);
			if (scenes[cur_scene].bg_level > -1)
				DrawBGLayerTiles ();
			EndDrawing();

			// Draw behind level (tile_lb_mesh)
			StartDrawing (url[qid_lb_mesh]);
			if (scenes[cur_scene].bg_level > -1)
				DrawLevelBackTiles ();
			EndDrawing();

			// Draw in front of left border (tile_mesh)
			StartDrawing (url[qid_lc_mesh]);
			EndDrawing();

			// Draw in front of left border (tile_lf_mesh)
			StartDrawing (url[qid_lf_mesh]);
			if (scenes[cur_scene].bg_level > -1)
				DrawLevelTiles ();
			EndDrawing();

			// Draw in front of left border (effect_mesh)
			StartDrawing (url[qid_effect_mesh]);
			DrawMovieBGEffect ();

			// cur_font is shared state read by later text calls. It stays font[1] until the
			// overlay pass switches it to font[0], just before the subtitle lines and UI are
			// drawn.
			cur_font = font[1];
			EndDrawing();

			// Draw in front of left border (red_particle_mesh, etc)
			StartDrawing (url[qid_effectb_mesh]);
			EndDrawing();

			// Draw in front of left border (fire_particle_mesh)
			StartDrawing (url[qid_particleb_mesh]);
			EndDrawing();

			// Draw in front of left border (player_mesh, etc)
			StartDrawing (url[qid_player_mesh]);
			// Frames 0, 1 and 2 each go into their own mesh, so the three player passes can be
			// drawn with separate materials.
			DrawPlayerFrame (0);
			EndDrawing();

			// Draw in front of left border (beam frame)
			StartDrawing(url[qid_player2_mesh]);
			DrawPlayerFrame(1);
			EndDrawing();

			// Draw in front of left border (beam frame)
			StartDrawing(url[qid_player3_mesh]);
			DrawPlayerFrame(2);
			EndDrawing();

			// Draw in left border (prop_mesh, etc)
			// 'fore'
			StartDrawing (url[qid_fore_mesh]);
			// The foreground effect shares the fore mesh with the props and is added after them.
			DrawMovieProps ();
			DrawMovieFGEffect ();
			EndDrawing();

			// Draw in left border (tile_fg_mesh)
			StartDrawing (url[qid_fg_mesh]);
			if (scenes[cur_scene].bg_level > -1)
				DrawFGLayerTiles ();
			EndDrawing();

			// Draw over level (effect_fore_mesh)
			StartDrawing (url[qid_effectf_mesh]);
			cur_font = font[0];
			
			DrawMovieOverlayEffect ();

			// These are two black 640 by 120 quads at y = +400 and y = -400, forming letterbox
			// bars. They are added before the subtitle lines, which are drawn into the same mesh.
			DrawQuadUI (Vector2.up *  400, 640, 120, C_black);
			DrawQuadUI (Vector2.up * -400, 640, 120, C_black);

			DrawMovieLines();
			// A full-screen black quad with alpha fs_fade. It is added after the subtitle lines
			// but before DrawUI and the title pass, and is skipped entirely when fs_fade is zero
			// or less.
			if (fs_fade > 0) DrawQuadUI (Vector2.zero, 640, 480, C_black, fs_fade);

			// DrawUI clears title_draw before ui_manager.Draw runs. DrawTitle, called in the next
			// pass, therefore only draws if something during ui_manager.Draw sets title_draw again
			// in the same frame.
			DrawUI();

			if (draw_debug) DrawDebug();

			EndDrawing();

			// Draw in front of all (stripes_mesh)
			StartDrawing(url[qid_stripes_mesh]);

			DrawTitle();

			EndDrawing();

			// Draw over GUI, for transition effect
			StartDrawing(url[qid_overlays_mesh]);


			EndDrawing();
		}

		public void DrawTitle()
		{
			// Size is title_tex scaled uniformly by title_scl, so the aspect ratio of title_tex is
			// kept.
			if (title_draw) DrawTileFull(title_pos, title_scl * title_tex.x, title_scl * title_tex.y, C_white, 1.0f);
		}

		// Draw ui_manager contents
		//---------------------------------

		private void DrawUI()
		{
			// Draw UI
			title_draw = false;
			ui_manager.Draw();
		}

		// Draw movie props (like looping animations)
		///////////////////////////////////////////////////////

		public void DrawMovieProps()
		{
			MovieProp p;

			// Every prop slot is checked and dead slots are skipped. Unlike DrawMovieLines, a dead
			// slot does not end the loop.
			for (int i = 0; i < MovieScene.NUM_PROPS; i++)
			{
				p = scenes[cur_scene].props[i];

				if (p.alive)
				{
					if (p.tex_index == 9) // Hacky, for highlight timer in story lister menu
					{
						// The hue and saturation are fixed. Brightness drops from 0.95 to 0.83
						// when bloom is enabled, while alpha still comes from p.color.a.
						Color c = HSBColor.ConvertToColor(0.95f, 0.13f, opt_gfx_bloom ? 0.83f : 0.95f);

						// Prop scale is stored at ten times its drawn size; for example, scl 20
						// draws at 2.
						DrawSpriteUIRotated(p.pos, p.scl * 0.1f, p.scl * 0.1f, p.rot, c, p.color.a, p.tex_index);
					}
					else DrawSpriteUIRotated(p.pos, p.scl * 0.1f, p.scl * 0.1f, p.rot, p.color, p.color.a, p.tex_index);
				}
			}
		}

		/// <summary>
		/// Must run before DrawMovieLines, which reads these positions. Only the y of line_posbg is
		/// set here; its x is left as it was.
		/// </summary>
		public void InitMovieLines()
		{
			line_posbg.y = UI_BOTTOM - 30;

			line_pos1.y = UI_BOTTOM - 70;
			line_pos1.x = UI_LEFT + 20;

			line_pos2.y = UI_BOTTOM - 28;
			line_pos2.x = UI_LEFT + 30;
		}

		// Draw movie background effect
		///////////////////////////////////////////////////////

		public void DrawMovieBGEffect()
		{
			Color c;
			float a;

			// Only fx_type 3 through 7 draw a background quad, with 4 and 5 sharing one branch.
			// Any other value draws nothing in this pass.
			switch (scenes[cur_scene].fx_type)
			{
				case 3: // BEAM OF LIGHT
					c = C_red;
					a = 1;

					DrawQuadUI(game_camera.screen_center, 80, 80, c, a, 14);
					break;

				case 4:
				case 5: // LIGHTING
					c = C_ui_hi2;
					// A new alpha is picked every frame, which makes the quad flicker between 0.85
					// and 0.9.
					a = Random.Range(0.85f, 0.9f);

					DrawQuadUI(game_camera.screen_center, 80, 80, c, a, 14);
					break;

				case 6: // RED SWIRL
					c = C_red;
					a = Random.Range(0.75f, 0.9f);

					// This is the only background effect anchored to a prop (props[0]) instead of
					// the screen center.
					DrawQuadUI(scenes[cur_scene].props[0].pos, 60, 60, c, a, 34);
					break;

				case 7: // LIGHTING
					c = C_ui_hi4;
					a = 0.8f;

					DrawQuadUI(game_camera.screen_center, 50, 50, c, a, 14);
					break;
			}
		}

		// Draw movie foreground effect
		///////////////////////////////////////////////////////

		public void DrawMovieFGEffect()
		{
			Color c;
			float a;
			float s;

			switch (scenes[cur_scene].fx_type)
			{
				case 0: // RED INDICATOR
					c = C_red;
					// Alpha is the pulse mapped into the range 0.375 to 0.75. For example,
					// pulse_out4 = 0 gives 0.5 × 0.75 = 0.375, and any pulse_out4 of 1/3 or more
					// clamps to 0.75.
					a = Mathf.Clamp01((0.5f + 1.5f * pulse_out4)) * 0.75f;

					// The quad sits left of props[0]. The offset is (-22, 4.5) in classic style
					// and (-20.5, -2.5) otherwise.
					DrawQuadUI(scenes[cur_scene].props[0].pos + (opt_classic? Vector2.up * 4.5f : Vector2.up * -2.5f) + (opt_classic ? Vector2.right * -22f : Vector2.right * -20.5f), 20, 20, c, a, 20);
					break;

				case 1: // PULSE
					// With flashing disabled, the colour is fixed at the midpoint of the two
					// colours instead of changing randomly each frame. The same rule applies to
					// every Lerp below that tests opt_flash_allowed.
					c = Color.Lerp(C_bad9, C_bad6, opt_flash_allowed ? Random.Range(0.00f, 1.00f) : 0.5f);
					a = Random.Range(0.9f, 1.0f);

					// The three rings grow at 0.2, 4 and 8 units per second. At scene_timer = 1,
					// this first one is 4.2 scaled by a random 0.95 to 1.
					s = (4 + scene_timer * 0.2f) * Random.Range(0.95f, 1.0f);

					DrawQuadUI(scenes[cur_scene].props[1].pos, s, s, c, a, 15);

					c = Color.Lerp(C_bad1, C_bad4, opt_flash_allowed ? Random.Range(0.00f, 1.00f) : 0.5f);
					a = Random.Range(0.8f, 1.0f);

					s = (6 + scene_timer * 4f) * Random.Range(0.8f, 1.0f);

					DrawQuadUI(scenes[cur_scene].props[1].pos, s, s, c, a, 11);
					
					c = Color.Lerp(C_bad2, C_bad6, opt_flash_allowed ? Random.Range(0.00f, 1.00f) : 0.5f);
					a = Random.Range(0.8f, 1.0f);

					s = (7 + scene_timer * 8) * Random.Range(0.98f, 1.0f);

					DrawQuadUI(scenes[cur_scene].props[1].pos, s, s, c, a, 14);
					break;

				case 2: // RUSTLE
					c = Color.Lerp(C_bad1, C_bad4, opt_flash_allowed ? Random.Range(0.00f, 1.00f) : 0.5f);
					// Alpha falls to zero at scene_timer = 1, while the size shrinks from 70 by 50
					// per second. At 0.5 s, the quad is 45 units wide at about half alpha.
					a = Random.Range(0.8f, 1.0f) * (1 - scene_timer);

					s = 70f - scene_timer * 50;

					DrawQuadUI(game_camera.screen_center, s, s, c, a, 14);
					break;

				case 4: // HUSH
					c = Color.Lerp(C_ui_hi2, C_ui_bg3, opt_flash_allowed ? Random.Range(0.00f, 1.00f) : 0.5f);
					// The quad is invisible until 2.75 s, then grows 8 units per second from 0.1.
					// At 3.0 s, for example, s = 0.1 + 0.25 × 8 = 2.1.
					a = scene_timer > 2.75f ? Random.Range(0.7f, 1f) : 0;

					s = 0.1f + Mathf.Max(0f, scene_timer - 2.75f) * 8;

					DrawQuadUI(scenes[cur_scene].props[0].pos, s, s, c, a, 14);
					break;

				case 6: // RED SWIRL
					c = Color.Lerp(C_fire0, C_fire1, opt_flash_allowed ? Random.Range(0.00f, 1.00f) : 0.5f);
					// The first quad fades in over the first second. The second quad only appears
					// after 1 s, fades out by 2 s, and grows as -7 + 10t; at t = 1.5 it is about 8
					// units wide.
					a = Random.Range(0.8f, 1.0f) * Mathf.Clamp01(scene_timer);

					s = (9 + scene_timer * 1f) * Random.Range(0.9f, 1.0f);

					DrawQuadUI(scenes[cur_scene].props[6].pos, s, s, c, a, 11);

					if (scene_timer > 1)
					{
						c = Color.Lerp(C_fire1, C_fire3, opt_flash_allowed ? Random.Range(0.00f, 1.00f) : 0.5f);
						a = Random.Range(0.8f, 1.0f) * Mathf.Clamp01(2 - scene_timer);

						s = (-7 + scene_timer * 10f) * Random.Range(0.98f, 1.0f);

						DrawQuadUI(scenes[cur_scene].props[6].pos, s, s, c, a, 14);
					}
					break;

				case 8: // NO JOYSTICK
					// Both quads share alpha 1 - 0.1t, so they fade out linearly and reach zero at
					// 10 seconds.
					s = 2;
					a = 1 - scene_timer * 0.1f;

					DrawQuadUI(scenes[cur_scene].props[6].pos, s, s, C_red_dark, a, 12);

					c = Color.Lerp(C_red, C_red_dark, Random.Range(0.00f, 0.5f));
					a = Random.Range(0.8f, 1.0f) * (1 - scene_timer * 0.1f);

					s = 3.25f;

					DrawQuadUI(scenes[cur_scene].props[6].pos, s, s, c, a, 11);
					break;

			}
		}

		public void DrawMovieOverlayEffect()
		{
			// With flashing disabled, no full-screen overlay is drawn at all. The foreground
			// effect, by contrast, only stops randomising its colour.
			if (!opt_flash_allowed) return;

			Color c;
			float a;

			switch (scenes[cur_scene].fx_type)
			{
				case 1: // PULSE
					c = Color.Lerp(C_bad1, C_bad3, Random.Range(0.00f, 1.00f));
					// Min(scene_timer, 1) ramps the flash in over the first second, after which
					// alpha stays random between 0.3 and 0.5.
					a = Random.Range(0.3f, 0.5f) * Mathf.Min(scene_timer, 1f);

					DrawQuadUI(Vector2.zero, 640, 480, c, a);
					break;

				case 2: // RUSTLE
					c = Color.Lerp(C_bad1, C_bad3, Random.Range(0.00f, 1.00f));
					// Alpha is at full strength up to 1 s and falls to zero at 2 s. During the
					// first half second an extra 0.5 - t is added, so at t = 0 the alpha is 0.8 to
					// 1.0.
					a = Random.Range(0.3f, 0.5f) * Mathf.Min(1f, 2 - scene_timer);
					if (scene_timer < 0.5f) a += (0.5f - scene_timer);

					DrawQuadUI(Vector2.zero, 640, 480, c, a);
					break;

				case 4: // HUSH
					c = Color.Lerp(C_ui_hi2, C_ui_bg3, Random.Range(0.00f, 1.00f));
					// The flash fades in between 2.75 and 3.75 s, matching the moment the
					// foreground HUSH quad appears.
					a = Random.Range(0.3f, 0.5f) * Mathf.Clamp01(scene_timer - 2.75f);

					DrawQuadUI(Vector2.zero, 640, 480, c, a);
					break;

				case 5: // ASH
					c = Color.Lerp(C_ui_hi2, C_ui_bg3, Random.Range(0.00f, 1.00f));
					// Same as HUSH, but fading in one second earlier, between 1.75 and 2.75 s.
					a = Random.Range(0.3f, 0.5f) * Mathf.Clamp01(scene_timer - 1.75f);

					DrawQuadUI(Vector2.zero, 640, 480, c, a);
					break;

				case 6: // RED SWIRL
					c = Color.Lerp(C_fire0, C_fire2, Random.Range(0.00f, 1.00f));
					// Nothing is drawn before 1 s. Between 1 and 1.5 s, an extra 1.5 - t is added;
					// at t = 1.2, for example, 0.3 is added on top of 0.3 to 0.5.
					a = Random.Range(0.3f, 0.5f) * (scene_timer > 1 ? 1f : 0.0f);

					if (scene_timer > 1 && scene_timer < 1.5f) a += (1.5f - scene_timer);

					DrawQuadUI(Vector2.zero, 640, 480, c, a);
					break;

				case 7: // ASH
					// Alpha starts at 0.8 and reaches zero at 0.4 s.
					a = Mathf.Clamp01(0.8f - scene_timer * 2f);
					c = C_ui_hi4;

					DrawQuadUI(Vector2.zero, 640, 480, c, a);
					break;
			}
		}

		// Draw lines at bottom of movie scene
		///////////////////////////////////////////////////////

		public void DrawMovieLines()
		{
			MovieLine l;

			// This is the shadow colour for the label, drawn 2 units offset behind it:
			// half-transparent black in classic style, opaque C_ui_fg0 otherwise.
			Color c = opt_classic? C_black : C_ui_fg0;
			c.a = opt_classic? 0.5f : 1f;

			// Lines are read in slot order, and the first slot with a negative start or an empty
			// label ends the loop. Valid lines must therefore be packed from slot 0.
			for (int i = 0; i < MovieScene.NUM_LINES; i++)
			{
				l = scenes[cur_scene].lines[i];

				if (l.start >= 0 && l.label != string.Empty)
				{
					// A line shows only strictly between its start and end times.
					if (l.start < scene_timer && l.end > scene_timer)
					{
						float o = 1;

						// o is the fade factor from 0 to 1, taking the smaller of the fade-in and
						// fade-out ramps, each LINE_FADE seconds long.
						if (l.fade_start) o = Mathf.Min(o, (scene_timer - l.start) / LINE_FADE);
						if (l.fade_end) o = Mathf.Min(o, (l.end - scene_timer) / LINE_FADE);

						// start_q marks where this line's quads begin, so the offset below moves
						// only its two bars and three strings.
						int start_q = quadIndex;

						DrawQuadUI(line_posbg, 640, 23, C_ui_bg0d, 1, 0);
						DrawQuadUI(line_posbg, 640, 20, C_ui_bg0b, 1, 0);

						DrawStringAlignLeft(l.label, line_pos1 + Vector2.one * 2, line_scl1, c, -1, 0.8f);
						DrawStringAlignLeft(l.label, line_pos1, line_scl1, C_ui_hi3, -1, 0.8f);
						DrawStringAlignLeft(l.text, line_pos2 + Vector2.up, line_scl2, C_ui_hi3, 1084, 0.8f);

						// While fading, the whole line block slides down by (1 - o)² × 110. At o =
						// 0.5, for example, it moves 27.5 units down, and at o = 1 it is not
						// moved.
						if (o < 1) PreviousQuadsOffset(start_q, Vector2.up * ((1 - o) * (1 - o) * -110f));
					}
				}
				else break;
			}
		}

		// Draw collision lines as red debug lines
		//-------------------------------------------

		private void DrawCollisionLines()
		{
			Line l;

			// Every alive collision line is drawn as a red quad strip between its two end points.
			for (int i = 0; i < LineManager.MAX_LINES; i++)
			{
				if (line_manager.line[i].alive)
				{
					l = line_manager.line[i];

					// The width is divided by the camera scale, so the width passed in shrinks as
					// game_camera.scale grows.
					DrawQuadLine(l.p1, l.p2, 0.15f / game_camera.scale, C_red, 11);
				}
			}
		}

		// Draw behind level tiles
		///////////////////////////////////////////////////////

		public void DrawLevelBackTiles()
		{
			Tile t;

			for (int i = 0; i < tile_lb_manager.MAX_TILES; i++)
			{
				if (tile_lb_manager.tiles[i].alive)
				{
					t = tile_lb_manager.tiles[i];
					// The grid cell (px, py) is scaled by GRID_SZ for position, and (tx, ty) is
					// scaled by TILE_SZ to pick the tile to draw.
					DrawLevelTile(t.px * GRID_SZ, t.py * GRID_SZ, t.tx * TILE_SZ, t.ty * TILE_SZ, t.rot, t.flip, 1f);
				}
			}
		}

		// Draw level tiles
		///////////////////////////////////////////////////////

		// Draw level borders and level tiles
		public void DrawLevelTiles()
		{
			Tile t;

			// The four level borders are drawn as stretched tiles. The top one is skipped in sky
			// rooms. The horizontal borders use half-width + 20 and the vertical ones half-height
			// - 20.
			if (!room_sky) DrawLevelTileStretch(lvl_mid_x, lvl_border_top, lvl_width_half + 20, GRID_SZ, 0, 7);

			DrawLevelTileStretch(lvl_mid_x, lvl_border_bottom, lvl_width_half + 20, GRID_SZ, 0, 7);

			DrawLevelTileStretch(lvl_border_left, lvl_mid_y, GRID_SZ, lvl_height_half - 20, 0, 7);
			DrawLevelTileStretch(lvl_border_right, lvl_mid_y, GRID_SZ, lvl_height_half - 20, 0, 7);

			for (int i = 0; i < tile_lf_manager.MAX_TILES; i++)
			{
				if (tile_lf_manager.tiles[i].alive)
				{
					t = tile_lf_manager.tiles[i];
					DrawLevelTile(t.px * GRID_SZ, t.py * GRID_SZ, t.tx * TILE_SZ, t.ty * TILE_SZ, t.rot, t.flip, 1f);
				}
			}
		}

		// Draw layers behind/in front of main play area
		///////////////////////////////////////////////////////

		// Draw CN/RG logo
		//-------------------------------------
		public void DrawCN()
		{
			// Alpha fades in over the first 0.5 of draw_rg. The non-cn image also fades out: 2 ×
			// (3.5 - draw_rg) falls below 1 after 3.0, so draw_rg = 3.25 gives 0.5 and 3.5 gives
			// zero.
			if (cn_movie) DrawTileFull(Vector2.zero, 569, 320, C_white, Mathf.Min(1, draw_rg*2));
			else DrawTileFull(Vector2.zero, 569, 427, C_white, Mathf.Min(1, draw_rg * 2, 2*(3.5f - draw_rg)));
		}

		// Draw RG logo
		//-------------------------------------
		public void DrawRG()
		{
			// Same fade in and out as the non-cn branch of DrawCN, with the same 569 by 427 size.
			DrawTileFull(Vector2.zero, 569, 427, C_white, Mathf.Min(1, draw_rg * 2, 2 * (3.5f - draw_rg)));
		}

		// Draw background gradient
		////////////////////////////////////
		public void DrawBGGradient()
		{
			// The gradient moves opposite to the camera at 0.6 of its motion. Its vertical
			// placement depends on bgg_size, so resizing the gradient also shifts it.
			DrawTileFull(game_camera.screen_center * -0.6f + Vector2.up * (550 - bgg_size), 1000, bgg_size, C_bgg, bgg_alpha);
		}


		// Draw bg_mesh
		////////////////////////////////////

		public void DrawBG2LayerTiles()
		{
			Tile t;
			// This layer moves with 0.2 of the camera center and half the shake. The offset is
			// applied afterwards, together with BG2_SCL and BG2_ALPHA, to every quad added since
			// start_q.
			Vector2 offset = game_camera.screen_center * 0.2f + game_camera.shake * 0.5f;
			
			// Store initial quad location
			int start_q = quadIndex;

			for (int i = 0; i < tile_bg2_manager.MAX_TILES; i++)
			{
				if (tile_bg2_manager.tiles[i].alive)
				{
					t = tile_bg2_manager.tiles[i];
					DrawLevelTile(t.px * GRID_SZ, t.py * GRID_SZ, t.tx * TILE_SZ, t.ty * TILE_SZ, t.rot, t.flip, 1f);
				}
			}

			PreviousQuadsModify(start_q, offset, 0, BG2_SCL, BG2_ALPHA);
		}

		public void DrawBGLayerTiles()
		{
			Tile t;

			// Store initial quad location
			int start_q = quadIndex;

			// btm and top are the two anchor heights for this layer. They measure the level
			// borders from the camera limits, scaled by 0.75, and are pulled 40 units toward each
			// other.
			float vert_off = 40;
			float btm = (lvl_border_bottom - game_camera.limit_br.y) * 0.75f + vert_off;
			float top = (lvl_border_top - game_camera.limit_tl.y) * 0.75f - vert_off;

			if (draw_animatic)
			{
				// In animatic mode, the anchors follow the current screen center instead of the
				// camera limits. Only downward shake moves the bottom and only upward shake moves
				// the top.
				btm = (lvl_border_bottom - game_camera.screen_center.y - 20) * 0.75f + vert_off + Mathf.Min(0, game_camera.shake.y * 0.8f);
				top = (lvl_border_top - game_camera.screen_center.y + 20) * 0.75f - vert_off + Mathf.Max(0, game_camera.shake.y * 0.8f);
			}

			float tile_x;
			// The layer scrolls at half the camera's horizontal position plus 0.8 of the shake.
			float scroll_x = game_camera.screen_center.x * 0.5f + game_camera.shake.x * 0.8f;

			for (int i = 0; i < tile_bg_manager.MAX_TILES; i++)
			{
				if (tile_bg_manager.tiles[i].alive)
				{
					t = tile_bg_manager.tiles[i];

					tile_x = t.px * GRID_SZ - scroll_x;
					// A tile past either edge is moved by one full layer width (GRID_SZ × bg_width), and
					// only once, so the layer repeats sideways.
					if (tile_x > BG_RIGHT) tile_x -= GRID_SZ * bg_width;
					else if (tile_x < BG_LEFT) tile_x += GRID_SZ * bg_width;

					// Rows with py of zero or more hang from the top anchor, and rows with
					// negative py sit against the bottom anchor.
					if (t.py >= 0) DrawLevelTile(tile_x, t.py * GRID_SZ + top, t.tx * TILE_SZ, t.ty * TILE_SZ, t.rot, t.flip, 1f);
					else DrawLevelTile(tile_x, t.py * GRID_SZ + btm, t.tx * TILE_SZ, t.ty * TILE_SZ, t.rot, t.flip, 1f);
				}
			}

			// Set new screen offset
			url[qid_bg_back_mesh].renderer.material.SetVector("_ScreenOffset",
                        new Vector4(scroll_x / 16, (btm) / 16, 0, 0));

			// Positions are tested against BG_LEFT and BG_RIGHT before this scaling, so those
			// bounds are in unscaled units.
			PreviousQuadsScale(start_q, Vector2.zero, BG_SCL);
		}

		// Draw fg_mesh
		////////////////////////////////////

		public void DrawFGLayerTiles()
		{
			Tile t;
			
			// Store initial quad location
			int start_q = quadIndex;
			
			// Dividing by FG_SCL offsets the FG_SCL scaling applied to these quads at the end.
			float vert_off = UI_BOTTOM / FG_SCL;
			// Shake moves this layer opposite to the background at 0.4 strength. The bottom only
			// reacts when shake.y is negative, and the top only when it is positive.
			float btm = (lvl_border_bottom - game_camera.limit_br.y) * 0.75f + vert_off + Mathf.Max(0, game_camera.shake.y * -0.4f);
			float top = (lvl_border_top - game_camera.limit_tl.y) * 0.75f - vert_off + Mathf.Min(0, game_camera.shake.y * -0.4f);

			float tile_x;
			// The layer scrolls at the full camera x, faster than the background's 0.5, and the
			// shake is subtracted rather than added.
			float scroll_x = game_camera.screen_center.x * 1f - game_camera.shake.x * 0.4f;
			
			for (int i = 0; i < tile_fg_manager.MAX_TILES; i++)
			{
				if (tile_fg_manager.tiles[i].alive)
				{
					t = tile_fg_manager.tiles[i];
					
					tile_x = t.px * GRID_SZ - scroll_x;
					// The same one-shot sideways wrap as the background layer, using the FG bounds
					// and fg_width.
					if (tile_x > FG_RIGHT) tile_x -= GRID_SZ * fg_width;
					else if (tile_x < FG_LEFT) tile_x += GRID_SZ * fg_width;
					
					if (t.py >= 0) DrawLevelTile(tile_x, t.py * GRID_SZ + top, t.tx * TILE_SZ, t.ty * TILE_SZ, t.rot, t.flip, 1f);
					else DrawLevelTile(tile_x, t.py * GRID_SZ + btm, t.tx * TILE_SZ, t.ty * TILE_SZ, t.rot, t.flip, 1f);
				}
			}
			
			// Set new screen offset
			url[qid_fg_mesh].renderer.material.SetVector("_ScreenOffset",
			                                             new Vector4(scroll_x * 0.0185f, btm * 0.0185f, 0, 0));
			
			// All foreground quads added since start_q are scaled about the origin by FG_SCL.
			PreviousQuadsScale(start_q, Vector2.zero, FG_SCL);
		}

		// Draw game props
		////////////////////////////////

		public void DrawProps()
		{
			Prop p;
			Color c, ca;
			float s;
			Vector2 o;

			for (int i = 0; i < PropManager.MAX_PROPS; i++)
			{
				if (prop_manager.prop[i].alive)
				{
					p = prop_manager.prop[i];
					c = p.color;

					// The tint strength is random, with an upper bound that grows with
					// damage_flash. At damage_flash = 1 it ranges from 0.2 to 1.0; at zero or
					// below, no tint is applied.
					if (p.damage_flash > 0)
					{
						if (p.damage_cold) c = Color.Lerp(c, C_ice1, Random.Range(0.2f, 0.5f + 0.5f * p.damage_flash));
						else c = Color.Lerp(c, C_fire1, Random.Range(0.2f, 0.5f + 0.5f * p.damage_flash));
					}

					switch (p.type)
					{
						case PropType.AUTOLASER_DOOR:
						case PropType.AUTOLASER_FLASHING:

							// The door variant draws its beams 1.85 times wider than the flashing
							// variant.
							float sm = p.type == PropType.AUTOLASER_DOOR ? 1.85f : 1f;

							if (p.laser_timer > 0)
							{
								ca = Color.Lerp(C_bad2, C_bad4, Random.Range(0.00f, 1.00f));
								// A thin flickering quad whose alpha falls to zero as laser_timer
								// reaches 1.
								DrawQuadUI(p.position, Random.Range(0.4f, 0.5f), p.size_tall, ca, Random.Range(0.2f, 0.5f) * (1 - p.laser_timer), (int)AtlasIndex1.BOX_GRADIENT_LEFTRIGHT3);
							}

							if (!p.gone)
							{
								// The beam narrows with trigger_anim squared; trigger_anim = 0.5
								// gives 0.75 of sm × size. Flicker adds a random 0.5 to 2.5 times
								// its value.
								s = sm * p.size * (1 - p.trigger_anim * p.trigger_anim) + p.flicker * Random.Range(0.5f, 2.5f);

								ca = Color.Lerp(C_bad7, C_bad2, Random.Range(0.00f, 1.00f));
								if (p.damage_flash > 0) ca = Color.Lerp(ca, C_ice2, Random.Range(0.3f, 0.5f + 0.5f * p.damage_flash));

								DrawQuadUI(p.position, s, p.size_tall, ca, Random.Range(0.5f, 0.8f) * (1 - p.flicker * 0.5f), (int)AtlasIndex1.BOX_GRADIENT_LEFTRIGHT4);

								ca = Color.Lerp(C_bad4, C_bad1, Random.Range(0.00f, 1.00f));
								if (p.damage_flash > 0) ca = Color.Lerp(ca, C_ice4, Random.Range(0.3f, 0.5f + 0.5f * p.damage_flash));

								DrawQuadUI(p.position, s * 0.7f, p.size_tall, ca, Random.Range(0.6f, 0.9f) * (1 - p.flicker * 0.5f), (int)AtlasIndex1.BOX_GRADIENT_LEFTRIGHT2);

								ca = Color.Lerp(C_bad1, C_bad7, Random.Range(0.00f, 1.00f));
								if (p.damage_flash > 0) ca = Color.Lerp(ca, C_ice3, Random.Range(0.3f, 0.5f + 0.5f * p.damage_flash));
								
								DrawQuadUI(p.position, sm * p.size * 2 + p.trigger_anim, p.size_tall, ca, Random.Range(0.4f, 0.8f) * (1.1f - p.trigger_anim), (int)AtlasIndex1.BOX_GRADIENT_LEFTRIGHT);
							}

							s = 0.75f;
							o = Vector2.up * (p.size_tall - s);

							// c is reset to p.color, so the damage tint does not reach the end
							// caps.
							c = p.color;
							DrawQuadUI(p.position + o, 4.5f, s + 0.1f, c, 1, opt_classic ? (int)AtlasIndex1.CLASSIC_BASE_LASER1 : (int)AtlasIndex1.BASE_LASER1);
							// The bottom cap is the same sprite rotated by PI, placed size_tall -
							// 0.75 below the center while the top cap sits the same distance
							// above.
							DrawQuadUIRotated(p.position - o, 4.5f, s + 0.1f, Mathf.PI, c, 1, opt_classic ? (int)AtlasIndex1.CLASSIC_BASE_LASER1 : (int)AtlasIndex1.BASE_LASER1);

							break;

						case PropType.ENERGY_DOOR:

							// Beams are drawn only until trigger_anim reaches 1. The end caps
							// below are drawn in every state.
							if (p.trigger_anim < 1)
							{
								s = p.size * (1 - p.trigger_anim * p.trigger_anim);

								ca = Color.Lerp(C_lightning0, C_lightning3, Random.Range(0.00f, 1.00f));
								DrawQuadUI(p.position, s, p.size_tall, ca, Random.Range(0.5f, 0.8f), (int)AtlasIndex1.BOX_GRADIENT_LEFTRIGHT4);

								ca = Color.Lerp(C_lightning1, C_lightning4, Random.Range(0.00f, 1.00f));
								DrawQuadUI(p.position, s * 0.7f, p.size_tall, ca, Random.Range(0.6f, 0.9f), (int)AtlasIndex1.BOX_GRADIENT_LEFTRIGHT2);

								ca = Color.Lerp(C_lightning3, C_lightning4, Random.Range(0.00f, 1.00f));
								DrawQuadUI(p.position, p.size + 0.3f + p.trigger_anim, p.size_tall, ca, Random.Range(0.4f, 0.8f) * (1.1f - p.trigger_anim), (int)AtlasIndex1.BOX_GRADIENT_LEFTRIGHT);
							}

							s = 0.75f;
							o = Vector2.up * (p.size_tall - s + 0.03f);

							DrawQuadUI(p.position + o, p.size * 1.5f, s + 0.1f, c, 1, opt_classic ? (int)AtlasIndex1.CLASSIC_BASE_ENERGY1 : (int)AtlasIndex1.BASE_ENERGY1);
							DrawQuadUI(p.position - o, p.size * 1.5f, s + 0.1f, c, 1, opt_classic ? (int)AtlasIndex1.CLASSIC_BASE_ENERGY2 : (int)AtlasIndex1.BASE_ENERGY2);

							// The red indicator light is shown only while trigger_anim is below
							// 0.01.
							if (p.trigger_anim < 0.01f)
							{ 
								c = Color.Lerp(C_red, C_red_dark, pulse_out);
								DrawQuadUI(p.position - o, 0.5f, 0.5f, c, 1, (int)AtlasIndex1.CIRCLE_GRADIENT5);

								c = C_red;
								DrawQuadUI(p.position - o, 1.25f, 1.25f, c, Random.Range(0.7f, 0.8f), (int)AtlasIndex1.CIRCLE_GRADIENT1);
							}
							break;

						case PropType.STEEL_DOOR:

							// The frame quad stays at original_pos, 19 units below, while the door
							// panel follows p.position.
							DrawQuadUI(p.original_pos - Vector2.up * 19f, p.size * 1.25f, p.size_tall, c, 1, opt_classic ? (int)AtlasIndex1.CLASSIC_DOOR_BG1 : (int)AtlasIndex1.DOOR_BG1);
							DrawQuadUI(p.position, p.size, p.size_tall, c, 1, opt_classic ? (int)AtlasIndex1.CLASSIC_DOOR_FG1 : (int)AtlasIndex1.DOOR_FG1);

							if (p.trigger_anim < 0.01f)
							{
								c = Color.Lerp(C_red, C_red_dark, pulse_out);
								DrawQuadUI(p.original_pos - Vector2.up *  28f, 0.5f, 0.5f, c, 1, (int)AtlasIndex1.CIRCLE_GRADIENT5);

								c = C_red;
								DrawQuadUI(p.original_pos - Vector2.up *  28f, 1.25f, 1.25f, c, Random.Range(0.7f, 0.8f), (int)AtlasIndex1.CIRCLE_GRADIENT1);
							}
							break;

						case PropType.CRATE:

							if (opt_classic)
							{
								// The crate sprite is picked by room_world: worlds below 2 use
								// CRATE2. Multiplying c by 0.5 also halves its alpha before the
								// 0.3 overlay alpha is applied.
								DrawQuadUIRotated(p.position, p.size, p.size, p.rotation, c, 1, room_world < 2 ? (int)AtlasIndex1.CLASSIC_CRATE2 : (int)AtlasIndex1.CLASSIC_CRATE1);
								DrawQuadUIRotated(p.position, p.size, p.size, p.rotation, c * 0.5f, 0.3f, (int)AtlasIndex1.BLOCK_ICE2);
							}
							else
							{
								DrawQuadUIRotated(p.position, p.size, p.size, p.rotation, c, 1, room_world < 2 ? (int)AtlasIndex1.CRATE2 : (int)AtlasIndex1.CRATE1);
								DrawQuadUIRotated(p.position, p.size, p.size, p.rotation, c * 0.5f, 0.3f, (int)AtlasIndex1.BLOCK_ICE2);
							}
							
							break;

						case PropType.LIGHT_BLOCK:

							DrawQuadUIRotated(p.position, p.size, p.size, p.rotation, c, 1, opt_classic ? (int)AtlasIndex1.CLASSIC_BLOCK_LIGHT : (int)AtlasIndex1.BLOCK_LIGHT);
							DrawQuadUIRotated(p.position, p.size, p.size, p.rotation, c * 0.5f, 0.5f, (int)AtlasIndex1.BLOCK_ICE2);
							
							break;

						case PropType.HEAVY_BLOCK:

							// A full-size C_trail backing is drawn under a 0.95-size coloured
							// block. Outside classic style, a faint white layer is added with
							// alpha 0.1 plus 0.02 times pulse_out.
							DrawQuadUIRotated(p.position, p.size, p.size, p.rotation, C_trail, 1, (int)AtlasIndex1.BLOCK_HEAVY);
							DrawQuadUIRotated(p.position, p.size * 0.95f, p.size * 0.95f, p.rotation, c, 1, opt_classic ? (int)AtlasIndex1.CLASSIC_BLOCK_HEAVY : (int)AtlasIndex1.BLOCK_HEAVY);
							if (!opt_classic) DrawQuadUIRotated(p.position, p.size, p.size, p.rotation, C_white, pulse_out * 0.02f + 0.1f, (int)AtlasIndex1.BLOCK_HEAVY2);
							break;

						case PropType.ICE_BLOCK:

							// Three layers are drawn; the last ice layer is rotated by PI.
							DrawQuadUIRotated(p.position, p.size, p.size, p.rotation, C_blue, 0.7f, (int)AtlasIndex1.BLOCK_ICE2);
							DrawQuadUIRotated(p.position, p.size, p.size, p.rotation, c, 0.75f, opt_classic ? (int)AtlasIndex1.CLASSIC_BLOCK_ICE : (int)AtlasIndex1.BLOCK_ICE);
							DrawQuadUIRotated(p.position, p.size, p.size, p.rotation + Mathf.PI, C_blue_light, 0.4f, (int)AtlasIndex1.BLOCK_ICE2);
							break;

						case PropType.BARREL:

							// A dying barrel picks a random fire tint each frame.
							if (p.dying) c = Color.Lerp(c, C_fire2, Random.Range(0.3f, 1.0f));

							DrawQuadUIRotated(p.position, p.size, p.size, p.rotation, c, 1, (int)AtlasIndex1.BARREL1);
							break;

						case PropType.BLAST_SWITCH:

							DrawQuadUI(p.position, p.size, p.size, c, 1, opt_classic ? (int)AtlasIndex1.CLASSIC_BLAST_SWITCH1 : (int)AtlasIndex1.BLAST_SWITCH1);

							c = Color.Lerp(C_red, C_red_dark, pulse_out);
							DrawQuadUI(p.position, p.size * 0.3f, p.size * 0.3f, c, 1, (int)AtlasIndex1.CIRCLE_GRADIENT5);

							c = C_red;
							DrawQuadUI(p.position, p.size * 0.7f, p.size * 0.7f, c, Random.Range(0.7f, 0.8f), (int)AtlasIndex1.CIRCLE_GRADIENT1);
							break;
					}

					// The three debug strings are drawn for every alive prop, at 2, 3 and 4 units
					// above its position.
					DrawStringAlignCenter(p.debug_text1, p.position + Vector2.up * 2, 0.5f, C_yellow);
					DrawStringAlignCenter(p.debug_text2, p.position + Vector2.up * 3, 0.5f, C_yellow);
					DrawStringAlignCenter(p.debug_text3, p.position + Vector2.up * 4, 0.5f, C_yellow);
				}
			}
		}
	} // RGame class
} //namespace
