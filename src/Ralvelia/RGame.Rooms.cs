/*
 * Builds the room map and loads each room's level and tile layers from line-based integer text
 * files under Resources, in the "Quest2" or "Levels" folder depending on quest2. CreateMaps starts
 * a depth-first walk at room 0 in which CreateMapRoom calls LoadLevelMap to parse each room,
 * places it next to its parent by matching door offsets, and recurses through unvisited non-warp
 * doors, adding to the dc_ counters as it goes. Moving rooms takes two steps: PrepareForNextRoom
 * records room_prev, room_num and the door choice, and later ToNextRoom either diverts to a movie
 * or clears and calls LoadLevelShell. LoadLevelShell reloads the level, reuses layers whose index
 * has not changed, and spawns the player at the door linked to room_prev. The remaining methods
 * set per-world shader values and keep per-room cleared, visited and item flags, counters and
 * popups up to date.
 */
using UnityEngine;
using System.IO;
using Microsoft.Xna.Framework;

namespace Ralvelia {
	public partial class RGame {

		/// <summary>
		/// Puts the screen ratio into all four layer materials and the world's look into them, then
		/// sets the camera colour. Example for _ScreenScale: at ratio 1.7778 the square root is 1,
		/// giving 0.0305; at ratio 1.3333 it is about 1.1547, giving about 0.0352.
		/// </summary>
		public void SetBGColor() {
			url[qid_lb_mesh].renderer.material.SetFloat("_AspectRatio", UnityManager.ratio);
			url[qid_lf_mesh].renderer.material.SetFloat("_AspectRatio", UnityManager.ratio);
			url[qid_bg_back_mesh].renderer.material.SetFloat("_AspectRatio", UnityManager.ratio);
			url[qid_fg_mesh].renderer.material.SetFloat("_AspectRatio", UnityManager.ratio);

			url[qid_lb_mesh].renderer.material.SetFloat("_ScreenScale", 0.0305f * Mathf.Sqrt( 1.7778f / UnityManager.ratio ));
			url[qid_lf_mesh].renderer.material.SetFloat("_ScreenScale", 0.0305f * Mathf.Sqrt( 1.7778f / UnityManager.ratio ));

			// C keeps C_ui_bg3 when room_world is outside 1 to 4. In that case no noise setting,
			// texture, bgg_ value or C_door1 is written, so they keep what the last call set.
			Color C = C_ui_bg3;

			// Each world case writes the same material parameters with its own values and noise
			// texture, then the camera colour and the bgg_alpha, C_bgg, bgg_size and C_door1
			// values, given as HSB.
			switch( room_world ) {
				case 1:
					url[qid_bg_back_mesh].renderer.material.SetFloat("_MultiplyBG2", 0.75f);
					url[qid_bg_back_mesh].renderer.material.SetFloat("_NoiseScale", GRID_SZ);
					url[qid_bg_back_mesh].renderer.material.SetFloat("_MultiplyNoise", 0.012f);

					url[qid_lb_mesh].renderer.material.SetFloat("_MultiplyNoise", 0.025f);
					url[qid_lf_mesh].renderer.material.SetFloat("_MultiplyNoise", 0.05f);
					url[qid_fg_mesh].renderer.material.SetFloat("_MultiplyNoise", 0.07f);
					url[qid_fg_mesh].renderer.material.SetFloat("_NoiseScale", 1.5f);

					url[qid_bg_back_mesh].renderer.material.SetTexture("_NoiseTex", game_manager.noise_cave);
					url[qid_lb_mesh].renderer.material.SetTexture("_NoiseTex", game_manager.noise_cave);
					url[qid_lf_mesh].renderer.material.SetTexture("_NoiseTex", game_manager.noise_cave);
					url[qid_fg_mesh].renderer.material.SetTexture("_NoiseTex", game_manager.noise_cave);

					C = HSBColor.ConvertToColor( 0.065f, 0.32f, 0.05f );
					bgg_alpha = 0.5f;
					C_bgg = HSBColor.ConvertToColor( 0.04f, 0.5f, 0.4f );
					bgg_size = 250;
					C_door1 = HSBColor.ConvertToColor( 0.05f, 0.2f, 0.55f );
				break;
				case 2:
					url[qid_bg_back_mesh].renderer.material.SetFloat("_MultiplyBG2", 0.5f);
					url[qid_bg_back_mesh].renderer.material.SetFloat("_NoiseScale", GRID_SZ);
					url[qid_bg_back_mesh].renderer.material.SetFloat("_MultiplyNoise", 0.015f);

					url[qid_lb_mesh].renderer.material.SetFloat("_MultiplyNoise", 0.025f);
					url[qid_lf_mesh].renderer.material.SetFloat("_MultiplyNoise", 0.055f);
					url[qid_fg_mesh].renderer.material.SetFloat("_MultiplyNoise", 0.05f);
					url[qid_fg_mesh].renderer.material.SetFloat("_NoiseScale", 1.5f);

					url[qid_bg_back_mesh].renderer.material.SetTexture("_NoiseTex", game_manager.noise_sewer);
					url[qid_lb_mesh].renderer.material.SetTexture("_NoiseTex", game_manager.noise_sewer);
					url[qid_lf_mesh].renderer.material.SetTexture("_NoiseTex", game_manager.noise_sewer);
					url[qid_fg_mesh].renderer.material.SetTexture("_NoiseTex", game_manager.noise_sewer);

					C = HSBColor.ConvertToColor( 0.195f, 0.31f, 0.05f );
					bgg_alpha = 0.3f;
					C_bgg = HSBColor.ConvertToColor( 0.175f, 0.25f, 0.5f );
					bgg_size = 250;
					C_door1 = HSBColor.ConvertToColor( 0.18f, 0.1f, 0.65f );
				break;
				case 3:
					url[qid_bg_back_mesh].renderer.material.SetFloat("_MultiplyBG2", 1.05f);
					url[qid_bg_back_mesh].renderer.material.SetFloat("_NoiseScale", GRID_SZ);
					url[qid_bg_back_mesh].renderer.material.SetFloat("_MultiplyNoise", 0.04f);

					url[qid_lb_mesh].renderer.material.SetFloat("_MultiplyNoise", 0.05f);
					url[qid_lf_mesh].renderer.material.SetFloat("_MultiplyNoise", 0.07f);
					url[qid_fg_mesh].renderer.material.SetFloat("_MultiplyNoise", 0.06f);
					url[qid_fg_mesh].renderer.material.SetFloat("_NoiseScale", 1.5f);

					url[qid_bg_back_mesh].renderer.material.SetTexture("_NoiseTex", game_manager.noise_city);
					url[qid_lb_mesh].renderer.material.SetTexture("_NoiseTex", game_manager.noise_city);
					url[qid_lf_mesh].renderer.material.SetTexture("_NoiseTex", game_manager.noise_city);
					url[qid_fg_mesh].renderer.material.SetTexture("_NoiseTex", game_manager.noise_city);

					C = HSBColor.ConvertToColor( 0.025f, 0.3025f, 0.925f );
					bgg_alpha = 1.0f;
					C_bgg = HSBColor.ConvertToColor( 0.0375f, 0.25f, 1.0f );
					bgg_size = 300;
					C_door1 = HSBColor.ConvertToColor( 0.02f, 0.2f, 0.45f );
				break;
				case 4:
					url[qid_bg_back_mesh].renderer.material.SetFloat("_MultiplyBG2", 0.6f);
					url[qid_bg_back_mesh].renderer.material.SetFloat("_NoiseScale", GRID_SZ);
					url[qid_bg_back_mesh].renderer.material.SetFloat("_MultiplyNoise", 0.024f);

					url[qid_lb_mesh].renderer.material.SetFloat("_MultiplyNoise", 0.028f);
					url[qid_lf_mesh].renderer.material.SetFloat("_MultiplyNoise", 0.05f);
					url[qid_fg_mesh].renderer.material.SetFloat("_MultiplyNoise", 0.028f);
					url[qid_fg_mesh].renderer.material.SetFloat("_NoiseScale", 1.5f);

					url[qid_bg_back_mesh].renderer.material.SetTexture("_NoiseTex", game_manager.noise_factory);
					url[qid_lb_mesh].renderer.material.SetTexture("_NoiseTex", game_manager.noise_factory);
					url[qid_lf_mesh].renderer.material.SetTexture("_NoiseTex", game_manager.noise_factory);
					url[qid_fg_mesh].renderer.material.SetTexture("_NoiseTex", game_manager.noise_factory);

					C = HSBColor.ConvertToColor( 0.67f, 0.4f, 0.20f );
					bgg_alpha = 0.20f;
					C_bgg = HSBColor.ConvertToColor( 0.67f, 0.5f, 0.50f );
					bgg_size = 300;
					C_door1 = HSBColor.ConvertToColor( 0.53f, 0.06f, 0.65f );
				break;
			}

			// The camera gets the chosen colour at full alpha.
			SetCameraBGColor( C, 1.0f );
		}

		/// <summary>
		/// Room 0 has no parent (-1), so it keeps its current centre and every room reached from it
		/// is placed relative to it. The bounds set here are the limits LimitMapCenter uses, and
		/// the quest2 box is taller.
		/// </summary>
		public void CreateMaps() {
			CreateMapRoom( 0, -1 );

			if ( quest2 ) {
				top_left = new Vector2( -1650, -550 );
				bottom_right = new Vector2( 200, 1150 );
			} else {
				top_left = new Vector2( -1650, -50 );
				bottom_right = new Vector2( 200, 650 );
			}
		}

		/// <summary>
		/// Clamps map_center into the box from top_left to bottom_right, one axis at a time.
		/// Example with quest2 false: (300, -100) becomes (200, -50).
		/// </summary>
		public void LimitMapCenter() {
			if ( map_center.x < top_left.x ) {
				map_center.x = top_left.x;
			} else
			if ( map_center.x > bottom_right.x ) {
				map_center.x = bottom_right.x;
			}

			if ( map_center.y < top_left.y ) {
				map_center.y = top_left.y;
			} else
			if ( map_center.y > bottom_right.y ) {
				map_center.y = bottom_right.y;
			}
		}

		/// <summary>
		/// Loads room r and, if it has a parent, sets its centre to the parent centre plus the
		/// parent's door toward r minus r's door toward the parent, so the two doors land on the
		/// same point. Example: parent at (0,0) with its door at (200,50), and r's door at
		/// (-150,50), gives r a centre of (350,0). If the load fails, r is not marked alive and
		/// nothing is reached through it.
		/// </summary>
		public void CreateMapRoom( int r, int parent ) {
			if ( LoadLevelMap( map_room[r], "PPG_Level_" + RoomNumString(r), r ) ) {
				if ( parent > -1 ) {
					Vector2 own_door = Vector2.zero;
					Vector2 parent_door = Vector2.zero;
						
					// When several doors of r lead to the parent, the last one wins. When none do,
					// own_door stays zero.
					for ( int i = 0; i < map_room[r].num_doors; i++ ) {
						if ( map_room[r].door_id[i] == parent ) {
							own_door = -map_room[r].door_offset[i];
						}
					}

					for ( int i = 0; i < map_room[parent].num_doors; i++ ) {
						if ( map_room[parent].door_id[i] == r ) {
							parent_door = map_room[parent].door_offset[i];
						}
					}

					map_room[r].center = map_room[parent].center + own_door + parent_door;
				}

				// r is marked alive before the recursion so that a neighbour whose door leads back
				// to r does not load r again, which keeps cycles in the door graph from recursing
				// forever.
				map_room[r].alive = true;

				for ( int i = 0; i < map_room[r].num_doors; i++ ) {
					// A door_id of -1 means the door has no link. Warp doors are skipped, so a
					// room reachable only by warp is not created by this walk.
					if ( map_room[r].door_id[i] > -1 && !map_room[map_room[r].door_id[i]].alive ) {
						if ( map_room[r].door_warp[i] ) {
							continue;
						}

						CreateMapRoom( map_room[r].door_id[i], r );
					}
				}
			}
		}

		/// <summary>
		/// Parses one room file: the world, three ignored integers, the bottom, top, left and right
		/// bounds, an actor count, then seven lines per actor. A missing or non-numeric line makes
		/// int.Parse throw. Each successful call resets boss_pct and adds to the dc_ counters, so
		/// loading the same room twice counts it twice.
		/// </summary>
		public bool LoadLevelMap( MapRoom mr, string file_name, int room) {
			TextAsset textFile = (TextAsset)UnityEngine.Resources.Load( ((quest2 ? "Quest2" : "Levels") + RGame.DIR_SEP) + file_name, typeof( TextAsset ) );

			if ( textFile == null ) {
				UnityEngine.Debug.Log( "MAP LEVEL NOT FOUND: " + file_name);
				return false;
			}

			StringReader sr = new StringReader( textFile.text );

			if ( sr == null ) {
				UnityEngine.Debug.Log( "MAP LEVEL NOT READABLE: " + file_name);
				return false;
			}

			boss_pct = 0.0f;

			dc_rooms++;

			mr.world = int.Parse( sr.ReadLine() );

			// These three values are discarded but must still be valid integers so that the reader
			// stays aligned.
			int n = int.Parse( sr.ReadLine() );

			n = int.Parse( sr.ReadLine() );
			n = int.Parse( sr.ReadLine() );

			Vector2 center_x2;

			int c_top;
			int c_bottom;
			int c_left;
			int c_right;

			c_bottom = int.Parse( sr.ReadLine() );
			c_top = int.Parse( sr.ReadLine() );
			c_left = int.Parse( sr.ReadLine() );
			c_right = int.Parse( sr.ReadLine() );

			// center_x2 holds twice the room centre (right+left, top+bottom), so center_x2 * 0.5
			// below is the centre. Example: left -200, right 200, bottom 0, top 300 gives centre
			// (0,150) and width 400.
			center_x2.x = c_right + c_left;
			center_x2.y = c_top + c_bottom;

			mr.width = c_right - c_left;
			mr.height = c_top - c_bottom;

			int num_actors = int.Parse( sr.ReadLine() );

			EditorObjectType eot;
			Vector2 pos;
			int R_flip;
			int R_size;
			int R_value;
			int R_value_2;
			bool has_enemy = false;

			for ( int i = 0; i < num_actors; i++ ) {

				// Type code 5 is read as ENEMY; every other code is cast straight to
				// EditorObjectType.
				n = int.Parse( sr.ReadLine() );

				if ( n == 5 ) {
					n = (int)EditorObjectType.ENEMY;
				}

				eot = (EditorObjectType)n;

			 	// Every actor record is seven lines long, so all of its fields are read even when
			 	// its case ignores some of them. Otherwise the next record would be read out of
			 	// step.
			 	pos.x = int.Parse( sr.ReadLine() );
				pos.y = int.Parse( sr.ReadLine() );

			 	R_flip = int.Parse( sr.ReadLine() );
			 	R_size = int.Parse( sr.ReadLine() );
			 	R_value = int.Parse( sr.ReadLine() );
				R_value_2 = int.Parse( sr.ReadLine() );

				switch ( eot ) {
					case EditorObjectType.DOOR:
						if ( quest2 ) {
							// R_value is the id of the room the door leads to. door_warp and
							// door_keys are filled only in quest2 mode.
							mr.door_id[ mr.num_doors ] = R_value;

							// A key value above NUM_QUEST_KEYS marks a warp door, and the key is
							// stored shifted back to start from 0. Example: with NUM_QUEST_KEYS 10,
							// a value of 11 gives a warp with key 0.
							if ( R_value_2 > NUM_QUEST_KEYS ) {
								mr.door_warp[ mr.num_doors ] = true;
								mr.door_keys[ mr.num_doors ] = R_value_2 - NUM_QUEST_KEYS - 1;
							} else {
								mr.door_warp[ mr.num_doors ] = false;
								mr.door_keys[ mr.num_doors ] = R_value_2;
							}
						} else {
							// Outside quest2, only an R_value_2 below 2 links the door; any other
							// value stores -1, which CreateMapRoom skips.
							mr.door_id[ mr.num_doors ] = R_value_2 < 2 ? R_value : -1;
						}

						// The offset is taken from the room centre, and its x is snapped to the
						// left or right edge by sign while y is kept. Example: width 400 and
						// centre x 0, with a door at x 180, gives offset x 200; a door at x 0
						// gives -200, since 0 is not greater than 0.
						mr.door_offset[ mr.num_doors ] = pos - center_x2 * 0.5f;

						if ( mr.door_offset[ mr.num_doors ].x > 0 ) {
							mr.door_offset[ mr.num_doors ].x = mr.width * 0.5f;
						} else {
							mr.door_offset[ mr.num_doors ].x = mr.width * -0.5f;
						}

						mr.num_doors ++;
					break;

					case EditorObjectType.ITEM:
						// A CONSOLE item makes the room a save room, and an R_value above 1 also
						// marks it as a boss room.
						if ( R_value_2 == (int)ItemType.CONSOLE ) {
							mr.save = true;

							if ( R_value > 1 ) {
								mr.boss = true;
							}
						}

						switch ((ItemType)R_value_2) {
							case ItemType.COLLECTIBLE_BOOSTER: dc_booster++; break;
							case ItemType.COLLECTIBLE_HEALTH: dc_health++; break;
							case ItemType.COLLECTIBLE_POWER: dc_power++; break;
						}
					break;

					case EditorObjectType.ENEMY:
						has_enemy = true;
					break;

					case EditorObjectType.PROP: break;

					default: break;
				}
			}

			// dc_with_enemy rises by one per room that has at least one enemy, however many
			// enemies the room has.
			if ( has_enemy ) {
				dc_with_enemy++;
			}

			sr.Close();

			return true;
		}
       
		/// <summary>
		/// Loads room n through LoadLevelRaw, always reloading the back layer and, for each BG2 and
		/// BG index of 0 or more, that layer too, without comparing against the old indices. The FG
		/// tiles are only cleared, never loaded.
		/// </summary>
		public void LoadLevelShellRaw( int n ) {
			level_bg2_old = level_bg2_idx;
			level_bg_old = level_bg_idx;
			level_fg_old = -1;

			tile_lf_manager.DestroyAll();
			tile_lb_manager.DestroyAll();
		  
			LoadLevelRaw( "PPG_Level_" + RoomNumString(n) );

			LoadLevelBack("PPG_Back_"+RoomNumString(n));

			if ( level_bg2_idx < 0 ) {
				tile_bg2_manager.DestroyAll();
			} else {
				tile_bg2_manager.DestroyAll();
				LoadBG2Layer("PPG_BG2_" + RGlobal.TwoDigits(level_bg2_idx));
			}

			if ( level_bg_idx < 0 ) {
				tile_bg_manager.DestroyAll();
			} else {
				tile_bg_manager.DestroyAll();
				LoadBGLayer("PPG_BG_" + RGlobal.TwoDigits(level_bg_idx));
			}

			tile_fg_manager.DestroyAll();
		}
		
		/// <summary>
		/// With level_full_reload set, every old index and atlas_old becomes -1, so the index
		/// checks below always see a change. Otherwise the offsets are reset and the current
		/// indices are saved before LoadLevel runs, so the checks below can compare against them.
		/// </summary>
		public void LoadLevelShell( bool from_save = false ) {
		  
			if ( level_full_reload ) {
				level_bg2_old = -1;
				level_bg_old = -1;
				level_fg_old = -1;
				tile_lb_manager.atlas_old = -1;
				tile_lf_manager.atlas_old = -1;
				tile_bg_manager.atlas_old = -1;
				tile_fg_manager.atlas_old = -1;
			} else {
				level_fg_offset = 0;
				level_bg_offset = 0;
				level_bg2_offset = 0;
				level_bg2_old = level_bg2_idx;
				level_bg_old = level_bg_idx;
				level_fg_old = level_fg_idx;
			}

			// The full-reload request is used once and then cleared.
			level_full_reload = false;

			SetRoomSky();

			room_locked = false;
			cb_possible = false;
			// cb_completed copies the cleared flag of the room being entered.
			cb_completed = map_room[ room_num ].cleared;

			// The level loads before the layers. The back layer is always cleared and reloaded,
			// unlike BG2, BG and FG.
			LoadLevel("PPG_Level_" + RoomNumString());
			tile_lb_manager.DestroyAll();
			LoadLevelBack("PPG_Back_"+RoomNumString());

			// For each of BG2, BG and FG, a negative index clears the layer, an unchanged index
			// keeps its tiles, and a changed index clears it and loads the file named by the index
			// as two digits.
			if ( level_bg2_idx < 0 ) {
				tile_bg2_manager.DestroyAll();
			} else if ( level_bg2_idx != level_bg2_old ) {
				tile_bg2_manager.DestroyAll();
				LoadBG2Layer("PPG_BG2_" + RGlobal.TwoDigits(level_bg2_idx));
			}

			if ( level_bg_idx < 0 ) {
				tile_bg_manager.DestroyAll();
			} else if ( level_bg_idx != level_bg_old ) {
				tile_bg_manager.DestroyAll();
				LoadBGLayer("PPG_BG_" + RGlobal.TwoDigits(level_bg_idx));
			}

			if ( level_fg_idx < 0 ) {
				tile_fg_manager.DestroyAll();
			} else if ( level_fg_idx != level_fg_old ) {
				tile_fg_manager.DestroyAll();
				LoadFGLayer("PPG_FG_" + RGlobal.TwoDigits(level_fg_idx));
			}

			// A first visit adds to map_visit_count and reports it to achievements, and room 6
			// also shows the grenade help. A revisit calls MaybeShowMapReminder on every second
			// revisit: the 2nd, the 4th and so on.
			if ( ! map_room[room_num].visited ) {
				if ( room_num == 6 ) {
					DoHelpPopup( HelpPopup.HELP_GRENADE, true );
				}

				map_visit_count ++;
				achieve_manager.AchieveMax( (int)AchieveType.VAR_VISIT_ALL_ROOMS, map_visit_count );
			} else {
				map_revisit_count ++;
				if ( map_revisit_count % 2 == 0 ) {
					MaybeShowMapReminder();
				}
			}

			// visited is set after the check so that the branch above sees the state from before
			// this entry.
			map_room[ room_num ].visited = true;
			UpdateRoomHasItems();

			// With no previous room, the player is created at its current position. Otherwise the
			// player faces away from the door's side and spawns 7.5 units inward. Example: a door
			// at x -200 gives facing right and a spawn x of -192.5.
			if ( room_prev < 0 ) {
				player.Create( player.position, true, from_save );
				door_face_right = player.facing_right;
			} else {
				Vector2 door_pos = GetDoorPosition();
				door_face_right = door_pos.x < 0;
				player.DoorSpawn( door_pos + (Vector2.right * (door_face_right ? 7.5f : -7.5f)), door_face_right );
			}

			// Gameplay music starts only when boss_pct is not above zero at this point.
			if ( boss_pct <= 0.0f ) {
				PlayMusicGameplay();
			}

			// Unused assets are unloaded only when the world differs from the last room's world.
			if ( old_world_num != room_world ) {
				Resources.UnloadUnusedAssets();
			}

			old_world_num = room_world;
		}

		/// <summary>
		/// has_items becomes true as soon as any alive important item is found, and the scan stops
		/// there.
		/// </summary>
		public void UpdateRoomHasItems() {
			map_room[ room_num ].has_items = false;

			for ( int i = 0; i < ItemManager.MAX_ITEMS; i++ ) {
				if ( item_manager.item[i].alive && item_manager.item[i].important_item ) {
					map_room[ room_num ].has_items = true;
					return;
				}
			}
		}

		/// <summary>
		/// Clears the room and completes the trap. Only non-boss rooms play the sound and show the
		/// TRAP_END popup.
		/// </summary>
		public void UnlockRoom( bool boss = false ) {
			room_locked = false;

			ClearRoomMaybe();

			item_manager.MarkTrapComplete();

			if ( ! map_room[room_num].boss ) {
				audio.PlayCue( (int)RGAudioCue.SIGN_TOUCH, 1, 0, false );
				ui_manager.CreateUIElement( Vector2.up * POPUP_Y1, 5000, UIElementType.TRAP_END );
			}
		}

		/// <summary>
		/// lastCleared is captured before ClearRoomMaybe sets cleared. If cb_possible is set, it is
		/// used up and the bonus popup appears only when a booster was actually moved. Otherwise
		/// the minor popup appears only when this call newly cleared the room.
		/// </summary>
		public void MaybeDropCollectible() {
			bool lastCleared = map_room[ room_num ].cleared;

			ClearRoomMaybe();

			if ( cb_possible ) {
				cb_possible = false;

				if ( MoveCollectible() ) {
					audio.PlayCue( (int)RGAudioCue.TRAP_TRIGGER, 0.4f, 0, false );

					ui_manager.CreateUIElement( Vector2.up * POPUP_Y2, 5000, UIElementType.BONUS_BOOSTER, LS("ENEMIES_CLEARED_BONUS") );
				}
			} else if ( ! lastCleared ) {
				audio.PlayCue( (int)RGAudioCue.SIGN_TOUCH, 0.6f, 0, false );
				ui_manager.CreateUIElement( Vector2.up * POPUP_Y2, 5000, UIElementType.BONUS_BOOSTER_MINOR );
			}
		}

		/// <summary>
		/// map_clear_count rises only the first time a room is cleared, so repeated calls for the
		/// same room do not inflate it.
		/// </summary>
		public void ClearRoomMaybe() {
			bool lastCleared = map_room[room_num].cleared;
			map_room[room_num].cleared = true;

			if ( ! lastCleared ) {
				map_clear_count++;
				achieve_manager.AchieveMax( (int)AchieveType.MST_CLEAR_ALL_ROOMS, map_clear_count );
			}
		}

		/// <summary>
		/// Moves the booster returned by GetItemByType to the best position, setting both the
		/// physics body and the item position so they agree. Returns false when there is no such
		/// item.
		/// </summary>
		public bool MoveCollectible() {
			cb_position = item_manager.GetBestCBPosition();

			Item cbItem = item_manager.GetItemByType(ItemType.COLLECTIBLE_BOOSTER);

			if ( cbItem != null ) {
				cbItem.body.Position = cb_position.ToFVec();
				cbItem.position = cb_position;
				cbItem.PlayMoveEffect();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Finds the door in this room that links to room_prev, using alt_door to choose between
		/// them, and starts its opening animation. A flying player spawns at the door position; any
		/// other player is raised by the door size minus twice the player size, so door size 20 and
		/// player size 4 gives 12 up. Without a door the result is the origin.
		/// </summary>
		public Vector2 GetDoorPosition() {
			Item di = item_manager.GetDoorConnectedToRoom( room_prev, alt_door );

			if ( di != null ) {
				if ( player.CanFly() ) {
					di.open_anim = 1.3f;
					return di.position;
				} else {
					di.open_anim = 1.3f;
					return di.position + (Vector2.up * (di.size - (player.size * 2.0f)));
				}
			}

		  	return Vector2.zero;
		}

		public string RoomNumString(){
			return RoomNumString(room_num);
		}

		/// <summary>
		/// Pads single digits to two characters: 7 gives "07" and 12 gives "12".
		/// </summary>
		public string RoomNumString(int n) { 
			return n > 9 ? n.ToString() : "0"+n.ToString();
		}

		/// <summary>
		/// Only records the move: room_prev is what GetDoorPosition later uses to pick the spawn
		/// door, and room_goto_next marks the change as pending.
		/// </summary>
		public void PrepareForNextRoom( int r, bool alt = false ) {
			room_prev = room_num;
			room_num = r;

			room_goto_next = true;
			alt_door = alt;
		}

		/// <summary>
		/// The first entry into room 95 schedules movie 4, set to return to gameplay, and exits
		/// before ClearLevel and LoadLevelShell run. played_pre_mojo limits this to a single time.
		/// </summary>
		public void ToNextRoom() {
			if ( room_num == 95 && ! played_pre_mojo ) {
				played_pre_mojo = true;

				ui_manager.DestroyAll();

				next_game_state = GameState.GS_MOVIE;
				sub_state = 0;
				movie_num = 4;

				return_game_state = GameState.GS_GAMEPLAY;
				return_sub_state = 0;

				return;
			}

			ClearLevel();
			LoadLevelShell();
		}

		/// <summary>
		/// Layer file: atlas index, left, right, tile count, then six lines per tile. BG and BG2
		/// both write bg_left, bg_right and bg_width, so when LoadLevelShell loads both, BG runs
		/// second and its bounds remain.
		/// </summary>
		public void LoadBGLayer( string file_name ) {
			TextAsset textFile = (TextAsset)UnityEngine.Resources.Load( ((quest2 ? "Quest2" : "Levels") + RGame.DIR_SEP) + file_name, typeof( TextAsset ) );

			if ( textFile == null ) {
				UnityEngine.Debug.Log( "BG LAYER NOT FOUND: " + file_name);
				return;
			}

			StringReader sr = new StringReader( textFile.text );

			if ( sr == null ) {
				UnityEngine.Debug.Log( "BG LAYER NOT READABLE: " + file_name);
				return;
			}

			tile_bg_manager.atlas_index = int.Parse( sr.ReadLine() );

			bg_left = int.Parse( sr.ReadLine() );
			bg_right = int.Parse( sr.ReadLine() );
			bg_width = bg_right - bg_left;

			int num_tiles = int.Parse( sr.ReadLine() );

			tile_bg_manager.num_tiles = num_tiles;
			for ( int i = 0; i < num_tiles; i++ ) {
				tile_bg_manager.tiles[i].px      = int.Parse( sr.ReadLine() );
				tile_bg_manager.tiles[i].py      = int.Parse( sr.ReadLine() );
				tile_bg_manager.tiles[i].tx      = int.Parse( sr.ReadLine() );
				tile_bg_manager.tiles[i].ty      = int.Parse( sr.ReadLine() );
				tile_bg_manager.tiles[i].rot     = int.Parse( sr.ReadLine() );
				tile_bg_manager.tiles[i].flip    = int.Parse( sr.ReadLine() );
				tile_bg_manager.tiles[i].alive   = true;
			}

			sr.Close();

			tile_bg_manager.LoadTexture();
		}

		/// <summary>
		/// Same format as the BG layer, and it writes the same bg_ bounds.
		/// </summary>
		public void LoadBG2Layer( string file_name ) {
			TextAsset textFile = (TextAsset)UnityEngine.Resources.Load( ((quest2 ? "Quest2" : "Levels") + RGame.DIR_SEP) + file_name, typeof( TextAsset ) );

			if ( textFile == null ) {
				UnityEngine.Debug.Log( "BG2 LAYER NOT FOUND: " + file_name);
				return;
			}

			StringReader sr = new StringReader( textFile.text );

			if ( sr == null ) {
				UnityEngine.Debug.Log( "BG2 LAYER NOT READABLE: " + file_name);
				return;
			}

			tile_bg2_manager.atlas_index = int.Parse( sr.ReadLine() );

			bg_left = int.Parse( sr.ReadLine() );
			bg_right = int.Parse( sr.ReadLine() );
			bg_width = bg_right - bg_left;

			int num_tiles = int.Parse( sr.ReadLine() );

			tile_bg2_manager.num_tiles = num_tiles;
			for ( int i = 0; i < num_tiles; i++ ) {
				tile_bg2_manager.tiles[i].px      = int.Parse( sr.ReadLine() );
				tile_bg2_manager.tiles[i].py      = int.Parse( sr.ReadLine() );
				tile_bg2_manager.tiles[i].tx      = int.Parse( sr.ReadLine() );
				tile_bg2_manager.tiles[i].ty      = int.Parse( sr.ReadLine() );
				tile_bg2_manager.tiles[i].rot     = int.Parse( sr.ReadLine() );
				tile_bg2_manager.tiles[i].flip    = int.Parse( sr.ReadLine() );
				tile_bg2_manager.tiles[i].alive   = true;
			}

			sr.Close();

			tile_bg2_manager.LoadTexture();
		}

		/// <summary>
		/// Same format, but the bounds go to the fg_ fields.
		/// </summary>
		public void LoadFGLayer( string file_name ) {
			TextAsset textFile = (TextAsset)UnityEngine.Resources.Load( ((quest2 ? "Quest2" : "Levels") + RGame.DIR_SEP) + file_name, typeof( TextAsset ) );

			if ( textFile == null ) {
				UnityEngine.Debug.Log( "FG LAYER NOT FOUND: " + file_name);
				return;
			}

			StringReader sr = new StringReader( textFile.text );

			if ( sr == null ) {
				UnityEngine.Debug.Log( "FG LAYER NOT READABLE: " + file_name);
				return;
			}

			tile_fg_manager.atlas_index = int.Parse( sr.ReadLine() );

			fg_left = int.Parse( sr.ReadLine() );
			fg_right = int.Parse( sr.ReadLine() );
			fg_width = fg_right - fg_left;

			int num_tiles = int.Parse( sr.ReadLine() );

			tile_fg_manager.num_tiles = num_tiles;
			for ( int i = 0; i < num_tiles; i++ ) {
				tile_fg_manager.tiles[i].px      = int.Parse( sr.ReadLine() );
				tile_fg_manager.tiles[i].py      = int.Parse( sr.ReadLine() );
				tile_fg_manager.tiles[i].tx      = int.Parse( sr.ReadLine() );
				tile_fg_manager.tiles[i].ty      = int.Parse( sr.ReadLine() );
				tile_fg_manager.tiles[i].rot     = int.Parse( sr.ReadLine() );
				tile_fg_manager.tiles[i].flip    = int.Parse( sr.ReadLine() );
				tile_fg_manager.tiles[i].alive   = true;
			}

			sr.Close();

			tile_fg_manager.LoadTexture();
		}

		/// <summary>
		/// Back layer file: atlas index, two ignored integers, tile count, then six lines per tile.
		/// No bounds are kept.
		/// </summary>
		public void LoadLevelBack( string file_name ) {
			TextAsset textFile = (TextAsset)UnityEngine.Resources.Load( ((quest2 ? "Quest2" : "Levels") + RGame.DIR_SEP) + file_name, typeof( TextAsset ) );

			if ( textFile == null ) {
				UnityEngine.Debug.Log( "LEVEL BACK NOT FOUND: " + file_name);
				return;
			}

			StringReader sr = new StringReader( textFile.text );

			if ( sr == null ) {
				UnityEngine.Debug.Log( "LEVEL BACK NOT READABLE: " + file_name);
				return;
			}

			tile_lb_manager.atlas_index = int.Parse( sr.ReadLine() );

			int n = int.Parse( sr.ReadLine() );

			n = int.Parse( sr.ReadLine() );

			int num_tiles = int.Parse( sr.ReadLine() );

			tile_lb_manager.num_tiles = num_tiles;
			for ( int i = 0; i < num_tiles; i++ ) {
				tile_lb_manager.tiles[i].px      = int.Parse( sr.ReadLine() );
				tile_lb_manager.tiles[i].py      = int.Parse( sr.ReadLine() );
				tile_lb_manager.tiles[i].tx      = int.Parse( sr.ReadLine() );
				tile_lb_manager.tiles[i].ty      = int.Parse( sr.ReadLine() );
				tile_lb_manager.tiles[i].rot     = int.Parse( sr.ReadLine() );
				tile_lb_manager.tiles[i].flip    = int.Parse( sr.ReadLine() );
				tile_lb_manager.tiles[i].alive   = true;
			}

			sr.Close();

			tile_lb_manager.LoadTexture();
		}
		
		/// <summary>
		/// Every call in a world 2 room adds to the sewer achievement, while each area's popup
		/// appears only on the first visit. World 1 gets no popup, and the sound plays only when a
		/// popup was shown.
		/// </summary>
		public void MaybeRoomPopup() {
			bool playShowSound = false;

			if ( room_world == 2 ) {
				achieve_manager.AchieveAdd((int)AchieveType.PROG_SEWERS);

				if ( ! visited_sewer ) {
					ui_manager.CreateUIElement( Vector2.up * POPUP_Y2, 1500, UIElementType.NEW_AREA, LS("AREA_SEWER") );
					visited_sewer = true;
					playShowSound = true;
				}
			} else if ( room_world == 3 ) {
				if ( ! visited_city ) {
					ui_manager.CreateUIElement( Vector2.up * POPUP_Y2, 1500, UIElementType.NEW_AREA, LS("AREA_CITY") );
					visited_city = true;
					playShowSound = true;
				}
			} else if ( room_world == 4 ) {
				if ( ! visited_factory ) {
					ui_manager.CreateUIElement( Vector2.up * POPUP_Y2, 1500, UIElementType.NEW_AREA, LS("AREA_FACTORY") );
					visited_factory = true;
					playShowSound = true;
				}
			}

			if ( playShowSound ) {
				audio.PlayCue( (int)RGAudioCue.SIGN_TOUCH, 0.8f, 1.25f, false );
			}
		}
	}
}
