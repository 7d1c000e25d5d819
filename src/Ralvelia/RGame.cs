using UnityEngine;
using System.Collections.Generic;

namespace Ralvelia
{
/// <summary>
/// Shared game state: drawing setup, palette, per-difficulty tuning, options, rooms, map, saves,
/// cutscenes and the state machine. Most fields are public so other systems read and write them
/// directly.
/// </summary>
public partial class RGame
{
	// general constants -------------------------------------------

	public const float UI_FADE = 0.75f;
	public const float MENU_DELAY = 0.5f; // min amount of time you have to hold for a menu confirm to activate
	public const float MENU_MINI_DELAY = 0.25f; // min amount of time you need to hold for a menu down to activate
	public const float DOOR_FADE = 0.3f; // min amount of time to wait between help menu when going through a door
	public const float MOVIE_FADE = 0.3f; // min amount of time from end of movie before STATE_PLAYING can resume
	public const float LINE_FADE = 0.2f; // min amount of fade-out time before doing the line effect
	public const float BG2_SCL = 8.0f; // for 2-layer backgrounds, the size of the second background layer
	public const float BG2_ALPHA = 0.35f; // for 2-layer backgrounds, the alpha of the second background layer
	public const float BG_SCL = 8.0f; // the size of the background image, in tiles
	public const float FG_SCL = 16.0f; // the size of the foreground image, in tiles
	public const float DOOR_THICK = 0.3f; // the thickness of locked doors, in meters
	public const float GRID_SZ = 10.0f; // the size of the grid on the background
	/// <summary>
	/// Derived from GRID_SZ, so changing GRID_SZ keeps the half-size in step: 10 gives 5.
	/// </summary>
	public const float GRID_SZH = GRID_SZ*0.5f; // the size of the grid on the background, half-size
	public const float MAP_SCALE = 0.75f; // scale of tile images on the map
	public const float MAP_ICON_SZ = 21.0f; // size of map icons
	public const float LEGEND_W = 150.0f; // width of map legend

	public string[] ach_ids; // achievement ids
	public float achieve_timer; // when set to a positive number, shows an "ACHIEVEMENTS EARNED:" popup
	public bool used_other_save;
	public bool game_center; // the build this was made for supports game center

	public AnimSet[] anim_sets; // animation sets for the player and enemies


	// rendering and sprites -------------------------------------------

	public UnityRenderLayer[] url; // a collection of UnityRenderLayers that draw similar things to consolidate the number of draw calls

	public Color[] C_darken; // a color used to fade out the UI

	public bool draw_debug; // draws variables for debugging purposes
	public string debug_text1; // debug vars to display
	public string debug_text2; // debug vars to display
	public string debug_text3; // debug vars to display
	public bool draw_animatic; // draws the animatic
	public float fs_fade;
	public bool hide_bg; // some effects hide the background -- a boolean for that
	public bool hide_most_ui; // some effects really want to hide the part of the UI that doesn't overlap the arena
	public float draw_rg; // the studio logo
	public Vector2 title_pos; // for the title in the top-left corner
	public float title_scl;
	public Vector2 title_tex;
	public bool title_draw;
	public Vector2 line_posbg, line_pos1, line_pos2; // for the two-line dividers in the background
	public float line_scl1, line_scl2;
	public bool cn_movie; // when true, the intro is a movie, otherwise it's not
	public float bgg_size; // on-screen BG effect
	public float bgg_alpha;
	public Color C_bgg;
	public Color C_door1; // the color of the door
	public Vector2 d_pivot; // for doors
	public float d_rot;
	public bool invuln_alt; // for the player ship, changes color
	public Color C_player_skin;
	public Vector2 map_center; // for scrolling the map
	public float map_slide;
	public float map_pulse;
	public Color[] C_map; // for drawing the map
	public Color C_map_cave, C_map_sewer, C_map_city, C_map_factory;


	public GameAtlas[] atlas; // all of the GameAtlas objects for the game
	public GameAtlas cur_atlas; // the currently selected GameAtlas

	public FontInfo[] font; // all of the FontInfo objects for the game
	public FontInfo cur_font; // the currently selected FontInfo

	/// <summary>
	/// Arrays of GameAtlas objects are expected to hold this many entries.
	/// </summary>
	const int NUM_ATLASES = 20; // how many atlas classes are there?
	/// <summary>
	/// Arrays of FontInfo objects are expected to hold this many entries.
	/// </summary>
	const int NUM_FONTS = 3; // how many font textures are there?

	/// <summary>
	/// The vertex, UV and colour arrays share one index space. Each quad uses entries starting from
	/// quadIndex, so the three arrays must stay the same length and in step.
	/// </summary>
	public Vector3[] vertices; // collection of all vertex positions for the whole game, to reduce fragmentation
	public Vector2[] UVs; // collection of all UV's for the whole game, to reduce fragmentation
	public Color[] colors; // collection of all colors for the whole game, to reduce fragmentation

	/// <summary>
	/// quadIndex must stay below this each frame, or writes into the shared vertex, UV and colour
	/// arrays run past their end.
	/// </summary>
	public int numTotalQuads; // the maximum total number of quads allowed each frame
	/// <summary>
	/// Counts up as quads are requested; it has to go back to zero at the start of each frame.
	/// </summary>
	public int quadIndex; // a running total of how many quads have been requested so far this frame
	public float z_offset; // the current z level to draw on
	UnityRenderLayer url_drawing; // which renderlayer is currently being drawn into

	const float STRING_OFFSET = 0.41f; // how much space to add between characters of drawn text, independent of any spaces already in the texture



	// game constants -------------------------------------------

	public bool slow_frametime;

	public float arena_width, arena_height;
	public float arena_top, arena_bottom, arena_left, arena_right;


	// colors -------------------------------------------

	public Color C_red, C_orange, C_yellow, C_green, C_aqua, C_blue, C_purple, C_pink, C_blue_light;
	public Color C_red_dark, C_orange_dark, C_yellow_dark, C_green_dark, C_aqua_dark, C_blue_dark, C_purple_dark, C_pink_dark;
	public Color C_white, C_gray_light, C_gray, C_gray_dark;
	public Color C_gray9, C_gray8, C_gray7, C_gray6, C_gray5, C_gray4, C_gray3, C_gray2, C_gray1;
	public Color C_black;
	public Color C_trail;
	public Color C_fire0, C_fire1, C_fire2, C_fire3, C_fire4;
	public Color C_laser0, C_laser1, C_laser2, C_laser3, C_laser4;
	public Color C_wave0, C_wave1, C_wave2, C_wave3, C_wave4;
	public Color C_nrg0, C_nrg1, C_nrg2, C_nrg3, C_nrg4;
	public Color C_ice0, C_ice1, C_ice2, C_ice3, C_ice4;
	public Color C_heart0, C_heart1, C_heart2, C_heart3, C_heart4, C_heart5, C_heart6;
	public Color C_lightning0, C_lightning1, C_lightning2, C_lightning3, C_lightning4, C_lightning5, C_lightning6;
	public Color C_warp0, C_warp1, C_warp2, C_warp3, C_warp4, C_warp5;
	public Color C_upgrade0, C_upgrade1, C_upgrade2, C_upgrade3, C_upgrade4, C_upgrade5;
	public Color C_bad0, C_bad1, C_bad2, C_bad3, C_bad4, C_bad5, C_bad6, C_bad7, C_bad8, C_bad9;
	public Color C_enemy1, C_enemy2, C_enemy3, C_enemy4, C_enemy5, C_enemy6, C_enemy7, C_enemy8, C_enemy9;
	public Color C_enemy1b, C_enemy2b, C_enemy3b, C_enemy4b, C_enemy5b, C_enemy6b, C_enemy7b, C_enemy8b, C_enemy9b;
	public Color C_enemy1c, C_enemy2c, C_enemy3c, C_enemy4c, C_enemy5c, C_enemy6c, C_enemy7c, C_enemy8c, C_enemy9c;
	public Color C_ui_bg0e, C_ui_bg0d, C_ui_bg0c, C_ui_bg0b, C_ui_bg0a;
	public Color C_ui_bg0, C_ui_bg1, C_ui_bg2, C_ui_bg3, C_ui_bg4, C_ui_bg5;
	public Color C_ui_fg0, C_ui_fg1, C_ui_fg2, C_ui_fg3, C_ui_fg4, C_ui_fg5, C_ui_fg6;
	public Color C_ui_hi0, C_ui_hi1, C_ui_hi2, C_ui_hi3, C_ui_hi4;
	public Color C_ui_alt0, C_ui_alt1, C_ui_alt2, C_ui_alt3, C_ui_alt4;


	public const int ARC360_SEGMENTS = 32;
	/// <summary>
	/// Angle step per segment for a full circle: 2*PI / 32 is about 0.196 radians, or 11.25
	/// degrees.
	/// </summary>
	public const float DEGREES_ARC360 = 2.0f*Mathf.PI / ARC360_SEGMENTS;
	public const int ARC360_SEGMENTS2 = 64;
	/// <summary>
	/// Finer full-circle step: 2*PI / 64 is about 0.098 radians, or 5.625 degrees, twice the
	/// segments of DEGREES_ARC360.
	/// </summary>
	public const float DEGREES_ARC3602 = 2.0f*Mathf.PI / ARC360_SEGMENTS2;
	public const int ARC90_SEGMENTS = 8;
	/// <summary>
	/// Quarter-circle step: (PI/2) / 8 is about 0.196 radians, the same angle as DEGREES_ARC360, so
	/// 90-degree arcs line up with the 32-segment circle.
	/// </summary>
	public const float DEGREES_ARC90 = Mathf.PI*0.5f / ARC90_SEGMENTS;
	public const float TAIL_CORNER_MIN_SQ = 0.8f;

	/// <summary>
	/// 1/60 is about 0.0167 seconds per frame.
	/// </summary>
	public const float FRAMETIME_IDEAL = 1.0f/60; // ideal frame length
	/// <summary>
	/// 1/30 is about 0.0333 seconds; despite the name, this is the longer frame length of the two.
	/// </summary>
	public const float FRAMETIME_MINIMUM = 1.0f/30; // minimum frame length
	/// <summary>
	/// 1/40 is 0.025 seconds, between the ideal and the minimum frame lengths.
	/// </summary>
	public const float FRAMETIME_TOO_SLOW = 1.0f/40;

	/// <summary>
	/// 135 * 16 = 2160, and the height uses the same value, so the largest arena is square.
	/// </summary>
	public const float ARENA_MAX_WIDTH = 135.0f * 16.0f;
	public const float ARENA_MAX_HEIGHT = 135.0f * 16.0f;

	public const int NUM_QUEST_KEYS = 10; // counter for keys to complete quest #1
	public const int NUM_ROOMS = 93; // counter for levels/rooms in the game
	public const int NUM_ROOMS2 = 77;
	public const int NUM_LANGUAGES = 5; // counter for the number of different languages supported
	/// <summary>
	/// Must stay at or above NUM_ROOMS (93) and NUM_ROOMS2 (77); arrays sized by MAX_ROOMS leave
	/// room for those counts to grow.
	/// </summary>
	public const int MAX_ROOMS = 128; // counter for maximum number of rooms (versus NUM_ROOMS tracking how many rooms there are now)
	public const int USABLES_PER_ROOM = 8; // number of different usables

	/// <summary>
	/// Sizes both save_slots and cloud_slots.
	/// </summary>
	public const int NUM_SLOTS = 3; // how many saves are in a game?

	/// <summary>
	/// Two billion fits in a long but is close to int.MaxValue (about 2.147 billion), so products
	/// with it must be computed as long to avoid overflow.
	/// </summary>
	public const long LONG_MULTIPLIER = 2000000000L;

	/// <summary>
	/// scenes holds at most this many entries, so num_scenes must not go past it.
	/// </summary>
	public const int MAX_SCENES = 16; // max amount of scenes in a movie


	// player options: ---------------

	public bool opt_classic; // classic movement
	public int opt_volume_sfx; // sfx volume
	public int opt_volume_music; // music volume
	public int opt_language; // language
	public bool opt_icloud; // icloud enabled
	public bool opt_flash_allowed; // flashing allowed
	public int opt_vc_size; // virtual controller size
	public bool opt_vc_flip; // virtual controller flip (left/right)
	public bool opt_allow_gamepad;
	public Vector2[] opt_vc_offset; // position of virtual controller offset on the screen
	public int opt_gfx_particles; // particles on or off
	public int opt_gfx_detail; // graphics detail setting
	public int opt_gfx_tex; // texture option
	public int opt_gfx_texui; // texture option for text
	public int opt_gfx_pixel; // pixel ratio
	public int opt_gfx_res_idx; // an index for resolution presets
	public bool steam_version;


	// graphical options: can be set manually by the player, or automatically by the game (opt_gfx_detail only)

	public bool opt_gfx_blur;
	public bool opt_gfx_bloom;
	public bool opt_gfx_contrast;
	public bool opt_gfx_vsync;
	public bool opt_gfx_res_custom; // if this is off, then it uses a preset
	public bool opt_gfx_fullscreen; // fullscreen mode

	// a few other options that wouldn't make sense either as player options or defaults:
	public bool q2_unlocked;
	public bool quest2;
	public int num_keys; // how many keys have been gotten so far
	public bool mouse_controls; // are we using mouse controls?
	public Vector2 mouse_position_ui;
	public Vector2 mouse_position_level;
	public RaycastHit raycast_hit;
	public int menu_selection;
	public int mouse_menu_selection;

	public int room_num; // the current room number
	public int room_prev; // the previous room number
	public bool room_goto_next;
	public bool highlight_boost;

	/// <summary>
	/// Used to pick which of the three d_, d1_ and d2_ tuning sets applies.
	/// </summary>
	public int diff_level; // a tweak on top of the pre-set default gameplay settings that the user can change

	/// <summary>
	/// Text for each difficulty level, indexed the same way as diff_level.
	/// </summary>
	public string[] diff_string; // for printing the above out to screen

	// For each difficulty mode, we have lots of params:
	// Easy mode stuff:
	public float[] d_player_flash;
	public float[] d_enemy_hp, d_boss_hp;
	public float[] d_enemy_move, d_enemy_turn, d_enemy_refire, d_enemy_shots;
	public float[] d_enemy_shot_dmg, d_enemy_coll_dmg;
	public float[] d_enemy_push, d_enemy_homing, d_enemy_stun;
	public int[] d_enemy_mine;
	public float[] d_explosion, d_laser_damage;
	public float[] d_drop_health, d_drop_power;
	public float[] d_power_usage;
	public float[] d_auto_timer;

	// Rookie mode stuff:
	public float[] d1_player_flash;
	public float[] d1_enemy_hp, d1_boss_hp;
	public float[] d1_enemy_move, d1_enemy_turn, d1_enemy_refire, d1_enemy_shots;
	public float[] d1_enemy_shot_dmg, d1_enemy_coll_dmg;
	public float[] d1_enemy_push, d1_enemy_homing, d1_enemy_stun;
	public int[] d1_enemy_mine;
	public float[] d1_explosion, d1_laser_damage;
	public float[] d1_drop_health, d1_drop_power;
	public float[] d1_power_usage;
	public float[] d1_auto_timer;

	// Veteran mode stuff:
	public float[] d2_player_flash;
	public float[] d2_enemy_hp, d2_boss_hp;
	public float[] d2_enemy_move, d2_enemy_turn, d2_enemy_refire, d2_enemy_shots;
	public float[] d2_enemy_shot_dmg, d2_enemy_coll_dmg;
	public float[] d2_enemy_push, d2_enemy_homing, d2_enemy_stun;
	public int[] d2_enemy_mine;
	public float[] d2_explosion, d2_laser_damage;
	public float[] d2_drop_health, d2_drop_power;
	public float[] d2_power_usage;
	public float[] d2_auto_timer;

	public int sound_generic_counter; // for rotating sounds

	// music state:
	public int music_cur_track;
	public int music_next_track;
	public float music_fade_amt;
	public bool music_fade_out;
	public bool music_fade_in;
	public bool music_fade_wait;
	public bool music_out_with_screen;
	public float music_pause_fade;

	public float death_filter;
	public bool show_kb;
	public bool using_360;
	public bool[] help_done;

	public bool debug_ai_off; // turns off enemy AI for debug purposes
	public float boss_pct;
	public bool paused; // is the game paused?
	public float pause_timer; // when was the game paused?
	public int pause_state;
	
	/// <summary>
	/// The numbered pulses presumably run at different rates; the pulse_out fields pair with them.
	/// </summary>
	public float pulse;
	public float pulse2;
	public float pulse4;
	public float pulse16;
	public float pulse64;
	public float pulse_out;
	public float pulse_out2;
	public float pulse_out4;
	public float pulse_out16;
	public float pulse_out64;


	// game state machine: -------------------

	public bool has_seen_map;

	// mouse and touch input:
	public Vector2 mouse_pos;
	public int mouse_frames;
	public bool mouse_up;
	public Vector2 touch_pos;
	public int touch_frames;
	public int touch_frames_old;
	public bool touch_up;
	public bool use_touch;

	public ParticleManager pm_back;
	public ParticleManager pm_front;
	public RingManager pm_ring;
	public UIManager ui_manager;
	public Player player;

	public ItemManager item_manager; // array of all items
	public PropManager prop_manager;
	public EnemyManager enemy_manager; // array of all enemies
	public ProjectileManager proj_manager;

	public GameCamera game_camera; // this class lets us move the camera

	public AchievementManager achieve_manager;

	public LineManager line_manager; // controls lines drawn through text to the edge of the screen

	public TileManager tile_lf_manager;
	public TileManager tile_lb_manager;
	public TileManager tile_bg2_manager; // looping background 2 tile layer
	public TileManager tile_bg_manager; // looping background tile layer
	public TileManager tile_fg_manager; // looping foreground tile layer

	public Controller controller; // takes input from device

	public Localizer localizer; // provides strings in different languages based on parameter

	public FarseerPhysics.Dynamics.World phys_world;
	public bool alternate_frame;

	// state machine state variables: ------------------------

	public GameState next_game_state; // the state we'll be switching to next
	public GameState game_state; // the current state we're running
	/// <summary>
	/// Meaning depends on game_state; it should be reset when the state changes.
	/// </summary>
	public int sub_state; // tracking for animations/fades for each state of the game
	/// <summary>
	/// Time spent in the current state; reset it together with sub_state when the state changes.
	/// </summary>
	public float state_timer; // how long have we been waiting in this state?

	public UnityAudioLayer audio;
	public UnityManager game_manager;


	// platform-specific UI coordinates: --------------------------

	public static float UI_LEFT; // the left UI boundary on-screen
	public static float UI_RIGHT; // the right UI boundary on-screen
	public static float UI_TOP; // the top UI boundary on-screen
	public static float UI_BOTTOM; // the bottom UI boundary on-screen
	public static float UI_WIDTH; // the width of the UI
	public static float UI_HEIGHT; // the height of the UI
	public static float BG_LEFT; // the left edge of a background tile image
	public static float BG_RIGHT; // the right edge of a background tile image
	public static float FG_LEFT; // the left edge of a foreground tile image
	public static float FG_RIGHT; // the right edge of a foreground tile image
	public static float POPUP_Y1; // where you put achievement popups on the screen
	public static float POPUP_Y2; // another one
	public static float POPUP_Y3; // another one


	// global variable: ----------------------

	public bool second_frame;
	public bool gfx_first_time; // for setting up graphics gameplay options
	public bool gfx_applied;
	public int disable_count;
	public int debug_count;
	
	public MovieTexture intro_movie;
	public bool intro_played; // has the intro been played or not?
	public bool intro_done;
	public bool menu_use_mouse;
	/// <summary>
	/// Together with return_sub_state, records where to go back to after a temporary state.
	/// </summary>
	public GameState return_game_state;
	public int return_sub_state;
	public int movie_num;
	public bool skip_ready;
	public float[] v_sfx;
	public float[] v_music;
	/// <summary>
	/// Holds the previous resolution setting so it can be restored if a graphics change is not
	/// kept.
	/// </summary>
	public bool old_custom; // backup of opt_gfx_res_custom
	/// <summary>
	/// Paired with old_custom and old_fs; all three are saved and restored together.
	/// </summary>
	public int old_idx; // backup of opt_gfx_res_idx
	public bool old_fs; // backup of fullscreen
	public KeyCode captured_input; // input captured in menu
	public int capture_selection; // which slot we're capturing input for now
	public int credits_stage; // credits screen
	public float screen_transition_fade;
	public int frame_counter_2;
	public int frame_counter_3;
	public int frame_counter_4;
	public int frame_counter_10;
	public int frame_counter_20;
	public int pause_submenu;
	public int pause_next_submenu;
	public int sub_selection; // what was selected in a submenu

	public MapRoom[] map_room;
	public UsablesData[] room_usables;
	public bool room_locked;
	public int room_world; // are we in a cave, etc.?
	public bool cb_possible;
	public bool cb_completed;
	public Vector2 cb_position;
	public int num_saves;
	public bool room_sky;
	int old_world_num;

	public int dc_booster;
	public int dc_health;
	public int dc_power;
	public int dc_rooms;
	public int dc_with_enemy;

	public Vector2 top_left;
	public Vector2 bottom_right;

	public int lvl_border_top; // border for top of level
	public int lvl_border_bottom; // border for bottom of level
	public int lvl_border_left; // border for left edge of level
	public int lvl_border_right; // border for right edge of level
	public int lvl_mid_x;
	public int lvl_mid_y;
	public int lvl_width_half; // half the width of the level in tiles
	public int lvl_height_half; // half the height of the level in tiles

	public int level_bg2_idx; // texture atlas idx of the level background
	public int level_bg_idx; // texture atlas idx of the level background
	public int level_fg_idx; // texture atlas idx of the level foreground
	/// <summary>
	/// Compared with level_bg2_idx to tell when the bg2 texture changed since the previous frame.
	/// </summary>
	public int level_bg2_old; // last frame's texture idx for bg2
	/// <summary>
	/// Compared with level_bg_idx to tell when the bg texture changed.
	/// </summary>
	public int level_bg_old; // last frame's texture idx for bg
	/// <summary>
	/// Compared with level_fg_idx to tell when the fg texture changed.
	/// </summary>
	public int level_fg_old; // last frame's texture idx for fg
	public bool level_full_reload;

	public int level_fg_offset; // for level changes
	public int level_bg_offset; // for level changes
	public int level_bg2_offset; // for level changes

	public bool door_face_right;
	public bool visited_sewer, visited_city, visited_factory, beat_mojo;
	public int map_visit_count;
	public int map_revisit_count;
	public int map_clear_count;
	public int robots_destroyed;
	public bool alt_door;
	public bool played_pre_mojo;


	// save/load stuff: --------------------------

	public int bg_left; // left edge of background tiles
	public int bg_right; // right edge of background tiles
	public int bg_width; // width of background tiles
	public int fg_left; // left edge of foreground tiles
	public int fg_right; // right edge of foreground tiles
	public int fg_width; // width of foreground tiles

	public SaveSlot[] save_slots;
	public SaveSlot[] cloud_slots;
	public bool delete_save;

	public bool any_slots_used; // 1 or more slots has a save file

	/// <summary>
	/// Index into save_slots, from 0 to NUM_SLOTS - 1.
	/// </summary>
	public int cur_slot; // which save slot is currently being used


	// movie stuff: -------------------------------------------

	public MovieScene[] scenes; // array of scenes to play
	/// <summary>
	/// Only the first num_scenes entries of scenes are played; cur_scene must stay below this
	/// count.
	/// </summary>
	public int num_scenes; // how many scenes are cued up for this movie
	public int cur_scene; // which scene's stuff is playing back
	public float scene_timer; // how long has the current scene been playing back?


	/// <summary>
	/// Values are set explicitly and 2 is never used. Saved or compared numeric states depend on
	/// these numbers, so existing entries should not be renumbered.
	/// </summary>
	public enum GameState // the states of the game's state machine
	{
		STATE_START_INTRO = 1,
		STATE_TITLE = 3,
		STATE_DUNGEON_GEN = 4,
		STATE_PLAYING = 5,
		STATE_OUTRO = 6,
		STATE_FREEZE = 7,
		STATE_PAUSED = 8,
		STATE_TRANSITION = 9,
		STATE_DEATH = 10,
		STATE_KEYS = 11,
		STATE_REACTOR = 12,
		STATE_CREDITS = 13,
		STATE_BOSS = 14,
		STATE_MINIMAP = 15,
		STATE_KEYGET = 16,
		STATE_CONNECT_FAIL = 17,
		STATE_CONNECT_FB = 18,
		STATE_LANGUAGE = 19,
		STATE_CONNECTING = 20,
		STATE_MOVIE = 21,
		STATE_TEXT_READOUT = 22,
		STATE_CLEAR_MOVIE = 23,
		STATE_FS_WAIT = 24,
		STATE_FREEZE_GAME = 25,
		STATE_FIXED_ANIM = 26,
		STATE_TEXT_ANIM = 27,
		STATE_TITLE_ERROR = 28,
		STATE_ANIMATIC = 29,
		// GS_MAIN_MENU < GS_MAIN_SELECT_SLOT_COVERING < every screen over the main menu (UIElement compares them)
		GS_INIT0 = 30,
		GS_INIT = 31,
		GS_MAIN_MENU = 32,
		GS_MAIN_SELECT_SLOT_COVERING = 33,
		GS_QUEST_SELECT = 34,
		GS_DIFF_SELECT = 35,
		GS_SLOT_CONFLICT = 36,
		GS_SAVE_SLOTS = 37,
		GS_LOAD_SLOTS = 38,
		GS_OPTIONS = 39,
		GS_HELP = 40,
		GS_SETTINGS = 41,
		GS_GRAPHICS = 42,
		GS_ADVANCED = 43,
		GS_ACHIEVEMENTS = 44,
		GS_CONTROLS = 45,
		GS_ADJUSTMENT = 46,
		GS_CREDITS = 47,
		GS_QUIT_CONFIRM = 48,
		GS_GAMEPLAY = 49,
		GS_MOVIE = 50
	};


	/// <summary>
	/// Static, so every RGame instance shares this one lookup.
	/// </summary>
	static Dictionary<string,int> bp;
}

} // end of namespace
