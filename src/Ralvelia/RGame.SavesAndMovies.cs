/*
 * Extends RGame with persistence and cutscene playback. SaveToDevice writes achievement progress,
 * every save slot, the options and the control bindings to PreviewLabs.PlayerPrefs under short
 * string keys, then flushes once. SaveToCloud walks the same achievement and slot data through the
 * Cloud methods and copies each slot into cloud_slots. The Local getters fall back to the caller's
 * default when a key is missing. For movies, InitMovie allocates the scene pool, LoadScenes fills
 * it from a text resource holding one value per line, SetScene applies one scene's camera and
 * background, and UpdateMovie advances that scene each frame.
 */
using UnityEngine;
using System.IO;
using PreviewLabs;

namespace Ralvelia
{
public partial class RGame
{	
#region CORE METHODS

	/// <summary>
	/// Does nothing while delete_save is set. Achievement keys are AV or AC plus the type index.
	/// Slot keys start with "S" plus the slot number, so slot 1's robot count is "S1RD" and slot
	/// 0's room 4 flags are "S0R4F".
	/// </summary>
	public void SaveToDevice()
	{
		if( delete_save )
			return;
		
		RGlobal.DebugLog("Saving Data", true);
		
		for (int i = 0; i < (int)AchieveType.NUM_ACHIEVEMENTS; i++)
		{
			LocalSetLong("AV" + i, achieve_manager.achieve_value[i]);
			LocalSetBool("AC" + i, achieve_manager.achieve_complete[i]);
		}
		
		for(int j = 0; j < achieve_manager.variety_weapon_kills.Length; j++)
			LocalSetInt("AWK"+j, achieve_manager.variety_weapon_kills[j]);
		
		LocalSetBool("Q2U", q2_unlocked);
		
		for (int s = 0; s < NUM_SLOTS; s++)
		{
			LocalSetInt("SVER", save_slots[s].version);
			LocalSetInt("S" + s + "NS", save_slots[s].num_saves);
			LocalSetInt("S" + s + "AP", save_slots[s].area_progress);
			LocalSetInt("S" + s + "RD", save_slots[s].robots_destroyed);
			LocalSetInt("S" + s + "DL", save_slots[s].diff_level);
			LocalSetInt("S" + s + "RN", save_slots[s].room_num);
			
			for (int i = 0; i < MAX_ROOMS; i++)
			{
				// EncodeFlags runs before flags is read, so whatever it updates in the room is
				// what gets stored.
				save_slots[s].room_data[i].EncodeFlags();
				LocalSetInt("S" + s + "R" + i + "F", save_slots[s].room_data[i].flags);
				
				// Writes only the first num_usables entries, one key each, such as "S0R4U2".
				for (int u = 0; u < save_slots[s].room_data[i].num_usables; u++)
					LocalSetInt("S" + s + "R" + i + "U" + u, save_slots[s].room_data[i].usable_objects[u]);
			}
			
			LocalSetBool("S" + s + "PWE", save_slots[s].pw_energy);
			LocalSetBool("S" + s + "PWL", save_slots[s].pw_laser);
			LocalSetBool("S" + s + "PWG", save_slots[s].pw_girl);
			
			LocalSetInt("S" + s + "PGC", save_slots[s].p_girl_current);
			LocalSetInt("S" + s + "PGM", save_slots[s].p_girl_max);
			LocalSetInt("S" + s + "PWC", save_slots[s].p_weapon_current);
			LocalSetInt("S" + s + "PCB", save_slots[s].p_coll_booster);
			LocalSetInt("S" + s + "PCH", save_slots[s].p_coll_health);
			LocalSetInt("S" + s + "PCP", save_slots[s].p_coll_power);
			LocalSetInt("S" + s + "PBM", save_slots[s].p_booster_max);

			// The counts are fixed at 11 upgrades and 5 boosters per slot, so p_upgrades and
			// p_boosters must hold at least that many entries.
			for (int l = 0; l < 11; l++)
				LocalSetInt("S" + s + "PU" + l, save_slots[s].p_upgrades[l]);
			
			for (int l = 0; l < 5; l++)
				LocalSetInt("S" + s + "PB" + l, save_slots[s].p_boosters[l]);
			
			LocalSetBool("S" + s + "Q2", save_slots[s].quest2);
			LocalSetInt("S" + s + "NK", save_slots[s].num_keys);
			
			save_slots[s].UpdateStats();
		}
		
		//options
		LocalSetInt("OXD", UnityManager.IDETAIL);
		LocalSetInt("OXP", UnityManager.IPARTICLE);
		LocalSetInt("OXT", UnityManager.ITEXTURE);
		LocalSetInt("OXTU", UnityManager.ITEXTUREUI);
		LocalSetBool("OXVS", opt_gfx_vsync);

		LocalSetInt("OXPX", opt_gfx_pixel);
		LocalSetBool("OCLA", opt_classic);
		
		LocalSetInt("OVM", opt_volume_music);
		LocalSetInt("OVF", opt_volume_sfx);
		LocalSetInt("OLG", opt_language);
		LocalSetBool("OIC", opt_icloud);
		
		LocalSetInt("OCS", opt_vc_size);
		LocalSetBool("OCF", opt_vc_flip);
		LocalSetBool("OCG", opt_allow_gamepad);
		
		// Each opt_vc_offset entry is split into separate x and y keys, such as "OCOX0" and
		// "OCOY0" for entry 0.
		for (int j = 0; j < opt_vc_offset.Length; j++)
		{
			LocalSetFloat("OCOX" + j, opt_vc_offset[j].x);
			LocalSetFloat("OCOY" + j, opt_vc_offset[j].y);
		}
		
		LocalSetInt("OXRI", opt_gfx_res_idx);
		LocalSetBool("OXRC", opt_gfx_res_custom);
		LocalSetBool("OXFS", opt_gfx_fullscreen);
		LocalSetBool("OXBM", opt_gfx_bloom);
		LocalSetBool("OXBR", opt_gfx_blur);
		LocalSetBool("OXCT", opt_gfx_contrast);
		
		//Gamepad controls
		LocalSetInt("ZGUP", (int) controller.kc_gp_up);
		// Bindings are stored as the integer values of their enum members.
		LocalSetInt("ZGDN", (int) controller.kc_gp_down);
		LocalSetInt("ZGLF", (int) controller.kc_gp_left);
		LocalSetInt("ZGRT", (int) controller.kc_gp_right);
		
		LocalSetInt("ZGSE", (int) controller.kc_gp_select);
		LocalSetInt("ZGBK", (int) controller.kc_gp_back);
		
		LocalSetInt("ZGLB", (int) controller.kc_gp_lb);
		LocalSetInt("ZGRB", (int) controller.kc_gp_rb);
		LocalSetInt("ZGEX", (int) controller.kc_gp_exit);
		LocalSetInt("ZGFR", (int) controller.kc_gp_fire_left);
		LocalSetInt("ZGFL", (int) controller.kc_gp_fire_right);
		LocalSetInt("ZGDA", (int) controller.kc_gp_dash);
		LocalSetInt("ZGWP", (int) controller.kc_gp_weapon);
		LocalSetInt("ZGGN", (int) controller.kc_gp_girl_next);
		LocalSetInt("ZGGP", (int) controller.kc_gp_girl_prev);
		
		LocalSetInt("ZGPA", (int) controller.kc_gp_pause);
		
		//Keyboard controls
		LocalSetInt("ZKUP", (int) controller.kc_kb_up);
		LocalSetInt("ZKDN", (int) controller.kc_kb_down);
		LocalSetInt("ZKLF", (int) controller.kc_kb_left);
		LocalSetInt("ZKRT", (int) controller.kc_kb_right);
		LocalSetInt("ZKEX", (int) controller.kc_kb_exit);
		LocalSetInt("ZKFR", (int) controller.kc_kb_fire_left);
		LocalSetInt("ZKFL", (int) controller.kc_kb_fire_right);
		LocalSetInt("ZKDA", (int) controller.kc_kb_dash);
		LocalSetInt("ZKWP", (int) controller.kc_kb_weapon);
		LocalSetInt("ZKGN", (int) controller.kc_kb_girl_next);
		LocalSetInt("ZKGP", (int) controller.kc_kb_girl_prev);

		// Twelve help flags are stored under keys "HP0" to "HP11", so help_done needs at least 12
		// entries.
		for(int k = 0; k < 12; k++)
			LocalSetBool("HP" + k, help_done[k]);

		
		// PreviewLabs.PlayerPrefs holds Set values in memory, and this single Flush writes them
		// out after every key has been set.
		LocalFlush();
	}

	/// <summary>
	/// Uses the same key layout as SaveToDevice but has no delete_save check.
	/// </summary>
	public void SaveToCloud()
	{
		Debug.Log("SAVING CLOUD DATA");
		
		for (int i = 0; i < (int)AchieveType.NUM_ACHIEVEMENTS; i++)
		{
			CloudSetLong("AV" + i, achieve_manager.achieve_value[i]);
			CloudSetBool("AC" + i, achieve_manager.achieve_complete[i]);
		}
		
		for(int j = 0; j < achieve_manager.variety_weapon_kills.Length; j++)
			CloudSetInt("AWK"+j, achieve_manager.variety_weapon_kills[j]);
		
		CloudSetBool("Q2U", q2_unlocked);
		
		for (int s = 0; s < NUM_SLOTS; s++)
		{
			CloudSetInt("SVER", save_slots[s].version);
			CloudSetInt("S" + s + "NS", save_slots[s].num_saves);
			CloudSetInt("S" + s + "AP", save_slots[s].area_progress);
			CloudSetInt("S" + s + "RD", save_slots[s].robots_destroyed);
			CloudSetInt("S" + s + "DL", save_slots[s].diff_level);
			CloudSetInt("S" + s + "RN", save_slots[s].room_num);
			
			for (int i = 0; i < MAX_ROOMS; i++)
			{
				save_slots[s].room_data[i].EncodeFlags();
				CloudSetInt("S" + s + "R" + i + "F", save_slots[s].room_data[i].flags);
				
				for (int u = 0; u < save_slots[s].room_data[i].num_usables; u++)
					CloudSetInt("S" + s + "R" + i + "U" + u, save_slots[s].room_data[i].usable_objects[u]);
			}
			
			CloudSetBool("S" + s + "PWE", save_slots[s].pw_energy);
			CloudSetBool("S" + s + "PWL", save_slots[s].pw_laser);
			CloudSetBool("S" + s + "PWG", save_slots[s].pw_girl);
			
			CloudSetInt("S" + s + "PGC", save_slots[s].p_girl_current);
			CloudSetInt("S" + s + "PGM", save_slots[s].p_girl_max);
			CloudSetInt("S" + s + "PWC", save_slots[s].p_weapon_current);
			CloudSetInt("S" + s + "PCB", save_slots[s].p_coll_booster);
			CloudSetInt("S" + s + "PCH", save_slots[s].p_coll_health);
			CloudSetInt("S" + s + "PCP", save_slots[s].p_coll_power);
			CloudSetInt("S" + s + "PBM", save_slots[s].p_booster_max);

			for (int l = 0 ; l < 11; l++)
				CloudSetInt("S" + s + "PU" + l, save_slots[s].p_upgrades[l]);
			
			for (int l = 0; l < 5; l++)
				CloudSetInt("S" + s + "PB" + l, save_slots[s].p_boosters[l]);
			
			CloudSetBool("S" + s + "Q2", save_slots[s].quest2);
			CloudSetInt("S" + s + "NK", save_slots[s].num_keys);
			
			// Keeps cloud_slots in step with save_slots once each slot's keys have been sent.
			cloud_slots[s].CopyFrom(save_slots[s]);
		}
			
		CloudFlush();
	}
	
	public void LocalFlush()
	{
		PreviewLabs.PlayerPrefs.Flush();
	}
	
	/// <summary>
	/// This flush and the Cloud setters below have empty bodies; the Cloud getters return
	/// default_value, and the Raw variants return 0 or false.
	/// </summary>
	public void CloudFlush()
	{
	}
	
	public long CloudGetLong(string s, long default_value)
	{
		return default_value;
	}
	
	public long CloudGetLongRaw(string s, long default_value)
	{
		return 0;
	}
	
	public int CloudGetIntRaw(string s)
	{
		return 0;
	}
	
	public int CloudGetInt(string s, int default_value)
	{
		return default_value;
	}
	
	public float CloudGetFloat(string s, float default_value)
	{
		return default_value;
	}

	public float CloudGetFloatLOW(string s, float default_value)
	{
		return default_value;
	}
	
	public string CloudGetStringNoCompare(string s, string default_value)
	{
		return default_value;
	}
	
	public bool CloudGetBool(string s, bool default_value)
	{
		return default_value;
	}
	
	public bool CloudGetBoolRaw(string s)
	{
		return false;
	}
	
	public void CloudSetLong(string s, long new_value)
	{
	}
	
	public void CloudSetInt(string s, int new_value)
	{
	}
	
	public void CloudSetFloat(string s, float new_value)
	{
	}
	
	public void CloudSetString(string s, string new_value)
	{
	}
	
	public void CloudSetBool(string s, bool new_value)
	{
	}
	
	////// LOCAL
	
	public long LocalGetLong(string s, long default_value)
	{
		// A missing key yields the caller's default_value.
		if (PreviewLabs.PlayerPrefs.HasKey(s))
			return PreviewLabs.PlayerPrefs.GetLong(s);
			
		return default_value;
	}
	
	public int LocalGetInt(string s, int default_value)
	{
		if (PreviewLabs.PlayerPrefs.HasKey(s))
			return PreviewLabs.PlayerPrefs.GetInt(s);
			
		return default_value;
	}
	
	public float LocalGetFloat(string s, float default_value)
	{
		if (PreviewLabs.PlayerPrefs.HasKey(s))
			return PreviewLabs.PlayerPrefs.GetFloat(s);
			
		return default_value;
	}
	
	public string LocalGetString(string s, string default_value)
	{
		// Relies on the library overload that takes a default, with no HasKey check.
		return PreviewLabs.PlayerPrefs.GetString(s, default_value);
	}
	
	public bool LocalGetBool(string s, bool default_value)
	{
		if (PreviewLabs.PlayerPrefs.HasKey(s))
			return PreviewLabs.PlayerPrefs.GetBool(s);
			
		return default_value;
	}
	
	public void LocalSetLong(string s, long new_value)
	{
		PreviewLabs.PlayerPrefs.SetLong(s, new_value);
	}
	
	public void LocalSetInt(string s, int new_value)
	{
		PreviewLabs.PlayerPrefs.SetInt(s, new_value);
	}
	
	public void LocalSetFloat(string s, float new_value)
	{
		PreviewLabs.PlayerPrefs.SetFloat(s, new_value);
	}
	
	public void LocalSetString(string s, string new_value)
	{
		PreviewLabs.PlayerPrefs.SetString(s, new_value);
	}
	
	public void LocalSetBool(string s, bool new_value)
	{
		PreviewLabs.PlayerPrefs.SetBool(s, new_value);
	}

	/// <summary>
	/// Must run before LoadScenes, which fills the existing scenes[] objects rather than creating
	/// them.
	/// </summary>
	public void InitMovie()
	{
		num_scenes = 1;
		cur_scene = 0;
		
		scenes = new MovieScene[MAX_SCENES];
		
		for (int i = 0; i < MAX_SCENES; i++)
			scenes[i] = new MovieScene(this);
	}
	
	/// <summary>
	/// Resetting scene_timer makes line cues count from the start of the scene. A bg_level of -1 or
	/// below means no level shell, only the flat background colour.
	/// </summary>
	public void SetScene(int n)
	{
		cur_scene = n;
		scene_timer = 0;

		game_camera.screen_center = scenes[cur_scene].cam_pos;
		game_camera.scale = scenes[cur_scene].cam_scl;
		
		game_manager.camera_script.UpdateCamera(game_camera.screen_center, game_camera.scale);
		
		if (scenes[cur_scene].bg_level > -1)
			LoadLevelShellRaw(scenes[cur_scene].bg_level);
		else
			SetCameraBGColor(scenes[cur_scene].color, 1.0f);
	}
	
	public void UpdateMovie()
	{
		// The timer advances by FRAMETIME_ACTUAL, but the camera, girls and props move by fixed
		// steps per call: a cam_move of (0.5, 0) shifts the camera 60 units over 120 updates.
		scene_timer += FRAMETIME_ACTUAL;
		
		MovieGirl girl;
		MovieProp prop;
		MovieLine line;
		
		game_camera.screen_center += scenes[cur_scene].cam_move;
		game_camera.scale += scenes[cur_scene].cam_grow;
		audio.UpdateCamera(game_camera.screen_center);
		game_manager.camera_script.UpdateCamera(game_camera.screen_center, game_camera.scale);
			
		for (int i = 0; i < MovieScene.NUM_GIRLS; i++)
		{
			girl = scenes[cur_scene].girls[i];
					
			girl.pos += girl.move;
			girl.scl += girl.grow;
			girl.rot += girl.spin;
		}
				
		for (int i = 0; i < MovieScene.NUM_PROPS; i++)
		{
			prop = scenes[cur_scene].props[i];
					
			prop.pos += prop.move;
			prop.scl += prop.grow;
			prop.rot += prop.spin;
		}
		
		for (int i = 0; i < MovieScene.NUM_LINES; i++)
		{
			line = scenes[cur_scene].lines[i];

			// Each voice plays once, on the first update where scene_timer reaches line.start;
			// lines without a voice were loaded as already played.
			if (!line.played && line.voice_sound > -1)
				if (line.start <= scene_timer)
				{
					line.played = true;
					audio.PlayCue(line.voice_sound, 1f, 0f, false);
				}
		}
	}
	
	public void LoadMovieNumber(int n)
	{
		// The resource name is "PPGScene" followed by the result of RGlobal.TwoDigits(n).
		LoadScenes("PPGScene" + RGlobal.TwoDigits(n));
	}
	
	public void LoadScenes(string file_name)
	{
		// Loads "Scenes" + DIR_SEP + file_name from Resources as text; if the asset is missing, it
		// logs and leaves every scene unchanged.
		TextAsset text_file = (TextAsset) Resources.Load("Scenes" + DIR_SEP + file_name, typeof(TextAsset));
		
		if (text_file == null)
		{
			Debug.Log("SCENES NOT FOUND: " + file_name);
			return;
		}
		
		StringReader data = new StringReader(text_file.text);
		
		if (data == null)
		{
			Debug.Log("SCENES NOT READABLE: " + file_name);
			return;
		}
		
		// The file holds one value per line, read strictly in order. The first line is the scene
		// count, which must not exceed MAX_SCENES; scenes beyond that count keep their earlier
		// contents.
		num_scenes = int.Parse(data.ReadLine());
		MovieScene scene;
		MovieLine line;
		MovieProp prop;
		MovieGirl girl;
		int r, g, b, a;
		
		for (int i = 0; i < num_scenes; i++)
		{
			scene = scenes[i];
			
			scene.show_time = float.Parse(data.ReadLine());
			
			scene.bg_level = int.Parse(data.ReadLine());
			r = int.Parse(data.ReadLine());
			g = int.Parse(data.ReadLine());
			b = int.Parse(data.ReadLine());
			// Colour channels are stored as 0–255 integers and scaled to 0–1, so 255 becomes 1.0
			// and 128 about 0.502.
			scene.color = new Color(r / 255.0f, g / 255.0f, b / 255.0f);

			scene.cam_pos.x = float.Parse(data.ReadLine());
			scene.cam_pos.y = float.Parse(data.ReadLine());
			scene.cam_scl = float.Parse(data.ReadLine());		
			scene.cam_move.x = float.Parse(data.ReadLine());
			scene.cam_move.y = float.Parse(data.ReadLine());
			scene.cam_grow = float.Parse(data.ReadLine());

			scene.fx_type = int.Parse(data.ReadLine());
			scene.fade_in = float.Parse(data.ReadLine());
			scene.fade_out = float.Parse(data.ReadLine());
			scene.fx_scl = float.Parse(data.ReadLine());

			// Every scene holds exactly NUM_LINES line records, then NUM_PROPS props, then
			// NUM_GIRLS girls, so the file must supply all of them even when some are empty.
			for (int k = 0; k < MovieScene.NUM_LINES; k++)
			{
				line = scenes[i].lines[k];

				line.fade_start = line.fade_end = true;

				line.start = float.Parse(data.ReadLine());
				line.end = float.Parse(data.ReadLine());
				line.label = data.ReadLine();
				
				// A leading or trailing "-" clears fade_start or fade_end and is stripped.
				// "-INTRO-" becomes "INTRO" with both flags false, while "-" alone becomes empty
				// and fade_end stays true.
				if (line.label.StartsWith("-"))
				{
					line.fade_start = false;
					line.label = line.label.Substring(1);
				}
				
				if (line.label.EndsWith("-"))
				{
					line.fade_end = false;
					line.label = line.label.Substring(0, line.label.Length - 1);
				}
				
				// Empty labels and texts stay empty; any other value is looked up through LS.
				if (line.label != string.Empty)
					line.label = LS(line.label);
				
				line.text = data.ReadLine();
				
				if (line.text != string.Empty)
					line.text = LS(line.text);
				
				line.voice = data.ReadLine();
				
				if (line.voice != string.Empty)
				{
					// The voice must name a SoundEffect member; unlike the texture name below, a
					// failed parse is not caught, so Enum.Parse's exception leaves LoadScenes.
					line.voice_sound = (int) System.Enum.Parse(typeof(SoundEffect), line.voice);
					line.played = false;
				}
				else
				{
					line.voice_sound = -1;
					line.played = true;
				}
			}

			for (int k = 0; k < MovieScene.NUM_PROPS; k++)
			{
				prop = scenes[i].props[k];

				prop.alive = bool.Parse(data.ReadLine());

				r = int.Parse(data.ReadLine());
				g = int.Parse(data.ReadLine());
				b = int.Parse(data.ReadLine());
				a = int.Parse(data.ReadLine());
				prop.color = new Color(r / 255.0f, g / 255.0f, b / 255.0f, a / 255.0f);
				
				prop.tex_name = data.ReadLine();
				
				if (prop.tex_name != string.Empty)
				{
					// Any texture name that does not parse as AtlasIndex9 falls back to index 0.
					try
					{
						prop.tex_index = (int) System.Enum.Parse(typeof(AtlasIndex9), prop.tex_name);
					}
					catch (System.Exception)
					{
						prop.tex_index = 0;	
					}
				}
				else
				{
					prop.tex_index = 0;
				}
				prop.pos.x = float.Parse(data.ReadLine());
				prop.pos.y = float.Parse(data.ReadLine());
				prop.scl = float.Parse(data.ReadLine());
				prop.rot = float.Parse(data.ReadLine());
				prop.move.x = float.Parse(data.ReadLine());
				prop.move.y = float.Parse(data.ReadLine());
				prop.grow = float.Parse(data.ReadLine());
				prop.spin = float.Parse(data.ReadLine());
			}

			for (int k = 0; k < MovieScene.NUM_GIRLS; k++)
			{
				girl = scenes[i].girls[k];

				girl.alive = bool.Parse(data.ReadLine());

				girl.anim_frame = int.Parse(data.ReadLine());
				
				// The signed frame number also encodes facing: -1 gives frame 0 facing right, 1
				// gives frame 0 facing left, and -4 gives frame 3 facing right.
				if (girl.anim_frame < 0)
				{
					girl.facing_right = true;
					girl.anim_frame = -girl.anim_frame - 1;		
				}
				else
				{
					girl.anim_frame--;
					girl.facing_right = false;
				}

				girl.pos.x = float.Parse(data.ReadLine());
				girl.pos.y = float.Parse(data.ReadLine());
				girl.scl = float.Parse(data.ReadLine());
				girl.rot = float.Parse(data.ReadLine());
				girl.move.x = float.Parse(data.ReadLine());
				girl.move.y = float.Parse(data.ReadLine());
				girl.grow = float.Parse(data.ReadLine());
				girl.spin = float.Parse(data.ReadLine());
			}
		}
		
		data.Close();
		
		// Only cur_scene is reset here; the scene's camera and background are applied by SetScene.
		cur_scene = 0;
	}

#endregion
}

}
