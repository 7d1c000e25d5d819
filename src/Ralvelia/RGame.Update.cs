/*
 * Polls mouse, touch and modifier keys, sets up physics and UI layout bounds, and runs the
 * per-frame state machine that drives the intro logos, menus, movies and the hand-off to gameplay.
 * Update copies next_game_state into game_state at the start of each frame, so a handler that sets
 * next_game_state only takes effect on the following Update, and second_frame marks that first
 * frame. The menu handlers share one pattern: sub_state 0 builds a UI element and sets
 * menu_selection and NUM_MENU_OPTIONS, sub_state 1 reacts to selection, and higher sub_states wait
 * on state_timer before switching state with sub_state reset to 0. Every handler shown ends by
 * updating ui_manager and the background, and the movie and slot handlers share cur_slot,
 * movie_num and the return_game_state routing.
 */
using UnityEngine;

using FarseerPhysics.Common; 
using FarseerPhysics.Dynamics;
using FarseerPhysics.Collision.Shapes;
using Microsoft.Xna.Framework;


namespace Ralvelia{
	public partial class RGame
	{
		// CONTROLS 

		public void UpdateInput() 
		{
            // In mouse mode, mouse_frames counts consecutive frames with button 0 held and drops
            // to 0 on release, so its value is how long the current press has lasted.
            if (use_touch == false)
            {
                // mouse_up is cleared on every frame and set only on the frame after a hold ends,
                // so it is true for exactly one frame per click.
                mouse_up = false;
                if (Input.GetMouseButton(0))
                {
                    mouse_frames++;
                }
                else
                {
                    if (mouse_frames > 0)
                    {
                        mouse_up = true;
                    }
                    mouse_frames = 0;
                }
                // imprecise vector, but we figure out the pixel later.   
                if (game_manager.box.Raycast(game_manager.camera_script.overlay_camera.ScreenPointToRay(Input.mousePosition), out raycast_hit, Mathf.Infinity))
                {
                    // On a hit, x is kept and y is negated. On a miss, mouse_position_ui keeps
                    // last frame's value rather than being reset.
                    mouse_position_ui.x = raycast_hit.point.x;
                    mouse_position_ui.y = -raycast_hit.point.y;
                }

                // The same ray test is repeated through the level camera, giving a second position
                // in level space from the same screen point.
                if (game_manager.box.Raycast(game_manager.camera_script.the_camera.ScreenPointToRay(Input.mousePosition), out raycast_hit, Mathf.Infinity))
                {
                    mouse_position_level.x = raycast_hit.point.x;
                    mouse_position_level.y = -raycast_hit.point.y;
                }
            }
            else
            {                
                // Touch mode follows only the first touch. touch_up is a one-frame release pulse,
                // like mouse_up.
                touch_up = false;

                if (Input.touchCount > 0)
                {
                    // touch_frames counts every frame with at least one finger down, whichever
                    // finger index 0 happens to be.
                    touch_pos = Input.GetTouch(0).position;
                    touch_frames++;
                }
                else
                {
                    if (touch_frames > 0)
                    {
                        // touch_frames_old keeps the length of the press that just ended; for
                        // example, a tap held for 5 frames leaves 5 there until the next release.
                        touch_up = true;
                        touch_frames_old = touch_frames;
                    }
                    touch_frames = 0;
                    // touch_pos is zeroed while no finger is down.
                    touch_pos = Vector2.zero;
                }

                // Positions are only refreshed while touching, so after a lift both positions keep
                // the last touched point instead of a ray through the zeroed touch_pos.
                if (touch_frames > 0)
                {
                    // imprecise vector, but we figure out the pixel later.   
                    if (game_manager.box.Raycast(game_manager.camera_script.overlay_camera.ScreenPointToRay(touch_pos), out raycast_hit, Mathf.Infinity))
                    {
                        mouse_position_ui.x = raycast_hit.point.x;
                        mouse_position_ui.y = -raycast_hit.point.y;
                    }

                    if (game_manager.box.Raycast(game_manager.camera_script.the_camera.ScreenPointToRay(touch_pos), out raycast_hit, Mathf.Infinity))
                    {
                        mouse_position_level.x = raycast_hit.point.x;
                        mouse_position_level.y = -raycast_hit.point.y;
                    }
                }
            }

            // Editor-only shortcut: Shift+A grants achievements 0 and 1.
            if (Application.isEditor && Input.GetKeyDown(KeyCode.A) && PressingShift())
            {
                NewAchievement(0);
                NewAchievement(1);
            }
        }

        /// <summary>
        /// True on every frame of a hold from either source, including the first.
        /// </summary>
        public bool InputPressing()
        {
            if (touch_frames > 0 || mouse_frames > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True only on the frame a press begins, when a counter equals 1. On the second held frame
        /// it is 2 and this returns false.
        /// </summary>
        public bool InputPressed()
        {
            if (touch_frames == 1 || mouse_frames == 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A release from mouse or touch always completes. Otherwise a back input (menu_back 1 or
        /// 2) completes only if the caller passed back_selection of 0 or more and this is not the
        /// first frame of a state. In that case menu_selection is overwritten so the caller's
        /// switch runs that entry; for example, InputPressComplete(3) with back pushed sets
        /// menu_selection to 3 and returns true.
        /// </summary>
        public bool InputPressComplete(int back_selection=-1)
        {            
            if (touch_up || mouse_up)
            {
                return true;
            }

            if (controller.menu_back == 1 || controller.menu_back == 2)
            {
                if (back_selection > -1 && second_frame == false)
                {
                    menu_selection = back_selection;
                    return true;
                }
            }
            return false;
        }

        public bool PressingShift()
        {
            if (Input.GetKey(KeyCode.RightShift) || Input.GetKey(KeyCode.LeftShift))
                return true;
            else
                return false;
        }

        public bool PressingControl()
        {
            if (Input.GetKey(KeyCode.RightControl) || Input.GetKey(KeyCode.LeftControl))
                return true;
            else
                return false;
        }

        public bool PressingAlt()
        {
            if (Input.GetKey(KeyCode.RightAlt) || Input.GetKey(KeyCode.LeftAlt))
                return true;
            else
                return false;
        }

        public bool PressingSpace()
        {
            if (Input.GetKey(KeyCode.Space))
                return true;
            else
                return false;
        }

        /// <summary>
        /// True only when none of Shift, Alt, Control or Space is held, on either side.
        /// </summary>
        public bool PressingNothing()
        {
            if (!PressingShift() && !PressingAlt() && !PressingControl() && !PressingSpace())
                return true;
            else
                return false;
        }

		// Initialization  		
		public void Initialize() 
		{
			// Both states are set equal, so the first Update sees no change: second_frame stays
			// false and KillAllVoices is not called.
			game_state = next_game_state = GameState.GS_INIT0;
            state_timer = 0;
            sub_state = 0;

            InitAdditionalDrawing();

            // The physics world's gravity vector is (0, 8), pointing along positive y.
            phys_world = new World(new Microsoft.Xna.Framework.FVector2(0, 8));

            screen_transition_fade = 1.06f;

            // Controller touch setup runs before the platform buffers are assigned.
            controller.InitTouch();
            PlatformDifferences();
        }

        public void PlatformDifferences()
        {
            // Touch and select buffers get fixed values here, whatever the platform.
            UI_TOUCH_BUFFER = 0;
            UI_SELECT_BUFFER = 5;
        }

        public void InitAdditionalDrawing()
        {
            InitUISizes();            
        }

        public void InitUISizes()
        {
            float ui_ratio = UnityCamera.ui_ratio; // Platform differences 
            
            // The UI bounds are symmetric around zero: top is -320 scaled by ui_ratio, and left is
            // top times UnityManager.ratio. With ui_ratio 1 and ratio 1.5, this gives top -320,
            // left -480, right 480, bottom 320, width 960 and height 640.
            UI_TOP = -320*ui_ratio;

            UI_LEFT = UI_TOP * UnityManager.ratio;
            UI_RIGHT = -UI_LEFT;
            UI_BOTTOM = -UI_TOP;
            UI_WIDTH = UI_RIGHT - UI_LEFT;
            UI_HEIGHT = UI_BOTTOM - UI_TOP;

            // The background and foreground bounds divide the UI edges by each layer's scale. Only
            // the left edges are pushed out by one more GRID_SZ.
            BG_LEFT = UI_LEFT/BG_SCL - GRID_SZ;
            BG_RIGHT = UI_RIGHT/BG_SCL;
            FG_LEFT = UI_LEFT/FG_SCL - GRID_SZ;
            FG_RIGHT = UI_RIGHT/FG_SCL;

            // SCR_W is half the UI width plus 40, and the slide distance is twice that. With width
            // 960, SCR_W is 520 and SCR_SLIDE is 1040.
            UIElement.SCR_H = 480;
            UIElement.SCR_W = UI_WIDTH * 0.5f + 40;
            UIElement.SCR_SLIDE = UIElement.SCR_W*2;

            // Popup rows sit 52 above the bottom edge, then step up by 96 each. With bottom 320,
            // they land at 268, 172 and 76.
            POPUP_Y1 = UI_BOTTOM - 52;
            POPUP_Y2 = POPUP_Y1 - 96;
            POPUP_Y3 = POPUP_Y2 - 96;

            // The camera and movie lines are initialised only after every bound above is assigned.
            game_camera.InitializeCamera(SCREEN_CENTER);

            InitMovieLines();
        }

        // Handles all of our game logic. // Main things that need to happen in the game, not many.  
        public void Update()
		{
            // select_up is cleared before controller.Update runs, so it only stays true if the
            // controller sets it again this frame.
            controller.select_up = false;
            // This must be computed before game_state is overwritten below; after that assignment
            // the two are equal and the change could no longer be detected.
            second_frame = game_state != next_game_state; // true on the first frame of a new state

            if (game_state != next_game_state)
            {
                audio.KillAllVoices(); // No lingering audio when changing game states.    
            }

			game_state = next_game_state;
            // Logic advances by the fixed FRAMETIME_IDEAL step rather than Time.deltaTime, so
            // every timer here moves the same amount per frame. Real frame time is only compared
            // against FRAMETIME_TOO_SLOW to flag slow frames.
            FRAMETIME_ACTUAL = FRAMETIME_IDEAL;

            // In 30 fps mode, the drawing step is twice the logic step.
            FRAMETIME_DRAW = UnityManager.fps30 ? FRAMETIME_ACTUAL * 2 : FRAMETIME_ACTUAL;
            slow_frametime = Time.deltaTime > FRAMETIME_TOO_SLOW;

            FRAMETIME_RATIO = FRAMETIME_ACTUAL/FRAMETIME_IDEAL;
         

            audio.AdjustMusicFilter(death_filter);

            // The pause fade eases 5% per frame toward 0.3 while paused and toward 1 otherwise.
            // For example, from 1.0 the first paused frame gives 0.95 + 0.015 = 0.965. The fade is
            // applied per frame, not scaled by time.
            if (paused) 
				music_pause_fade = music_pause_fade * 0.95f + 0.05f*0.3f;
			else
				music_pause_fade = music_pause_fade * 0.95f + 0.05f;
			// Final music volume is the pause fade multiplied by music_fade_amt.
			audio.AdjustMusicVolume(music_pause_fade*music_fade_amt); 
			
			// Controls are read before the state switch, so every handler sees this frame's input.
			controller.Update(); // Read the controls for the game/menu. 

			// The cursor is locked whenever menus are not using the mouse.
			Screen.lockCursor = !menu_use_mouse; // For fun :) unity only. 

            // achieve_timer counts down by the fixed step and is clamped at 0.
            achieve_timer = Mathf.Max(0, achieve_timer - FRAMETIME_ACTUAL);
			
            // Menu and Timing For Initial Strings
            switch (game_state)
            {
                // The first logo state either plays the intro movie or, without cn_movie, just
                // counts draw_rg down from its current value.
                case GameState.GS_INIT0: // Logo State
                    if (cn_movie == false)
                        draw_rg -= FRAMETIME_ACTUAL;

                    ///////////////////////////////////// INTRO LOGIC ////////////////////////////////////////////////

                    if (intro_played == false) // First cycle
                    {
                        // On the first pass only, playback starts: the movie with its own audio
                        // clip at volume 0.5, or cue 14 when there is no movie.
                        intro_played = true;

                        if (cn_movie)
                        {
                            intro_movie.Play();
                            audio.PlayRawClip(intro_movie.audioClip, 0.5f);
                        }
                        else
                        {
                            // Just play the bubble pop
                            audio.PlayCue(14, 0.7f, 0f, false);
                        }
                    }
                    else
                    {
                        // Logic for interrupting the intro. 
                        if (intro_done == false && controller.PushedSelect())
                        {
                            // Pressing select before the intro ends pauses any movie and leaves
                            // 0.5 of countdown for the fade.
                            if (cn_movie)
                                intro_movie.Pause();
                            draw_rg = 0.5f; // Fade off early.
                            intro_done = true; // Okay to do the fade.    
                        }

                        // A movie that stops playing by itself gets the same 0.5 fade as a skip.
                        if (intro_done == false && cn_movie && intro_movie.isPlaying == false)
                        {
                            intro_movie.Pause();
                            draw_rg = 0.5f;
                            intro_done = true;
                        }

                        // With cn_movie set, draw_rg only decreases after intro_done, so the
                        // movie's length decides how long this state lasts.
                        if (intro_done)
                            draw_rg -= FRAMETIME_ACTUAL;

                        // When the countdown finishes, draw_rg is reloaded with 3.5 for the
                        // GS_INIT countdown, and the default language is chosen before the menus
                        // appear.
                        if (draw_rg <= 0)
                        {
                            Debug.Log("DONE WITH CN LOGO");
                            SetCameraBGColor(C_ui_bg3, 0.05f);
                            game_manager.SetGradientBarRG();
                            next_game_state = GameState.GS_INIT;
                            draw_rg = 3.5f;
                            GetDefaultLanguage();
                        }
                    }
                    break;






                /////////////////////////////////// END CN ////////////////////////////////////////////////////////////////////////////////







                case GameState.GS_INIT: // Logo State
                    // GS_INIT counts draw_rg down from 3.5 in fixed steps. Select drops it
                    // straight to 0.
                    SetCameraBGColor(C_ui_bg3, 0.05f);
                    draw_rg -= FRAMETIME_ACTUAL;
                    if (controller.PushedSelect())
                        draw_rg = 0;

                    if (draw_rg <= 0)
                    {
                        Debug.Log("DONE WITH RG LOGO");

                        SetCameraBGColor(C_ui_bg3, 1.0f);
                        game_manager.SetGradientBar();

                        draw_rg = 0;

                        EnableFullscreenEffects(opt_classic);

                        // A negative opt_gfx_res_idx marks a first run. The current screen width
                        // is recorded, the closest resolution index to opt_gfx_res_custom is
                        // picked, and the graphics screen is shown before the main menu.
                        if (opt_gfx_res_idx < 0)
                        {
                            gfx_first_time = true;
                            game_manager.last_width = Screen.width;
                            opt_gfx_res_idx = game_manager.ClosestResIndex(opt_gfx_res_custom);
                            next_game_state = GameState.GS_GRAPHICS;
                            sub_state = 0;
                        }
                        else
                        {
                            next_game_state = GameState.GS_MAIN_MENU;
                        }                        
                    }                    
                    break;

                // Every remaining state hands its frame to its own update method.
                case GameState.GS_MAIN_MENU:                    
                    MainMenuUpdate();            
                    break;

                case GameState.GS_DIFF_SELECT:                    
                    DiffSelectUpdate();
                    break;

                case GameState.GS_QUEST_SELECT:
                    QuestSelectUpdate();
                    break;

                case GameState.GS_SAVE_SLOTS:    
                   SaveSlotsUpdate();                    
                    break;

                case GameState.GS_LOAD_SLOTS:    
                   LoadSlotsUpdate();
                    break;

                case GameState.GS_SLOT_CONFLICT:
                    SlotConflictUpdate();
                    break;
                    
                case GameState.GS_HELP:                
				    HelpUpdate();
                    break;
 
                case GameState.GS_OPTIONS:                
				    OptionsPCUpdate();
                    break;

                case GameState.GS_SETTINGS:
                    SettingsPCUpdate();
                    break;

                case GameState.GS_GRAPHICS:
                    GraphicsPCUpdate();
                    break;

                case GameState.GS_ADVANCED:
                    GraphicsAdvancedUpdate();
                    break;

                case GameState.GS_ACHIEVEMENTS:
                    AchievementsUpdate();
                    break;


                case GameState.GS_CONTROLS:
                    ControlsPCUpdate();
                    break;

                case GameState.GS_ADJUSTMENT:
                    AdjustmentUpdate();
                    break;

                case GameState.GS_CREDITS:
                    CreditsUpdate();
                    break;

                case GameState.GS_QUIT_CONFIRM:
                    QuitConfirmUpdate();
                    break;

                case GameState.GS_GAMEPLAY:
				    GameplayUpdate(); // The important part is now here.
				    break;

                case GameState.GS_MOVIE:
                    MovieUpdate(); // The important part is now here.
                    break;

            }                    

		// Editor-only: F2 saves a screenshot at three times resolution under SCREENSHOTS, named by
		// the time since the level loaded.
		if (Application.isEditor && Input.GetKeyDown(KeyCode.F2))
                UnityEngine.Application.CaptureScreenshot("SCREENSHOTS/PPG_"+Time.timeSinceLevelLoad.ToString()+".PNG", 3); 

		// Editor-only: F3 deletes the save.
		if (Application.isEditor && Input.GetKeyDown(KeyCode.F3))
				DeleteSave();

            // Menu Items Not to Draw
            mouse_menu_selection = -1;


            // Outside the editor, F1 captures a screenshot at twice resolution.
            if (Application.isEditor == false && Input.GetKeyDown(KeyCode.F1))
            {
                Application.CaptureScreenshot("PPG_SS_" + Time.timeSinceLevelLoad.ToString() + ".PNG", 2);
            }


            // Holding Backspace for 120 consecutive Update calls (2 seconds at 60 calls per
            // second) turns off all fullscreen effects and plays the cross cue. The counter then
            // restarts, so a longer hold repeats every 120 frames, and releasing the key resets
            // it.
            if (Input.GetKey(KeyCode.Backspace))
            {
                disable_count++;
                if (disable_count >= 120)
                {
                    Debug.Log("Disable FS Effects");
                    audio.PlayCue((int)UnityCueID.ACB_CUE_CROSS, 0.8f, -0.3f, false);
                    DisableAllFSEffects();
                    disable_count = 0;
                }
            }
            else
            {
                disable_count = 0;
            }
		}

        /// <summary>
        /// Makes menu_selection follow the hovered item in mouse mode, and returns true only when
        /// that changes the selection to a valid entry. Update resets mouse_menu_selection to -1
        /// after the state switch, so it only has a value here if something set it since then.
        /// </summary>
        public bool MouseSelectUpdate()
        {
            if (menu_use_mouse)
            {
                // The first frame of a new state is ignored, so the press that caused the switch
                // cannot also move the selection in the new menu.
                if (second_frame)
                    return false;

                // controller.touch_frames_any of -1 disables the check while touch is in use. A
                // desktop mouse (use_touch false) always passes.
                if (controller.touch_frames_any > -1 || controller.use_touch == false)
                {
                    if (mouse_menu_selection != -1)
                    {
                        int menu_selection_old = menu_selection;

                            // The mouse, or a touch in its first three frames (1 to 3), takes the
                            // hovered item. A longer touch that slides onto a different item
                            // clears the selection to -1 instead of switching. For example,
                            // landing on item 2 and dragging to item 3 on frame 10 leaves no
                            // selection.
                            if (controller.touch_frames_any > 0 && controller.touch_frames_any < 4 || controller.use_touch==false)
                                menu_selection = mouse_menu_selection;
                            else if (menu_selection != mouse_menu_selection)
                                menu_selection = -1;

                        // The switch cue and the true result only happen on an actual change to an
                        // entry of 0 or higher.
                        if (menu_selection_old != menu_selection && menu_selection > -1)
                        {
                            audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SWITCH, 1.0f, 0.0f, false);
                            return true; // Change event has occurred with the mouse!
                        }
                    }                    
                    else
                    {
                        // Hovering over nothing clears the selection.
                        menu_selection = -1; 
                    }
                }
            }

            return false;
        }

        public void PlayMusicMenu()
        {
            PlayMusicTrack(6);
        }

        public void PlayMusicOptions()
        {
            PlayMusicTrack(7);
        }

        public void PlayMusicGameplay()
        {
            // Gameplay music is track 0 shifted by the current world's offset.
            PlayMusicTrack(0 + WorldMusicOffset());
        }

        public void PlayMusicBoss()
        {
            PlayMusicTrack(4);
        }

        public void PlayMusicBossFinal()
        {
            PlayMusicTrack(5);
        }

        public void PlayMusicMovie()
        {
            // Movie 0 shares track 7 with the options screen, movies 1 to 3 share track 9, 4 uses
            // 10 and 5 uses 11. Any other movie_num starts no track.
            switch (movie_num)
            {
                case 0:
                    PlayMusicTrack(7);
                    break;

                case 1:
                    PlayMusicTrack(9);
                    break;

                case 2:
                    PlayMusicTrack(9);
                    break;

                case 3:
                    PlayMusicTrack(9);
                    break;

                case 4:
                    PlayMusicTrack(10);
                    break;

                case 5:
                    PlayMusicTrack(11);
                    break;
            }
        }

        /// <summary>
        /// Plays the scene-by-scene movie: sub_state 0 loads it, 1 runs scenes and the skip prompt,
        /// and 2 routes to the state saved in return_game_state and return_sub_state.
        /// </summary>
        public void MovieUpdate()
        {
            MouseSelectUpdate();


            state_timer += FRAMETIME_ACTUAL;

            switch (sub_state)
            {
                case 0: // Transition
                    // In quest2, the movie is skipped entirely and the handler goes straight to
                    // the ending branch.
                    if (quest2)
                    {
                        sub_state = 2;
                        state_timer = 0;
                    }
                    else
                    {
                        // High-detail assets are loaded for the movie and released again in the
                        // ending branch with LoadGirlsLow. state_timer starts at -1 rather than 0.
                        game_manager.LoadGirlsHigh();
                        LoadMovieNumber(movie_num);
                        SetScene(cur_scene);
                        PlayMusicMovie();

                        sub_state++;
                        state_timer = -1f;

                        draw_animatic = true;
                        skip_ready = false;
                    }
                    break;

                case 1:
                    // A scene ends when scene_timer reaches its show_time. The last scene moves on
                    // to sub_state 2 instead of advancing.
                    if (scene_timer >= scenes[cur_scene].show_time)
                    {
                        if (cur_scene < num_scenes - 1)
                        {
                            cur_scene++;
                            SetScene(cur_scene);
                        }
                        else
                        {
                            sub_state++;
                            state_timer = 0;
                        }
                    }

                    // fs_fade runs from 1 to 0 over fade_in, and from 0 to 1 over the last
                    // fade_out of show_time. Fade-in wins if both overlap. For example, with
                    // fade_in 1 and scene_timer 0.25, fs_fade is 0.75; with show_time 5, fade_out
                    // 1 and scene_timer 4.5, it is 0.5.
                    if (scenes[cur_scene].fade_in > 0f && scene_timer < scenes[cur_scene].fade_in)
                        fs_fade = Mathf.Min(1f, 1f - scene_timer / scenes[cur_scene].fade_in);
                    else if (scenes[cur_scene].fade_out > 0f && scene_timer > scenes[cur_scene].show_time - scenes[cur_scene].fade_out)
                    {
                        fs_fade = Mathf.Min(1.0f, (scene_timer - (scenes[cur_scene].show_time - scenes[cur_scene].fade_out)) / scenes[cur_scene].fade_out);
                    }
                    else
                        fs_fade = 0f;

                    UpdateMovie();

                    // Shortcuts
                    if (Application.isEditor)
                    {
                        // Editor shortcuts: R reloads the movie at cur_scene, F reloads at the
                        // scene index captured beforehand, and G jumps to the next scene or ends
                        // the movie.
                        if (Input.GetKeyDown(KeyCode.R))
                        {
                            LoadMovieNumber(movie_num);
                            SetScene(cur_scene);
                        }

                        if (Input.GetKeyDown(KeyCode.F))
                        {
                            int scene = cur_scene; // Save the current scene
                            LoadMovieNumber(movie_num);
                            SetScene(scene);
                        }

                        // Skip the whole thing
                        if (Input.GetKeyDown(KeyCode.G))
                        {
                            if (cur_scene < num_scenes - 1)
                            {
                                int scene = cur_scene + 1;
                                LoadMovieNumber(movie_num);
                                SetScene(scene);
                            }
                            else
                            {
                                sub_state++;
                                state_timer = 0;
                            }
                        }

                    }

                    // The first select press only shows the SKIP element, with entry 0 selected. A
                    // second press while it exists and entry 0 is selected ends the movie with a
                    // fade-out.
                    if (controller.PushedSelect())
                    {
                        if (ui_manager.TypeExists(UIElementType.SKIP))
                        {
                            switch (menu_selection)
                            {
                                case 0:
                                    sub_state++;
                                    state_timer = 0f;
                                    audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK, 1.0f, 0.0f, false);

                                    ui_manager.DestroyAll();
                                    fs_fade = 1;// Fade out instead of off
                                    break;
                            }
                        }
                        else
                        {
                            ui_manager.CreateUIElement(Vector2.zero, 5000, UIElementType.SKIP);
                            menu_selection = MenuSelectDefault(0);
                        }
                    }


                    break;
                case 2: // End
                    // Movie assets go back to low detail before routing back to the saved state.
                    game_manager.LoadGirlsLow(false);

                    // Route back to gameplay.
                    next_game_state = return_game_state;
                    sub_state = return_sub_state;
                    state_timer = 0;
                    draw_animatic = false;
                    game_camera.scale = 1.0f;

                    // Movie 5 returns to the main menu. Movie 4 loads room 95. Movies 1 to 3 first
                    // give boss messages 1, 5 and 2 respectively. Movie 0 builds a fresh world at
                    // room 0, and every other movie reloads the current slot's saved game.
                    if (movie_num != 5)
                    {
                        if (movie_num == 4)
                        {
                            room_num = 95;
                            ClearLevel();
                            LoadLevelShell(false);
                        }
                        else
                        {
                            // Give boss conclusion to player.
                            switch (movie_num)
                            {
                                case 1:
                                    GiveBossMessage(1);
                                    break;

                                case 2:
                                    GiveBossMessage(5);
                                    break;

                                case 3:
                                    GiveBossMessage(2);
                                    break;
                            }

                            room_prev = -1; // Fix for the bug that prevents player movement specifically after an animatic. 
                            // Movie 0 starts a new game: the world is reset, the level cleared,
                            // maps created and room 0's shell loaded without save data.
                            if (movie_num == 0) // Intro for new game
                            {
                                room_num = 0;
                                ResetWorld();
                                ClearLevel();
                                CreateMaps();
                                LoadLevelShell(false);
                            }
                            else
                            {
                                // Other movies restore the game from save_slots[cur_slot] and load
                                // the level shell with saved data.
                                ClearLevel();
                                save_slots[cur_slot].LoadFromSlotToCurrentGame();
                                LoadLevelShell(true);

                            }
                        }
                    }
                    else
                    {                        
                        next_game_state = GameState.GS_MAIN_MENU;
                        sub_state = 0;
                        state_timer = 0;

                        // Finishing movie 5 unlocks quest 2 and shows the unlock message, but only
                        // the first time.
                        if (q2_unlocked == false)
                        {
                            q2_unlocked = true;
                            Quest2Message(LS("QUEST2_UNLOCKED"), false);
                        }
                    }
                    break;
            }
            // The UI and background update every frame, whatever the sub_state.
            ui_manager.Update();

            BackgroundUpdate();
        }        

        /// <summary>
        /// Asks which slot set to use, and then opens the load or save slot screen.
        /// </summary>
        public void SlotConflictUpdate()
        {
            MouseSelectUpdate();

            Vector2 center = SCREEN_CENTER;
            state_timer += FRAMETIME_ACTUAL;

            switch (sub_state)
            {
                case 0: // Transition
                    ui_manager.CreateUIElement(center, 4500, UIElementType.CONFLICT_SLOT_SELECT);
                    sub_state = 1;
                    menu_selection = MenuSelectDefault();
                    // Two entries: 0 chooses local slots and 1 chooses cloud slots.
                    NUM_MENU_OPTIONS = 2;
                    break;

                case 1:
                    ControllerMenu();
                    if (controller.PushedSelect())
                    {
                        switch (menu_selection)
                        {
                            case 0:
                            case 1:
                                ui_manager.DestroyType(UIElementType.CONFLICT_SLOT_SELECT);
                                sub_state = 10;
                                state_timer = 0;
                                audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK, 1.0f, 0.0f, false);

                                if (menu_selection == 0)
                                {
                                    ChooseLocalSlots();
                                }
                                else
                                {
                                    ChooseCloudSlots();
                                }
                                break;
                        }
                    }
                    break;

                case 10: // Pick a game slot
                    if (state_timer > 0.5f)
                    {
                        // A negative diff_level routes to the load screen. Any chosen difficulty
                        // goes to the save slot screen for a new game.
                        if (diff_level < 0)
                            next_game_state = GameState.GS_LOAD_SLOTS;
                        else
                            next_game_state = GameState.GS_SAVE_SLOTS;
                        sub_state = 0;
                        state_timer = 0;
                    }
                    break;
            }

            ui_manager.Update();

            BackgroundUpdate();
        }

        /// <summary>
        /// Lets the player pick one of three difficulties or go back to quest selection.
        /// </summary>
        public void DiffSelectUpdate()
        {
            MouseSelectUpdate();

            Vector2 center = SCREEN_CENTER;
            state_timer += FRAMETIME_ACTUAL;

            switch (sub_state)
            {
                case 0: // Transition
                    ui_manager.CreateUIElement(center, 4500, UIElementType.DIFFICULTY_SELECT);
                    sub_state = 1;

                    // In quest2, diff_level is raised to at least DLevel.NORMAL before becoming
                    // the default selection, so the cursor does not start below NORMAL.
                    if (quest2)
                        diff_level = Mathf.Max(diff_level, (int)DLevel.NORMAL);

                    LoadDiffSettings();
                    menu_selection = MenuSelectDefault(diff_level); // We want to default to medium if a difficulty setting already exists.
                    NUM_MENU_OPTIONS = 4;                     
                    break;

                case 1:
                    ControllerMenu();
                    // The argument passed to PushedSelect equals the index of the Back entry in
                    // each menu here: 3 in this menu, 1 on the overwrite prompt and
                    // NUM_MENU_OPTIONS - 1 on quest selection.
                    if (controller.PushedSelect(3))
                    {
                        switch (menu_selection)
                        {
                            case 0:
                            case 1:
                            case 2:
                                // Quest2 refuses entry 0 with the cross cue. Entries 1 and 2 are
                                // always accepted.
                                if (quest2 == false || menu_selection > 0)
                                {
                                    ui_manager.DestroyType(UIElementType.DIFFICULTY_SELECT);
                                    diff_level = menu_selection;
                                    sub_state = 10;
                                    state_timer = 0;
                                    audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK, 1.0f, 0.0f, false);
                                }
                                else
                                {
                                    audio.PlayCue((int)UnityCueID.ACB_CUE_CROSS, 1.0f, 0.0f, false); // denied
                                }
                                break;
                            case 3:
                                ui_manager.DestroyType(UIElementType.DIFFICULTY_SELECT);
                                sub_state = 11;
                                state_timer = 0;
                                audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK, 1.0f, 0.0f, false);
                                break;
                        }
                    }
                    break;

                case 10: // Pick a game slot
                    if (state_timer > 0.5f)
                    {
                        // After a short delay, NeedToClarifySlots decides whether the slot
                        // conflict screen comes before the save slots.
                        if (NeedToClarifySlots())
                            next_game_state = GameState.GS_SLOT_CONFLICT;
                        else
                            next_game_state = GameState.GS_SAVE_SLOTS;
                        sub_state = 0;
                        state_timer = 0;
                    }
                    break;

                case 11: // Back
                    if (state_timer > 0.5f)
                    {
                        sub_state = 0;
                        next_game_state = GameState.GS_QUEST_SELECT;
                        state_timer = 0;
                    }
                    break;
            }

            ui_manager.Update();
            BackgroundUpdate();
        }

        /// <summary>
        /// Chooses quest 1 or 2, switches the classic option on or off, or goes back to the main
        /// menu.
        /// </summary>
        public void QuestSelectUpdate()
        {
            MouseSelectUpdate();

            Vector2 center = SCREEN_CENTER;
            state_timer += FRAMETIME_ACTUAL;

            switch (sub_state)
            {
                case 0: // Transition
                    ui_manager.CreateUIElement(center, 4500, UIElementType.QUEST_SELECT);
                    sub_state = 1;
                    menu_selection = MenuSelectDefault();
                    NUM_MENU_OPTIONS = 5;
                    break;

                case 1:
                    ControllerMenu();
                    if (controller.PushedSelect(NUM_MENU_OPTIONS - 1))
                    {
                        switch (menu_selection)
                        {
                            case 0:
                            case 1:
                                // Quest 2 is refused with the cross cue until q2_unlocked is set.
                                // Quest 1 is always allowed.
                                if (menu_selection != 1 || q2_unlocked)
                                {
                                    ui_manager.DestroyType(UIElementType.QUEST_SELECT);
                                    quest2 = (menu_selection == 1);
                                    sub_state = 10;
                                    state_timer = 0;
                                    audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK, 1.0f, 0.0f, false);
                                }
                                else
                                {
                                    audio.PlayCue((int)UnityCueID.ACB_CUE_CROSS, 1.0f, 0.0f, false); // denied
                                }
                                break;

                            case 2:
                                // Entries 2 and 3 only reload assets and effects when the option
                                // actually changes. The menu stays open either way, and the select
                                // cue plays every time.
                                if (opt_classic)
                                {
                                    opt_classic = false;
                                    game_manager.LoadGirlsLow(true);
                                    EnableFullscreenEffects(opt_classic);
                                }
                                audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SELECT, 0.9f, 0.1f, false);
                                break;

                            case 3:
                                if (opt_classic == false)
                                {
                                    opt_classic = true;
                                    game_manager.LoadGirlsLow(true);
                                    EnableFullscreenEffects(opt_classic);
                                }
                                audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SELECT, 0.9f, 0.1f, false);
                                break;
                            case 4:
                                ui_manager.DestroyType(UIElementType.QUEST_SELECT);
                                sub_state = 11;
                                state_timer = 0;
                                audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK, 1.0f, 0.0f, false);
                                break;
                        }
                    }
                    break;

                case 10: // Pick a difficulty
                    if (state_timer > 0.5f)
                    {
                        // After half a second, the difficulty screen opens.
                        next_game_state = GameState.GS_DIFF_SELECT;
                        sub_state = 0;
                        state_timer = 0;
                    }
                    break;

                case 11: // Back!
                    if (state_timer > 0.5f)
                    {
                        sub_state = 0;
                        next_game_state = GameState.GS_MAIN_MENU;
                        state_timer = 0;
                    }
                    break;
            }

            ui_manager.Update();
            BackgroundUpdate();
        }

        /// <summary>
        /// Picks a save slot for a new game. An empty slot starts the intro movie at once; a used
        /// slot first asks for confirmation.
        /// </summary>
        public void SaveSlotsUpdate()
        {
            MouseSelectUpdate();

            Vector2 center = SCREEN_CENTER;
            state_timer += FRAMETIME_ACTUAL;

            switch (sub_state)
            {
                case 0: // Transition
                    ui_manager.CreateUIElement(center, 4500, UIElementType.SAVE_SLOT_SELECT);
                    sub_state = 1;
                    menu_selection = MenuSelectDefault();
                    NUM_MENU_OPTIONS = 4;
                    break;

                case 1:
                    ControllerMenu();
                    if (controller.PushedSelect(3))
                    {
                        switch (menu_selection)
                        {
                            case 0:
                            case 1:
                            case 2:
                                ui_manager.DestroyType(UIElementType.SAVE_SLOT_SELECT);
                                cur_slot = menu_selection;
                                // SlotUsed decides the path: sub_state 2 opens the confirm prompt,
                                // and 9 starts the game. For example, choosing an empty slot 1
                                // sets cur_slot to 1 and goes to 9.
                                sub_state = (SlotUsed(cur_slot, false)) ? 2 : 9;
                                state_timer = 0;
                                audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK, 1.0f, 0.0f, false);
                                break;
                            case 3:
                                ui_manager.DestroyType(UIElementType.SAVE_SLOT_SELECT);
                                sub_state = 11;
                                state_timer = 0;
                                audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK, 1.0f, 0.0f, false);
                                break;
                        }
                    }
                    break;

                case 2: // Tranisition
                    // The prompt appears only after MENU_MINI_DELAY has passed.
                    if (state_timer > MENU_MINI_DELAY)
                    {
                        ui_manager.CreateUIElement(center, 4500, UIElementType.SAVE_SLOT_CONFIRM);
                        sub_state = 3;
                        menu_selection = MenuSelectDefault();
                        NUM_MENU_OPTIONS = 2;
                    }
                    break;

                case 3:
                    ControllerMenu();
                    if (controller.PushedSelect(1))
                    {
                        switch (menu_selection)
                        {
                            // Entry 0 proceeds to the same new-game start as an empty slot. Entry
                            // 1 returns to the slot list after half a second.
                            case 0:
                                ui_manager.DestroyType(UIElementType.SAVE_SLOT_CONFIRM);
                                sub_state = 9;
                                state_timer = 0;
                                audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK, 1.0f, 0.0f, false);
                                break;
                            case 1:
                                ui_manager.DestroyType(UIElementType.SAVE_SLOT_CONFIRM);
                                sub_state = 4;
                                state_timer = 0;
                                audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK, 1.0f, 0.0f, false);
                                break;
                        }
                    }
                    break;

                case 4:
                    // Returning to sub_state 0 rebuilds the slot list from scratch.
                    if (state_timer > 0.5f)
                    {
                        sub_state = 0;
                        state_timer = 0;
                    }
                    break;

                case 9: // Transition
                    if (state_timer > MENU_MINI_DELAY)
                    {
                        ui_manager.DestroyAll();

                        // A new game plays movie 0, and MovieUpdate returns to gameplay at
                        // sub_state 0 when it ends.
                        next_game_state = GameState.GS_MOVIE;

                        sub_state = 0;
                        movie_num = 0;
                        state_timer = 0;
                        return_game_state = GameState.GS_GAMEPLAY;
                        return_sub_state = 0;
                    }
                    break;

                case 10: // Start the level!
                    if (state_timer > MENU_MINI_DELAY)
                    {
                        ui_manager.DestroyAll();

                        next_game_state = GameState.GS_GAMEPLAY;

                        sub_state = 0;
                        state_timer = 0;
                    }
                    break;

                case 11: // Back!
                    if (state_timer > 0.5f)
                    {
                        sub_state = 0;
                        // Back returns to the difficulty screen.
                        next_game_state = GameState.GS_DIFF_SELECT;
                        state_timer = 0;
                    }
                    break;
            }

            ui_manager.Update();
            BackgroundUpdate();
        }

        /// <summary>
        /// Loads a used save slot and enters gameplay. Empty slots are refused.
        /// </summary>
        public void LoadSlotsUpdate()
        {
            MouseSelectUpdate();

            Vector2 center = SCREEN_CENTER;
            state_timer += FRAMETIME_ACTUAL;

            switch (sub_state)
            {
                case 0: // Transition
                    ui_manager.CreateUIElement(center, 4500, UIElementType.LOAD_SLOT_SELECT);
                    sub_state = 1;
                    menu_selection = MenuSelectDefault();
                    NUM_MENU_OPTIONS = 4;
                    break;

                case 1:
                    ControllerMenu();
                    if (controller.PushedSelect(3))
                    {
                        switch (menu_selection)
                        {
                            case 0:
                            case 1:
                            case 2:
                                if (SlotUsed(menu_selection, false))
                                {
                                    ui_manager.DestroyType(UIElementType.LOAD_SLOT_SELECT);
                                    cur_slot = menu_selection;
                                    sub_state = 10;
                                    state_timer = 0;

                                    // The level and world are cleared before the slot data is
                                    // copied in. Only then are difficulty settings, maps and the
                                    // level shell built, all before the delay to gameplay starts.
                                    ClearLevel();
                                    ResetWorld();
                                    save_slots[cur_slot].LoadFromSlotToCurrentGame();

                                    LoadDiffSettings();
                                    CreateMaps();
                                    LoadLevelShell(true);

                                    audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK, 1.0f, 0.0f, false);
                                }
                                else
                                {
                                    audio.PlayCue((int)UnityCueID.ACB_CUE_CROSS, 1.0f, 0.0f, false); // denied
                                }
                                break;

                            case 3:
                                ui_manager.DestroyType(UIElementType.LOAD_SLOT_SELECT);
                                sub_state = 11;
                                state_timer = 0;
                                audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK, 1.0f, 0.0f, false);
                                break;
                        }
                    }
                    break;

                case 10: // Start the level!
                    if (state_timer > MENU_MINI_DELAY)
                    {
                        ui_manager.DestroyAll();

                        // After MENU_MINI_DELAY, gameplay starts with sub_state 0, using the level
                        // that was already loaded when the slot was chosen.
                        next_game_state = GameState.GS_GAMEPLAY;

                        sub_state = 0;
                        state_timer = 0;
                    }
                    break;

                case 11: // Back!
                    if (state_timer > 0.5f)
                    {
                        sub_state = 0;
                        // Back returns to the main menu.
                        next_game_state = GameState.GS_MAIN_MENU;
                        state_timer = 0;
                    }
                    break;
            }

            ui_manager.Update();
            BackgroundUpdate();
        }
    }
}
