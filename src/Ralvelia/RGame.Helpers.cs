/*
 * Collects RGame helpers that the rest of the game calls: palette colors per world, localized
 * display strings picked by switches on small integers or enums, difficulty table selection, a
 * music crossfade, save-slot summaries, explosion damage spread over the player, enemy and prop
 * pools, random item drops, and UI popups built through ui_manager. Most methods read shared RGame
 * state such as room_world, diff_level, quest2, player and the managers rather than taking it as
 * parameters. PlayMusicTrack only queues a track change, and MaybePlayNextTrack, called
 * repeatedly, lowers the volume and starts the queued track. The d_ tables read by PlayerExplosion
 * and ItemDropMaybe are the ones LoadDiffSettings last selected.
 */
using UnityEngine;
using System;
using STEAMWORKS;

namespace Ralvelia
{
	public partial class RGame
	{	
		//
		// COLOR FUNCTIONS
		//
		
		public Color WorldColorEquipment()
		{
			// World 1, and any room_world value other than 2, 3 or 4, gets the default equipment
			// color.
			switch(room_world)
			{
				default: return HSBColor.ConvertToColor(0.07f, 0.15f, 0.75f);
				case 2:  return HSBColor.ConvertToColor(0.19f, 0.10f, 0.85f);
				case 3:  return HSBColor.ConvertToColor(0.65f, 0.10f, 0.85f);
				case 4:  return HSBColor.ConvertToColor(0.70f, 0.10f, 0.85f);
			}
		}
		/// <summary>
		/// Only world 2 has its own light-block color; every other world shares the default.
		/// </summary>
		public Color WorldColorBlockLight()
		{
			switch(room_world)
			{
				default: return HSBColor.ConvertToColor(0.06f, 0.40f, 0.65f);
				case 2:  return HSBColor.ConvertToColor(0.15f, 0.35f, 0.75f);
			}
		}
		/// <summary>
		/// As with light blocks, world 2 is the only override.
		/// </summary>
		public Color WorldColorBlockHeavy()
		{
			switch(room_world)
			{
				default: return HSBColor.ConvertToColor(0.00f, 0.10f, 0.35f);
				case 2:  return HSBColor.ConvertToColor(0.15f, 0.15f, 0.35f);
			}
		}
		/// <summary>
		/// Worlds 2, 3 and 4 override the crate color; any other world uses the default.
		/// </summary>
		public Color WorldColorCrate()
		{
			switch(room_world)
			{
				default: return HSBColor.ConvertToColor(0.06f, 0.35f, 0.45f);
				case 2:  return HSBColor.ConvertToColor(0.13f, 0.30f, 0.65f);
				case 3:  return HSBColor.ConvertToColor(0.03f, 0.30f, 0.45f);
				case 4:  return HSBColor.ConvertToColor(0.70f, 0.05f, 0.85f);
			}
		}
		/// <summary>
		/// With num_keys 3 and NUM_QUEST_KEYS 10, this returns "3 / 10".
		/// </summary>
		public string Quest2KeyCount()
		{
			return num_keys.ToString() + " / " + NUM_QUEST_KEYS;
		}
		
		/// <summary>
		/// Points every active d_ table at the d2_ set when quest2 is on and at the d1_ set
		/// otherwise, each indexed by diff_level (Easy, Normal, Hard) where read; it has to run
		/// again after quest2 changes, or the d_ fields keep the earlier set.
		/// </summary>
		public void LoadDiffSettings()
		{
									// Easy		Normal		Hard
			if (quest2)
			{
				d_player_flash		= d2_player_flash;
				d_enemy_hp			= d2_enemy_hp;
				d_boss_hp			= d2_boss_hp;
				d_enemy_move		= d2_enemy_move;
				d_enemy_turn		= d2_enemy_turn;
				d_enemy_refire		= d2_enemy_refire;
				d_enemy_shots		= d2_enemy_shots;
				d_enemy_shot_dmg	= d2_enemy_shot_dmg;
				d_enemy_coll_dmg	= d2_enemy_coll_dmg;
				d_enemy_push		= d2_enemy_push;
				d_enemy_homing		= d2_enemy_homing;
				d_enemy_stun		= d2_enemy_stun;
				d_enemy_mine		= d2_enemy_mine;
				d_explosion			= d2_explosion;
				d_laser_damage		= d2_laser_damage;
				d_drop_health		= d2_drop_health;
				d_drop_power		= d2_drop_power;
				d_power_usage		= d2_power_usage;
				d_auto_timer		= d2_auto_timer;
			}
			else
			{
				d_player_flash		= d1_player_flash;
				d_enemy_hp			= d1_enemy_hp;
				d_boss_hp			= d1_boss_hp;
				d_enemy_move		= d1_enemy_move;
				d_enemy_turn		= d1_enemy_turn;
				d_enemy_refire		= d1_enemy_refire;
				d_enemy_shots		= d1_enemy_shots;
				d_enemy_shot_dmg	= d1_enemy_shot_dmg;
				d_enemy_coll_dmg	= d1_enemy_coll_dmg;
				d_enemy_push		= d1_enemy_push;
				d_enemy_homing		= d1_enemy_homing;
				d_enemy_stun		= d1_enemy_stun;
				d_enemy_mine		= d1_enemy_mine;
				d_explosion			= d1_explosion;
				d_laser_damage		= d1_laser_damage;
				d_drop_health		= d1_drop_health;
				d_drop_power		= d1_drop_power;
				d_power_usage		= d1_power_usage;
				d_auto_timer		= d1_auto_timer;
			}
		}
			
		//
		// MUSIC MANAGERS
		//
		
		public void PlayMusicTrack(int track)
		{
			// If the requested track is already playing, continue to play it
			// BUT if there is a change AND the old track is faded out, 
			// you change anyway
			if (music_cur_track != track && music_fade_amt > 0.0f)
			{
				// A different track while the current one is still audible is only queued;
				// MaybePlayNextTrack fades the volume out and starts music_next_track once
				// music_fade_amt reaches 0.
				music_next_track = track;
				music_fade_out = true;	
			}
			else
			{
				// Same track, or a fade that is already at 0: both fade factors go back to 1, any
				// pending fade-out is cancelled and audio.PlayMusic is called at once, so
				// music_next_track is set to match and no queued switch remains.
				music_cur_track = track;
				music_next_track = music_cur_track; 
				music_fade_amt = 1.0f;
				music_pause_fade = 1.0f;
				audio.AdjustMusicVolume(music_fade_amt);
				music_fade_out = false;
				audio.PlayMusic(track);	
			}
		}
		/// <summary>
		/// Called repeatedly, each call takes FRAMETIME_ACTUAL off the fade, so a fade from 1.0
		/// lasts one second of summed frame time; with FRAMETIME_ACTUAL at 1/60 that is 60 calls.
		/// </summary>
		public void MaybePlayNextTrack()
		{
			// Update the fade system (adjust volume)
			if (music_fade_out)
			{
				// Clamped at 0 so the volume never goes negative; music_pause_fade scales the
				// result on top of the fade.
				music_fade_amt = Mathf.Max(0.0f, music_fade_amt - FRAMETIME_ACTUAL);
				audio.AdjustMusicVolume(music_fade_amt * music_pause_fade);
			}
			
			// See if fade complete and we can play a new song (and game is not in paused fade out)
			if (music_fade_amt <= 0.0f && !music_out_with_screen && !music_fade_wait)
			{
				// Even at zero volume the switch waits while music_out_with_screen or
				// music_fade_wait is set; the fade stays at 0 until both clear, then the new track
				// starts at full volume.
				music_fade_out = false;
				music_fade_amt = 1.0f;
				music_pause_fade = 1.0f;
				audio.AdjustMusicVolume(music_fade_amt * music_pause_fade);
				music_cur_track = music_next_track;
				// A queued track of -1 or below resets the fade state but starts nothing, leaving
				// the music silent.
				if (music_cur_track > -1)
				{
					audio.PlayMusic(music_cur_track);
				}
			}
		}
		
		//
		// SFX SFX SFX SFX SFX SFX SFX
		//
		public void ResetSoundCounts()
		{
			// Ok, now we have to reset sounds channels so fire SFX are not limited to per frame
			sound_generic_counter = 0;
		}
		
		//
		// USER & SAVE/LOAD METHODS
		//
		
		public void InitializeGlobals()
		{
			// InitSaveLoad runs before LoadFromDevice, and UpdatePostLoad runs after it so the
			// slot stats it recomputes come from the data just loaded; the volumes are applied
			// last.
			InitSaveLoad();
			LoadFromDevice();
			UpdatePostLoad();
			
			// set volumes
			UpdateVolumeSFX();
			UpdateVolumeMusic();
		}
		
		public string GetSaveSlotArea(int slot)
		{
			// Slots saved in quest2 all show one fixed area name; other slots look up the world of
			// their saved room in map_room.
			if (save_slots[slot].quest2)
			{
				return LS("QUEST2_NAME");
			}
			else
			{
				return WorldName(map_room[save_slots[slot].room_num].world);
			}
		}
		
		/// <summary>
		/// World 1, and any number other than 2, 3 or 4, is named as the cave.
		/// </summary>
		public string WorldName(int w)
		{
			switch (w)
			{
				default: return LS("WORLD_CAVE");
				case 2:  return LS("WORLD_SEWER");
				case 3:  return LS("WORLD_CITY");
				case 4:  return LS("WORLD_FACTORY");
			}
		}
		
		/// <summary>
		/// 0, and any value other than 1 or 2, reads as off.
		/// </summary>
		public string PixelateName(int n)
		{
			switch (n)
			{
				default: return LS("MENU_OFF");
				case 1: return LS("GFX_PIXEL_CLASSIC");
				case 2: return LS("GFX_PIXEL_BOTH");
			}
		}
		/// <summary>
		/// Four-step option label where 0, or any value outside 1 to 3, reads as off.
		/// </summary>
		public string HMO(int n)
		{
			switch (n)
			{
				default: return LS("MENU_OFF");
				case 1: return LS("MENU_MEDIUM");
				case 2: return LS("MENU_HIGH");
				case 3: return LS("MENU_HIGHEST");
			}
		}
		
		/// <summary>
		/// Same as HMO except that 0, and any value outside 1 to 3, reads as low instead of off.
		/// </summary>
		public string HML(int n)
		{
			switch (n)
			{
				default: return LS("MENU_LOW");
				case 1: return LS("MENU_MEDIUM");
				case 2: return LS("MENU_HIGH");
				case 3: return LS("MENU_HIGHEST");
			}
		}
		
		/// <summary>
		/// Averages the visited and cleared fractions and shows the result as a percentage: 40
		/// visited and 20 cleared out of 80 rooms gives (0.5 + 0.25) * 50 = 37.5, shown as "37.5%".
		/// </summary>
		public string GetSaveSlotPercent(int slot, bool icloud = false)
		{
			float rooms_total = (save_slots[slot].quest2) ? NUM_ROOMS2 : NUM_ROOMS;
			float pct_visited = save_slots[slot].rooms_visited / rooms_total;
			float pct_cleared = save_slots[slot].rooms_cleared / rooms_total;
			// The local slot is read first even for cloud slots, so slot has to be a valid index
			// into save_slots as well as cloud_slots.
			if (icloud)
			{
				rooms_total = (cloud_slots[slot].quest2) ? NUM_ROOMS2 : NUM_ROOMS;
				pct_visited = cloud_slots[slot].rooms_visited / rooms_total;
				pct_cleared = cloud_slots[slot].rooms_cleared / rooms_total;
			}
			float pct_total = (pct_visited + pct_cleared) * 50.0f;
			return RGlobal.ConvertFloatTo1Dec(pct_total, false) + "%";
		}
		
		/// <summary>
		/// The slot's stored diff_level indexes diff_string, and the key found there is localized.
		/// </summary>
		public string GetSaveSlotDifficulty(int slot, bool icloud = false)
		{
			if (icloud)
				return LS(diff_string[cloud_slots[slot].diff_level]);
			return LS(diff_string[save_slots[slot].diff_level]);
		}
		
		/// <summary>
		/// A slot counts as used once it has been saved at least once.
		/// </summary>
		public bool SlotUsed(int slot, bool icloud = false)
		{
			if (icloud)
				return (cloud_slots[slot].num_saves > 0);
			return (save_slots[slot].num_saves > 0);
		}

		/// <summary>
		/// Refreshes the stats of slot indices 0, 1 and 2 and no others.
		/// </summary>
		public void UpdatePostLoad()
		{
			save_slots[0].UpdateStats();
			save_slots[1].UpdateStats();
			save_slots[2].UpdateStats();
		}
		
		public void CheatUnlockEverything()
		{
		}
		
		//
		// MISC MISC URGHGHH
		//

		// Camera BG
		public void SetCameraBGColor(Color c, float fade = 1.0f)
		{
			// Color.Lerp clamps fade to 0..1: the default of 1 snaps to c, while 0.1 moves a tenth
			// of the remaining gap per call, so repeated calls ease toward c.
			game_manager.camera_script.sky2_camera.backgroundColor = Color.Lerp(game_manager.camera_script.sky2_camera.backgroundColor, c, fade);
		}
		
		// CV = "Create Vectors"
		public void CVOctagonal(Vector2[] v, float size, float bevel)
		{
			// TL, split 1
			v[0] = new Vector2(-size, -size + bevel);
			// Writes the eight points of a square with half-width size and every corner cut back
			// by bevel, going round the shape; size 10 and bevel 3 give (-10,-7) and (-7,-10) at
			// the first corner, and v needs at least 8 slots.
			v[1] = new Vector2(-size + bevel, -size);
			
			// TR, split 2
			v[2] = new Vector2(size - bevel, -size);
			v[3] = new Vector2(size, -size + bevel);
			
			// BR, split 3
			v[4] = new Vector2(size, size - bevel);
			v[5] = new Vector2(size - bevel, size);
			
			// BL, split 4
			v[6] = new Vector2(-size + bevel, size);
			v[7] = new Vector2(-size, size - bevel);
		}
		/// <summary>
		/// Four corners of a rectangle with half-extents w and h, so the full shape is 2w by 2h; v
		/// needs at least 4 slots.
		/// </summary>
		public void CVRectangle(Vector2[] v, float w, float h)
		{
			v[0] = new Vector2(-w, -h);
			v[1] = new Vector2(w, -h);
			v[2] = new Vector2(w, h);
			v[3] = new Vector2(-w, h);
		}
		/// <summary>
		/// Four points at the midpoints of the w by h half-extent box, giving a diamond; v needs at
		/// least 4 slots.
		/// </summary>
		public void CVDiamond(Vector2[] v, float w, float h)
		{
			v[0] = new Vector2(-w, 0);
			v[1] = new Vector2(0, -h);
			v[2] = new Vector2(w, 0);
			v[3] = new Vector2(0, h);
		}
		
		public bool ApplyDamageLaserPUD(PhysicsUserData pud, Vector2 pos)
		{
			// Routes the hit by obj_type: 3 goes to the enemy at obj_num, 4 to the player, 1 to
			// the prop at obj_num; any other type is ignored, and true is returned in every case.
			switch (pud.obj_type)
			{
				case 3:	enemy_manager.enemy[pud.obj_num].ApplyDamageLaser(pos);			break;	// enemy
				case 4:	player.ApplyDamageLaser(pos);									break;	// player
				case 1:	prop_manager.prop[pud.obj_num].ApplyDamageLaser(pos);			break;	// prop
			}
			return true;
		}
		
		public void TriggerNearest(Vector2 pos)
		{
			// Squared distances are compared, so no square root is taken; starting at 999999 means
			// a prop about 1000 units or more away is never chosen. Only live, triggerable,
			// not-yet-triggered props count, and on a tie the lower index wins because the test is
			// strict.
			int chosen_prop = -1;
			float dist_closest = 999999.0f;
			for (int i=0; i<PropManager.MAX_PROPS; i++)
			{
				if (prop_manager.prop[i].alive && prop_manager.prop[i].can_be_triggered && !prop_manager.prop[i].was_triggered)
				{
					Prop p = prop_manager.prop[i];
					Vector2 v = p.position - pos;
					float dist_sq = v.sqrMagnitude;
					if (dist_sq < dist_closest)
					{
						chosen_prop = i;
						dist_closest = dist_sq;
					}
				}
			}
			if (chosen_prop > -1)
			{
				prop_manager.prop[chosen_prop].Trigger();
			}
		}
		
		public void PlayerExplosion(Vector2 v, float range, float dmg, float min_dmg, float push)
		{
			// Player
			Vector2 offset = player.position - v;
			// Linear falloff from the center: hits need radius strictly below range and a live
			// player.
			float radius = offset.magnitude;
			if (radius < range && player.alive)
			{
				// The falloff is scaled by the difficulty's d_explosion entry; with range 10,
				// radius 4, dmg 50, min_dmg 10 and a scale of 1, frac is 0.6, giving 10 + 40 * 0.6
				// = 34 damage and 0.6 of push. A scale above 1 can push damage past dmg.
				float frac = (range - radius) / range * d_explosion[diff_level];
				// Unity's Normalize turns a vector that is too short into zero, so a blast
				// centered on the player deals damage with no push.
				offset.Normalize();
				dmg = Mathf.Max(0.0f, ((dmg - min_dmg) * frac + min_dmg));
				player.ApplyDamageExplosion(dmg, offset * (push * frac));
			}
		}
		
		public void EnemyExplosion(Vector2 v, float range, float dmg, float min_dmg, float push, bool weapon = true)
		{
			// Enemies
			for (int i=0; i<EnemyManager.MAX_ENEMIES; i++)
			{
				// Same falloff as PlayerExplosion but with no difficulty scale; weapon is passed
				// through to each enemy unchanged.
				if (enemy_manager.enemy[i].alive)
				{
					Enemy enemy_active = enemy_manager.enemy[i];
					Vector2 offset = enemy_active.position - v;
					float radius = offset.magnitude;
					if (radius < range)
					{
						float frac = (range - radius) / range;
						offset.Normalize();
						float eff_dmg = Mathf.Max (0.0f, (dmg - min_dmg) * frac + min_dmg);
						enemy_active.ApplyDamageExplosion(eff_dmg, offset * (push * frac), weapon);
					}
				}
			}
		}
		
		public void PropExplosion(Vector2 v, float range, float dmg, float push)
		{
			// Props
			for (int i=0; i<PropManager.MAX_PROPS; i++)
			{
				// Unlike the player and enemy versions there is no minimum damage, so the damage
				// falls to 0 at the edge of the range; the prop's own position is passed as the
				// hit point.
				if (prop_manager.prop[i].alive)
				{
					Prop prop = prop_manager.prop[i];
					Vector2 offset = prop.position - v;
					float radius = offset.magnitude;
					if (radius < range)
					{
						float frac = (range - radius) / range;
						offset.Normalize();
						prop.ApplyDamageExplosion(dmg * frac, offset * (push * frac), prop.position);
					}
				}
			}
		}
		
		public Vector2 ClosestEnemyPosition(Vector2 v, float range)
		{
			// range starts as the best distance, so only live enemies strictly inside it qualify;
			// with none found the result is Vector2.zero.
			int closest = -1;
			float closest_dist = range;
			for (int i=0; i<EnemyManager.MAX_ENEMIES; i++)
			{
				if (enemy_manager.enemy[i].alive)
				{
					Enemy enemy_active = enemy_manager.enemy[i];
					Vector2 offset = enemy_active.position - v;
					float radius = offset.magnitude;
					if (radius < closest_dist)
					{
						closest = i;
						closest_dist = radius;
					}
				}
			}
			if (closest > -1)
			{
				return enemy_manager.enemy[closest].position;
			}
			return Vector2.zero;
		}
		
		public bool CanFireAtPlayer()
		{
			// Enemies may shoot only at a live player who is not invisible.
			return (player.alive && !player.invisible);
			
		}
		
		public bool ItemDropMaybe(Vector2 pos)
		{
			// The chance depends on your health/pp
			
			float health_chance = d_drop_health[diff_level];
			// Base chances come from the current difficulty's drop tables.
			float power_chance = d_drop_power[diff_level];
			
			// Add a bonus if health is less than 30
			if (player.hit_points < 30.0f)
			{
				// The bonus grows by 0.10 for each difficulty step below HARD and is 0 on HARD,
				// but only while hit points are under 30.
				health_chance += (((int)DLevel.HARD - diff_level) * 0.10f);
			}
			
			// And a smaller bonus if power is 0
			if (player.power_points < 1.0f)
			{
				// Same idea at 0.05 per step, while power is below 1.
				power_chance += (((int)DLevel.HARD - diff_level) * 0.05f);
			}
			
			bool gave_item = false;
			
			// Health is rolled first; power is rolled only when health is full or the health roll
			// fails, so at most one item spawns. If the health roll passes but the last tier's 50%
			// fails, nothing drops.
			if (player.hit_points < player.hp_max && UnityEngine.Random.Range(0.0f, 1.0f) < health_chance)
			{
				// The tiers run from lowest health up: at or below 40% of max, then up to 80%,
				// then a 50% chance at any other missing health.
				if (player.hit_points <= player.hp_max * 0.40f)
				{
					// Delayed mini icon chance
					if (UnityEngine.Random.Range(0.0f, 1.0f) < 0.25f)
						item_manager.CreateItem(pos, ItemType.HEALTH_UP, 0.0f, 1);
					else item_manager.CreateItem(pos, ItemType.HEALTH_UP, 0.0f, 0);
					gave_item = true;
				}
				else if (player.hit_points <= player.hp_max * 0.80f)
				{
					// 5% chance to drop a mini
					if (UnityEngine.Random.Range(0.0f, 1.0f) < 0.05f)
						item_manager.CreateItem(pos, ItemType.HEALTH_UP, 0.0f, 1);
					else item_manager.CreateItem(pos, ItemType.HEALTH_UP, 0.0f, 0);
					gave_item = true;
				}
				else if (UnityEngine.Random.Range(0.0f, 1.0f) < 0.50f)
				{
					item_manager.CreateItem(pos, ItemType.HEALTH_UP, 0.0f, 0);
					gave_item = true;
				}
			}
			else if (player.power_points < player.pp_max && UnityEngine.Random.Range(0.0f, 1.0f) < power_chance)
			{
				// Power tiers use strict comparisons at 30% and 70% of pp_max, while the health
				// tiers use at-or-below at 40% and 80%.
				if (player.power_points < player.pp_max * 0.30f)
				{
					// Delayed mini icon chance
					if (UnityEngine.Random.Range(0.0f, 1.0f) < 0.25f)
						item_manager.CreateItem(pos, ItemType.POWER_UP, 0.0f, 1);
					else item_manager.CreateItem(pos, ItemType.POWER_UP, 0.0f, 0);
					gave_item = true;
				}
				else if (player.power_points < player.pp_max * 0.70f)
				{
					// 5% chance to drop a mini
					if (UnityEngine.Random.Range(0.0f, 1.0f) < 0.05f)
						item_manager.CreateItem(pos, ItemType.POWER_UP, 0.0f, 1);
					else item_manager.CreateItem(pos, ItemType.POWER_UP, 0.0f, 0);
					gave_item = true;
				}
				else if (UnityEngine.Random.Range(0.0f, 1.0f) < 0.50f)
				{
					item_manager.CreateItem(pos, ItemType.POWER_UP, 0.0f, 0);
					gave_item = true;
				}
			}
			
			// True only when an item was actually created.
			return gave_item;
		}
		
		public string GetPauseSubMenuString()
		{
			// Any pause_submenu other than 0, 1 or 2 shows the generic paused title.
			switch (pause_submenu)
			{
				default: return LS("PAUSE_PAUSED");
				case 0:	return LS("PAUSE_MAP");
				case 1: return LS("PAUSE_STATUS");
				case 2:	return LS("PAUSE_BOOSTERS");
			}
		}
		
		public string LS(string s)
		{
			// Every localized string in this class passes through here.
			return(localizer.LocalizeString(s));
		}
		
		public void GameDialogPopup(int voice1, string label, string text1, float time1, string text2="", float time2=0.0f, string text3="", float time3=0.0f)
		{
			// message pane 1
			int ui_num = ui_manager.CreateUIElement(Vector2.zero, 7000, UIElementType.DIALOG_POPUP, label, text1);
			// -1 means CreateUIElement made no element; then nothing more is set.
			if (ui_num > -1)
			{
				// t builds the total lifetime: with times 3, 2 and 4 the panes switch at 3 and 5
				// and the element dies at 9. The switch times use the same units as the time
				// arguments, and 999 marks a pane that is never switched to.
				float t = time1;
				
				// message pane 2
				if (text2 != string.Empty)
				{
					ui_manager.ui_element[ui_num].anim_state2 = time1;	// switch TIME
					ui_manager.ui_element[ui_num].display_string3 = text2;
					t += time2;
				}
				else ui_manager.ui_element[ui_num].anim_state2 = 999.0f;
				
				// message pane 3
				if (text3 != string.Empty)
				{
					// Pane three switches at time1 + time2 whether or not text2 was given.
					ui_manager.ui_element[ui_num].anim_state3 = time1 + time2;	// switch TIME
					ui_manager.ui_element[ui_num].display_string4 = text3;
					t += time3;
				}
				else ui_manager.ui_element[ui_num].anim_state3 = 999.0f;
				
				// Finally, set the death timer
				ui_manager.ui_element[ui_num].death_timer = t;
			}
		}
		
		public int GetWeaponIcon()
		{
			// Any weapon not listed falls back to the energy icon.
			switch(player.weapon_current)
			{
				case PPGWeapon.ENERGY_BLAST:	return (int)AtlasIndex0.UI_WEAPON_ENERGY;
				case PPGWeapon.EYE_LASER:		return (int)AtlasIndex0.UI_WEAPON_LASER;
				case PPGWeapon.GIRL_WAVE:		return (int)AtlasIndex0.UI_WEAPON_WAVE;
				case PPGWeapon.GIRL_FIREBALL:	return (int)AtlasIndex0.UI_WEAPON_FIREBALL;
				case PPGWeapon.GIRL_FREEZE:		return (int)AtlasIndex0.UI_WEAPON_SNOW;
			}
			return (int)AtlasIndex0.UI_WEAPON_ENERGY;
		}
		
		public string GetWeaponName()
		{
			// GIRL_WAVE uses WEAPON_3 and GIRL_FIREBALL uses WEAPON_2; an unlisted weapon gives an
			// empty string.
			switch(player.weapon_current)
			{
				case PPGWeapon.ENERGY_BLAST:	return LS("WEAPON_0");
				case PPGWeapon.EYE_LASER:		return LS("WEAPON_1");
				case PPGWeapon.GIRL_WAVE:		return LS("WEAPON_3");
				case PPGWeapon.GIRL_FIREBALL:	return LS("WEAPON_2");
				case PPGWeapon.GIRL_FREEZE:		return LS("WEAPON_4");
			}
			return string.Empty;
		}
		
		public int GetBoosterTexture1(int sub_type)
		{
			// Same booster mapping as GetBoosterTexture0 but into AtlasIndex1; an unknown sub_type
			// gives BOOSTER1.
			switch (sub_type)
			{
				case (int)PPGBooster.ATTACK_BOOST: return (int)AtlasIndex1.BOOST_ATTACK;
				case (int)PPGBooster.DAMAGE_PROTECTION:	return (int)AtlasIndex1.BOOST_SHIELD;
				case (int)PPGBooster.FASTER_FLIGHT:	return (int)AtlasIndex1.BOOST_FLIGHT;
				case (int)PPGBooster.CHARGE_BOOST:	return (int)AtlasIndex1.BOOST_CHARGE;
				case (int)PPGBooster.POWER_RECHARGE:	return (int)AtlasIndex1.BOOST_POWER;
			}
			return (int)AtlasIndex1.BOOSTER1;
		}
		
		public int GetBoosterTexture0(int sub_type)
		{
			// AtlasIndex0 version of the mapping above, with BOOSTER1 of that atlas as the
			// fallback.
			switch (sub_type)
			{
				case (int)PPGBooster.ATTACK_BOOST: return (int)AtlasIndex0.BOOST_ATTACK;
				case (int)PPGBooster.DAMAGE_PROTECTION:	return (int)AtlasIndex0.BOOST_SHIELD;
				case (int)PPGBooster.FASTER_FLIGHT:	return (int)AtlasIndex0.BOOST_FLIGHT;
				case (int)PPGBooster.CHARGE_BOOST:	return (int)AtlasIndex0.BOOST_CHARGE;
				case (int)PPGBooster.POWER_RECHARGE:	return (int)AtlasIndex0.BOOST_POWER;
			}
			return (int)AtlasIndex0.BOOSTER1;
		}	
		
		public string BoosterName(PPGBooster pb)
		{
			// The key is the enum name plus "_NAME", so ATTACK_BOOST looks up "ATTACK_BOOST_NAME";
			// any value not listed shows the DEBUG_1 text.
			switch(pb)
			{
				default: return LS("DEBUG_1");
				case PPGBooster.DAMAGE_PROTECTION:
				case PPGBooster.FASTER_FLIGHT:
				case PPGBooster.ATTACK_BOOST:
				case PPGBooster.CHARGE_BOOST:
				case PPGBooster.POWER_RECHARGE:
					return LS(pb.ToString() + "_NAME");
			}
		}
		
		public string BoosterDesc(PPGBooster pb)
		{
			// Same list as BoosterName with "_DESC" keys.
			switch(pb)
			{
				default: return LS("DEBUG_1");
				case PPGBooster.DAMAGE_PROTECTION:
				case PPGBooster.FASTER_FLIGHT:
				case PPGBooster.ATTACK_BOOST:
				case PPGBooster.CHARGE_BOOST:
				case PPGBooster.POWER_RECHARGE:
					return LS(pb.ToString() + "_DESC");
			}
		}
		
		public string UpgradeName(UpgradeSubType st)
		{
			// A new UpgradeSubType needs a case here and in UpgradeDesc, or it shows the DEBUG_1
			// text.
			switch(st)
			{
				default: return LS("DEBUG_1");
				case UpgradeSubType.ABILITY_PUNCH:
				case UpgradeSubType.ABILITY_FLY:
				case UpgradeSubType.ABILITY_CHARGE:
				case UpgradeSubType.ABILITY_BASH:
				case UpgradeSubType.ABILITY_MAP:
				case UpgradeSubType.ABILITY_DASH:
				case UpgradeSubType.WEAPON_ENERGY:
				case UpgradeSubType.WEAPON_LASER:
				case UpgradeSubType.WEAPON_GIRL:
				case UpgradeSubType.GIRL_BUBBLES:
				case UpgradeSubType.GIRL_BLOSSOM:
				case UpgradeSubType.ABILITY_PUNCH2:
				case UpgradeSubType.ABILITY_MAP2:
				case UpgradeSubType.ABILITY_EXPLODE_ROBOTS:
				case UpgradeSubType.ABILITY_DASH_DEFLECT:
				case UpgradeSubType.ABILITY_PUNCH_DEFLECT:
					return LS(st.ToString() + "_NAME");
			}
		}
		
		public string UpgradeDesc(UpgradeSubType st)
		{
			// Must list the same values as UpgradeName, with "_DESC" keys.
			switch(st)
			{
				default: return LS("DEBUG_1");
				case UpgradeSubType.ABILITY_PUNCH:
				case UpgradeSubType.ABILITY_FLY:
				case UpgradeSubType.ABILITY_CHARGE:
				case UpgradeSubType.ABILITY_BASH:
				case UpgradeSubType.ABILITY_MAP:
				case UpgradeSubType.ABILITY_DASH:
				case UpgradeSubType.WEAPON_ENERGY:
				case UpgradeSubType.WEAPON_LASER:
				case UpgradeSubType.WEAPON_GIRL:
				case UpgradeSubType.GIRL_BUBBLES:
				case UpgradeSubType.GIRL_BLOSSOM:
				case UpgradeSubType.ABILITY_PUNCH2:
				case UpgradeSubType.ABILITY_MAP2:
				case UpgradeSubType.ABILITY_EXPLODE_ROBOTS:
				case UpgradeSubType.ABILITY_DASH_DEFLECT:
				case UpgradeSubType.ABILITY_PUNCH_DEFLECT:
					return LS(st.ToString() + "_DESC");
			}
		}
		
		public int NextGirlIcon()
		{
			// Icon of the girl that comes next: BUBBLES leads to BUTTERCUP, BLOSSOM to BUBBLES
			// only when bubbles_unlocked and otherwise to BUTTERCUP, and any other value to
			// BLOSSOM; opt_classic picks the classic icon set.
			if (opt_classic)
			{
				switch(player.girl)
				{
					case PPGirl.BUBBLES: return (int)AtlasIndex0.UI_GIRL_BUTTERCUP_CLASSIC;
					case PPGirl.BLOSSOM: return (player.bubbles_unlocked) ? (int)AtlasIndex0.UI_GIRL_BUBBLES_CLASSIC : (int)AtlasIndex0.UI_GIRL_BUTTERCUP_CLASSIC;
					default: return (int)AtlasIndex0.UI_GIRL_BLOSSOM_CLASSIC;
				}
				
			}
			switch(player.girl)
			{
				case PPGirl.BUBBLES: return (int)AtlasIndex0.UI_GIRL_BUTTERCUP;
				case PPGirl.BLOSSOM: return (player.bubbles_unlocked) ? (int)AtlasIndex0.UI_GIRL_BUBBLES : (int)AtlasIndex0.UI_GIRL_BUTTERCUP;
				default: return (int)AtlasIndex0.UI_GIRL_BLOSSOM;
			}
		}
		
		public int GirlIcon(PPGirl girl)
		{
			// Icon of the given girl; any value other than BUBBLES or BLOSSOM gets the BUTTERCUP
			// icon, with opt_classic choosing the classic set.
			if (opt_classic)
			{
				switch(girl)
				{
					case PPGirl.BUBBLES:	return (int)AtlasIndex0.UI_GIRL_BUBBLES_CLASSIC;
					case PPGirl.BLOSSOM:	return (int)AtlasIndex0.UI_GIRL_BLOSSOM_CLASSIC;
					default: 				return (int)AtlasIndex0.UI_GIRL_BUTTERCUP_CLASSIC;
				}
			}
			switch(girl)
			{
				case PPGirl.BUBBLES:	return (int)AtlasIndex0.UI_GIRL_BUBBLES;
				case PPGirl.BLOSSOM:	return (int)AtlasIndex0.UI_GIRL_BLOSSOM;
				default: 				return (int)AtlasIndex0.UI_GIRL_BUTTERCUP;
			}
		}
		
		public void GiveBossUpgrade(int b)
		{
			// Only boss numbers 1, 2 and 5 give anything. Case 2 adds one map level each time, so
			// repeated calls stack; if this runs before GiveBossMessage for the same boss, the
			// level that method checks already includes this increment.
			switch (b)
			{
				case 1: player.blossom_unlocked = true;	break;
				case 2:	player.upgrade_level[PPGUpgrade.ABILITY_MAP] = player.upgrade_level[PPGUpgrade.ABILITY_MAP] + 1;	break;
				case 5:	player.bubbles_unlocked = true;						break;
			}
		}
		
		public void GiveBossMessage(int b)
		{
			// Boss numbers other than 1, 2 and 5 still get a popup, using the default text and
			// ABILITY_BASH.
			string get_str = LS("GOT_UPGRADE_GIRL");
			UpgradeSubType UST = UpgradeSubType.ABILITY_BASH;
			switch (b)
			{
				case 1:
					achieve_manager.AchieveAdd((int)AchieveType.PROG_BLOSSOM);
					UST = UpgradeSubType.GIRL_BLOSSOM;
					DoCommandPrompt(CmdPrompt.GIRL);
					DoHelpPopup(HelpPopup.HELP_GIRL);
				break;
				// A map level above 1 counts as getting the map a second time and earns
				// PROG_MAYOR.
				case 2:
					if (player.upgrade_level[PPGUpgrade.ABILITY_MAP] > 1)	// if you already got the map, it means you combo'd it!
						achieve_manager.AchieveAdd((int)AchieveType.PROG_MAYOR);
					get_str = LS("GOT_UPGRADE2");
					UST = UpgradeSubType.ABILITY_MAP2;
				break;
				case 5:
					Debug.Log("BUBBLES ACHIEVEMENT GET!");
					achieve_manager.AchieveAdd((int)AchieveType.PROG_BUBBLES);
					UST = UpgradeSubType.GIRL_BUBBLES;
					DoCommandPrompt(CmdPrompt.GIRL);
				break;
			}
			// The popup shows the name and description of the chosen upgrade, with get_str as its
			// third string.
			ui_manager.CreateUIElement(Vector2.up * POPUP_Y1, 4000, UIElementType.GOT_UPGRADE, UpgradeName(UST), UpgradeDesc(UST), get_str);
		}
		
		public void Quest2Message(string s, bool center = false)
		{
			// center places the message at POPUP_Y3 instead of POPUP_Y1.
			ui_manager.CreateUIElement(Vector2.up * (center ? POPUP_Y3 : POPUP_Y1), 8001, UIElementType.QUEST2_MESSAGE, s);
		}
		
		public string GFXCustomName()
		{
			return opt_gfx_res_custom ? LS("GFX_CUSTOM_ON") : LS("GFX_CUSTOM_OFF");
		}

		/// <summary>
		/// An index past the end of the current list is clamped and written back to
		/// opt_gfx_res_idx, so the stored option changes too; the custom and full-screen lists are
		/// clamped separately.
		/// </summary>
		public string GFXResolutionName()
		{
			if (opt_gfx_res_custom)
			{
				// This can change with the custom resolutions
				if (opt_gfx_res_idx >= game_manager.CUSTOM_RES_NUM)
					opt_gfx_res_idx = game_manager.CUSTOM_RES_NUM - 1;
				return
				game_manager.custom_resolutions[opt_gfx_res_idx].width.ToString() + " X " +
				game_manager.custom_resolutions[opt_gfx_res_idx].height.ToString();
			}
			
			if (opt_gfx_res_idx >= game_manager.FS_RES_NUM)
				opt_gfx_res_idx = game_manager.FS_RES_NUM - 1;
			return
			game_manager.fs_resolutions[opt_gfx_res_idx].width.ToString() + " X " +
			game_manager.fs_resolutions[opt_gfx_res_idx].height.ToString();
		}
		
		public string ShowKBGPName()
		{
			return show_kb ? LS("MENU_SHOW_KEYBOARD") : LS("MENU_SHOW_GAMEPAD");
		}

		// We now have to account for multiple gamepads/joysticks on both Mac and Windows, which sucks
		public void UpdateUsing360()
		{
			// A joystick whose name contains "360", or whose name is empty, sets using_360. With
			// no joysticks using_360 stays true and show_kb is forced on; show_kb is never turned
			// off here.
			string[] js = Input.GetJoystickNames();
			int js_len = js.Length;
			
			using_360 = true;
			if (js_len > 0)
			{
				bool using_360_new = false;
				for (int i=0; i<js_len; i++)
				{
					if (js[i].Contains("360") || js[i] == string.Empty)
						using_360_new = true;
				}
				using_360 = using_360_new;
			}
			else
				show_kb = true;
		}
		
		public string KC360Name(KeyCode kc)
		{
			switch(kc)
			{
				// Buttons 0 to 9 get fixed labels; any other button falls through to a 1-based
				// number.
				case KeyCode.JoystickButton0: return "A";
				case KeyCode.JoystickButton1: return "B";
				case KeyCode.JoystickButton2: return "X";
				case KeyCode.JoystickButton3: return "Y";
				case KeyCode.JoystickButton4: return "LB";
				case KeyCode.JoystickButton5: return "RB";
				case KeyCode.JoystickButton6: return "BACK";
				case KeyCode.JoystickButton7: return "START";
				case KeyCode.JoystickButton8: return "L.CLICK";
				case KeyCode.JoystickButton9: return "R.CLICK";
			}
			// Buttons are counted from JoystickButton0 and get 1-based numbers: JoystickButton10
			// shows as "11".
			return ((int)kc - (int)KeyCode.JoystickButton0 + 1).ToString();
		}

		public string KeyCodeName(KeyCode kc)
		{
			// JoystickButton0 to JoystickButton19 get labels from KC360Name when using_360 is set,
			// and 1-based numbers otherwise: JoystickButton2 shows "X" or "3".
			if (kc >= KeyCode.JoystickButton0 && kc <= KeyCode.JoystickButton19)
			{
				return using_360 ? KC360Name(kc)
								: ((int)kc - (int)KeyCode.JoystickButton0 + 1).ToString();
			}
			
			switch(kc)
			{
				case KeyCode.Escape:			return "ESC";
				case KeyCode.LeftShift:			return "L.SHIFT";
				case KeyCode.RightShift:		return "R.SHIFT";
				case KeyCode.Delete:			return "DEL";
				case KeyCode.Backspace:			return "BACK";
				case KeyCode.Space:				return "SPACE";
				case KeyCode.LeftControl:		return "L.CTRL";
				case KeyCode.RightControl:		return "R.CTRL";
				
				case KeyCode.None:				return "-";
				case KeyCode.RightArrow:		return "RIGHT";
				case KeyCode.LeftArrow:			return "LEFT";
				case KeyCode.UpArrow:			return "UP";
				case KeyCode.DownArrow:			return "DOWN";
			}
			// Keys not listed use the enum name in capitals, so KeyCode.Tab shows "TAB".
			return kc.ToString().ToUpper();
		}
						
		public void DoHelpPopup(HelpPopup hp, bool done=true)
		{
			// Never shown during quest2. With done left true each popup appears once, while
			// passing false leaves it free to appear again.
			if (!help_done[(int)hp] && !quest2)
			{
				ui_manager.CreateUIElement(Vector2.up * POPUP_Y1, 4000, UIElementType.HELP_POPUP, HelpPopupName(hp), HelpPopupDesc(hp));
				help_done[(int)hp] = done;
			}
		}
		
		/// <summary>
		/// Name and description keys are built from the enum name plus "_NAME" or "_DESC".
		/// </summary>
		public string HelpPopupName(HelpPopup hp) { return LS(hp.ToString() + "_NAME"); }
		public string HelpPopupDesc(HelpPopup hp) { return LS(hp.ToString() + "_DESC"); }
		/// <summary>
		/// The prompt number travels to CreateUIElement as its int argument.
		/// </summary>
		public void DoCommandPrompt(CmdPrompt cp)
		{
			// The prompt is always shown on easy, and on other levels only until the
			// PROG_MOJO achievement is complete.
			if (diff_level == (int)DLevel.EASY || (!achieve_manager.achieve_complete[(int)AchieveType.PROG_MOJO]))
				ui_manager.CreateUIElement(Vector2.up * POPUP_Y3, 4000, UIElementType.COMMAND_PROMPT, string.Empty, string.Empty, (int)cp);
		}

		
		public void MaybeShowMapReminder()
		{
			// Once the PROG_BLOSSOM achievement is complete the reminder is turned off for good
			// through has_seen_map.
			if (achieve_manager.achieve_complete[(int)AchieveType.PROG_BLOSSOM])
			{
				// has_seen_map is set here so the check below is skipped from then on.
				has_seen_map = true;
				return;
			}
			
			if (!has_seen_map)
			{
				// The reminder fires only when the map and dash abilities are each at exactly
				// level 1.
				if (player.upgrade_level[PPGUpgrade.ABILITY_MAP] == 1 && player.upgrade_level[PPGUpgrade.ABILITY_DASH] == 1)
				{
					// The returned index is used directly, with 6 taken off delay_timer and 7 off
					// death_timer relative to what CreateUIElement set, and a pause command prompt
					// follows.
					int ui_num = ui_manager.CreateUIElement(Vector2.up * POPUP_Y2, 4000, UIElementType.HELP_POPUP, LS("AX_LOST"), LS("AX_LOST2"));
					ui_manager.ui_element[ui_num].delay_timer -= 6.0f;
					ui_manager.ui_element[ui_num].death_timer -= 7.0f;
					DoCommandPrompt(CmdPrompt.PAUSE);
				}
			}

		}
	}
}
