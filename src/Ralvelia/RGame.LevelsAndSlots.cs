/*
 * Builds a room from a text level resource and handles save slots stored on the device and in the
 * cloud. LoadLevel reads the resource one value per line: the header and borders, then the
 * objects, which go to the item, enemy and prop managers, then the tiles and the collision lines.
 * LoadLevelRaw reads the same format but keeps only the header, borders and tiles. Used-object
 * flags for the current room come from room_usables through IsRoomObjectUsed and MarkObjectUsed.
 * LoadFromDevice fills save_slots, options and key bindings, then, when opt_icloud is set,
 * LoadAndMergeCloud fills cloud_slots, and NeedToClarifySlots compares the two sets.
 */
using System.IO;
using UnityEngine;

namespace Ralvelia
{
	public partial class RGame
	{
		/// <summary>
		/// The level file is parsed strictly in order, one value per line, with no checks. A
		/// non-numeric line makes int.Parse throw FormatException, and running past the end passes
		/// null and throws ArgumentNullException. Either one leaves the managers half filled.
		/// </summary>
		public void LoadLevel(string file_name)
		{
			int n, k, sub_type, type_id, i;
			float size;
		
			EditorObjectType type;
			
			Vector2 v;

			bool kill_boss = false;
			int num_enemies = 0;
            // The resource folder depends on quest2. A missing resource only logs and returns, so
            // the previous level's state is left as it was.
            TextAsset asset = (TextAsset)Resources.Load((quest2 ? "Quest2" : "Levels") + DIR_SEP + file_name, typeof(TextAsset));
			if(asset == null)
			{
				Debug.Log("LEVEL NOT FOUND: "+file_name);
				return;
			}
			StringReader r = new StringReader(asset.text);	
			if(r == null)
			{
				Debug.Log("LEVEL NOT READABLE: "+file_name);
				return;
			}
			// room_world is set from the atlas index before MaybeRoomPopup and SetBGColor run, so
			// those calls see the new world while the borders and objects still hold the previous
			// level's values.
			tile_lf_manager.atlas_index = int.Parse(r.ReadLine());

			room_world = tile_lf_manager.atlas_index;
			MaybeRoomPopup();
			SetBGColor();
			
			level_bg2_idx = int.Parse(r.ReadLine());
			level_bg_idx = int.Parse(r.ReadLine());
			level_fg_idx = int.Parse(r.ReadLine());

			lvl_border_top = int.Parse(r.ReadLine());
			lvl_border_bottom = int.Parse(r.ReadLine());
			lvl_border_left = int.Parse(r.ReadLine());
			lvl_border_right = int.Parse(r.ReadLine());

			// Each border is pushed outward by 10 units after it is read, so the stored
			// bounds are wider than the file's values on all four sides.
			lvl_border_top -= 10;
			lvl_border_bottom += 10;
			lvl_border_left -= 10;
			lvl_border_right += 10;
			
			// Midpoints and half-extents use the widened borders with integer division. For
			// example, top 0 and bottom 20 become -10 and 30, giving lvl_mid_y 10 and
			// lvl_height_half 20.
			lvl_mid_x = (lvl_border_right + lvl_border_left) / 2;
			lvl_width_half = (lvl_border_right - lvl_border_left) / 2;
			lvl_mid_y = (lvl_border_bottom + lvl_border_top) / 2;
			lvl_height_half = (lvl_border_bottom - lvl_border_top) / 2;
			
			// Each room object takes exactly seven lines: type, x, y, an ignored value, size, i
			// and sub_type. Every read must stay in step, or all later sections parse the wrong
			// lines.
			n = int.Parse(r.ReadLine());
		
			for(k = 0; k < n; k++)
			{
				
				type_id = int.Parse(r.ReadLine());		
				// Type id 5 is remapped to ENEMY before the cast, so entries stored with 5 are
				// built as enemies.
				if(type_id == 5)
				{
					type_id = (int)EditorObjectType.ENEMY;
				}
				type = (EditorObjectType)type_id;
				
				v.x = int.Parse(r.ReadLine());
				v.y = int.Parse(r.ReadLine());
				// This value is parsed and thrown away, but the read must stay to keep the reader
				// on the right line.
				int.Parse(r.ReadLine());
				size = int.Parse(r.ReadLine());									
				i = int.Parse(r.ReadLine());	
				sub_type = int.Parse(r.ReadLine());
				
				int index;
				bool is_used;
				// The used flag is looked up by k, the object's position in the file's list, so
				// reordering objects in a level file attaches the stored flags to different
				// objects.
				is_used = IsRoomObjectUsed(k);
				switch (type)
				{
				case EditorObjectType.DOOR:
					// Doors pass size, sub_type and i straight to CreateItem, and room_id = k ties
					// the item back to its position for the used flags.
					index = item_manager.CreateItem(v, ItemType.DOOR, size, sub_type, i);
					item_manager.item[index].room_id = k;
					break;
				case EditorObjectType.ITEM:
					// For items, sub_type is the item type and i goes in as the fourth argument;
					// size is not used.
					index = item_manager.CreateItem(v, (ItemType)sub_type, 0, i, 0);
					item_manager.item[index].room_id = k;					
					if(is_used)
					{
						// Only a used MAX_ENERGY_CELL sets kill_boss, and that is acted on after
						// every object exists.
						if(sub_type == (int)ItemType.MAX_ENERGY_CELL)
						{
							kill_boss = true;
						}
						item_manager.item[index].UseInstant();
					}
					
					break;
				case EditorObjectType.ENEMY:
					index = enemy_manager.CreateEnemy(v, (EnemyType)sub_type, i, false);
					enemy_manager.enemy[index].room_id = k;
					// num_enemies counts enemies created from the file, before any removal below.
					num_enemies++;
					break;
				case EditorObjectType.PROP:
					// The prop variant is i offset by size minus 5. With size = 5 it stays i, and with
					// size = 7 and i = 1 it becomes 3.
					index = prop_manager.CreateProp(v, (PropType)sub_type, i + (((int)size) - 5));
					prop_manager.prop[index].room_id = k;
					if(is_used)
					{
						prop_manager.prop[index].UseInstant();
					}
					break;
				}
			}
			// In a cleared room, RemoveSome(0.5f) runs on the enemies just created. Because
			// num_enemies was counted before that, ClearRoomMaybe runs only for files with no
			// enemy entries at all.
			if(map_room[room_num].cleared)
			{
				enemy_manager.RemoveSome(0.5f);
			}
			if(num_enemies==0)
			{
				ClearRoomMaybe();
			}
			// This runs after RemoveSome, so a used energy cell removes every enemy whether or not
			// the room was cleared, and sets boss_pct to 0.
			if(kill_boss)
			{
				enemy_manager.DestroyAll();
				boss_pct = 0;
			}

			// Tile section: a count, then six ints per tile. tiles must hold at least n entries.
			// Entries past n are not reset here.
			n = int.Parse(r.ReadLine());
			
			tile_lf_manager.num_tiles = n;
			for(i = 0; i < n; i++)
			{
				tile_lf_manager.tiles[i].px = int.Parse(r.ReadLine());
				tile_lf_manager.tiles[i].py = int.Parse(r.ReadLine());
				tile_lf_manager.tiles[i].tx = int.Parse(r.ReadLine());
				tile_lf_manager.tiles[i].ty = int.Parse(r.ReadLine());
				tile_lf_manager.tiles[i].rot = int.Parse(r.ReadLine());
				tile_lf_manager.tiles[i].flip = int.Parse(r.ReadLine());
				tile_lf_manager.tiles[i].alive = true;
			}
			
			// Line section: a count, then four floats and a bool per line. bool.Parse accepts only
			// "True" or "False" in any letter case.
			n = int.Parse(r.ReadLine());
			line_manager.num_lines = n;
			bool is_skyline;
			for(i = 0; i < n; i++)
			{								
				line_manager.line[i].p1.x = float.Parse(r.ReadLine());
				line_manager.line[i].p1.y = float.Parse(r.ReadLine());
				line_manager.line[i].p2.x = float.Parse(r.ReadLine());
				line_manager.line[i].p2.y = float.Parse(r.ReadLine());
			
				is_skyline = bool.Parse(r.ReadLine());	
				
				// Skyline lines are marked not alive and get no physics body. SetSkyLine is called
				// only once every line has been read.
				line_manager.line[i].alive = !is_skyline;
				if(!is_skyline)
				{					
					line_manager.line[i].CreateBody();
				}
			}
			line_manager.SetSkyLine();
			r.Close();

			tile_lf_manager.LoadTexture();
		} // END LOAD LEVEL



		/// <summary>
		/// Uses the same format and header handling as LoadLevel but skips MaybeRoomPopup. The
		/// object and line sections are read only to move the reader forward, so nothing is created
		/// and line_manager is left unchanged. Only the atlas, background indices, borders and
		/// tiles change before the texture loads.
		/// </summary>
		public void LoadLevelRaw(string file_name)
		{
			int n, k, l, i;
			float b;
		
			EditorObjectType type;
			
			Vector2 v;

			TextAsset asset = (TextAsset)Resources.Load((quest2 ? "Quest2" : "Levels") + DIR_SEP + file_name, typeof(TextAsset));
			if(asset == null)
			{
				Debug.Log("LEVEL NOT FOUND: "+file_name);
				return;
			}
			StringReader r = new StringReader(asset.text);	
			if(r == null)
			{
				Debug.Log("LEVEL NOT READABLE: "+file_name);
				return;
			}
			tile_lf_manager.atlas_index = int.Parse(r.ReadLine());

			room_world = tile_lf_manager.atlas_index;
			SetBGColor();
			
			level_bg2_idx = int.Parse(r.ReadLine());
			level_bg_idx = int.Parse(r.ReadLine());
			level_fg_idx = int.Parse(r.ReadLine());

			lvl_border_top = int.Parse(r.ReadLine());
			lvl_border_bottom = int.Parse(r.ReadLine());
			lvl_border_left = int.Parse(r.ReadLine());
			lvl_border_right = int.Parse(r.ReadLine());

			lvl_border_top -= 10;
			lvl_border_bottom += 10;
			lvl_border_left -= 10;
			lvl_border_right += 10;
			
			lvl_mid_x = (lvl_border_right + lvl_border_left) / 2;
			lvl_width_half = (lvl_border_right - lvl_border_left) / 2;
			lvl_mid_y = (lvl_border_bottom + lvl_border_top) / 2;
			lvl_height_half = (lvl_border_bottom - lvl_border_top) / 2;
			
			n = int.Parse(r.ReadLine());
		
			for(k = 0; k < n; k++)
			{
				
				// Each object still takes seven lines here, even though every value is discarded.
				type = (EditorObjectType)(int.Parse(r.ReadLine()));		

				v.x = int.Parse(r.ReadLine());
				v.y = int.Parse(r.ReadLine());
				l = int.Parse(r.ReadLine());
				b = int.Parse(r.ReadLine());									
				i = int.Parse(r.ReadLine());	
				int.Parse(r.ReadLine());
			}
			n = int.Parse(r.ReadLine());
			
			tile_lf_manager.num_tiles = n;
			for(i = 0; i < n; i++)
			{
				tile_lf_manager.tiles[i].px = int.Parse(r.ReadLine());
				tile_lf_manager.tiles[i].py = int.Parse(r.ReadLine());
				tile_lf_manager.tiles[i].tx = int.Parse(r.ReadLine());
				tile_lf_manager.tiles[i].ty = int.Parse(r.ReadLine());
				tile_lf_manager.tiles[i].rot = int.Parse(r.ReadLine());
				tile_lf_manager.tiles[i].flip = int.Parse(r.ReadLine());
				tile_lf_manager.tiles[i].alive = true;
			}
			
			n = int.Parse(r.ReadLine());
			float x1,y1,x2,y2;
			bool is_skyline;
			// Five lines are read per collision line so the reader stays in step; the values are
			// unused.
			for(i = 0; i < n; i++)
			{								
				x1 = float.Parse(r.ReadLine());
				y1 = float.Parse(r.ReadLine());
				x2 = float.Parse(r.ReadLine());
				y2 = float.Parse(r.ReadLine());
			
				is_skyline = bool.Parse(r.ReadLine());	
			}
			r.Close();

			tile_lf_manager.LoadTexture();
		} // END LOAD LEVEL RAW


		
		/// <summary>
		/// Scans the current room's USABLES_PER_ROOM entries for object index n and returns the
		/// used flag of the first match, or false if there is none. It reads room_num, so room_num
		/// must already name the room being loaded.
		/// </summary>
		public bool IsRoomObjectUsed(int n)
		{
			int i;
			for(i = 0; i < USABLES_PER_ROOM; i++)
			{
				if(room_usables[room_num].usable_object[i] == n)
				{
					return room_usables[room_num].usable_used[i];
				}
			}
			return false;
		}
				
		/// <summary>
		/// Stores n in the first entry that holds -1 and sets its flag to true. There is no
		/// duplicate check, so marking the same n twice fills two entries, and IsRoomObjectUsed
		/// reads the first. When no entry holds -1, the call changes nothing.
		/// </summary>
		public void MarkObjectUsed(int n)
		{
			int i;
			for(i = 0; i < USABLES_PER_ROOM; i++)
			{
				if(room_usables[room_num].usable_object[i] == -1)
				{
					room_usables[room_num].usable_object[i] = n;
					room_usables[room_num].usable_used[i] = true;
					return;
				}
			}
		}
		
		/// <summary>
		/// Calls LoadTextureWWW on the four tile layers in the order bg, lb, lf, fg.
		/// </summary>
		public void LoadTexturesWWW()
		{
			Debug.Log("Loading WWW-style textures");
			tile_bg_manager.LoadTextureWWW();
			tile_lb_manager.LoadTextureWWW();
			tile_lf_manager.LoadTextureWWW();
			tile_fg_manager.LoadTextureWWW();
		}

//##############################################################################################
//#############################    SAVE / LOAD STUFF       #####################################
//##############################################################################################

		public void InitSaveLoad()
		{

			// This must run before LoadFromDevice or LoadAndMergeCloud, because both index
			// save_slots and cloud_slots directly. Each slot gets this game instance.
			save_slots = new SaveSlot[NUM_SLOTS];
			cloud_slots = new SaveSlot[NUM_SLOTS];

			for(int i = 0; i < NUM_SLOTS; i++)
			{
				save_slots[i] = new SaveSlot(this);
				cloud_slots[i] = new SaveSlot(this);
			}

		}
					
		/// <summary>
		/// Sets delete_save, then calls DeleteAll and Flush on the PreviewLabs store, which covers
		/// every key this class reads, including options and bindings, not only slots.
		/// </summary>
		public void DeleteSave()
		{
			delete_save = true;
			PreviewLabs.PlayerPrefs.DeleteAll();
			PreviewLabs.PlayerPrefs.Flush();
		}

		/// <summary>
		/// Keys are a short prefix plus indices. For example, slot 1, room 3 reads flags from
		/// "S1R3F" and usable 2 from "S1R3U2". Most calls pass the field's current value as the
		/// second argument.
		/// </summary>
		public void LoadFromDevice()
		{
			RGlobal.DebugLog("Loading Data",false);
	
			// any_slots_used is cleared first and set again by any local slot with num_saves above
			// 0. LoadAndMergeCloud can also set it.
			any_slots_used = false;

			for(int i = 0; i < (int)AchieveType.NUM_ACHIEVEMENTS; i++)
			{
				achieve_manager.achieve_value[i] = LocalGetLong("AV"+i.ToString(),achieve_manager.achieve_value[i]);
				achieve_manager.achieve_complete[i] = LocalGetBool("AC"+i.ToString(),achieve_manager.achieve_complete[i]);
			}

			for(int i = 0; i < achieve_manager.variety_weapon_kills.Length; i++)
			{
				achieve_manager.variety_weapon_kills[i] = LocalGetInt("AWK"+i.ToString(),achieve_manager.variety_weapon_kills[i]);
			}
			
			q2_unlocked = LocalGetBool("Q2U",q2_unlocked);

			for(int j = 0; j < NUM_SLOTS; j++)
			{
				// "SVER" has no slot index, so every slot reads the same version key.
				save_slots[j].version = LocalGetInt("SVER",save_slots[j].version);
		
				save_slots[j].num_saves = LocalGetInt("S"+j.ToString()+"NS",save_slots[j].num_saves);
				if(save_slots[j].num_saves > 0)
				{
					any_slots_used = true;
				}
				save_slots[j].area_progress = LocalGetInt("S"+j.ToString()+"AP",save_slots[j].area_progress);
				save_slots[j].robots_destroyed = LocalGetInt("S"+j.ToString()+"RD",save_slots[j].robots_destroyed);
		
				save_slots[j].diff_level = LocalGetInt("S"+j.ToString()+"DL",save_slots[j].diff_level);		
		
				save_slots[j].room_num = LocalGetInt("S"+j.ToString()+"RN",save_slots[j].room_num);
		
				int i;
				for(i = 0; i < MAX_ROOMS; i++)
				{
					// Room flags are passed 0 instead of the current value. The usable loop reads
					// num_usables only after DecodeFlags has run on the new flags.
					save_slots[j].room_data[i].flags = LocalGetInt("S"+j.ToString()+"R"+i.ToString()+"F",0);	// 0 = not visited
					save_slots[j].room_data[i].DecodeFlags();
					for(int k = 0; k < save_slots[j].room_data[i].num_usables; k++)
					{
						save_slots[j].room_data[i].usable_objects[k] = LocalGetInt("S"+j.ToString()+"R"+i.ToString()+"U"+k.ToString(),save_slots[j].room_data[i].usable_objects[k]);
					}	
				}
				save_slots[j].pw_energy = LocalGetBool("S"+j.ToString()+"PWE",save_slots[j].pw_energy);
				save_slots[j].pw_laser = LocalGetBool("S"+j.ToString()+"PWL",save_slots[j].pw_laser);
				save_slots[j].pw_girl = LocalGetBool("S"+j.ToString()+"PWG",save_slots[j].pw_girl);
				save_slots[j].p_girl_current = LocalGetInt("S"+j.ToString()+"PGC",save_slots[j].p_girl_current);
				
				save_slots[j].p_girl_max = LocalGetInt("S"+j.ToString()+"PGM",save_slots[j].p_girl_max);
				
				save_slots[j].p_weapon_current = LocalGetInt("S"+j.ToString()+"PWC",save_slots[j].p_weapon_current);
				
				save_slots[j].p_coll_booster = LocalGetInt("S"+j.ToString()+"PCB",save_slots[j].p_coll_booster);
				save_slots[j].p_coll_health = LocalGetInt("S"+j.ToString()+"PCH",save_slots[j].p_coll_health);
				save_slots[j].p_coll_power = LocalGetInt("S"+j.ToString()+"PCP",save_slots[j].p_coll_power);
				save_slots[j].p_booster_max = LocalGetInt("S"+j.ToString()+"PBM",save_slots[j].p_booster_max);
				// These are fixed counts of 11 upgrades and 5 boosters, so p_upgrades and
				// p_boosters need at least that many entries.
				for(i = 0; i < 11; i++)
				{
					save_slots[j].p_upgrades[i] = LocalGetInt("S"+j.ToString()+"PU"+i.ToString(),save_slots[j].p_upgrades[i]);	
				}
				for(i = 0; i < 5; i++)
				{
					save_slots[j].p_boosters[i] = LocalGetInt("S"+j.ToString()+"PB"+i.ToString(),save_slots[j].p_boosters[i]);
		
				}	
				save_slots[j].quest2 = LocalGetBool("S"+j.ToString()+"Q2",save_slots[j].quest2);
		
				save_slots[j].num_keys = LocalGetInt("S"+j.ToString()+"NK",save_slots[j].num_keys);
		
				save_slots[j].UpdateStats();
		
			}
			
		
			// Graphics detail options are passed UnityManager constants instead of their current
			// values.
			opt_gfx_detail = LocalGetInt("OXD", UnityManager.IDETAIL);
			opt_gfx_particles = LocalGetInt("OXP", UnityManager.IPARTICLE);
			opt_gfx_tex = LocalGetInt("OXT", UnityManager.ITEXTURE);
			opt_gfx_texui = LocalGetInt("OXTU", UnityManager.ITEXTUREUI);
			
			opt_gfx_vsync = LocalGetBool("OXVS",opt_gfx_vsync);
			opt_gfx_pixel = LocalGetInt("OXPX", opt_gfx_pixel);	
			
			opt_classic = LocalGetBool("OCLA",opt_classic);
			opt_volume_music = LocalGetInt("OVM", opt_volume_music);
			opt_volume_sfx = LocalGetInt("OVF", opt_volume_sfx);	
			opt_language = LocalGetInt("OLG", opt_language);
			opt_icloud = LocalGetBool("OIC",opt_icloud);
			opt_vc_size = LocalGetInt("OCS", opt_vc_size);	
			opt_vc_flip = LocalGetBool("OCF",opt_vc_flip);
			opt_allow_gamepad = LocalGetBool("OCG",opt_allow_gamepad);
			for(int i = 0; i < opt_vc_offset.Length; i++)
			{
				opt_vc_offset[i].x = LocalGetFloat("OCOX"+i.ToString(), opt_vc_offset[i].x);
				opt_vc_offset[i].y = LocalGetFloat("OCOY"+i.ToString(), opt_vc_offset[i].y);
			}
			opt_gfx_res_idx = LocalGetInt("OXRI",opt_gfx_res_idx);
			opt_gfx_res_custom = LocalGetBool("OXRC",opt_gfx_res_custom);
			opt_gfx_fullscreen = LocalGetBool("OXFS",opt_gfx_fullscreen);
			
			opt_gfx_bloom = LocalGetBool("OXBM", opt_gfx_bloom);
			opt_gfx_blur = LocalGetBool("OXBR", opt_gfx_blur);
			opt_gfx_contrast = LocalGetBool("OXCT", opt_gfx_contrast);

			// Controller settings

			controller.kc_gp_up = (KeyCode)LocalGetInt("ZGUP", (int)controller.kc_gp_up);
			controller.kc_gp_down = (KeyCode)LocalGetInt("ZGDN", (int)controller.kc_gp_down);
			controller.kc_gp_left = (KeyCode)LocalGetInt("ZGLF", (int)controller.kc_gp_left);
			controller.kc_gp_right = (KeyCode)LocalGetInt("ZGRT", (int)controller.kc_gp_right);
			controller.kc_gp_select = (KeyCode)LocalGetInt("ZGSE", (int)controller.kc_gp_select);
			controller.kc_gp_back = (KeyCode)LocalGetInt("ZGBK", (int)controller.kc_gp_back);
			controller.kc_gp_lb = (KeyCode)LocalGetInt("ZGLB", (int)controller.kc_gp_lb);
			controller.kc_gp_rb = (KeyCode)LocalGetInt("ZGRB", (int)controller.kc_gp_rb);
			controller.kc_gp_exit = (KeyCode)LocalGetInt("ZGEX", (int)controller.kc_gp_exit);

			controller.kc_gp_fire_left = (KeyCode)LocalGetInt("ZGFR", (int)controller.kc_gp_fire_left);
			controller.kc_gp_fire_right = (KeyCode)LocalGetInt("ZGFL", (int)controller.kc_gp_fire_right);
			
			controller.kc_gp_dash = (KeyCode)LocalGetInt("ZGDA", (int)controller.kc_gp_dash);	
			controller.kc_gp_weapon = (KeyCode)LocalGetInt("ZGWP", (int)controller.kc_gp_weapon);
			controller.kc_gp_girl_next = (KeyCode)LocalGetInt("ZGGN", (int)controller.kc_gp_girl_next);
			controller.kc_gp_girl_prev = (KeyCode)LocalGetInt("ZGGP", (int)controller.kc_gp_girl_prev);
			controller.kc_gp_pause = (KeyCode)LocalGetInt("ZGPA", (int)controller.kc_gp_pause);
			
			controller.kc_kb_up = (KeyCode)LocalGetInt("ZKUP", (int)controller.kc_kb_up);
			controller.kc_kb_down = (KeyCode)LocalGetInt("ZKDN", (int)controller.kc_kb_down);
			controller.kc_kb_left = (KeyCode)LocalGetInt("ZKLF", (int)controller.kc_kb_left);
			controller.kc_kb_right = (KeyCode)LocalGetInt("ZKRT", (int)controller.kc_kb_right);
			controller.kc_kb_exit = (KeyCode)LocalGetInt("ZKEX", (int)controller.kc_kb_exit);

			controller.kc_kb_fire_left = (KeyCode)LocalGetInt("ZKFR", (int)controller.kc_kb_fire_left);
			controller.kc_kb_fire_right = (KeyCode)LocalGetInt("ZKFL", (int)controller.kc_kb_fire_right);

			controller.kc_kb_dash = (KeyCode)LocalGetInt("ZKDA", (int)controller.kc_kb_dash);	
			controller.kc_kb_weapon = (KeyCode)LocalGetInt("ZKWP", (int)controller.kc_kb_weapon);
			controller.kc_kb_girl_next = (KeyCode)LocalGetInt("ZKGN", (int)controller.kc_kb_girl_next);
			controller.kc_kb_girl_prev = (KeyCode)LocalGetInt("ZKGP", (int)controller.kc_kb_girl_prev);
			
			// The twelve help flags are passed false instead of their current values.
			for(int i = 0; i < 12; i++)
			{
				help_done[i] = LocalGetBool("HP"+i.ToString(), false);
			}
			
			// opt_icloud has just been read from "OIC", so the stored setting decides whether the
			// cloud is read.
			if(opt_icloud)
			{
				LoadAndMergeCloud();
			}
		} // END LOAD FROM DEVICE
		
		
		/// <summary>
		/// Achievement values and q2_unlocked are overwritten from the cloud, with the locally
		/// loaded values passed alongside each key. Slot fields instead use the Raw getters, which
		/// get no current value, and they fill cloud_slots rather than save_slots. Local slots are
		/// replaced only when all of them are blank. Otherwise both sets are kept for
		/// NeedToClarifySlots to compare.
		/// </summary>
		public void LoadAndMergeCloud()
		{
			Debug.Log("LOADING CLOUD DATA");
			for(int i = 0; i < (int)AchieveType.NUM_ACHIEVEMENTS; i++)
			{
				achieve_manager.achieve_value[i] = CloudGetLong("AV"+i.ToString(),achieve_manager.achieve_value[i]);
				achieve_manager.achieve_complete[i] = CloudGetBool("AC"+i.ToString(),achieve_manager.achieve_complete[i]);
			}

			for(int i = 0; i < achieve_manager.variety_weapon_kills.Length; i++)
			{
				achieve_manager.variety_weapon_kills[i] = CloudGetInt("AWK"+i.ToString(),achieve_manager.variety_weapon_kills[i]);
			}
			
			q2_unlocked = CloudGetBool("Q2U",q2_unlocked);

			for(int j = 0; j < NUM_SLOTS; j++)
			{
				cloud_slots[j].version = CloudGetIntRaw("SVER");
		
				cloud_slots[j].num_saves = CloudGetIntRaw("S"+j.ToString()+"NS");
				if(cloud_slots[j].num_saves > 0)
				{
					// A cloud slot with saves also sets any_slots_used, even if it is never copied
					// to a local slot.
					any_slots_used = true;
				}
				cloud_slots[j].area_progress = CloudGetIntRaw("S"+j.ToString()+"AP");
				cloud_slots[j].robots_destroyed = CloudGetIntRaw("S"+j.ToString()+"RD");
		
				cloud_slots[j].diff_level = CloudGetIntRaw("S"+j.ToString()+"DL");		
		
				cloud_slots[j].room_num = CloudGetIntRaw("S"+j.ToString()+"RN");
		
				int i;
				for(i = 0; i < MAX_ROOMS; i++)
				{
					cloud_slots[j].room_data[i].flags = CloudGetIntRaw("S"+j.ToString()+"R"+i.ToString()+"F");	// 0 = not visited
					cloud_slots[j].room_data[i].DecodeFlags();
					for(int k = 0; k < cloud_slots[j].room_data[i].num_usables; k++)
					{
						cloud_slots[j].room_data[i].usable_objects[k] = CloudGetIntRaw("S"+j.ToString()+"R"+i.ToString()+"U"+k.ToString());
					}	
				}
				cloud_slots[j].pw_energy = CloudGetBoolRaw("S"+j.ToString()+"PWE");
				cloud_slots[j].pw_laser = CloudGetBoolRaw("S"+j.ToString()+"PWL");
				cloud_slots[j].pw_girl = CloudGetBoolRaw("S"+j.ToString()+"PWG");
				cloud_slots[j].p_girl_current = CloudGetIntRaw("S"+j.ToString()+"PGC");
				
				cloud_slots[j].p_girl_max = CloudGetIntRaw("S"+j.ToString()+"PGM");
				
				cloud_slots[j].p_weapon_current = CloudGetIntRaw("S"+j.ToString()+"PWC");
				
				cloud_slots[j].p_coll_booster = CloudGetIntRaw("S"+j.ToString()+"PCB");
				cloud_slots[j].p_coll_health = CloudGetIntRaw("S"+j.ToString()+"PCH");
				cloud_slots[j].p_coll_power = CloudGetIntRaw("S"+j.ToString()+"PCP");
				cloud_slots[j].p_booster_max = CloudGetIntRaw("S"+j.ToString()+"PBM");
				for(i = 0; i < 11; i++)
				{
					cloud_slots[j].p_upgrades[i] = CloudGetIntRaw("S"+j.ToString()+"PU"+i.ToString());	
				}
				for(i = 0; i < 5; i++)
				{
					cloud_slots[j].p_boosters[i] = CloudGetIntRaw("S"+j.ToString()+"PB"+i.ToString());
		
				}	
				cloud_slots[j].quest2 = CloudGetBoolRaw("S"+j.ToString()+"Q2");
		
				cloud_slots[j].num_keys = CloudGetIntRaw("S"+j.ToString()+"NK");
		
				cloud_slots[j].UpdateStats();
		
			}

			if(AllLocalSlotsBlank())
			{
				ChooseCloudSlots();
			}
		}
		
		/// <summary>
		/// Returns true only when every local slot has num_saves of 0 or less, and also when
		/// NUM_SLOTS is 0.
		/// </summary>
		public bool AllLocalSlotsBlank()
		{
			bool is_blank = true;
			for(int i = 0; i < NUM_SLOTS; i++)
			{
				if(save_slots[i].num_saves > 0)
				{
					is_blank = false;
				}
			}
			return is_blank;
		}
		
		/// <summary>
		/// Copies each local slot object into the matching cloud slot object in memory. Nothing is
		/// written to storage here.
		/// </summary>
		public void ChooseLocalSlots()
		{
			for(int i = 0; i < NUM_SLOTS; i++)
			{
				CopyToCloudSlot(i);
			}
		}
		
		/// <summary>
		/// This is the reverse of ChooseLocalSlots and is run automatically by LoadAndMergeCloud
		/// when all local slots are blank.
		/// </summary>
		public void ChooseCloudSlots()
		{
			Debug.Log("LOADING CLOUD SLOTS");
			for(int i = 0; i < NUM_SLOTS; i++)
			{
				CopyToLocalSlot(i);
			}
		}

		public void CopyToLocalSlot(int s)
		{
			save_slots[s].CopyFrom(cloud_slots[s]);
		}
		public void CopyToCloudSlot(int s)
		{
			cloud_slots[s].CopyFrom(save_slots[s]);
		}
		
		/// <summary>
		/// Always false when opt_icloud is off. It returns true at the first index where the
		/// visited counts differ, the cloud has visited rooms, and either the cleared counts or
		/// diff_level also differ. For example, local 4 visited / 2 cleared against cloud 6 visited
		/// / 2 cleared at the same difficulty does not count as a conflict.
		/// </summary>
		public bool NeedToClarifySlots()
		{
			if(opt_icloud)
			{		
				bool local_slots_blank = true;
				bool any_cloud_used = false;

				for(int i = 0; i < NUM_SLOTS; i++)
				{
					if(
						(save_slots[i].rooms_visited != cloud_slots[i].rooms_visited) &&					
						(cloud_slots[i].rooms_visited > 0)
						)
					{						
						if(
							(save_slots[i].rooms_cleared != cloud_slots[i].rooms_cleared) || 
							(save_slots[i].diff_level != cloud_slots[i].diff_level) 
							)
						{
							return true;
						}						
					}		

					// These blank and used checks go by rooms_visited, while AllLocalSlotsBlank
					// goes by num_saves, so the two can disagree.
					if(save_slots[i].rooms_visited > 0)
					{
						local_slots_blank = false;
					}
					if(cloud_slots[i].rooms_visited > 0)
					{
						any_cloud_used = true;
					}
				}
				// This also asks for a choice when no local slot has visited rooms but some cloud
				// slot has.
				if(local_slots_blank && any_cloud_used)
				{
					return true;
				}
			}
			return false;
		}
		

		/// <summary>
		/// silent only suppresses the popup. The counter is incremented, then the current game is
		/// copied into save_slots[cur_slot], then SaveToDevice writes it, so cur_slot must be a
		/// valid slot index.
		/// </summary>
		public void SaveGameToCurrentSlot(bool silent = false)	// silent used for temporary params
		{
			any_slots_used = true;
			if(!silent)
			{
				ui_manager.CreateUIElement(Vector2.up * POPUP_Y1, 5000, UIElementType.SAVED_GAME);
			}
			num_saves++;
			
			save_slots[cur_slot].SaveCurrentGameToSlot();
	
			SaveToDevice();
		}
	
	}	// END CLASS RGAME
}	// END NAMESPACE RALVELIA
