/*
 * Drives the title screen and the option, quit, help and achievement screens as per-frame update
 * methods, each a small state machine keyed on sub_state. On each screen, step 0 builds its UI
 * element, sets NUM_MENU_OPTIONS and picks a default selection, then moves to step 1. Step 1 reads
 * the controller each frame and acts on the chosen option, usually by destroying its element and
 * setting next_game_state. Some paths first wait half a second in a later sub-state before
 * switching. state_timer and menu_selection are shared across screens, and every screen ends by
 * calling MenuUpdate so the UI, camera and background keep animating.
 */
using UnityEngine;

using System;

namespace Ralvelia{
public partial class RGame{

	public void MainMenuUpdate(){

		MouseSelectUpdate();

		Vector2 pos = SCREEN_CENTER;

		state_timer += FRAMETIME_ACTUAL;
		switch(sub_state){
		
		case 0:
			// The background is only created if it is missing, so coming back here from another
			// menu does not stack a second copy under the new main menu element.
			if(!(ui_manager.TypeExists(UIElementType.MAIN_BG))){
				ui_manager.CreateUIElement(pos,4000,       UIElementType.MAIN_BG  );
			}
			ui_manager.CreateUIElement(   pos,4500,  UIElementType.MAIN_MENU);

			PlayMusicMenu();

			sub_state = 1;
			// The selection must be reset here because the up/down wrap-around below divides by
			// NUM_MENU_OPTIONS and assumes a value in range or -1.
			menu_selection = MenuSelectDefault(0);

			UpdateUsing360();

			NUM_MENU_OPTIONS = 4;
		break;

		case 1:
			if(controller.menu_down == 1){
				// A selection of -1 means nothing is highlighted, for example while the mouse is
				// in use. The first key press picks option 0 and switches off mouse mode instead
				// of stepping.
				if(menu_selection == -1){
					menu_selection = 0;
					menu_use_mouse = false;
				}else{
					menu_selection = (menu_selection + 1) % NUM_MENU_OPTIONS;
				}
				audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SWITCH,1f,0f,false);
			}else if(controller.menu_up == 1){
				if(menu_selection == -1){
					menu_selection = 0;
					menu_use_mouse = false;
				}else{
					// Adding NUM_MENU_OPTIONS before the modulo keeps the result non-negative:
					// with 4 options and selection 0 this gives (0 + 4 - 1) % 4 = 3, the last
					// entry.
					menu_selection = (menu_selection + NUM_MENU_OPTIONS - 1) % NUM_MENU_OPTIONS;
				}
				audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SWITCH,1f,0f,false);
			}

			// Debug-only keys: P plays a movie through sub-state 20, O and D cycle the movie
			// number (0-5) and difficulty (0-2) and show them in debug_text1, and Tab toggles
			// q2_unlocked.
			if(draw_debug){
				if(Input.GetKeyDown(KeyCode.P)){
					ui_manager.DestroyType(UIElementType.MAIN_MENU);
					sub_state = 20;
					state_timer = 0f;
				}else if(Input.GetKeyDown(KeyCode.O)){
					movie_num = ((movie_num + 1) % 6);
					debug_text1 = movie_num.ToString();
				}else if(Input.GetKeyDown(KeyCode.D)){
					diff_level = ((diff_level + 1) % 3);
					debug_text1 = diff_level.ToString();
				}else if(Input.GetKeyDown(KeyCode.Tab)){
					q2_unlocked = !q2_unlocked;
				}
			}

			// The exit button moves the highlight to option 3, the entry that leads to the quit
			// confirm, and raises select_up on the controller.
			if(controller.menu_exit == 1){
				menu_selection = 3;
				controller.select_up = true;
			}

			// Each option that leaves this screen destroys the menu element and starts a new
			// sub-state with state_timer at 0. The 0.5 s waits in sub-states 10 to 12 then run
			// before the game state changes.
			if(controller.PushedSelect(-1)){
				switch(menu_selection){
				case 0:
					ui_manager.DestroyType(UIElementType.MAIN_MENU);
					sub_state = 11;
					state_timer = 0f;
					// Option 0 clears diff_level to -1, while option 1 sets it to NORMAL before
					// quest mode. The screen reached next therefore gets a different starting
					// difficulty.
					diff_level = -1;
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK,1f,0f,false);
					Steamworks.status = string.Empty;
				break;
				case 1:
					ui_manager.DestroyType(UIElementType.MAIN_MENU);
					sub_state = 10;
					state_timer = 0f;
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK,1f,0f,false);
					diff_level = (int)DLevel.NORMAL;
					Steamworks.status = string.Empty;
				break;
				case 2:
					// Unlike the other options, this one leaves the main menu element in place and
					// only sets next_game_state.
					next_game_state = GameState.GS_OPTIONS;
					sub_state = 0;
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK,1f,0f,false);
					Steamworks.status = string.Empty;
				break;
				case 3:
					ui_manager.DestroyType(UIElementType.MAIN_MENU);
					sub_state = 12;
					state_timer = 0f;
					diff_level = -1;
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK,1f,0f,false);
				break;
				case 4:
					Application.OpenURL("http://www.privacy-site.example/mobileapp/video_privacy.html");
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK,1f,0f,false);
				break;
				}
			}
		break;
		
		case 10:// Load quest mode
			if(state_timer > 0.5f){
				next_game_state = GameState.GS_QUEST_SELECT;
				quest2 = false;
				sub_state = 0;
				state_timer = 0f;
			}
		break;
		case 11:// Load slots 
			if(state_timer > 0.5f){
				// NeedToClarifySlots decides between the slot conflict screen and the normal slot
				// loading screen.
				if(NeedToClarifySlots()){
					next_game_state = GameState.GS_SLOT_CONFLICT;
				}else{
					next_game_state = GameState.GS_LOAD_SLOTS;
				}
				sub_state = 0;
				state_timer = 0f;
			}
		break;

		case 12:// Quit confirm
			if(state_timer > 0.5f){
				next_game_state = GameState.GS_QUIT_CONFIRM;
				sub_state = 0;
				state_timer = 0f;
			}
		break;

		case 20:
			// Before starting the movie it clears every UI element, not only this menu. It stores
			// the current game state as the return state with sub-state 0, so that state can later
			// be re-entered from its setup step.
			if(state_timer > MENU_MINI_DELAY){
				ui_manager.DestroyAll();
				next_game_state = GameState.GS_MOVIE;
				sub_state = 0;
				state_timer = 0f;
				return_game_state = game_state;
				return_sub_state = 0;
				debug_text1 = string.Empty;
			}
		break;
		}

		// This runs on every frame whatever the sub-state, including the waiting states, so fades
		// and the background keep updating.
		MenuUpdate();
	}

	public void QuitConfirmUpdate(){

		MouseSelectUpdate();

		Vector2 pos = SCREEN_CENTER;

		state_timer += FRAMETIME_ACTUAL;
		switch(sub_state){
		
		case 0:
			// The quit dialog has two options: 0 quits the application and 1 returns to the main
			// menu, each after a 0.5 s delay.
			ui_manager.CreateUIElement(pos,4500,  UIElementType.QUIT_CONFIRM);

			sub_state = 1;
			menu_selection = MenuSelectDefault(0);
			NUM_MENU_OPTIONS = 2;
		break;
		
		case 1:
			ControllerMenu();

			// The argument passed here is 1, the same index as the "back to main menu" option. The
			// other screens in this file follow the same pattern with their own leave option.
			if(controller.PushedSelect(1)){
				switch(menu_selection){
				case 0:
					ui_manager.DestroyType(UIElementType.QUIT_CONFIRM);
					sub_state = 10;
					state_timer = 0f;
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK,1f,0f,false);
				break;
				case 1:
					ui_manager.DestroyType(UIElementType.QUIT_CONFIRM);
					sub_state = 11;
					state_timer = 0f;
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK,1f,0f,false);
				break;
				}
			}
		break;

		case 10:// Quit
			if(state_timer > 0.5f){
				// Application.Quit is called on every frame once the delay has passed, because
				// sub_state stays at 10.
				Application.Quit();
			}
		break;
		case 11:// Back to main menu
			if(state_timer > 0.5f){
				next_game_state = GameState.GS_MAIN_MENU;
				sub_state = 0;
				state_timer = 0f;
			}
		break;

		}

		MenuUpdate();
	}

	/// <summary>
	/// Shared tail of every menu screen: updates the UI manager, then the camera, then the
	/// background, once per frame.
	/// </summary>
	public void MenuUpdate(){
	
		ui_manager.Update();
		game_camera.Update();
		BackgroundUpdate();
	}

	public void AdjustmentUpdate(){

		MouseSelectUpdate();

		Vector2 pos = SCREEN_CENTER;

		state_timer += FRAMETIME_ACTUAL;
		switch(sub_state){
		
		case 0:
			ui_manager.CreateUIElement(pos,5000, UIElementType.ADJUSTMENT_MENU);

			NUM_MENU_OPTIONS = 2;

			sub_state = 1;
			menu_selection = MenuSelectDefault(0);
		break;

		// The button drag only runs while exactly one finger is down and no menu entry is
		// highlighted. The sign of the first touch's x picks whether the left-side or the
		// right-side buttons are candidates.
		case 1:// Touch interface controls (if not dragging a specific button) only update the closest button that isn't currently being dragged
			if(controller.touch_frames_any > 0 && Input.touchCount == 1 && menu_selection < 0){
				if(controller.unity_touch_pos[0].x < 0){
					// Only buttons closer than 400 units to the finger are considered. If none are
					// that close, min_i stays -1 and nothing moves.
					float min_dist = 400f;
					int min_i = -1;
					float dist = 0;
					for(int i = 0;i <= 3;i++){
						if(controller.touch_button[i].left_side){
							dist = (controller.touch_button[i].pos - controller.touch_posL).magnitude;
							if(dist < min_dist){
								min_i = i;
								min_dist = dist;
							}
						}
					}
					if(min_i > -1){
						// Move the button towards i finger by a small amount for each frame held
						controller.touch_button[min_i].pos = controller.touch_button[min_i].pos * 0.97f + controller.touch_posL * 0.03f;
						controller.LimitTouchButton(min_i);

						// Also make the indicated button flash so the player can see this
						controller.touch_button[min_i].flash = 1f;
					}
				}else{
					float min_dist = 400f;
					int min_i = -1;
					float dist = 0;
					for(int i = 0;i <= 3;i++){
						if(!(controller.touch_button[i].left_side)){
							dist = (controller.touch_button[i].pos - controller.touch_posR).magnitude;
							if(dist < min_dist){
								min_i = i;
								min_dist = dist;
							}
						}
					}
					if(min_i > -1){
						// Move the button towards i finger by a small amount for each frame held
						controller.touch_button[min_i].pos = controller.touch_button[min_i].pos * 0.97f + controller.touch_posR * 0.03f;
						controller.LimitTouchButton(min_i);
						
						// Also make the indicated button flash so the player can see this
						controller.touch_button[min_i].flash = 1f;
					}
				}
			}

			// The flash fades at 3 units per second, so a flash set to 1 disappears after about a
			// third of a second once the finger lets go.
			for(int i = 0;i <= 3;i++){
				controller.touch_button[i].flash = Mathf.Max(0, controller.touch_button[i].flash - FRAMETIME_ACTUAL * 3f);
			}
			ControllerMenu();

			if(controller.PushedSelect(0)){
				switch(menu_selection){
				case 0:
					// Saving copies the current positions of the four touch buttons into
					// opt_vc_offset before leaving for the controls screen.
					SaveButtons();
					ui_manager.DestroyType(UIElementType.ADJUSTMENT_MENU);
					sub_state = 0;
					next_game_state = GameState.GS_CONTROLS;
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK,1f,0f,false);
				break;
				case 1:
					// Reset zeroes all four stored offsets and then asks the controller to place
					// the buttons again, without leaving the screen.
					for(int i = 0;i < 4;i++){
						opt_vc_offset[i] = Vector2.zero;
					}
					controller.InitTouchPositions();
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK,1f,0f,false);
				break;
				}
			}
		break;
		
		}
		
		MenuUpdate();
	}

	/// <summary>
	/// The loop count of 4 matches the four touch buttons (indices 0 to 3) moved by the adjustment
	/// screen, so opt_vc_offset must hold at least four entries.
	/// </summary>
	public void SaveButtons(){
		for(int i = 0;i < 4;i++){
			opt_vc_offset[i] = controller.touch_button[i].pos;
		}
	}

	public void AchievementsUpdate(){
		
		MouseSelectUpdate();
		
		Vector2 pos = SCREEN_CENTER;
		
		state_timer += FRAMETIME_ACTUAL;
		switch(sub_state){
		
		case 0:
			ui_manager.CreateUIElement(pos,5000, UIElementType.ACHIEVEMENTS_MENU);
			
			NUM_MENU_OPTIONS = 2;
			
			sub_state = 1;
			menu_selection = MenuSelectDefault(0);
		break;
		
		case 1:
			ControllerMenu();

			if(controller.PushedSelect(0)){
				switch(menu_selection){
				case 0:
					ui_manager.DestroyType(UIElementType.ACHIEVEMENTS_MENU);
					sub_state = 0;
					next_game_state = GameState.GS_OPTIONS;
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK,1f,0f,false);
				break;
				case 1:
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK,1f,0f,false);
					// The click sound plays in every case, but the overlay only opens when this is
					// the Steam build and platform achievements are active.
					if(steam_version && PlatformAchievementsActive()){
						Stats.ShowSteamAchievements();
					}
				break;
				}
			}
		break;
		}
		
		MenuUpdate();
	}

	public void HelpUpdate(){

		MouseSelectUpdate();

		Vector2 pos = SCREEN_CENTER;

		state_timer += FRAMETIME_ACTUAL;
		switch(sub_state){
		
		case 0:
			ui_manager.CreateUIElement(pos,5000, UIElementType.HELP_MENU);

			// The help screen has a single entry, so up/down always stays on option 0 and
			// selecting it returns to the options screen.
			NUM_MENU_OPTIONS = 1;

			sub_state = 1;
			menu_selection = MenuSelectDefault(0);

			UpdateUsing360();
		break;
		
		case 1:
			ControllerMenu();

			if(controller.PushedSelect(0)){
				switch(menu_selection){
				case 0:
					ui_manager.DestroyType(UIElementType.HELP_MENU);
					sub_state = 0;
					next_game_state = GameState.GS_OPTIONS;
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK,1f,0f,false);
				break;
				}
			}
		break;
		
		}
		
		MenuUpdate();
	}

	public void UpdateVolumeSFX(){
		// opt_volume_sfx indexes v_sfx directly. The settings screens cycle it through 0 to 4, so
		// v_sfx needs at least five entries.
		audio.SOUND_VOLUME_MODIFIER = v_sfx[opt_volume_sfx];
		audio.InitVolumeLevels();
	}
	public void UpdateVolumeMusic(){
		audio.MUSIC_VOLUME_MODIFIER = v_music[opt_volume_music];
		audio.InitMusicVolume();
		// Besides setting the modifier and re-initialising music volume, this also calls
		// AdjustMusicVolume(1f) on the audio object.
		audio.AdjustMusicVolume(1f);
	}

	/// <summary>
	/// Steps opt up by one and wraps past max back to min. It returns false without touching opt
	/// when min equals max, so callers skip applying and the click sound. With med_limit and a
	/// minimum of 0, the minimum becomes 1: for min 0, max 2, opt 2 the result is 1, not 0.
	/// </summary>
	public bool CycleLimitOption(ref int opt, int min, int max, bool med_limit = false){
		if(med_limit && min == 0){
			min = 1;
		}
		if(min == max){
			return false;
		}
		opt ++;
		if(opt > max){
			opt = min;
		}
		return true;
	}

	public void GraphicsUpdate(){

		MouseSelectUpdate();

		Vector2 pos = SCREEN_CENTER;

		state_timer += FRAMETIME_ACTUAL;
		switch(sub_state){
		
		case 0:
			ui_manager.CreateUIElement(pos,5000, UIElementType.GRAPHICS_MENU);

			NUM_MENU_OPTIONS = 5;

			sub_state = 1;
			menu_selection = MenuSelectDefault(0);
		break;
		
		case 1:
			ControllerMenu();

			if(controller.PushedSelect(4)){
				switch(menu_selection){
				case 0:
					// Each graphics option only applies the new level and plays the click if
					// CycleLimitOption actually changed it.
					if(CycleLimitOption(ref opt_gfx_detail, UnityManager.DETAIL_MIN, UnityManager.DETAIL_MAX)){
						UnityManager.IDETAIL = opt_gfx_detail;
						UpdateDetailShaders();
						audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SELECT,0.9f,0.1f,false);
					}
				break;
				case 1:
					if(CycleLimitOption(ref opt_gfx_particles, UnityManager.PARTICLE_MIN, UnityManager.PARTICLE_MAX)){
						UnityManager.IPARTICLE = opt_gfx_particles;
						audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SELECT,0.9f,0.1f,false);
					}
				break;
				case 2:
					// The two texture settings pass med_limit, so their lowest level 0 is skipped
					// while cycling. Changing either one reloads the matching textures at once.
					if(CycleLimitOption(ref opt_gfx_tex, UnityManager.TEX_MIN, UnityManager.TEX_MAX, true)){
						UnityManager.ITEXTURE = opt_gfx_tex;
						ReloadTextures();
						audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SELECT,0.9f,0.1f,false);
					}
				break;
				case 3:
					if(CycleLimitOption(ref opt_gfx_texui, UnityManager.TEXUI_MIN, UnityManager.TEXUI_MAX, true)){
						UnityManager.ITEXTUREUI = opt_gfx_texui;
						ReloadUITextures();
						audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SELECT,0.9f,0.1f,false);
					}
				break;
				case 4:
					ui_manager.DestroyType(UIElementType.GRAPHICS_MENU);
					sub_state = 0;
					next_game_state = GameState.GS_SETTINGS;
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK,1f,0f,false);
				break;
				}
			}
		break;
		
		}
		
		MenuUpdate();
	}

	public void GraphicsPCUpdate(){
		
		MouseSelectUpdate();
		
		Vector2 pos = SCREEN_CENTER;
		
		state_timer += FRAMETIME_ACTUAL;
		switch(sub_state){
		
		case 0:
			// A snapshot of the resolution settings is taken on entry. Option 5 restores this
			// snapshot, so changes that were never applied are dropped when leaving that way.
			old_custom = opt_gfx_res_custom;
			old_idx = Math.Max(0, opt_gfx_res_idx); // Can only apply resolutions that are in range (Used for custom resolutions that aren't selectable)
			old_fs = opt_gfx_fullscreen;

			if(!(ui_manager.TypeExists(UIElementType.MAIN_BG))){
				ui_manager.CreateUIElement(pos,4000, UIElementType.MAIN_BG);
			}

			ui_manager.CreateUIElement(pos,5000, UIElementType.PC_GRAPHICS_MENU);
			
			NUM_MENU_OPTIONS = 7;
			
			sub_state = 1;
			menu_selection = MenuSelectDefault(0);
		break;
		
		case 1:
			ControllerMenu();
			
			if(controller.PushedSelect((NUM_MENU_OPTIONS - 2))){
				switch(menu_selection){
				case 0:
					opt_gfx_res_custom = !opt_gfx_res_custom;
					// Switching between custom and fixed resolution lists picks the index in the
					// new list closest to the current resolution. Custom resolutions also force
					// windowed mode.
					opt_gfx_res_idx = game_manager.ClosestResIndex(opt_gfx_res_custom);
					if(opt_gfx_res_custom){
						opt_gfx_fullscreen = false;
					}
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SELECT,0.9f,0.1f,false);
				break;
				case 1:
					if(opt_gfx_res_custom){
						// The index wraps by the size of the list in use: with 4 custom
						// resolutions, index 3 steps to 0.
						opt_gfx_res_idx = ((opt_gfx_res_idx + 1) % game_manager.CUSTOM_RES_NUM);
					}else{
						opt_gfx_res_idx = ((opt_gfx_res_idx + 1) % game_manager.FS_RES_NUM);
					}
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SELECT,0.9f,0.1f,false);
				break;
				case 2:
					if(!opt_gfx_res_custom){
						// Fullscreen cannot be toggled while a custom resolution is selected; the
						// cross sound plays instead.
						opt_gfx_fullscreen = !opt_gfx_fullscreen;
						audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SELECT,0.9f,0.1f,false);
					}else{
						audio.PlayCue((int)UnityCueID.ACB_CUE_CROSS,1f,0f,false);
					}
				break;
				case 3:
					opt_gfx_vsync = !opt_gfx_vsync;
					QualitySettings.vSyncCount = (opt_gfx_vsync) ? 1 : 0;
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SELECT,0.9f,0.1f,false);
				break;
				case 4:
					// After a successful apply the snapshot is updated to the applied values, so
					// option 5 afterwards keeps them instead of reverting.
					if(CanApplyRes()){
						if(opt_gfx_res_custom){
							game_manager.SetCustomResolution(opt_gfx_res_idx);
						}else{
							game_manager.SetFSResolution(opt_gfx_res_idx, opt_gfx_fullscreen);
						}
						gfx_applied = true;
						old_custom = opt_gfx_res_custom;
						old_idx = opt_gfx_res_idx;
						old_fs = opt_gfx_fullscreen;
						audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK,1f,0f,false);
					}else{
						audio.PlayCue((int)UnityCueID.ACB_CUE_CROSS,1f,0f,false);
					}
				break;
                case 6:
					ui_manager.DestroyType(UIElementType.PC_GRAPHICS_MENU);
					sub_state = 0;
					next_game_state = GameState.GS_ADVANCED;
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK,1f,0f,false);
					// The pixelate effect is set again from the saved options before moving on,
					// here and on the revert path.
					game_manager.camera_script.SetPixelate(opt_gfx_pixel, opt_classic);
				break;
				case 5:
					opt_gfx_res_custom = old_custom;
					opt_gfx_res_idx = old_idx;
					opt_gfx_fullscreen = old_fs;
					game_manager.camera_script.SetPixelate(opt_gfx_pixel, opt_classic);
					// On the first visit this screen can only be left after an apply has
					// succeeded; until then option 5 only plays the cross sound. Once left,
					// gfx_first_time is cleared and the player goes to the main menu rather than
					// the options screen.
					if(gfx_first_time){
						if(gfx_applied){
							gfx_first_time = false;
							ui_manager.DestroyType(UIElementType.PC_GRAPHICS_MENU);
							sub_state = 0;
							next_game_state = GameState.GS_MAIN_MENU;
							audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK,1f,0f,false);
						}else{
							audio.PlayCue((int)UnityCueID.ACB_CUE_CROSS,1f,0f,false);
						}
					}else{
						ui_manager.DestroyType(UIElementType.PC_GRAPHICS_MENU);
						sub_state = 0;
						next_game_state = GameState.GS_OPTIONS;
						audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK,1f,0f,false);
					}
				break;
				}
			}
		break;
		
		}
		
		MenuUpdate();
	}

	/// <summary>
	/// Custom and fullscreen modes are always accepted. In fixed-list windowed mode the last entry
	/// of the list is refused: with FS_RES_NUM 5, index 4 returns false.
	/// </summary>
	public bool CanApplyRes(){
		if(opt_gfx_res_custom){
			return true;
		}
		if(opt_gfx_fullscreen){
			return true;
		}
		if(opt_gfx_res_idx == game_manager.FS_RES_NUM - 1){
			return false;
		}
		return true;
	}

	public void GraphicsAdvancedUpdate(){
		
		MouseSelectUpdate();
		
		Vector2 pos = SCREEN_CENTER;
		
		state_timer += FRAMETIME_ACTUAL;
		switch(sub_state){
		
		case 0:
			ui_manager.CreateUIElement(pos,5000, UIElementType.PC_ADVANCED_MENU);
			
			NUM_MENU_OPTIONS = 6;
			
			sub_state = 1;
			menu_selection = MenuSelectDefault(0);
		break;
		
		case 1:
			ControllerMenu();
			
			if(controller.PushedSelect((NUM_MENU_OPTIONS - 1))){
				switch(menu_selection){
				case 0:
					if(CycleLimitOption(ref opt_gfx_particles, UnityManager.PARTICLE_MIN, UnityManager.PARTICLE_MAX)){
						UnityManager.IPARTICLE = opt_gfx_particles;
						audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SELECT,0.9f,0.1f,false);
					}
				break;
                case 1:
					// Pixelation cycles 0, 1, 2 and back to 0, because med_limit is false here and
					// 0 stays in the range.
					if(CycleLimitOption(ref opt_gfx_pixel, 0, 2, false)){
						game_manager.camera_script.SetPixelate(opt_gfx_pixel, opt_classic);
						audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SELECT,0.9f,0.1f,false);
					}
				break;
				case 2:
					// Bloom, contrast and blur are plain toggles. Each flips its option and then
					// calls the matching Enable or Disable on the camera script so the effect
					// matches the flag.
					opt_gfx_bloom = !opt_gfx_bloom;
					if(opt_gfx_bloom){
						game_manager.camera_script.EnableBloom();
					}else{
						game_manager.camera_script.DisableBloom();
					}
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SELECT,0.9f,0.1f,false);
                break;
                case 3:
					opt_gfx_contrast = !opt_gfx_contrast;
					if(opt_gfx_contrast){
						game_manager.camera_script.EnableContrast();
					}else{
						game_manager.camera_script.DisableContrast();
					}
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SELECT,0.9f,0.1f,false);
                break;
                case 4:
					opt_gfx_blur = !opt_gfx_blur;
					if(opt_gfx_blur){
						game_manager.camera_script.EnableBlur();
					}else{
						game_manager.camera_script.DisableBlur();
					}
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SELECT,0.9f,0.1f,false);
                break;
				case 5:
					ui_manager.DestroyType(UIElementType.PC_ADVANCED_MENU);
					sub_state = 0;
					next_game_state = GameState.GS_GRAPHICS;
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK,1f,0f,false);
				break;
				}
			}
		break;
		
		}
		
		MenuUpdate();
	}

	public void ReloadTextures(){
		// The flag is set before the base textures are reset, so the level is marked for a full
		// reload as well as the immediate swap.
		level_full_reload = true;
		game_manager.SetTexturesBase();// Reload all textures currently being used (without closing rooms)
	}

	public void ReloadUITextures(){
		game_manager.SetTexturesUI();
	}

	public string VisualStyle(){
		if(opt_classic){
			return LS("STYLE_CLASSIC");
		}else{
			return LS("STYLE_MODERN");
		}
	}

	/// <summary>
	/// A language is only detected when opt_language is still -1. The Steam game language string is
	/// mapped to an index, with "brazilian" and "portuguese" both giving 4 and any unknown string
	/// giving 0. Without a Steam interface it falls back to 0. The language file and title texture
	/// are loaded in every case.
	/// </summary>
	public void GetDefaultLanguage(){
		if(opt_language == -1){
			if(Steamworks.SteamInterface != null){
				string lang = Steamworks.SteamInterface.Apps.GetCurrentGameLanguage();
				Debug.Log("Steam language = " + lang);
				switch(lang){
				default:
					opt_language = 0;
				break;
				case "spanish":
					opt_language = 1;
				break;
				case "french":
					opt_language = 2;
				break;
				case "italian":
					opt_language = 3;
				break;
				case "brazilian":
				case "portuguese":
					opt_language = 4;
				break;
				}
			}else{
				Debug.Log("Couldn't get language from Steam");
				opt_language = 0;
			}
		}else{
			Debug.Log("Language already set to " + LanguageName(-1));
		}

		localizer.LoadLanguage(LanguageFile(-1));
		LoadLanguageTexture(-1);
	}

	/// <summary>
	/// Passing -1 means "use opt_language". The default branch catches 0 and any out-of-range
	/// value, so 11 or -2 both give English.
	/// </summary>
	public string LanguageName(int language = -1){
		if(language == -1){
			language = opt_language;
		}
		switch(language){
		default:
			return "LANG_ENGLISH";
		case 1:
			return "LANG_SPANISH_LA";
		case 2:
			return "LANG_FRENCH";
		case 3:
			return "LANG_ITALIAN";
		case 4:
			return "LANG_PORTUGUESE";
		case 5:
			return "LANG_TURKISH";
		case 6:
			return "LANG_RUSSIAN";
		case 7:
			return "LANG_ARABIC";
		case 8:
			return "LANG_CHINESE";
		case 9:
			return "LANG_JAPANESE";
		case 10:
			return "LANG_KOREAN";
		}
	}
	/// <summary>
	/// Uses the same index mapping as LanguageName, with default covering 0 and out-of-range
	/// values. The returned string is the file name handed to localizer.LoadLanguage.
	/// </summary>
	public string LanguageFile(int language = -1){
		if(language == -1){
			language = opt_language;
		}
		switch(language){
		default:
			return "english";
		case 1:
			return "spanish";
		case 2:
			return "french";
		case 3:
			return "italian";
		case 4:
			return "portuguese";
		case 5:
			return "turkish";
		case 6:
			return "russian";
		case 7:
			return "arabic";
		case 8:
			return "chinese";
		case 9:
			return "japanese";
		case 10:
			return "korean";
		}
	}
	public void LoadLanguageTexture(int language = -1){
		if(language == -1){
			language = opt_language;
		}

		// The title position is reset before the switch, so a previous Chinese selection does not
		// leave y at 474 for another language.
		title_tex.x = 703f;
		title_tex.y = 495f;

		string str;
		switch(language){
		default:
			str = "title_english";
		break;
		case 1:
			str = "title_spanish";
		break;
		case 2:
			str = "title_french";
		break;
		case 3:
			str = "title_italian";
		break;
		case 4:
			str = "title_portuguese";
		break;
		case 5:
			str = "title_turkish";
		break;
		case 6:
			str = "title_russian";
		break;
		case 7:
			str = "title_arabic";
		break;
		case 8:
			str = "title_chinese";
			title_tex.y = 474f;
		break;
		case 9:
			str = "title_japanese";
		break;
		case 10:
			str = "title_korean";
		break;
		}

		// The chosen title texture name is applied to the texture addressed by
		// url[qid_stripes_mesh].
		game_manager.SetTextureByName(url[qid_stripes_mesh],null,null,str,true);
	}

	public void SettingsUpdate(){

		MouseSelectUpdate();

		Vector2 pos = SCREEN_CENTER;

		state_timer += FRAMETIME_ACTUAL;
		switch(sub_state){
		
		case 0:
			ui_manager.CreateUIElement(pos,5000, UIElementType.SETTINGS_MENU);

			NUM_MENU_OPTIONS = 7;

			sub_state = 1;
			menu_selection = MenuSelectDefault(0);
		break;
		
		case 1:
			ControllerMenu();

			if(controller.PushedSelect(6)){
				switch(menu_selection){
				case 0:
					// Volume levels cycle 0 to 4: level 4 wraps to 0, and the matching Update
					// method pushes the new value to the audio system at once.
					opt_volume_sfx = (opt_volume_sfx + 1) % 5;
					UpdateVolumeSFX();
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SELECT,0.9f,0.1f,false);
				break;
				case 1:
					opt_volume_music = (opt_volume_music + 1) % 5;
					UpdateVolumeMusic();
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SELECT,0.9f,0.1f,false);
				break;
				case 2:
					// The language cycles through NUM_LANGUAGES entries. The strings and title
					// texture are reloaded immediately, so the menu text changes as soon as the
					// option is clicked.
					opt_language = (opt_language + 1) % NUM_LANGUAGES;
					localizer.LoadLanguage(LanguageFile(-1));
					LoadLanguageTexture(-1);
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SELECT,0.9f,0.1f,false);
				break;
				case 3:
					// Option 3 only plays the click sound and changes no setting.
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SELECT,0.9f,0.1f,false);
				break;
				case 4:
					ui_manager.DestroyType(UIElementType.SETTINGS_MENU);
					sub_state = 0;
					next_game_state = GameState.GS_CONTROLS;
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK,1f,0f,false);
				break;
				case 5:
					ui_manager.DestroyType(UIElementType.SETTINGS_MENU);
					sub_state = 0;
					next_game_state = GameState.GS_GRAPHICS;
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK,1f,0f,false);
				break;
				case 6:
					ui_manager.DestroyType(UIElementType.SETTINGS_MENU);
					sub_state = 0;
					next_game_state = GameState.GS_OPTIONS;
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK,1f,0f,false);
				break;
				}
			}
		break;
		
		}
		
		MenuUpdate();
	}

	public void SettingsPCUpdate(){
		
		MouseSelectUpdate();
		
		Vector2 pos = SCREEN_CENTER;
		
		state_timer += FRAMETIME_ACTUAL;
		switch(sub_state){
		
		case 0:
			ui_manager.CreateUIElement(pos,5000, UIElementType.PC_SETTINGS_MENU);
			
			NUM_MENU_OPTIONS = 5;
			
			sub_state = 1;
			menu_selection = MenuSelectDefault(0);
		break;
		
		case 1:
			ControllerMenu();

			if(controller.PushedSelect(NUM_MENU_OPTIONS - 1)){
				switch(menu_selection){
				case 0:
					// Toggling the visual style reloads the character data and switches the
					// fullscreen effects to match the new opt_classic value.
					opt_classic = !opt_classic;
					game_manager.LoadGirlsLow(true);
					EnableFullscreenEffects(opt_classic);
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SELECT,0.9f,0.1f,false);
				break;
				case 1:
					opt_volume_sfx = (opt_volume_sfx + 1) % 5;
					UpdateVolumeSFX();
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SELECT,0.9f,0.1f,false);
				break;
				case 2:
					opt_volume_music = (opt_volume_music + 1) % 5;
					UpdateVolumeMusic();
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SELECT,0.9f,0.1f,false);
				break;
				case 3:
					opt_language = (opt_language + 1) % NUM_LANGUAGES;
					localizer.LoadLanguage(LanguageFile(-1));
					LoadLanguageTexture(-1);
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SELECT,0.9f,0.1f,false);
				break;
				case 4:
					ui_manager.DestroyType(UIElementType.PC_SETTINGS_MENU);
					sub_state = 0;
					next_game_state = GameState.GS_OPTIONS;
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK,1f,0f,false);
				break;
				}
			}
		break;
		
		}
		
		MenuUpdate();
	}

	/// <summary>
	/// Maps a stick size index to a localisation key. -1 means use opt_vc_size, and the default
	/// branch covers 0 and any out-of-range value.
	/// </summary>
	public string StickSizeName(int size = -1){
		if(size == -1){
			size = opt_vc_size;
		}
		switch(size){
		default:
			return "MENU_LOW";
		case 1:
			return "MENU_MEDIUM";
		case 2:
			return "MENU_HIGH";
		}
	}

	public void ControlsUpdate(){

		MouseSelectUpdate();

		Vector2 pos = SCREEN_CENTER;

		state_timer += FRAMETIME_ACTUAL;
		switch(sub_state){
		
		case 0:
			ui_manager.CreateUIElement(pos,5000, UIElementType.CONTROLS_MENU);

			NUM_MENU_OPTIONS = 5;

			sub_state = 1;
			menu_selection = MenuSelectDefault(0);
		break;
		
		case 1:
			ControllerMenu();

			if(controller.PushedSelect(4)){
				switch(menu_selection){
				case 0:
					// The stick size wraps modulo 3, which matches the three names returned by
					// StickSizeName.
					opt_vc_size = (opt_vc_size + 1) % 3;
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SELECT,0.9f,0.1f,false);
				break;
				case 1:
					opt_vc_flip = !opt_vc_flip;
					// The flip flag and the controller's button layout are changed together, so
					// they stay in step.
					controller.FlipTouchButtons();
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SELECT,0.9f,0.1f,false);
				break;
				case 2:
					opt_allow_gamepad = !opt_allow_gamepad;
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SELECT,0.9f,0.1f,false);
				break;
				case 3:
					ui_manager.DestroyType(UIElementType.CONTROLS_MENU);
					sub_state = 0;
					next_game_state = GameState.GS_ADJUSTMENT;
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK,1f,0f,false);
				break;
				case 4:
					ui_manager.DestroyType(UIElementType.CONTROLS_MENU);
					sub_state = 0;
					next_game_state = GameState.GS_SETTINGS;
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK,1f,0f,false);
				break;
				}
			}
		break;
		
		}
		
		MenuUpdate();
	}
}

}
