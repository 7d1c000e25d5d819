/*
 * Sets up the shared game state: pixel-scale statics, achievement reporting and popups, animation
 * sets, and a constructor that builds every color, option default, difficulty table and manager
 * object. The constructor runs in stages. It fills plain fields (colors, options, per-difficulty
 * multipliers, -1 sentinels for room, music and level indices), then creates the particle, UI,
 * entity, tile and input managers, passing each this instance, then reads the audio layer from the
 * UnityManager. It calls InitRooms, InitMovie and InitializeGlobals last, once every manager
 * exists. NewAchievement needs achieve_manager and ui_manager, so it only works after
 * construction.
 */
using UnityEngine;

namespace Ralvelia
{
	public partial class RGame
	{
		public static float TILE_SZ = 0.25f;
		/// <summary>
		/// One pixel when a tile is split into 256 steps: 0.25 * 0.00390625 = 0.0009765625. PX_BR
		/// uses the same formula. These statics are public and writable, so changing TILE_SZ later
		/// does not update them.
		/// </summary>
		public static float PX_TL = TILE_SZ*0.00390625f;
		public static float PX_BR = TILE_SZ*0.00390625f;

		/// <summary>
		/// Pi/16 radians per segment, which gives 2*pi / (pi/16) = 32 segments in a full circle.
		/// </summary>
		public static float ARC_SEGMENT = (Mathf.PI/16.0f); //The fraction of a circle between segments of a circle

		/// <summary>
		/// Static and shared by every RGame instance. Nothing in this file changes these from zero.
		/// </summary>
		public static float FRAMETIME_RATIO = 0;
		public static float FRAMETIME_ACTUAL = 0;
		public static float FRAMETIME_DRAW = 0;

		public static Vector2 SCREEN_CENTER = Vector2.zero;

		public static Vector2 ARENA_CENTER = new Vector2( 1080.0f, 1080.0f	);

		public static string DIR_SEP = "/"; //OS specific "\\" etc

		/// <summary>
		/// Resolves to (0, 1000). It is a public static field, not readonly, so any code can
		/// reassign it.
		/// </summary>
		public static Vector2 OFFSCREEN = ( Vector2.up*1000 )	;//"Saved" mutable vector, like no vector...

		public static float UI_TOUCH_BUFFER = 10;
		public static float UI_SELECT_BUFFER = 10f;

		public static int NUM_MENU_OPTIONS = 1;

		/// <summary>
		/// The &amp;&amp; short-circuits, so IsAvailable is only read when SteamInterface is
		/// non-null.
		/// </summary>
		public bool PlatformAchievementsActive()
		{
			return Steamworks.SteamInterface != null && Steamworks.SteamInterface.IsAvailable;
		}

		public void PlatformAchievementsInit()
		{
		}

		public void ForcePreviousAchievements()
		{
		}

		/// <summary>
		/// id indexes achieve_names, achieve_desc and ach_ids alike, so it must be valid in all
		/// three. ach_ids holds 19 entries (0 to 18).
		/// </summary>
		public void NewAchievement(int id)
		{
			string header = achieve_manager.achieve_names[id];
			string body = achieve_manager.achieve_desc[id];
			if (PlatformAchievementsActive())
			{
				// The platform unlock is skipped when achievements are inactive. The on-screen
				// popup below is still created.
				Stats.SetAchievement(ach_ids[id]);
			}
			// The popup is placed above the screen center by UI_TOP + 80.
			int ach_box = ui_manager.CreateUIElement(SCREEN_CENTER + Vector2.up*(UI_TOP+80), 7990, UIElementType.ACHIEVEMENT_ADD, header, body);
			// A negative index is treated as no element created. In that case none of the popup
			// fields are touched and achieve_timer does not advance.
			if (ach_box > -1)
			{
				ui_manager.ui_element[ach_box].flash = true;
				ui_manager.ui_element[ach_box].death_timer = 5;
				// Each popup takes the current achieve_timer and then pushes it forward 5.5.
				// Starting from 0, three achievements in a row get 0, 5.5 and 11, which offsets
				// them from one another. This file never resets achieve_timer.
				ui_manager.ui_element[ach_box].anim_state3 = achieve_timer;
				achieve_timer += 5.5f;
			}
		}

		/// <summary>
		/// Replaces anim_sets with a fresh array sized by the NUM_ANIMTYPES count, so every slot is
		/// non-null afterwards.
		/// </summary>
		public void InitAnims()
		{
			//Load up anim frames with some default start values
			anim_sets = new AnimSet[(int)AnimTypes.NUM_ANIMTYPES];
			for( int i=0 ; i < (int)AnimTypes.NUM_ANIMTYPES; i ++)
				anim_sets[i] = new AnimSet(this);

			// Only slot 0 gets frames here, loaded as PLAYER type. Frames are loaded before
			// InitFramesPlayer runs on the same set.
			anim_sets[0].LoadAnimFrames(2, (int)AnimTypes.PLAYER);
			anim_sets[0].InitFramesPlayer();
		}

		/// <summary>
		/// gm must be non-null, because the audio lookup near the end dereferences game_manager.
		/// </summary>
		public RGame(UnityManager gm)
		{
			// Eleven grays, saturation zero, with brightness 1.0 at index 0 falling by 0.1 per
			// step. Index 3 gives 0.7 and index 10 gives black.
			C_darken = new Color[]
			{
				HSBColor.ConvertToColor(  0.0f, 0.0f,1.0f ),
				HSBColor.ConvertToColor(  0.0f, 0.0f,0.9f ),
				HSBColor.ConvertToColor(  0.0f, 0.0f,0.8f ),
				HSBColor.ConvertToColor(  0.0f, 0.0f,0.7f ),
				HSBColor.ConvertToColor(  0.0f, 0.0f,0.6f ),
				HSBColor.ConvertToColor(  0.0f, 0.0f,0.5f ),
				HSBColor.ConvertToColor(  0.0f, 0.0f,0.4f ),
				HSBColor.ConvertToColor(  0.0f, 0.0f,0.3f ),
				HSBColor.ConvertToColor(  0.0f, 0.0f,0.2f ),
				HSBColor.ConvertToColor(  0.0f, 0.0f,0.1f ),
				HSBColor.ConvertToColor(  0.0f, 0.0f,0.0f ),
			};

			debug_text1 = string.Empty;
			debug_text2 = string.Empty;
			debug_text3 = string.Empty;

			draw_rg = 3.5f;

			//Draw the main title sparkle effect
			title_pos = Vector2.zero;
			title_scl = 0.5f;
			title_tex = Vector2.zero;

			//Line effect
			line_posbg = new Vector2(0, 0);
			line_pos1 = new Vector2(0, 0);
			line_scl1 = 16.0f;
			line_pos2 = new Vector2(0, 0);
			line_scl2 = 16.0f;

			cn_movie = true;

			bgg_size = 250;
			bgg_alpha = 0.5f;
			C_bgg = Color.black;
			// Hue 21/300 = 0.07.
			C_door1 = HSBColor.ConvertToColor(  21.0f/300.0f, 0.35f,0.35f );
			d_pivot = Vector2.zero;

			C_player_skin =   HSBColor.ConvertToColor( 0.12f, 0.15f, 0.875f);

			C_map = new Color[5];
			C_map_cave = HSBColor.ConvertToColor( 0.05f, 0.5f, 0.4f);
			C_map_sewer = HSBColor.ConvertToColor( 0.12f, 0.3f, 0.55f);
			C_map_city= HSBColor.ConvertToColor( 0.6f, 0.5f, 0.4f);
			C_map_factory = HSBColor.ConvertToColor( 0.9f, 0.01f, 0.55f);

			// The bounds are centered on the origin, and right minus left gives 1000 - (-1000) =
			// 2000, matching arena_width. The same holds for height. Keep the four edges and the
			// two sizes in step when changing any of them.
			arena_width = 2000.0f;
			arena_height = 2000.0f;
			arena_top = -1000.0f;
			arena_bottom = 1000.0f;
			arena_left = -1000.0f;
			arena_right = 1000.0f;

			//System colors:
			//Note, these are not all used!
			//Red spectrum
			C_red =    HSBColor.ConvertToColor( 0,         1.0f, 1.0f );
			C_orange = HSBColor.ConvertToColor( 0.08f,     1.0f, 1f);
			C_yellow = HSBColor.ConvertToColor( 0.16f,     1f, 1f );
			C_green =  HSBColor.ConvertToColor( 0.31f,     0.8f, 1f );
			C_aqua =   HSBColor.ConvertToColor( 0.5f,      1f, 1f );
			C_blue =   HSBColor.ConvertToColor( 0.66f,     1f, 1f );
			C_purple = HSBColor.ConvertToColor( 0.83f,     1f, 1f );
			C_pink =   HSBColor.ConvertToColor( 0.92f,     0.9f, 1f );
			C_blue_light =  HSBColor.ConvertToColor( 0.63f,     0.2f, 1f );

			C_red_dark =    HSBColor.ConvertToColor( 0.0f,      1.0f, 0.5f );
			C_orange_dark = HSBColor.ConvertToColor( 0.08f,    1.0f, 0.5f );
			C_yellow_dark = HSBColor.ConvertToColor( 0.16f,    1f, 0.5f );
			C_green_dark =  HSBColor.ConvertToColor( 0.33f,    1f, 0.5f );
			C_aqua_dark =   HSBColor.ConvertToColor( 0.5f,     1f, 0.5f );
			C_blue_dark =   HSBColor.ConvertToColor( 0.66f,    1f, 0.5f );
			C_purple_dark = HSBColor.ConvertToColor( 0.83f,    1f, 0.5f );
			C_pink_dark =   HSBColor.ConvertToColor( 0.92f,    0.9f, 0.5f );

			//Gray/White spectrum
			C_white =      HSBColor.ConvertToColor( 0.0f,  0.0f, 1.0f);
			C_gray_light = HSBColor.ConvertToColor( 0.0f,  0.0f, 0.75f);
			C_gray =       HSBColor.ConvertToColor( 0.0f,  0.0f, 0.5f);
			C_gray_dark =  HSBColor.ConvertToColor( 0.0f,  0.0f, 0.25f);

			// The same ramp as C_darken from 0.9 down to 0.1, stored as separate fields.
			C_gray9 =       HSBColor.ConvertToColor( 0.0f,  0.0f, 0.9f);
			C_gray8 =       HSBColor.ConvertToColor( 0.0f,  0.0f, 0.8f);
			C_gray7 =       HSBColor.ConvertToColor( 0.0f,  0.0f, 0.7f);
			C_gray6 =       HSBColor.ConvertToColor( 0.0f,  0.0f, 0.6f);
			C_gray5 =       HSBColor.ConvertToColor( 0.0f,  0.0f, 0.5f);
			C_gray4 =       HSBColor.ConvertToColor( 0.0f,  0.0f, 0.4f);
			C_gray3 =       HSBColor.ConvertToColor( 0.0f,  0.0f, 0.3f);
			C_gray2 =       HSBColor.ConvertToColor( 0.0f,  0.0f, 0.2f);
			C_gray1 =       HSBColor.ConvertToColor( 0.0f,  0.0f, 0.1f);

			C_black = HSBColor.ConvertToColor( 0.0f,  0.0f, 0f);

			//Enemy/projectile colors
			C_fire0 = HSBColor.ConvertToColor( 0.0f, 0.9f, 0.4f);
			// Each numbered family moves through hue while saturation and brightness change, so
			// higher numbers come out brighter.
			C_fire1 = HSBColor.ConvertToColor( 0.02f, 0.9f,  0.72f);
			C_fire2 = HSBColor.ConvertToColor( 0.09f, 0.9f, 0.93f);
			C_fire3 = HSBColor.ConvertToColor( 0.12f, 0.9f,  0.97f);
			C_fire4 = HSBColor.ConvertToColor( 0.15f, 0.9f,   1.0f);

			C_laser0 = HSBColor.ConvertToColor( 0.8f, 0.9f, 0.7f);
			C_laser1 = HSBColor.ConvertToColor( 0.9f, 0.85f, 0.85f);
			C_laser2 = HSBColor.ConvertToColor( 0.00f, 0.7f,  0.95f);
			C_laser3 = HSBColor.ConvertToColor( 0.1f, 0.65f, 0.97f);
			C_laser4 = HSBColor.ConvertToColor( 0.2f, 0.6f,   1.0f);

			C_wave0 = HSBColor.ConvertToColor( 0.40f, 0.9f, 0.8f);
			C_wave1 = HSBColor.ConvertToColor( 0.32f, 0.8f, 0.88f);
			C_wave2 = HSBColor.ConvertToColor( 0.24f,  0.7f,  0.92f);
			C_wave3 = HSBColor.ConvertToColor( 0.2f, 0.6f, 0.96f);
			C_wave4 = HSBColor.ConvertToColor( 0.16f, 0.5f,   1.0f);

			C_nrg0 = HSBColor.ConvertToColor( 0.8f, 0.9f, 0.8f);
			C_nrg1 = HSBColor.ConvertToColor( 0.9f, 0.8f, 0.88f);
			C_nrg2 = HSBColor.ConvertToColor( 0.97f,  0.7f,  0.92f);
			C_nrg3 = HSBColor.ConvertToColor( 0.05f, 0.6f, 0.96f);
			C_nrg4 = HSBColor.ConvertToColor( 0.11f, 0.5f,   1.0f);

			C_ice0 = HSBColor.ConvertToColor( 0.68f, 0.6f, 0.86f);
			C_ice1 = HSBColor.ConvertToColor( 0.66f, 0.5f, 0.91f);
			C_ice2 = HSBColor.ConvertToColor( 0.64f, 0.4f, 0.95f);
			C_ice3 = HSBColor.ConvertToColor( 0.62f, 0.25f, 0.98f);
			C_ice4 = HSBColor.ConvertToColor( 0.60f, 0.1f,   1.0f);

			C_heart0 = HSBColor.ConvertToColor( 0.74f, 0.8f, 0.9f);
			C_heart1 = HSBColor.ConvertToColor( 0.88f, 0.8f, 0.95f);
			C_heart2 = HSBColor.ConvertToColor( 0.00f, 0.8f, 0.97f);
			C_heart3 = HSBColor.ConvertToColor( 0.08f, 0.75f,  0.99f);
			C_heart4 = HSBColor.ConvertToColor( 0.12f, 0.6f, 1.0f);
			C_heart5 = HSBColor.ConvertToColor( 0.12f, 0.4f,   1.0f);
			C_heart6 = HSBColor.ConvertToColor( 0.12f, 0.2f,   1.0f);

			C_lightning0 = HSBColor.ConvertToColor( 0.10f, 0.9f, 0.7f);
			C_lightning1 = HSBColor.ConvertToColor( 0.12f, 0.85f, 0.85f);
			C_lightning2 = HSBColor.ConvertToColor( 0.14f,  0.8f,  0.95f);
			C_lightning3 = HSBColor.ConvertToColor( 0.16f, 0.75f, 1f);
			C_lightning4 = HSBColor.ConvertToColor( 0.18f, 0.6f, 1f);
			C_lightning5 = HSBColor.ConvertToColor( 0.18f, 0.4f, 1f);
			C_lightning6 = HSBColor.ConvertToColor( 0.18f, 0.2f, 1f);

			C_warp0 = HSBColor.ConvertToColor( 0.56f, 0.95f, 0.8f);
			C_warp1 = HSBColor.ConvertToColor( 0.58f, 0.85f, 0.88f);
			C_warp2 = HSBColor.ConvertToColor( 0.59f,  0.75f,  0.95f);
			C_warp3 = HSBColor.ConvertToColor( 0.60f,  0.6f, 1f);
			C_warp4 = HSBColor.ConvertToColor( 0.60f, 0.4f, 1f);
			C_warp5 = HSBColor.ConvertToColor( 0.60f,  0.1f, 1f);

			C_upgrade0 = HSBColor.ConvertToColor( 0.62f, 0.9f, 0.7f);
			C_upgrade1 = HSBColor.ConvertToColor( 0.58f, 0.85f, 0.85f);
			C_upgrade2 = HSBColor.ConvertToColor( 0.54f,  0.8f,  0.95f);
			C_upgrade3 = HSBColor.ConvertToColor( 0.52f,  0.75f,  1f);
			C_upgrade4 = HSBColor.ConvertToColor( 0.50f,  0.6f, 1f);
			C_upgrade5 = HSBColor.ConvertToColor( 0.50f, 0.4f, 1f);

			C_bad0 = HSBColor.ConvertToColor( 0.60f, 0.9f, 0.8f);//green white fire flame pickup
			C_bad1 = HSBColor.ConvertToColor( 0.70f, 0.9f, 0.9f);//purple white snow pickup/enemy
			C_bad2 = HSBColor.ConvertToColor( 0.80f, 0.9f, 0.95f);//red white swarm
			C_bad3 = HSBColor.ConvertToColor( 0.90f, 0.9f, 0.99f);//magenta white spinner
			C_bad4 = HSBColor.ConvertToColor( 0.00f, 0.9f, 1.0f);//orange sun

			C_bad5 = HSBColor.ConvertToColor( 0.90f, 0.5f, 1.0f);//pink ray swarm
			C_bad6 = HSBColor.ConvertToColor( 0.00f, 0.5f, 1.0f);//red ray swarm

			C_bad7 = HSBColor.ConvertToColor( 0.05f, 0.9f, 1.0f);//orange light
			C_bad8 = HSBColor.ConvertToColor( 0.10f, 0.9f, 1.0f);//yello tiny spark
			C_bad9 = HSBColor.ConvertToColor( 0.15f, 0.9f, 1.0f);//green small spark

			// Nine hues at saturation 0.25. The b and c sets below repeat the same hues at
			// brightness 0.75 and 0.55.
			C_enemy1 = HSBColor.ConvertToColor( 0.60f, 0.25f, 1.0f);
			C_enemy2 = HSBColor.ConvertToColor( 0.65f, 0.25f, 1.0f);
			C_enemy3 = HSBColor.ConvertToColor( 0.70f, 0.25f, 1.0f);
			C_enemy4 = HSBColor.ConvertToColor( 0.80f, 0.25f, 1.0f);
			C_enemy5 = HSBColor.ConvertToColor( 0.90f, 0.25f, 1.0f);
			C_enemy6 = HSBColor.ConvertToColor( 0.00f, 0.25f, 1.0f);
			C_enemy7 = HSBColor.ConvertToColor( 0.05f, 0.25f, 1.0f);
			C_enemy8 = HSBColor.ConvertToColor( 0.10f, 0.25f, 1.0f);
			C_enemy9 = HSBColor.ConvertToColor( 0.15f, 0.25f, 1.0f);

			C_enemy1b = HSBColor.ConvertToColor( 0.60f, 0.25f, 0.75f);
			C_enemy2b = HSBColor.ConvertToColor( 0.65f, 0.25f, 0.75f);
			C_enemy3b = HSBColor.ConvertToColor( 0.70f, 0.25f, 0.75f);
			C_enemy4b = HSBColor.ConvertToColor( 0.80f, 0.25f, 0.75f);
			C_enemy5b = HSBColor.ConvertToColor( 0.90f, 0.25f, 0.75f);
			C_enemy6b = HSBColor.ConvertToColor( 0.00f, 0.25f, 0.75f);
			C_enemy7b = HSBColor.ConvertToColor( 0.05f, 0.25f, 0.75f);
			C_enemy8b = HSBColor.ConvertToColor( 0.10f, 0.25f, 0.75f);
			C_enemy9b = HSBColor.ConvertToColor( 0.15f, 0.25f, 0.75f);

			C_enemy1c = HSBColor.ConvertToColor( 0.6f, 0.25f, 0.55f);
			C_enemy2c = HSBColor.ConvertToColor( 0.65f, 0.25f, 0.55f);
			C_enemy3c = HSBColor.ConvertToColor( 0.70f, 0.25f, 0.55f);
			C_enemy4c = HSBColor.ConvertToColor( 0.80f, 0.25f, 0.55f);
			C_enemy5c = HSBColor.ConvertToColor( 0.90f, 0.25f, 0.55f);
			C_enemy6c = HSBColor.ConvertToColor( 0.00f, 0.25f, 0.55f);
			C_enemy7c = HSBColor.ConvertToColor( 0.05f, 0.25f, 0.55f);
			C_enemy8c = HSBColor.ConvertToColor( 0.10f, 0.25f, 0.55f);
			C_enemy9c = HSBColor.ConvertToColor( 0.15f, 0.25f, 0.55f);

			//UI colors
			C_ui_bg0e = HSBColor.ConvertToColor( 0.975f, 0.67f, 0.4f);
			C_ui_bg0d = HSBColor.ConvertToColor( 0.975f, 0.65f, 0.5f);
			C_ui_bg0c = HSBColor.ConvertToColor( 0.975f, 0.63f, 0.6f);
			C_ui_bg0b = HSBColor.ConvertToColor( 0.975f, 0.61f, 0.7f);
			C_ui_bg0a = HSBColor.ConvertToColor( 0.975f, 0.6f, 0.76f);

			C_ui_bg0 = HSBColor.ConvertToColor( 0.975f, 0.59f, 0.8f);
			C_ui_bg1 = HSBColor.ConvertToColor( 0.975f, 0.55f, 0.9f);
			C_ui_bg2 = HSBColor.ConvertToColor( 0.975f, 0.52f, 0.95f);
			C_ui_bg3 = HSBColor.ConvertToColor( 0.975f, 0.5f, 0.99f);
			C_ui_bg4 = HSBColor.ConvertToColor( 0.975f, 0.45f, 1.0f);
			C_ui_bg5 = HSBColor.ConvertToColor( 0.975f, 0.38f, 1.0f);

			C_ui_fg0 = HSBColor.ConvertToColor( 0.58f, 0.45f, 0.5f);
			C_ui_fg1 = HSBColor.ConvertToColor( 0.58f, 0.43f, 0.6f);
			C_ui_fg2 = HSBColor.ConvertToColor( 0.58f, 0.41f, 0.7f);
			C_ui_fg3 = HSBColor.ConvertToColor( 0.58f, 0.4f, 0.8f);
			C_ui_fg4 = HSBColor.ConvertToColor( 0.58f, 0.35f, 0.9f);
			C_ui_fg5 = HSBColor.ConvertToColor( 0.58f, 0.30f, 1.0f);
			C_ui_fg6 = HSBColor.ConvertToColor( 0.58f, 0.15f, 1.0f);

			C_ui_hi0 = HSBColor.ConvertToColor( 0.975f, 0.4f, 0.6f);
			C_ui_hi1 = HSBColor.ConvertToColor( 0.975f, 0.3f, 0.75f);
			C_ui_hi2 = HSBColor.ConvertToColor( 0.975f, 0.2f, 0.9f);
			C_ui_hi3 = HSBColor.ConvertToColor( 0.975f, 0.1f, 1.0f);
			C_ui_hi4 = HSBColor.ConvertToColor( 0.975f, 0.0f, 1.0f);

			C_ui_alt0 = HSBColor.ConvertToColor( 0.08f, 0.9f, 0.6f);
			C_ui_alt1 = HSBColor.ConvertToColor( 0.085f, 0.9f, 0.75f);
			C_ui_alt2 = HSBColor.ConvertToColor( 0.09f, 0.9f, 0.9f);
			C_ui_alt3 = HSBColor.ConvertToColor( 0.095f, 0.9f, 1.0f);
			C_ui_alt4 = HSBColor.ConvertToColor( 0.10f, 0.7f, 1.0f);


			//Level of audio
			opt_volume_sfx = 3;
			opt_volume_music = 2;

			opt_language = -1;//0 is english, <0 for auto, sentinel value of -1

			opt_flash_allowed = true;


			//Gamepad or virtual c. stuff
			opt_vc_size = 1;
			opt_allow_gamepad = true;
			// Four zero vectors until set elsewhere.
			opt_vc_offset = new Vector2[4];//center in 4 corners

			opt_gfx_particles = 2;
			opt_gfx_detail = 2;

			opt_gfx_tex = 2;
			opt_gfx_texui = 2;

			opt_gfx_res_idx = -1;
			steam_version = true;//This naming improves merging from other
			opt_gfx_blur = true;
			opt_gfx_bloom = true;

			opt_gfx_contrast = true;
			mouse_controls = true;
			mouse_menu_selection = -1;//Menu option to select


			//global to game
			room_num = -1;
			// -1 marks "no room yet" for both the current and previous room.
			room_prev = -1;
			diff_level = (int)DLevel.NORMAL;

			//VALUE ADJUSTMENTS
			//{min, normal, max}
			diff_string = new string[]{"DIFF_EASY","DIFF_NORMAL","DIFF_HARD"};

			// Each table has three entries in the same easy, normal, hard order as diff_string,
			// and is picked by a difficulty index. Most values rise with difficulty; enemy_move on
			// normal is 1.10.
			d1_player_flash = new float[]{1.5f, 1.10f, 0.8f };//Red hurt blast
			d1_enemy_hp = new float[]{0.75f, 1.0f, 1.35f};//Enemy Hitpoints
			d1_boss_hp = new float[]{0.75f, 1.3f, 1.75f};//Boss Hitpoints
			d1_enemy_move = new float[]{0.75f, 1.10f, 1.45f};//Movement
			d1_enemy_turn = new float[]{0.8f, 1.10f, 1.4f};
			d1_enemy_refire = new float[]{0.8f, 1.05f, 1.30f};//Refire rate

			d1_enemy_shots = new float[]{0.8f, 1.05f, 1.35f};//Shot Speed
			d1_enemy_shot_dmg = new float[]{0.8f, 1.00f, 1.20f};//Shot Damage
			d1_enemy_coll_dmg = new float[]{0.8f, 1.00f, 1.20f};//Collision Damage
			// This one falls as difficulty rises (1.2 easy, 0.9 hard), as does player_flash.
			d1_enemy_push = new float[]{1.2f, 1.0f, 0.9f};//Push Speed
			d1_enemy_homing = new float[]{0.65f, 1.05f, 1.15f};//Homing strength

			d1_enemy_stun = new float[]{0.75f, 1.0f, 1.05f};//Stun / Heat Load

			d1_enemy_mine = new int[]{8, 10, 12};//Mine chance - also adjusts # per level
			d1_explosion = new float[]{0.8f, 1.05f, 1.25f};
			d1_laser_damage = new float[]{0.25f, 0.50f, 1.0f};

			// Drop chances fall as difficulty rises.
			d1_drop_health = new float[]{0.35f, 0.30f, 0.275f};
			d1_drop_power = new float[]{0.225f, 0.2f, 0.175f};

			d1_power_usage = new float[]{0.7f, 1.0f, 1.0f};
			d1_auto_timer = new float[]{0.7f, 0.9f, 1.0f};

			// A second full set with the same layout as d1. Its normal and hard values are higher
			// for hp, movement, turning, refire and shot speed; enemy_move on normal is 1.4
			// against 1.10 in d1. The remaining tables match d1.
			d2_player_flash = new float[]{1.5f, 1.0f, 0.8f };//Red hurt blast
			d2_enemy_hp = new float[]{0.75f,1.15f,1.45f};//Enemy Hitpoints
			d2_boss_hp = new float[]{0.75f, 1.5f, 1.8f};//Boss Hitpoints

			d2_enemy_move = new float[]{0.75f,1.4f,1.7f};//Movement
			d2_enemy_turn = new float[]{0.8f,1.35f,1.7f};//Turning
			d2_enemy_refire = new float[]{0.8f, 1.2f, 1.5f};//Refire Rate
			d2_enemy_shots = new float[]{0.8f, 1.2f, 1.5f};//Shot Speed
			d2_enemy_shot_dmg = new float[]{0.8f, 1f, 1.2f};//Shot Damage
			d2_enemy_coll_dmg = new float[]{0.8f, 1f, 1.2f};//Collision Damage
			d2_enemy_push = new float[]{1.2f, 1.0f, 0.9f};//Push Speed
			d2_enemy_homing = new float[]{0.65f, 1.1f, 1.2f};//Homing strength

			d2_enemy_stun = new float[]{0.75f, 1.0f, 1.05f};//Stun / Heat Load

			d2_enemy_mine = new int[]{8, 10, 12};//Mine chance - also adjusts # per level
			d2_explosion = new float[]{0.8f, 1.05f, 1.25f};
			d2_laser_damage = new float[]{0.25f, 0.50f, 1.0f};

			d2_drop_health = new float[]{0.35f, 0.30f, 0.275f};
			d2_drop_power = new float[]{0.225f, 0.2f, 0.175f};

			d2_power_usage = new float[]{0.7f, 1.0f, 1.0f};
			d2_auto_timer = new float[]{0.7f, 0.9f, 1.0f};

			music_cur_track = -1;
			music_next_track = -1;
			music_pause_fade = 1.0f;

			using_360 = true;//Is 360 controller used?

			// Twelve flags, all false at start.
			help_done = new bool[12];

			alternate_frame = true;
			menu_use_mouse = true;

			// Five volume steps each, with index 0 silent. The music levels sit slightly below the
			// sfx levels at every step above zero.
			v_sfx = new float[]{0.0f, 0.25f, 0.55f, 0.8f, 1.05f};
			v_music = new float[]{0.0f, 0.2f, 0.45f, 0.7f, 0.95f};
			old_world_num = -1;//Safety!

			// Spans 1850 units horizontally and 700 vertically.
			top_left = new Vector2( -1650.0f, -50.0f);
			bottom_right = new Vector2( 200.0f, 650.0f);

			// -1 means no background or foreground index is chosen yet. The _old copies start with
			// the same sentinel.
			level_bg2_idx = -1;
			level_bg_idx = -1;
			level_fg_idx = -1;

			level_bg2_old = -1;
			level_bg_old = -1;
			level_fg_old = -1;

			// String IDs passed to Stats.SetAchievement, indexed by the same id as the achievement
			// names and descriptions.
			ach_ids = new string[]{
			"PPGDOT_takeoff","PPGDOT_sewers","PPGDOT_blossom","PPGDOT_bubbles","PPGDOT_mayor","PPGDOT_beatgame",
			"PPGDOT_boxblaster","PPGDOT_100robots","PPGDOT_bash10","PPGDOT_10by5",
			"PPGDOT_charge","PPGDOT_explorer","PPGDOT_allboosters","PPGDOT_maxpower",
			"PPGDOT_maxhealth","PPGDOT_tripleboost","PPGDOT_clearall","PPGDOT_hardcore","PPGDOT_keyquest",};
			PlatformAchievementsInit();

			// Must be assigned before the audio lookup below.
			game_manager = gm;
			// cn_movie is set true earlier in this constructor, so the camera background is always
			// set to black here.
			if ( cn_movie )
				SetCameraBGColor( C_black, 1.0f	);

			// The managers are built after all the fields above, so every color and option is
			// already set when they receive this instance.
			pm_back = new ParticleManager(this, 500);			pm_front = new ParticleManager(this, 500);
			pm_ring = new RingManager(this, 50);
			ui_manager = new UIManager( this );

			player = new Player(this);
			item_manager = new ItemManager(this);
			prop_manager = new PropManager(this);
			enemy_manager = new EnemyManager(this);
			proj_manager = new ProjectileManager(this);
			localizer = new Localizer(this);
			game_camera = new GameCamera(this);
			achieve_manager = new AchievementManager(this);
			line_manager = new LineManager( this );

			// Five tile managers that differ only in their integer argument, -1 through 3.
			tile_bg2_manager = new TileManager( this, -1 );
			tile_bg_manager = new TileManager( this, 0 );
			tile_lb_manager = new TileManager( this, 1 );
			tile_lf_manager = new TileManager( this, 2 );
			tile_fg_manager = new TileManager( this, 3 );

			controller = new Controller(this);

			// Reads the audio object from the UnityManager, which throws if gm was null.
			audio = game_manager.audio_layer_script;

			// These run last because by now every manager and table above has been created.
			InitRooms();
			InitMovie();
			InitializeGlobals();
		}
	}
}
