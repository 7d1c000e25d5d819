/*
 * Draws the player and its glow effects, the cutscene girls, level tiles, the pause-screen map
 * with its legend, and debug text, and builds the sprite atlases and fonts that text drawing
 * reads. StartDrawing points the shared vertex, UV and color arrays at a render layer and resets
 * quadIndex. DrawStringAlignLeft then fills those arrays one quad per glyph, and EndDrawing passes
 * the final quadIndex back to that layer. Several methods save quadIndex before drawing so that
 * PreviousQuadsColor, PreviousQuadsOffset or PreviousQuadsScale can afterwards recolor, shift or
 * squash only the quads just added. InitAtlasUVs has to run before any text is drawn, because it
 * creates the fonts and sets cur_font.
 */
using System;
using UnityEngine;

namespace Ralvelia
{
	public partial class RGame
	{
		public void DrawPlayerOverlay()
		{
			if (player.alive)
			{
				// Shield with gradient
				Color glow_col = Color.Lerp(player.C_trail1, player.C_trail2, UnityEngine.Random.Range(0.0f, 1.0f));
				float alpha = player.invisible ? UnityEngine.Random.Range(0.3f, 0.4f) : 1f;
				// First shield pass, 4 by 3 at half alpha with shape 18; a second, larger 5 by 4
				// pass in aqua to purple is drawn later, after the charge and spawn effects.
				if (player.shield) { DrawQuadUI(player.position, 4f, 3f, glow_col, 0.5f, 18); }
				// Charge glow only appears once charge_beam exceeds 0.2; the eye laser draws
				// two equal glows, other weapons a core plus a larger whitened halo.
				if (player.charge_beam > 0.2f)
				{
					float sz;
					if (player.weapon_current == PPGWeapon.EYE_LASER)
					{
						// Example: charge_beam 2 gives two glows between 1.5 and 2 wide, one at
						// each charge position, each with its own random alpha.
						sz = player.charge_beam * UnityEngine.Random.Range(0.75f, 1.0f);
						DrawQuadUI(player.charge_pos, sz, sz, glow_col, UnityEngine.Random.Range(0.75f, 1.0f), 33);
						DrawQuadUI(player.charge_pos2, sz, sz, glow_col, UnityEngine.Random.Range(0.75f, 1.0f), 33);
					}
					else
					{
						// For charge_beam 2 the core is 2 to 2.5 wide and the halo 3 to 3.5, with
						// the halo color pulled 20 to 50 percent toward white.
						sz = player.charge_beam * UnityEngine.Random.Range(1.0f, 1.25f);
						DrawQuadUI(player.charge_pos, sz, sz, glow_col, UnityEngine.Random.Range(0.75f, 1.0f), 35);
						glow_col = Color.Lerp(glow_col, C_white, UnityEngine.Random.Range(0.2f, 0.5f));
						sz = player.charge_beam * UnityEngine.Random.Range(1.5f, 1.75f);
						DrawQuadUI(player.charge_pos, sz, sz, glow_col, UnityEngine.Random.Range(0.5f, 0.75f), 14);
					}
				}
				if (player.spawn_fx > 0.0f)
				{
					// spawn_fx acts as a radius for both layers: at 0.5 the inner glow is 1.75
					// wide and the ring 5.5, and the ring's alpha is also multiplied by it, so a
					// smaller spawn_fx gives a fainter ring.
					float radius = player.spawn_fx;
					glow_col = Color.Lerp(C_laser1, C_laser3, UnityEngine.Random.Range(0.0f, 1.0f));
					float sz = 3.5f * radius;
					DrawQuadUI(player.position, sz, sz, glow_col, UnityEngine.Random.Range(0.75f, 1.0f), 33);
					glow_col = Color.Lerp(C_laser2, C_laser4, UnityEngine.Random.Range(0.0f, 1.0f));
					sz = 3.5f + 4.0f * radius;
					DrawQuadUI(player.position, sz, sz, glow_col, UnityEngine.Random.Range(0.6f, 0.75f) * radius, 14); // ring
				}
				if (player.shield)
				{
					// Shield second pass
					glow_col = Color.Lerp(C_aqua, C_purple, UnityEngine.Random.Range(0.0f, 1.0f));
					DrawQuadUI(player.position, 5f, 4f, glow_col, 0.5f, 18);
				}

				if (draw_debug)
				{
					// The three player debug strings stack at 3, 4 and 5 units above the player.
					DrawStringAlignCenter(player.debug_text1, player.position + (Vector2.up * 3f), 0.5f, C_red_dark, -1.0f, 0.75f);
					DrawStringAlignCenter(player.debug_text2, player.position + (Vector2.up * 4f), 0.5f, C_red_dark, -1.0f, 0.75f);
					DrawStringAlignCenter(player.debug_text3, player.position + (Vector2.up * 5f), 0.5f, C_red_dark, -1.0f, 0.75f);
				}
				// debug_text3 is cleared on every frame the player is alive, so whatever sets it
				// must do so each frame to keep it visible; debug_text1 and debug_text2 persist.
				player.debug_text3 = String.Empty;
			}
		}

		public void DrawPlayer()
		{
			if (player.alive)
			{
				// While invulnerable, invuln_alt flips on each call and the sprite is skipped
				// whenever it turns true, giving a blink; otherwise it is reset to true, so the
				// first invulnerable call flips it to false and still draws.
				if (player.invulnerable)
				{ invuln_alt = !invuln_alt; if (invuln_alt) { return; } }
				else { invuln_alt = true; }
				// Saving quadIndex lets PreviousQuadsColor tint only the quads DrawAnimFrame just
				// added with the skin color, and only when bloom is on and classic mode is off.
				int save_quad_index = quadIndex;
				// The facing flag is passed negated here, whereas DrawPlayerFrame passes the
				// girl's own flag as is.
				DrawAnimFrame(player.position, player.rotation, player.draw_size, !player.facing_right, anim_sets[0], player.anim_frame_out, player.girl == PPGirl.BLOSSOM);
				if (opt_gfx_bloom && !opt_classic) { PreviousQuadsColor(save_quad_index, C_player_skin); }
            }
		}

		public void DrawPlayerFrame(int n)
		{
			// n selects the girl in the current scene; values 0, 1 and 2 swap anim_sets[0].frames
			// to that girl's classic or normal set, and any other n leaves frames as the previous
			// call set them.
			if (scenes[cur_scene].girls[n].alive)
			{
				int save_quad_index = quadIndex;
				MovieGirl mg = scenes[cur_scene].girls[n];
                if (opt_classic) // force classic animation style
                {
					switch (n)
					{
							case 0: anim_sets[0].frames = anim_sets[0].frames_blossom_classic; break;
							case 1: anim_sets[0].frames = anim_sets[0].frames_bubbles_classic; break;
							case 2: anim_sets[0].frames = anim_sets[0].frames_buttercup_classic; break;
					}
				}
				else
				{
					switch (n)
					{
						case 0: anim_sets[0].frames = anim_sets[0].frames_blossom; break;
						case 1: anim_sets[0].frames = anim_sets[0].frames_bubbles; break;
						case 2: anim_sets[0].frames = anim_sets[0].frames_buttercup; break;
					}
				}
				DrawAnimFrame(mg.pos, mg.rot, mg.scl, mg.facing_right, anim_sets[0], mg.anim_frame, n == (int)PPGirl.BLOSSOM);
				if (opt_gfx_bloom && !opt_classic) { PreviousQuadsColor(save_quad_index, C_player_skin); }
			}
		}

		public void DrawLevelTile(float px, float py, float tx, float ty, int rot, int flip, float scl = 1f) // pos center + topleft, 5x5
		{
			// Adds 5 on each axis so the given corner becomes the position DrawTileUVRotated draws
			// around.
			px += 5f; py += 5f;
			Vector2 pos = new Vector2(px, py);
			// src holds the texture corners top-left, top-right, bottom-right, bottom-left for the
			// unflipped case, each inset by PX_TL on the near side and PX_BR on the far side of
			// the TILE_SZ cell; flips reorder the same corners instead of changing the quad, and
			// any flip value other than 1 to 3 draws unflipped.
			Vector2[] src = new Vector2[4]; switch (flip)
			{
				default: // flip none
					src[0].x = tx + PX_TL; src[0].y = ty + PX_TL;
					src[1].x = tx - PX_BR + TILE_SZ; src[1].y = ty + PX_TL;
					src[2].x = tx - PX_BR + TILE_SZ; src[2].y = ty - PX_BR + TILE_SZ;
					src[3].x = tx + PX_TL; src[3].y = ty - PX_BR + TILE_SZ;
					break;
				case 1: // flip horizontal
					src[0].x = tx - PX_BR + TILE_SZ; src[0].y = ty + PX_TL;
					src[1].x = tx + PX_TL; src[1].y = ty + PX_TL;
					src[2].x = tx + PX_TL; src[2].y = ty - PX_BR + TILE_SZ;
					src[3].x = tx - PX_BR + TILE_SZ; src[3].y = ty - PX_BR + TILE_SZ;
					break;
				case 2: // flip vertical
					src[0].x = tx + PX_TL; src[0].y = ty - PX_BR + TILE_SZ;
					src[1].x = tx - PX_BR + TILE_SZ; src[1].y = ty - PX_BR + TILE_SZ;
					src[2].x = tx - PX_BR + TILE_SZ; src[2].y = ty + PX_TL;
					src[3].x = tx + PX_TL; src[3].y = ty + PX_TL;
					break;
				case 3: // flip both
					src[0].x = tx - PX_BR + TILE_SZ; src[0].y = ty - PX_BR + TILE_SZ;
					src[1].x = tx + PX_TL; src[1].y = ty - PX_BR + TILE_SZ;
					src[2].x = tx + PX_TL; src[2].y = ty + PX_TL;
					src[3].x = tx - PX_BR + TILE_SZ; src[3].y = ty + PX_TL;
					break;
			}
			// Rotation is rot + 1 quarter turns in radians, so rot 0 already gives PI/2 and rot 3
			// gives 2 PI.
			DrawTileUVRotated(pos, 5f * scl, 5f * scl, ((rot + 1) * (Mathf.PI / 2f)), C_white, 1f, src);
		}

		public void DrawLevelTileStretch(float px, float py, float w, float h, float tx, float ty)
		{
			// Same unflipped corner layout as DrawLevelTile, but px and py are used unchanged,
			// width and height are given directly and there is no rotation or flip.
			Vector2 pos = new Vector2(px, py);
			Vector2[] src = new Vector2[4];
			src[0].x = tx + PX_TL; src[0].y = ty + PX_TL;
			src[1].x = tx - PX_BR + TILE_SZ; src[1].y = ty + PX_TL;
			src[2].x = tx - PX_BR + TILE_SZ; src[2].y = ty - PX_BR + TILE_SZ;
			src[3].x = tx + PX_TL; src[3].y = ty - PX_BR + TILE_SZ;
			DrawTileUVRotated(pos, w, h, 0f, C_white, 1f, src);
		}

        void DrawDebug()
        {
			// Each of the three debug strings is drawn twice, first in black offset by one unit on
			// both axes as a shadow, then in yellow, at y offsets 140, 160 and 180 from screen
			// center.
			Color text_col = C_yellow; Color shadow_col = C_black;
			DrawStringAlignCenter(debug_text1, SCREEN_CENTER + Vector2.up * 140f + Vector2.one, 10f, shadow_col, -1f, 0.75f); // shadow
			DrawStringAlignCenter(debug_text1, SCREEN_CENTER + Vector2.up * 140f, 10f, text_col, -1f, 0.75f); // normal
			DrawStringAlignCenter(debug_text2, SCREEN_CENTER + Vector2.up * 160f + Vector2.one, 10f, shadow_col, -1f, 0.75f); // shadow
			DrawStringAlignCenter(debug_text2, SCREEN_CENTER + Vector2.up * 160f, 10f, text_col, -1f, 0.75f); // normal
			DrawStringAlignCenter(debug_text3, SCREEN_CENTER + Vector2.up * 180f + Vector2.one, 10f, shadow_col, -1f, 0.75f); // shadow
			DrawStringAlignCenter(debug_text3, SCREEN_CENTER + Vector2.up * 180f, 10f, text_col, -1f, 0.75f); // normal
		}

		// Map

		public void DrawMap()
		{
			// map_pulse wraps from 0 back toward 0 after each accumulated unit of FRAMETIME_ACTUAL
			// and drives the player icon's pulsing ring.
			map_pulse = (map_pulse + FRAMETIME_ACTUAL) % 1f;
			// The map slides in only on the top pause level with no submenu open or pending and
			// the player not dead; at 1.5 per unit it needs about 0.67 units to open, and at 2.5
			// it closes in 0.4.
			if (paused && pause_submenu == 0 && pause_next_submenu == 0 && !player.dead)
			{
				map_slide += FRAMETIME_ACTUAL * 1.5f; // pulls to 1
			}
			else
			{
				map_slide -= FRAMETIME_ACTUAL * 2.5f; // pulls to 0
			}
			map_slide = Mathf.Clamp01(map_slide);
			// Nothing is drawn once map_slide reaches 0. Everything drawn below is then shifted in
			// x by -3 UI_WIDTH times (1 - map_slide) cubed: at 0.5 that is -0.375 UI_WIDTH and at
			// 1 it is zero, so motion slows as the map settles.
			if (map_slide > 0f)
			{
				int save_quad_index2 = quadIndex; // for panning effect
				Vector2 pos = Vector2.zero;
				// UI box
				// Without map upgrade level 1 only a "no map" bar is shown; level 2 adds a first
				// pass that draws hidden doors under the normal room pass.
				if (player.upgrade_level[PPGUpgrade.ABILITY_MAP] < 1)
				{
					DrawQuadBarHorizontal(pos, 46f, 46f, 544f, C_ui_bg2, 8);
					DrawQuadBarHorizontal(pos, 40f, 40f, 540f, C_ui_bg1, 8);
					DrawStringAlignCenter(LS("PAUSE_NO_MAP"), pos + Vector2.up * 5f, 24f, C_ui_hi2, 580f, 0.75f);
				}
				else
				{
					// Map rooms
					pos = map_center;
					if (player.upgrade_level[PPGUpgrade.ABILITY_MAP] > 1)
					{
						// Hidden-door pass: with hidden_doors true DrawRoom skips its visited
						// branch, so this draws the non-warp doors of every alive room in
						// C_ui_bg0a, visited or not, before the normal pass draws the rooms.
						for (int q = 0; q < MAX_ROOMS; q++)
						{
							if (map_room[q].alive) { DrawRoom(map_room[q], q, pos, true); }
						}
					}
					for (int q = 0; q < MAX_ROOMS; q++)
					{
						if (map_room[q].alive) { DrawRoom(map_room[q], q, pos); }
					}
					// room_num of -1 means there is no current room, so no player icon is drawn.
					if (room_num > -1) { DrawPlayerMapIcon(map_room[room_num], pos); }
				}

				// Map legend
				pos.x = UI_RIGHT / 0.75f - LEGEND_W; pos.y = 260f;
				if(!quest2) { DrawLegend(pos); }
				
				// Panning effect to right
				PreviousQuadsOffset(save_quad_index2, Vector2.right * (UI_WIDTH * -3f * (1f - map_slide) * (1f - map_slide) * (1f - map_slide)));
			}
		}

		public void DrawRoom2(MapRoom mr, int idx, Vector2 pos, bool hidden_doors = false)
		{
			// Room size halved and scaled into map units; the nested squares subtract a border
			// from these half sizes.
			float mr_w2 = mr.width * MAP_SCALE * 0.5f, mr_h2 = mr.height * MAP_SCALE * 0.5f;
			DrawQuadUI(pos + mr.center * MAP_SCALE, mr_w2 - 3f, mr_h2 - 3f, C_black, 1f, 0);
			DrawQuadUI(pos + mr.center * MAP_SCALE, mr_w2 - 7f, mr_h2 - 7f, C_white, 1f, 0);
			// The label joins world and room index, e.g. world 2 room 7 reads "2-7".
			DrawStringAlignCenter(mr.world.ToString() + "-" + idx.ToString(), pos + mr.center * MAP_SCALE, 11f, C_black, -1f, 0.75f);
			for (int i = 0; i < mr.num_doors; i++)
			{
				if (!mr.door_warp[i])
				{
					DrawQuadUI(pos + (mr.center + mr.door_offset[i]) * MAP_SCALE, 3f, 7.5f, C_gray3, 1f, 0);
				}
				else
				{
					DrawQuadUI(pos + (mr.center + mr.door_offset[i]) * MAP_SCALE, 3f, 7.5f, C_green, 1f, 0);
				}
			}
		}

		public void DrawRoom(MapRoom mr, int idx, Vector2 pos, bool hidden_doors = false)
		{
			Color col;
			// mr_w2 and mr_h2 are half the scaled room size; the nested squares subtract 3, 7 and
			// 11 from them to leave outline, interior and world-color fill.
			float mr_w2 = mr.width * MAP_SCALE * 0.5f, mr_h2 = mr.height * MAP_SCALE * 0.5f;
			// Visited rooms get full detail on the normal pass; otherwise, and on every
			// hidden-door pass, something is drawn only with map upgrade level 2 or higher.
			if (mr.visited && !hidden_doors)
			{
				// base square for entire area
				if (idx == room_num) { col = Color.Lerp(C_ui_hi1, C_ui_hi2, UnityEngine.Random.Range(0.0f, 1.0f)); }
				else { col = C_ui_fg1; }
				// Cleared rooms are dimmed to C_ui_bg2 only once beat_mojo or quest2 is set, and
				// that also overrides the current room's highlight color.
				if(mr.cleared) { if(beat_mojo || quest2) { col = C_ui_bg2; } }
				DrawQuadUI(pos + mr.center * MAP_SCALE, mr_w2 - 3f, mr_h2 - 3f, col, 1f, 0);
				if (idx == room_num)
				{
					DrawQuadUI(pos + mr.center * MAP_SCALE, mr_w2 - 7f, mr_h2 - 7f, C_ui_bg0, 1f, 0); // square interior current room
					DrawQuadUI(pos + mr.center * MAP_SCALE, mr_w2 - 11f, mr_h2 - 11f, C_map[mr.world], 1f, 0); // square with world fill current room
				}
				else
				{
                    DrawQuadUI(pos + mr.center * MAP_SCALE, mr_w2 - 7f, mr_h2 - 7f, C_map[mr.world], 1f, 0); // square with world fill not current room
                }
				
				// item and save indicators
				if (mr.has_items) {DrawQuadUI(pos + mr.center * MAP_SCALE, MAP_ICON_SZ, MAP_ICON_SZ, C_ui_bg1, 1f, 21); } // X: has items
                else if (mr.save) { if(!mr.boss || mr.cleared) { DrawQuadUI(pos + mr.center * MAP_SCALE, MAP_ICON_SZ, MAP_ICON_SZ, C_ui_bg1, 1f, 22); } } // save point, in boss rooms only once cleared

                // doors open or dark and closed
                for (int i = 0; i < mr.num_doors; i++)
				{ 
					// A door whose key count exceeds num_keys is drawn dark; otherwise plain doors
					// are solid and warp doors take a random blend each frame. Example: door_keys
					// 2 with num_keys 1 draws dark.
					if(!mr.door_warp[i])
					{
						if (mr.door_keys[i] > num_keys) { col = C_ui_bg0d; }
						else { col = C_ui_fg0; }
						DrawQuadUI(pos + (mr.center + mr.door_offset[i]) * MAP_SCALE, 3f, 7.5f, col, 1f, 0);
					}
					else
					{
						if (mr.door_keys[i] > num_keys) { col = C_ui_bg0d; }
						else { col = Color.Lerp(C_ui_fg1, C_ui_bg3, UnityEngine.Random.Range(0.0f, 0.7f)); } // animated
						DrawQuadUI(pos + (mr.center + mr.door_offset[i]) * MAP_SCALE, 3f, 7.5f, col, 1f, 0);
					}
				}
			}
			else if(player.upgrade_level[PPGUpgrade.ABILITY_MAP] > 1) // cartography
			{
				if (hidden_doors) // fill hidden doors
				{
					for (int i = 0; i < mr.num_doors; i++)
					{
						if (!mr.door_warp[i])
						{
							DrawQuadUI(pos + (mr.center + mr.door_offset[i]) * MAP_SCALE, 3f, 7.5f, C_ui_bg0a, 1f, 0);
						}
					}
				}
				else // reveal room structure
				{
					DrawQuadUI(pos + mr.center * MAP_SCALE, mr_w2 - 3f, mr_h2 - 3f, C_ui_bg0a, 1f, 0); // square
					DrawQuadUI(pos + mr.center * MAP_SCALE, mr_w2 - 7f, mr_h2 - 7f, C_ui_bg0, 1f, 0); // square interior
				}
			}
		}

		public void DrawPlayerMapIcon(MapRoom mr, Vector2 pos)
		{
			// The pulse ring grows from 17 to 28.9 as map_pulse runs from 0 to 1 while its alpha
			// falls as 1 - map_pulse squared, so at 0.5 it is 22.95 wide and 0.75 opaque; two
			// fixed rings and the girl icon follow. player.position is added to the room center
			// before scaling, so it is taken in room coordinates.
			float icon_sz = 17f * (1f + map_pulse * 0.7f);
			DrawQuadUI(pos + (mr.center + player.position) * MAP_SCALE, icon_sz, icon_sz, C_ui_bg3, 1f - map_pulse * map_pulse, 6);
			icon_sz = 19f; DrawQuadUI(pos + (mr.center + player.position) * MAP_SCALE, icon_sz, icon_sz, C_ui_bg3, 1f, 71);
			icon_sz = 16f; DrawQuadUI(pos + (mr.center + player.position) * MAP_SCALE, icon_sz, icon_sz, C_ui_bg0, 1f, 71);
			DrawSpriteUI(pos + (mr.center + player.position) * MAP_SCALE, 0.175f, 0.175f, C_white, 1f, GirlIcon(player.girl));
		}

		public void DrawLegend(Vector2 pos)
        {
			// Two nested boxes, then the pen moves: y less 33 for the title, back 29 and right 125
			// for the items icon, then 35 further for the save icon; each label is right-aligned
			// 25 left of its icon.
			DrawQuadUI(pos, 155f, 55f, C_ui_fg1, 1f, 0);
			DrawQuadUI(pos, LEGEND_W, 50f, C_ui_fg2, 1f, 0);
			pos.y -= 33f;
			DrawStringAlignCenter(LS("MAP_LEGEND"), pos, 12f, C_ui_fg1, -1f, 0.75f);
			pos.y += 29f;
			pos.x += 125f;
			DrawQuadUI(pos, 16f, 16f, C_ui_fg1, 1f, 21); // items
			DrawStringAlignRight(LS("MAP_ITEMS"), pos - Vector2.right * 25f + Vector2.up * 3f, 12f, C_ui_fg4, -1f, 0.75f);
			
			pos.y += 35f;
			DrawQuadUI(pos, 16f, 16f, C_ui_fg1, 1f, 22); // save point
			DrawStringAlignRight(LS("MAP_SAVE"), pos - Vector2.right * 25f + Vector2.up * 3f, 12f, C_ui_fg4, -1f, 0.75f);
		}

        // Text Rendering

        public void InitAtlasUVs()
		{
			// Each atlas goes through the same steps: its InitAtlasN, then InitAtlasInfo, then
			// every entry named from its AtlasIndexN enum in lower case, then pivot data. Atlases
			// 5, 9, 15 and 19 load no pivot data, and atlases 12, 13, 14, 16, 17 and 18 pass pivot
			// indices 2, 3, 4, 6, 7 and 8.
			atlas = new GameAtlas[NUM_ATLASES];
			for (int i = 0; i < NUM_ATLASES; i++) { atlas[i] = new GameAtlas(); }

			// UI / TEXT Atlas
			InitAtlas0(atlas[0]);
			atlas[0].InitAtlasInfo();
			for (int i = 0; i < atlas[0].num_entries; i++) { atlas[0].names[i] = ((AtlasIndex0)i).ToString().ToLower(); }
			atlas[0].LoadPivotData(0);

			InitAtlas1(atlas[1]);
			atlas[1].InitAtlasInfo();
			for (int i = 0; i < atlas[1].num_entries; i++) { atlas[1].names[i] = ((AtlasIndex1)i).ToString().ToLower(); }
			atlas[1].LoadPivotData(1);

			InitAtlas2(atlas[2]);
			atlas[2].InitAtlasInfo();
			for (int i = 0; i < atlas[2].num_entries; i++) { atlas[2].names[i] = ((AtlasIndex2)i).ToString().ToLower(); }
			atlas[2].LoadPivotData(2);

			InitAtlas3(atlas[3]);
			atlas[3].InitAtlasInfo();
			for (int i = 0; i < atlas[3].num_entries; i++) { atlas[3].names[i] = ((AtlasIndex3)i).ToString().ToLower(); }
			atlas[3].LoadPivotData(3);
			
			InitAtlas4(atlas[4]);
			atlas[4].InitAtlasInfo();
			for (int i = 0; i < atlas[4].num_entries; i++) { atlas[4].names[i] = ((AtlasIndex4)i).ToString().ToLower(); }
			atlas[4].LoadPivotData(4);

			// Tile atlas - no pivot data
			InitAtlas5(atlas[5]);
			atlas[5].InitAtlasInfo();
			for (int i = 0; i < atlas[5].num_entries; i++) { atlas[5].names[i] = ((AtlasIndex5)i).ToString().ToLower(); }
			
			InitAtlas6(atlas[6]);
			atlas[6].InitAtlasInfo();
			for (int i = 0; i < atlas[6].num_entries; i++) { atlas[6].names[i] = ((AtlasIndex6)i).ToString().ToLower(); }
			atlas[6].LoadPivotData(6);

			InitAtlas7(atlas[7]);
			atlas[7].InitAtlasInfo();
			for (int i = 0; i < atlas[7].num_entries; i++) { atlas[7].names[i] = ((AtlasIndex7)i).ToString().ToLower(); }
			atlas[7].LoadPivotData(7);

			InitAtlas8(atlas[8]);
			atlas[8].InitAtlasInfo();
			for (int i = 0; i < atlas[8].num_entries; i++) { atlas[8].names[i] = ((AtlasIndex8)i).ToString().ToLower(); }
			atlas[8].LoadPivotData(8);

			InitAtlas9(atlas[9]);
			atlas[9].InitAtlasInfo();
			for (int i = 0; i < atlas[9].num_entries; i++) { atlas[9].names[i] = ((AtlasIndex9)i).ToString().ToLower(); }

            InitAtlas12(atlas[12]);
            atlas[12].InitAtlasInfo();
            for (int i = 0; i < atlas[12].num_entries; i++) { atlas[12].names[i] = ((AtlasIndex12)i).ToString().ToLower(); }
            atlas[12].LoadPivotData(2);
			
			InitAtlas13(atlas[13]);
            atlas[13].InitAtlasInfo();
            for (int i = 0; i < atlas[13].num_entries; i++) { atlas[13].names[i] = ((AtlasIndex13)i).ToString().ToLower(); }
            atlas[13].LoadPivotData(3);

			InitAtlas14(atlas[14]);
			atlas[14].InitAtlasInfo();
			for (int i = 0; i < atlas[14].num_entries; i++) { atlas[14].names[i] = ((AtlasIndex14)i).ToString().ToLower(); }
			atlas[14].LoadPivotData(4);

			InitAtlas15(atlas[15]);
			atlas[15].InitAtlasInfo();
			for (int i = 0; i < atlas[15].num_entries; i++) { atlas[15].names[i] = ((AtlasIndex15)i).ToString().ToLower(); }

			InitAtlas16(atlas[16]);
            atlas[16].InitAtlasInfo();
            for (int i = 0; i < atlas[16].num_entries; i++) { atlas[16].names[i] = ((AtlasIndex16)i).ToString().ToLower(); }
            atlas[16].LoadPivotData(6);

			InitAtlas17(atlas[17]);
			atlas[17].InitAtlasInfo();
			for (int i = 0; i < atlas[17].num_entries; i++) { atlas[17].names[i] = ((AtlasIndex17)i).ToString().ToLower(); }
			atlas[17].LoadPivotData(7);

			InitAtlas18(atlas[18]);
			atlas[18].InitAtlasInfo();
			for (int i = 0; i < atlas[18].num_entries; i++) { atlas[18].names[i] = ((AtlasIndex18)i).ToString().ToLower(); }
			atlas[18].LoadPivotData(8);

			InitAtlas19(atlas[19]);
			atlas[19].InitAtlasInfo();
			for (int i = 0; i < atlas[19].num_entries; i++) { atlas[19].names[i] = ((AtlasIndex19)i).ToString().ToLower(); }

			//
			// Font atlas & lookup
			font = new FontInfo[NUM_FONTS];
			// Both fonts take their glyph UVs from atlas 0, then get their own spacing tweaks;
			// cur_font starts as font 0, and InitAnims runs last, once every atlas is filled.
			for (int i = 0; i < NUM_FONTS; i++) { font[i] = new FontInfo(); }
        
			InitCharInfo0(font[0]);
            font[0].InitTextUVs(atlas[0], 7);
            AdjustTextUVsPlakette(font[0]);

			InitCharInfo1(font[1]);
			font[1].InitTextUVs(atlas[0], 47);
			AdjustTextUVsCN(font[1]);

            cur_font = font[0];
            
			InitAnims();
		}

        public void AdjustTextUVsAvantGarde(FontInfo f)
		{
			char c;
			// Walks all 256 single-byte codes, nudging descender letters and some punctuation; a
			// positive y offset moves a glyph down, because DrawStringAlignLeft negates position
			// plus offset for the vertex y.
			for (int i = 0; i < 256; i++)
			{
				c = (char)i;
				switch (c)
				{
					case 'g': case 'j': case 'y': f.text_offset[i].y += 0.225f; break; // shift the descenders down
					case 'p': case 'q': f.text_offset[i].y += 0.175f; break; // shift the descenders down
					case 'b': case 'd': case 't': case 'u': case 'x': f.text_offset[i].y += 0.025f; break;
					case '-': f.text_offset[i].y -= 0.325f; break; // shift the hyphens up for better alignment
					case '"': f.text_offset[i].y -= 2.5f; break; // shift the quotes up
					default: break;
				}
			}
		}

		public void AdjustTextUVsPlakette(FontInfo f)
		{
			char c;
			for (int i = 0; i < 256; i++)
			{
				c = (char)i;
				// Every code first gains 0.03 advance, so the per-letter changes are relative to
				// it; e.g. 'P' ends with a net advance change of -0.03 and is shifted left 0.08.
				f.text_advance[i] += 0.03f;

                if (c == 'g') { f.text_offset[i].y += 0.12f; f.text_offset[i].x -= 0.04f; }
                else if (c == 'j') { f.text_offset[i].y += 0.12f; f.text_offset[i].x -= 0.08f; }
				else if (c == 'p') { f.text_offset[i].y += 0.12f; f.text_offset[i].x -= 0.08f; }
				else if (c == 'q') { f.text_offset[i].y += 0.12f; }
				else if (c == 'y') { f.text_offset[i].y += 0.12f; }
				else if (c == 'P') { f.text_advance[i] -= 0.06f; f.text_offset[i].x -= 0.08f; }
				else if (c == 'X') { f.text_advance[i] -= 0.02f; f.text_offset[i].x -= 0.06f; }
				else if (c == 'Y') { f.text_advance[i] -= 0.06f; }
				else if (c == '\'') { f.text_offset[i].x += 0.22f; f.text_offset[i].y -= 0.45f; }
				else if (c == '"') { f.text_offset[i].x += 0.22f; f.text_offset[i].y -= 0.45f; }
				else if (c == '-') { f.text_offset[i].y -= 0.12f; }
				else if (c == '\u00C7') { f.text_offset[i].y += 0.3f; }
				else if (c == '\u00E7') { f.text_offset[i].y += 0.3f; }
			}
		}

		public void AdjustTextUVsCN(FontInfo f)
		{
			// smidge lowers C, G, J, O, Q, S, U and the digits 0, 3, 5, 6 and 8 slightly; T, V, X,
			// 4 and space get wider advances and 1 narrows by 0.09.
			char c; float smidge = 0.018f;

			for (int i = 0; i < 256; i++)
			{
				c = (char)i;
				if (c == 'C') { f.text_offset[i].y += smidge; }
				else if (c == 'G') { f.text_offset[i].y += smidge; }
				else if (c == 'J') { f.text_offset[i].y += smidge; }
				else if (c == 'O') { f.text_offset[i].y += smidge; }
				else if (c == 'Q') { f.text_offset[i].y += smidge; }
				else if (c == 'S') { f.text_offset[i].y += smidge; }
				else if (c == 'U') { f.text_offset[i].y += smidge; }
				else if (c == 'T') { f.text_advance[i] += 0.02f; }
				else if (c == 'V') { f.text_advance[i] += 0.03f; }
				else if (c == 'X') { f.text_advance[i] += 0.03f; }
				else if (c == '3') { f.text_offset[i].y += smidge; }
				else if (c == '5') { f.text_offset[i].y += smidge; }
				else if (c == '6') { f.text_offset[i].y += smidge; }
				else if (c == '8') { f.text_offset[i].y += smidge; }
				else if (c == '0') { f.text_offset[i].y += smidge; }
				else if (c == '1') { f.text_advance[i] -= 0.09f; }
				else if (c == '4') { f.text_advance[i] += 0.06f; }
				else if (c == ' ') { f.text_advance[i] += 0.06f; }
				else if (c == '\u00C7') { f.text_offset[i].y += 0.28f; }
			}
		}

		public void StartDrawing(UnityRenderLayer url)
		{
			// switches the current atlas along with the layer
			if (url.atlas_index < atlas.Length && url.atlas_index > -1)
			{ cur_atlas = atlas[url.atlas_index]; }

			// The layer's arrays become the shared buffers and quadIndex restarts at 0, so one
			// layer's drawing must end with EndDrawing before StartDrawing is called for another.
			numTotalQuads = url.MXnumQuads;
			quadIndex = 0;
			vertices = url.MXvertices;
			UVs = url.MXUVs;
			colors = url.MXcolors;
			url_drawing = url;
		}

		public void EndDrawing()
		{
			// Hands the layer the number of quads written since StartDrawing.
			url_drawing.EndDrawing(quadIndex);
		}

		public void DrawStringAlignLeft(string s, Vector2 position, float scale, Color c, float width_limit = -1f, float y_scale = 0.8f)
		{
			Vector2 lpos = position;
			float lx = position.x;
			int first_quad = quadIndex;
			int text_char = 0;
			// Baseline shift by STRING_OFFSET times scale; lpos keeps the unshifted start as the
			// origin for any later squash.
			position.y -= STRING_OFFSET * scale;
			for (int i = 0; i < s.Length; i++)
			{
				// Each char is cast to byte to index the 256-entry font tables, so codes above 255
				// keep only their low 8 bits.
				text_char = (byte)s[i];
				// Spaces, and characters once the layer's quad capacity is full, emit no quad but
				// still advance the pen, so the measured width counts them.
				if (s[i] != ' ' && quadIndex < numTotalQuads)
				{
					// Four vertices per quad: 0 bottom-left, 1 top-left, 2 top-right, 3
					// bottom-right; glyph width is wh.x times 2 times scale, while wh.y is a half
					// height placed on each side of mid_y.
					int vidx = quadIndex * 4;
					Vector2 offset = cur_font.text_offset[text_char];
					Vector2 wh = cur_font.text_width_height[text_char];
					float left = position.x + offset.x * scale;
					float right = left + wh.x * scale * 2f;
					float mid_y = -(position.y + offset.y * scale);
					float lower = mid_y - wh.y * scale, upper = mid_y + wh.y * scale;

					vertices[vidx].x = vertices[vidx + 1].x = left;
					vertices[vidx + 2].x = vertices[vidx + 3].x = right;
					vertices[vidx].y = vertices[vidx + 3].y = lower;
					vertices[vidx + 1].y = vertices[vidx + 2].y = upper;
					vertices[vidx].z = vertices[vidx + 1].z = vertices[vidx + 2].z = vertices[vidx + 3].z = z_offset;
					
					colors[vidx] = colors[vidx + 1] = colors[vidx + 2] = colors[vidx + 3] = c;

					// UV corners follow the vertex order, with text_left_top on the left and top
					// vertices and text_right_bottom on the others.
					UVs[vidx].x = UVs[vidx + 1].x = cur_font.text_left_top[text_char].x;
					UVs[vidx + 2].x = UVs[vidx + 3].x = cur_font.text_right_bottom[text_char].x;
					UVs[vidx + 1].y = UVs[vidx + 2].y = cur_font.text_left_top[text_char].y;
					UVs[vidx].y = UVs[vidx + 3].y = cur_font.text_right_bottom[text_char].y;
					quadIndex++;
				}
				position.x += cur_font.text_advance[text_char] * scale * 2f;
			}

			// Example: width_limit 200 with a pen travel of 250 gives x_scale 0.8 and a y scale of
			// max(0.8, y_scale), so y_scale only matters on overflow and is the floor for the
			// height; both are applied around lpos.
			if (width_limit > 0f && position.x - lx > width_limit) // limit the length of the printed string if it goes over the limit
			{
				float xDist = position.x - lx;
				float x_scale = width_limit / xDist;
				float y_scale_fit = Mathf.Max(x_scale, y_scale);
				PreviousQuadsScale(first_quad, lpos, x_scale, y_scale_fit);
			}
		}
	}
}
