/*
 * Runs the per-frame state machines for the controls, options and credits menus, gameplay, and the
 * pause and death menus, plus the level-reset and room helpers they call. Menu screens share one
 * pattern: a setup sub-state builds a UI element, sets NUM_MENU_OPTIONS and a default
 * menu_selection, then an input sub-state moves the selection through ControllerMenu and acts when
 * the controller reports a select. Leaving a screen destroys its UI element, resets sub_state and
 * writes next_game_state instead of switching directly. Gameplay steps physics and the managers
 * each unpaused frame, hands paused frames to PauseUpdate, and BackgroundUpdate advances the
 * shared frame counters, pulses and audio.
 */
using UnityEngine;
using System.Linq;
using FarseerPhysics.Dynamics;


namespace Ralvelia
{
	/* -----------------------------------------
		RGame is the primary class containing both 
		game state variables and objects, and also
		is the class where the update loop is called,
		branching off to all of the subsequent managers,
		which also pull state from RGame.
	-----------------------------------------*/
	
	public partial class RGame
	{
		// State switch functions.
		// These are the core of the game states: gameplay,
		// menus, credits, controls, whatnot.
		
		public
		void ControlsPCUpdate()
		{
			// Controls rebinding screen. sub_state 0 builds the menu with 15 rows, 1 is
			// navigation, 3 and 4 are short waits, and 2 waits for a key or button to bind to the
			// row stored in capture_selection.
			MouseSelectUpdate();
			state_timer += RGame.FRAMETIME_ACTUAL;
			switch (sub_state)
			{
				case 0:
					ui_manager.CreateUIElement(RGame.SCREEN_CENTER, 5000, UIElementType.PC_CONTROLS_MENU);
					NUM_MENU_OPTIONS = 15;
					sub_state = 1; 
					menu_selection = MenuSelectDefault(0);
					UpdateUsing360();
					break;
				case 1:
					ControllerMenu();
					if (controller.PushedSelect(NUM_MENU_OPTIONS-1))
					{
						switch (menu_selection)
						{
							// Row 0 flips the screen between keyboard and gamepad bindings; rows 1
							// to 13 then act on whichever device show_kb selects.
							case 0:
								show_kb = !show_kb;
								audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SELECT, 0.9f, 0.1f);								
								break;
							case 1:
							case 2:
							case 3:
							case 4:
							case 5:
							case 6:
							case 7:
							case 8:
							case 9:
							case 10:
							case 11:
							case 12:
								// Row 6 cannot be rebound while the keyboard view is shown and
								// only plays the refusal cue; for the gamepad it is captured like
								// the rest.
								if (menu_selection != 6 || !show_kb)
								{
									capture_selection = menu_selection;
									// Goes through wait state 3 rather than straight to capture;
									// state 3 moves on to 2 once state_timer passes 0.05 s.
									sub_state = 3;
									state_timer = 0f;
									audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SELECT, 0.7f, -0.2f);
								}
								else
								{
									audio.PlayCue((int)UnityCueID.ACB_CUE_CROSS, 1f, 0f);
								}
								break;
							case 13:
								if (show_kb) {
									// Row 13 resets only the device currently on screen.
									controller.ResetKeyboard();
								} else {
									controller.ResetGamepad();
								}
								audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SELECT, 0.9f, 0.1f);
								break;
							case 14:
								ui_manager.DestroyType(UIElementType.PC_CONTROLS_MENU);
								sub_state = 0;
								next_game_state = GameState.GS_OPTIONS;
								audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK, 1f, 0f);
								break;
							default:
								break;
						}
					}
					break;
				case 2:
					// Escape cancels capture without assigning anything, on both the keyboard and
					// gamepad views.
					if (Input.GetKeyDown(KeyCode.Escape))
					{
						sub_state = 4; state_timer = 0f;
						audio.PlayCue((int)UnityCueID.ACB_CUE_CROSS, 1f, 0f);
					}
					else if (show_kb)
					{
						if (controller.CaptureKeyboardInput())
						{
							controller.AssignKeyboard(capture_selection);
							sub_state = 4; state_timer = 0f;
							audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SELECT, 0.9f, 0.1f);
						}
					}
					else if (controller.CaptureGamepadInput())
					{
						controller.AssignGamepad(capture_selection);
						sub_state = 4; state_timer = 0f;
						audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SELECT, 0.9f, 0.1f);
					}
					break;
				case 3:
					// Both waits measure from the state_timer reset made when the state was
					// entered, so each lasts just over 0.05 s.
					if (state_timer > 0.05f) { sub_state = 2; }
					break;
				case 4:
					if (state_timer > 0.05f) { sub_state = 1; }
					break;
				default:
					break;
			}
			MenuUpdate();
		}
		
		/// <summary>
		/// Options menu with six options. The row handlers either leave for another game state,
		/// open an external page, or only play a cue.
		/// </summary>
		public
		void OptionsUpdate()
		{
			MouseSelectUpdate();
			state_timer += RGame.FRAMETIME_ACTUAL;
			
			switch (sub_state)
			{
				case 0:
					PlayMusicOptions();
					ui_manager.CreateUIElement(RGame.SCREEN_CENTER, 5000, UIElementType.OPTIONS_MENU);
					NUM_MENU_OPTIONS = 6;
					sub_state = 1; 
					menu_selection = MenuSelectDefault(0);
					break;
				case 1:
					ControllerMenu();
					if (controller.PushedSelect((int)OptionsOption.OPT_QUIT))
					{
						switch(menu_selection)
						{
							case (int)OptionsOption.OPT_HELP:
								ui_manager.DestroyType(UIElementType.OPTIONS_MENU);
								sub_state = 0;
								next_game_state = GameState.GS_HELP;
								audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK, 1f, 0f);
								break;
							case (int)OptionsOption.OPT_LEADERBOARD:
								audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK, 1f, 0f);
								break;
							case (int)OptionsOption.OPT_SETTINGS:
								ui_manager.DestroyType(UIElementType.OPTIONS_MENU);
								sub_state = 0;
								next_game_state = GameState.GS_SETTINGS;
								audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK, 1f, 0f);
								break;
							case (int)OptionsOption.OPT_RATE:
								// Opens a page outside the game and stays on this menu.
								Application.OpenURL("itms-apps://itunes.apple.com/app/idYOUR_APP_ID");
								audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK, 1f, 0f);
								break;
							case (int)OptionsOption.OPT_ACHIEVEMENTS:
								ui_manager.DestroyType(UIElementType.OPTIONS_MENU);
								sub_state = 0;
								next_game_state = GameState.GS_ACHIEVEMENTS;
								audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK, 1f, 0f);
								break;
							// Unlike the other exits, quitting saves first and hands the main menu
							// sub_state 1 with three options and default selection 2, rather than
							// sub_state 0; it also switches the music back to the menu track.
							case (int)OptionsOption.OPT_QUIT:							
								SaveToDevice();
								ui_manager.DestroyType(UIElementType.OPTIONS_MENU);
								sub_state = 1;
								NUM_MENU_OPTIONS = 3;
								next_game_state = GameState.GS_MAIN_MENU;
								menu_selection = MenuSelectDefault(2);
								audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK, 1f, 0f);
								PlayMusicMenu();
								break;
							case (int)OptionsOption.OPT_TERMS:
								Application.OpenURL("http://www.publisher.example/mobileapp/app_tos.html");
								audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK, 1f, 0f);
								break;
							case (int)OptionsOption.OPT_PRIVACY:
								Application.OpenURL("http://www.publisher.example/mobileapp/app_privacy.html");
								audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK, 1f, 0f);
								break;
							case (int)OptionsOption.OPT_CREDITS:
								audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK, 1f, 0f);
								ui_manager.DestroyType(UIElementType.OPTIONS_MENU);
								sub_state = 0;
								next_game_state = GameState.GS_CREDITS;
								break;
							default:
								break;
						}
					}
					break;
				default:
					break;
			}
			MenuUpdate();
		}
		
		
		/// <summary>
		/// Options menu with seven options, built with PC_OPTIONS_MENU and adding controls and
		/// graphics entries. Its quit path presets five main-menu options instead of three.
		/// </summary>
		public
		void OptionsPCUpdate()
		{
			MouseSelectUpdate();
			state_timer += RGame.FRAMETIME_ACTUAL;
			
			switch (sub_state)
			{
				case 0:
					PlayMusicOptions();
					ui_manager.CreateUIElement(RGame.SCREEN_CENTER, 5000, UIElementType.PC_OPTIONS_MENU);
					NUM_MENU_OPTIONS = 7;
					sub_state = 1; 
					menu_selection = MenuSelectDefault(0);
					break;
				case 1:
					ControllerMenu();
					// Holding left Shift and pressing F toggles opt_flash_allowed; this
					// combination is not one of the menu rows.
					if (Input.GetKey(KeyCode.LeftShift) && 
						Input.GetKeyDown(KeyCode.F))
					{
						opt_flash_allowed = !opt_flash_allowed;
						audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SELECT, 0.9f, -0.1f);
					}
					if (controller.PushedSelect((int)OptionsPCOption.OPTPC_QUIT))
					{
						switch(menu_selection)
						{
							case (int)OptionsPCOption.OPTPC_HELP:
								ui_manager.DestroyType(UIElementType.PC_OPTIONS_MENU);
								sub_state = 0;
								next_game_state = GameState.GS_HELP;
								audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK, 1f, 0f);
								break;
							case (int)OptionsPCOption.OPTPC_SETTINGS:
								ui_manager.DestroyType(UIElementType.PC_OPTIONS_MENU);
								sub_state = 0;
								next_game_state = GameState.GS_SETTINGS;
								audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK, 1f, 0f);
								break;
							case (int)OptionsPCOption.OPTPC_ACHIEVEMENTS:
								ui_manager.DestroyType(UIElementType.PC_OPTIONS_MENU);
								sub_state = 0;
								next_game_state = GameState.GS_ACHIEVEMENTS;
								audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK, 1f, 0f);
								break;
							case (int)OptionsPCOption.OPTPC_CONTROLS:
								ui_manager.DestroyType(UIElementType.PC_OPTIONS_MENU);
								sub_state = 0;
								next_game_state = GameState.GS_CONTROLS;
								audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK, 1f, 0f);
								break;
							case (int)OptionsPCOption.OPTPC_GRAPHICS:
								ui_manager.DestroyType(UIElementType.PC_OPTIONS_MENU);
								sub_state = 0;
								next_game_state = GameState.GS_GRAPHICS;
								audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK, 1f, 0f);
								break;
							case (int)OptionsPCOption.OPTPC_QUIT:
								SaveToDevice();
								ui_manager.DestroyType(UIElementType.PC_OPTIONS_MENU);
								sub_state = 1;
								NUM_MENU_OPTIONS = 5;
								next_game_state = GameState.GS_MAIN_MENU;
								menu_selection = MenuSelectDefault(2);
								audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK, 1f, 0f);
								PlayMusicMenu();
								break;
							case (int)OptionsPCOption.OPTPC_CREDITS:
								audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK, 1f, 0f);
								ui_manager.DestroyType(UIElementType.PC_OPTIONS_MENU);
								sub_state = 0;
								next_game_state = GameState.GS_CREDITS;
								break;
							default:
								break;
						}
					}
					break;
				default:
					break;
			}
			MenuUpdate();
		}
		
		/// <summary>
		/// Moves menu_selection one row per menu_up or menu_down edge, wrapping at
		/// NUM_MENU_OPTIONS, so the calling state must have set that count in its setup sub-state.
		/// A selection of -1 means no row is highlighted; the first key press then picks row 0 and
		/// turns menu_use_mouse off instead of stepping.
		/// </summary>
		public
		void ControllerMenu()
		{
			if (controller.menu_down == 1)
			{
				if (menu_selection == -1)
				{
					menu_selection = 0;
					menu_use_mouse = false;
				}
				else
				{
					// With 6 options, down from row 5 gives (5 + 1) % 6 = 0.
					menu_selection = (menu_selection + 1) % NUM_MENU_OPTIONS;
				}
				audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SWITCH, 1f, 0f);
			}
			else if (controller.menu_up == 1)
			{
				if (menu_selection == -1)
				{
					menu_selection = 0;
					menu_use_mouse = false;
				}
				else
				{
					// Adding NUM_MENU_OPTIONS before subtracting keeps the operand non-negative:
					// up from row 0 with 6 options gives (0 + 6 - 1) % 6 = 5.
					menu_selection = (menu_selection + NUM_MENU_OPTIONS - 1) % NUM_MENU_OPTIONS;
				}
				audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SWITCH, 1f, 0f);
			}
		}
		
		
		/// <summary>
		/// Credits screen with a single row. credits_stage counts select presses, and the screen
		/// returns to the options state on the second press.
		/// </summary>
		public
		void CreditsUpdate()
		{
			MouseSelectUpdate();
			state_timer += RGame.FRAMETIME_ACTUAL;
			switch (sub_state)
			{
				case 0:
					ui_manager.CreateUIElement(RGame.SCREEN_CENTER, 5000, UIElementType.CREDITS_MENU);
					sub_state = 1;
					credits_stage = 0;
					NUM_MENU_OPTIONS = 1;
					menu_selection = MenuSelectDefault(0);
					break;
				case 1:
					ControllerMenu();
					if (controller.PushedSelect((int)MenuOption.M_OPTION0))
					{
						switch(menu_selection)
						{
							case (int)MenuOption.M_OPTION0:
								credits_stage += 1;
								// The first press takes credits_stage from 0 to 1 and stays on
								// this screen; the second makes it 2 and leaves.
								if (credits_stage > 1)
								{
									ui_manager.DestroyType(UIElementType.CREDITS_MENU);
									sub_state = 0;
									next_game_state = GameState.GS_OPTIONS;
								}
								audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK, 1f, 0f);
								break;
							default:
								break;
						}
					}
					break;
				default:
					break;
			}
			MenuUpdate();
		}
		
		/// <summary>
		/// Returns -1 while menu_use_mouse is set, so no row starts highlighted, otherwise def.
		/// MenuSelectDefault(2) gives 2 with keyboard or gamepad and -1 with the mouse.
		/// </summary>
		public
		int MenuSelectDefault(int def = -1)
		{
			return ( (menu_use_mouse) ? -1 : def );
		}
		

		/// <summary>
		/// Gameplay state machine, run only while not paused. sub_state 0 builds the HUD, 2 fades
		/// in, 1 is normal play, 3 fades out to the next room, 4 fades out to a movie, 8 shows the
		/// second-quest intro, 6 runs the death menu and 7 fades out back into 2. fs_fade runs from
		/// 0 (clear) to 1 (fully faded).
		/// </summary>
		public
		void GameplayUpdate()
		{
			if (!paused)
			{
				state_timer += RGame.FRAMETIME_ACTUAL;
				switch (sub_state)
				{
					case 0:
						ui_manager.CreateUIElement(Vector3.up * (UI_TOP + 28),             1000, UIElementType.PLAYER_STATUS);			
						ui_manager.CreateUIElement(Vector3.zero, 7500, UIElementType.MAP);
						// The -0.5 s start keeps the fade-in at full until state_timer reaches 0:
						// at -0.5, 1 - (-0.5 / 0.30) is about 2.67, clamped to 1.
						sub_state = 2; state_timer = -0.5f;
						ui_manager.Update();
						
						// Entering room 0 with no saves yet starts a new game: it is saved at
						// once, and in quest2 the intro screen is shown as sub_state 8.
						if (room_num == 0 && num_saves < 1)
						{
							if (quest2)
							{
								SaveGameToCurrentSlot(true);
								state_timer = 0;
								sub_state = 8;
								ui_manager.CreateUIElement(Vector3.zero, 5000, UIElementType.QUEST2_INTRO);
							}
							else
							{
								audio.PlayCue((int)UnityCueID.ACB_CUE_SAVE, 1f, 0f);							
								SaveGameToCurrentSlot(true);	
								// Starting at -1.75 s holds the fade-in for 1.75 s longer than the
								// usual 0.5 s.
								state_timer = -1.75f;
							}
						}
						break;
					
					case 7:
						fs_fade = state_timer / 0.30f;
						if (state_timer > 0.30f) { sub_state = 2; state_timer = 0; }
						ui_manager.Update();
						break;
					case 8:
						fs_fade = Mathf.Min(1f, 1f - state_timer / 0.30f);
						// The intro cannot be dismissed during its first 2 s. Afterwards, having
						// all NUM_QUEST_KEYS keys shows the defeated message; otherwise the quest
						// music starts and the objective message is shown.
						if (state_timer > 2f && controller.PushedSomething())
						{
							ui_manager.DestroyType(UIElementType.QUEST2_INTRO);
							ui_manager.DestroyType(UIElementType.QUEST2_ENDING);
							sub_state = 1; state_timer = -0.5f;
							if (num_keys == NUM_QUEST_KEYS)
							{
								audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SELECT, 1.0f, 0.1f);
								Quest2Message(LS("QUEST2_DEFEATED"));
							}
							else
							{
								audio.PlayCue((int)UnityCueID.ACB_CUE_S02_Q2_MUSIC, 1.0f, -0.1f, true);
								audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SELECT, 1.0f, 0.1f);
								Quest2Message(LS("QUEST2_OBJECTIVE"));
							}
						}
						BackgroundUpdate();
						game_camera.Update();
						ui_manager.Update();
						break;
						
					case 1:
					case 2:
					case 4:
						if (sub_state == 2)
						{
							fs_fade = Mathf.Min(1f, 1f - state_timer / 0.30f);
						
							if (state_timer >= 0.30f)
							{
								fs_fade = 0;
								state_timer = 0f;
								sub_state = 1; //Normal gameplay value
							}
						}
						else if (sub_state == 4)
						{
							// No fade for the first 0.5 s, then a linear rise reaching 1 at 1.0 s;
							// at state_timer 0.75 this gives (0.75 - 0.5) * 2 = 0.5.
							fs_fade = Mathf.Clamp01((state_timer - 0.50f) * 2f);
							if (state_timer > 1f)
							{
								ui_manager.DestroyAll();
								item_manager.UnhideSave();
								next_game_state = GameState.GS_MOVIE;
								sub_state = 0;
								// Records the current game state with sub_state 0 in the return
								// fields, so the movie state has something to return to.
								return_game_state = game_state;
								return_sub_state = 0;
							}
						}
						// Fade-in and movie fade-out (2 and 4) still step physics and all managers
						// like normal play, so the world keeps moving during them.
						PhysicsUpdate();
						
						item_manager.Update();
						enemy_manager.Update();
						proj_manager.Update();
						prop_manager.Update();
						// A player that is not alive is skipped, while enemies, projectiles and
						// the camera keep updating.
						if (player.alive)
							player.Update();
						game_camera.Update();
						ui_manager.Update();					
						pm_back.UpdateSparkle();
						pm_ring.Update();
						pm_front.UpdateSparkle();
						
						// room_goto_next only starts the room fade; the flag is cleared and
						// ToNextRoom is called once the fade finishes in sub_state 3.
						if (room_goto_next)
						{
							audio.PlayCue((int)UnityCueID.ACB_CUE_BLAST, 1f, 0f);
							sub_state = 3; state_timer = 0f;
						}
						BackgroundUpdate();
						if (controller.button_pause == 1)	MakeGamePause();
						break;
					case 3: // Go to next room
						ui_manager.Update();
						
						fs_fade = state_timer / 0.30f;
						// After 0.30 s the screen is fully faded, so the booster and save notices
						// are cleared and the next room is loaded behind the fade; fade-in
						// restarts from -0.25 s.
						if (state_timer > 0.30f)
						{
							ui_manager.DestroyType(UIElementType.BONUS_BOOSTER_MINOR);
							ui_manager.DestroyType(UIElementType.BONUS_BOOSTER);
							ui_manager.DestroyType(UIElementType.SAVED_GAME);
							room_goto_next = false;
							state_timer = -0.250f;
							sub_state = 2;
							ToNextRoom();
						}
						BackgroundUpdate();
						break;
						
					case 6:
						DeathMenu();
						break;
				}
			}
			else
			{
				// Paused frames skip physics and all gameplay managers; only the pause menu and
				// menu UI advance.
				PauseUpdate();
				MenuUpdate();
			}
		}
		
		/// <summary>
		/// Steps the physics world by the fixed FRAMETIME_IDEAL, while the state timers advance by
		/// FRAMETIME_ACTUAL.
		/// </summary>
		public
		void PhysicsUpdate()
		{
			phys_world.Step(FRAMETIME_IDEAL);
		}
		
		/// <summary>
		/// True when pos lies within the camera border rectangle widened by buffer on every side,
		/// edges included. A negative buffer shrinks the rectangle.
		/// </summary>
		public
		bool OnScreen(Vector2 pos, float buffer)
		{
			if (game_camera.border_tl.x - buffer > pos.x) { return false; }
			if (game_camera.border_br.x + buffer < pos.x) { return false; }
			if (game_camera.border_tl.y - buffer > pos.y) { return false; }
			if (game_camera.border_br.y + buffer < pos.y) { return false; }
			return true;
		}
		
		/// <summary>
		/// Empties every world manager, the particle managers and finally the physics world.
		/// DeathMenu runs it before reloading a saved game.
		/// </summary>
		public
		void ClearLevel()
		{
			line_manager.DestroyAll();
			prop_manager.DestroyAll();
			proj_manager.DestroyAll();
			enemy_manager.DestroyAll();
			item_manager.DestroyAll();
			tile_lf_manager.DestroyAll();
			ClearParticles();
			phys_world.Clear();
		}
		/// <summary>
		/// Empties the back, ring and front particle managers.
		/// </summary>
		public
		void ClearParticles()
		{
			pm_back.DestroyAll();
			pm_ring.DestroyAll();
			pm_front.DestroyAll();
		}
		
		/// <summary>
		/// Raises screen_transition_fade to at least ob and never lowers it; BackgroundUpdate then
		/// lets it decay.
		/// </summary>
		public
		void Overbrighten(float ob)
		{
			screen_transition_fade = Mathf.Max(screen_transition_fade, ob);
		}
		/// <summary>
		/// Per-frame timing shared by gameplay and menus: it advances the music, the camera outside
		/// the movie state, the transition fade, the frame counters, the pulse oscillators and
		/// audio.
		/// </summary>
		public
		void BackgroundUpdate()
		{
			MaybePlayNextTrack();
			if (game_state != GameState.GS_MOVIE) { game_camera.Update(); }
			// The fade drops by FRAMETIME_ACTUAL / MENU_MINI_DELAY per frame, so a value of 1
			// reaches 0 after MENU_MINI_DELAY seconds, and it never goes below 0.
			screen_transition_fade = Mathf.Max(0, screen_transition_fade - (RGame.FRAMETIME_ACTUAL / MENU_MINI_DELAY));
			alternate_frame = !alternate_frame;
			// Each frame_counter_N cycles through 0 to N-1, one step per call, so frame_counter_4
			// == 0 is true on every fourth frame.
			frame_counter_2 = (frame_counter_2 + 1) % 2;
			frame_counter_3 = (frame_counter_3 + 1) % 3;
			frame_counter_4 = (frame_counter_4 + 1) % 4;
			frame_counter_10 = (frame_counter_10 + 1) %10;
			frame_counter_20 = (frame_counter_20 + 1) % 20;
			
			if (!paused)
			{
				// Each phase wraps at 2 pi, keeping the angle small, and the rates double or
				// quadruple per stage: 2, 4, 8, 32 and 128 radians per second. pulse_out repeats
				// every pi seconds, about 3.14 s, and lies in 0 to 1; the other outputs lie in -1
				// to 1.
				pulse = (pulse + (RGame.FRAMETIME_ACTUAL * 2.0f)) % (2.0f * Mathf.PI);
				pulse_out = 0.5f + 0.5f * Mathf.Cos(pulse);			
				
				pulse2 = (pulse2 + (RGame.FRAMETIME_ACTUAL * 4.0f)) % (2.0f * Mathf.PI);
				pulse_out2 = Mathf.Cos(pulse2);
				
				pulse4 = (pulse4 + (RGame.FRAMETIME_ACTUAL * 8.0f)) % (2.0f * Mathf.PI);
				pulse_out4 = Mathf.Cos(pulse4);
				
				pulse16 = (pulse16 + (RGame.FRAMETIME_ACTUAL * 32.0f)) % (2.0f * Mathf.PI);
				pulse_out16 = Mathf.Cos(pulse16);
				
				pulse64 = (pulse64 + (RGame.FRAMETIME_ACTUAL * 128.0f)) % (2.0f * Mathf.PI);
				pulse_out64 = Mathf.Cos(pulse64);
			}
			
			audio.UpdateAudio();
		}
		
		/// <summary>
		/// Death menu run from gameplay sub_state 6. It reuses pause_state and pause_timer with two
		/// rows: continue from the current save slot, or go to the main menu.
		/// </summary>
		public
		void DeathMenu()
		{
			MouseSelectUpdate();
			pause_timer += RGame.FRAMETIME_ACTUAL;
			switch (pause_state)
			{
				case 0:
					NUM_MENU_OPTIONS = 2;
					pause_state = 1;
					menu_selection = MenuSelectDefault(0);
					// Clears select_up as the menu opens.
					controller.select_up = false;
					break;
				case 1:
					ControllerMenu();
					if (controller.PushedSelect(-1))
					{
						switch (menu_selection)
						{
							case 0: //Continue
								// Continue rebuilds from scratch: UI and level are cleared and the
								// world reset before the slot loads, so the loaded values are
								// written over the reset defaults, and maps and the level shell
								// are rebuilt from them.
								ui_manager.DestroyAll();
								ClearLevel();
								ResetWorld();
								save_slots[cur_slot].LoadFromSlotToCurrentGame();
								CreateMaps();
								LoadLevelShell(true);
								
								audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK, 1f, 0f);
								
								sub_state = 0;
								next_game_state = GameState.GS_GAMEPLAY;
								break;
							case 1: //Main Menu
								ui_manager.DestroyAll();
								sub_state = 0;
								next_game_state = GameState.GS_MAIN_MENU;
								audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK, 1f, 0f);
								break;
							default:
								break;
						}
					}
					break;
				default:
					break;
			}
			MenuUpdate();
		}
		
		/// <summary>
		/// Pauses only when not already paused and the player is not dead. It resets pause_state to
		/// 0, so the next PauseUpdate builds the menu, and marks the map as seen when the map
		/// ability is at level 1.
		/// </summary>
		public
		void MakeGamePause()
		{
			
			if (!paused && !player.dead)
			{
				audio.PlayCue((int)UnityCueID.ACB_CUE_PAUSE, 1f, 0f);			
				paused = true;
				pause_state = 0;
				pause_timer = 0;
				map_center = Vector2.zero;
				UpdateUsing360();	
				if (player.upgrade_level[PPGUpgrade.ABILITY_MAP] == 1)
					has_seen_map = true;
			}
		}
		/// <summary>
		/// Pause menu state machine. 0 builds it, 1 is active, 2 and 3 are the exit confirmation, 8
		/// switches submenu after MENU_MINI_DELAY, 9 leaves for the main menu after 0.5 s, and 10
		/// unpauses. pause_submenu is 0 for the map, 1 for status and 2 for boosters, and tab
		/// selections 1 to 3 equal pause_submenu + 1.
		/// </summary>
		public
		void PauseUpdate()
		{
			MouseSelectUpdate();
			pause_timer += RGame.FRAMETIME_ACTUAL;
			switch (pause_state)
			{
				case 0:
					ui_manager.CreateUIElement(Vector3.zero, 8000, UIElementType.PAUSE_MENU_BG);
					pause_state = 1;
					pause_submenu = 0;
					pause_next_submenu = 0;
					// Opens on the map tab; the map submenu has no UI element of its own, only the
					// background built here.
					menu_selection = 1;
					sub_selection = 0;
					// The map opens centred on the current room, scaled by MAP_SCALE, the same factor
					// used for touch panning.
					map_center = -(map_room[room_num].center * MAP_SCALE);
					LimitMapCenter();
					break;
				case 1: // Active menu, both built and ready to interact.
					if (controller.menu_rb == 1)
					{
						// Right bumper picks the next tab: from boosters (2), (2 + 1) % 3 + 1 = 1,
						// the map tab. The left bumper's +2 steps backward: from the map (0), (0 +
						// 2) % 3 + 1 = 3, boosters.
						menu_selection = (pause_submenu + 1) % 3 + 1;
						controller.select_up = true;
					}
					if (controller.menu_lb == 1)
					{
						menu_selection = (pause_submenu + 2) % 3 + 1;
						controller.select_up = true;
					}
					if (controller.button_pause == 1)
					{
						// Pause and exit buttons map onto the continue (0) and main-menu (9) rows
						// and set select_up, as the bumpers do, so the switch below handles them
						// like a selected row.
						menu_selection = 0;
						controller.select_up = true;
					}
					if (controller.menu_exit == 1)
					{
						menu_selection = 9;
						controller.select_up = true;
					}
					if (pause_submenu == 2) /* Boosters submenu */
					{
						if (controller.menu_up == 1)
						{
							// Adding 4 under modulo 5 steps back one of the five booster rows.
							// Rows map to selection values 10 to 14, which the switch
							// below handles.
							sub_selection = (sub_selection + 4) % 5;
							menu_selection = sub_selection + 10;
							audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SWITCH, 1f, 0f);
						}
						if (controller.menu_down == 1)
						{
							sub_selection = (sub_selection + 1) % 5;
							menu_selection = sub_selection + 10;
							audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SWITCH, 1f, 0f);
						}
						if (controller.menu_select == 1)
						{
							menu_selection = sub_selection + 10;
							controller.select_up = true;
						}
					}
					// Map panning needs the map ability above zero. Stick movement is inverted
					// and scaled 5 on x and 4 on y per frame.
					if (pause_submenu == 0 && player.upgrade_level[PPGUpgrade.ABILITY_MAP] > 0)
					{
						if (!use_touch)
						{
							if (controller.stick_move != Vector2.zero)
							{
								map_center.x +=  controller.stick_move.x * -5;
								map_center.y +=  controller.stick_move.y * -4;
								LimitMapCenter();
							}
						}
						else
						{
							// On touch builds the stick still pans when a gamepad is in use;
							// otherwise a touch drag pans.
							if (controller.stick_move != Vector2.zero && controller.use_gamepad)
							{
								map_center.x +=  controller.stick_move.x * -5;
								map_center.y +=  controller.stick_move.y * -4;
								LimitMapCenter();
							}
							else if (controller.touch_frames_any > 0 && menu_selection < 0)
							{
								// Touch dragging only pans when no menu item is under the finger
								// (menu_selection below 0). Dividing by MAP_SCALE undoes the map scale.
								map_center += (controller.unity_touch_pos[0] - controller.last_touch_pos) / MAP_SCALE;
								LimitMapCenter();
							}
						}
					}
					// Tab changes only take effect when the requested tab differs from
					// pause_submenu, and they go through state 8 so the new submenu UI appears
					// after MENU_MINI_DELAY.
					if (controller.PushedSelect(0))
					{
						switch (menu_selection)
						{
							case 0: //Continue
								ui_manager.DestroyType(UIElementType.PAUSE_MENU_BG);
								ui_manager.DestroyType(UIElementType.PAUSE_BOOSTS);
								ui_manager.DestroyType(UIElementType.PAUSE_STATUS);
								pause_state = 10;
								audio.PlayCue((int)UnityCueID.ACB_CUE_PAUSE_BACK, 1f, 0f);
								break;
							case 1: //Map menu
								if (pause_submenu != 0)
								{
									ui_manager.DestroyType(UIElementType.PAUSE_BOOSTS);
									ui_manager.DestroyType(UIElementType.PAUSE_STATUS);
									pause_next_submenu = 0;
									pause_state = 8;
									pause_timer = 0f;
									audio.PlayCue((int)UnityCueID.ACB_CUE_PAUSE_CHANGE_MENU, 1f, 0f);
								}
								break;
							case 3: //Booster menu
								if (pause_submenu != 2)
								{
									highlight_boost = false;
									ui_manager.DestroyType(UIElementType.PAUSE_STATUS);
									pause_next_submenu = 2;
									pause_state = 8;
									pause_timer = 0f;
									menu_selection = MenuSelectDefault(10 + 0);
									sub_selection = 0;
									audio.PlayCue((int)UnityCueID.ACB_CUE_PAUSE_CHANGE_MENU, 1f, 0f);
								}
								break;
							case 2: //Status menu
								if (pause_submenu != 1)
								{
									ui_manager.DestroyType(UIElementType.PAUSE_BOOSTS);
									pause_next_submenu = 1;
									pause_state = 8;
									pause_timer = 0f;
									audio.PlayCue((int)UnityCueID.ACB_CUE_PAUSE_CHANGE_MENU, 1f, 0f);
								}
								break;
							case 9: //Main menu
								// pause_submenu -1 matches no tab, so if the exit is cancelled,
								// state 8 rebuilds the UI for pause_next_submenu.
								pause_submenu = -1;
								pause_state = 2;
								pause_timer = 0f;
								ui_manager.DestroyType(UIElementType.POPUP_MESSAGE_MINOR);
								ui_manager.DestroyType(UIElementType.PAUSE_BOOSTS);
								ui_manager.DestroyType(UIElementType.PAUSE_STATUS);
								audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SELECT, 1f, 0f);
								break;
							case 10: //We're hitting a booster
							case 11:
							case 12:
							case 13:
							case 14:
								SelectBooster(menu_selection - 10);
								break;
							default:
								break;
						}
					}
					break;
				case 2: // Open Escapable-Menu Prompt
					if (pause_timer > MENU_MINI_DELAY)
					{
						ui_manager.CreateUIElement(Vector3.zero, 8003, UIElementType.PAUSE_CONFIRM);
						// Exit confirmation uses rows 99 (exit) and 98 (cancel), with exit
						// preselected unless the mouse is in use.
						menu_selection = MenuSelectDefault(99);
						pause_state = 3;
					}
					break;
				case 3: // Active escapable menu
					if (controller.menu_up == 1 || controller.menu_down == 1)
					{
						menu_selection = (menu_selection == 98) ? 99 : 98;
						audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SWITCH, 1f, 0f);
					}
					if (controller.PushedSelect(98))
					{
						switch (menu_selection)
						{
							case 99: //Exit to Main Menu
								ui_manager.DestroyAll();
								pause_state = 9;
								pause_timer = 0;
								audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK, 1f, 0f);
								break;
							case 98: //Cancel Exit
								ui_manager.DestroyType(UIElementType.PAUSE_CONFIRM);
								pause_state = 8;
								// Cancelling returns through state 8 to the submenu held in
								// pause_next_submenu, reselecting the first booster row (10) when
								// that is the boosters tab.
								menu_selection = MenuSelectDefault((pause_next_submenu == 2) ? 10 : -1);
								sub_selection = 0;
								pause_timer = 0f;
								audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_BACK, 1f, 0f);
								break;
						}
					}
					break;
				case 8: // Switch to the next submenu
					if (pause_timer > MENU_MINI_DELAY)
					{
						pause_state = 1;
						pause_submenu = pause_next_submenu;
						// The map tab (0) needs no extra element because its view belongs to the
						// pause background.
						if (pause_submenu == 0)
						{
						}
						else if (pause_submenu == 2)
						{
							ui_manager.CreateUIElement(Vector3.zero, 8002, UIElementType.PAUSE_BOOSTS);
						}
						else if (pause_submenu == 1)
						{
							ui_manager.CreateUIElement(Vector3.zero, 8001, UIElementType.PAUSE_STATUS);
						}
					}
					break;
				case 9: // Escape from menu
					if (pause_timer > 0.50f)
					{
						// Only now is paused cleared and next_game_state set; room_prev -1 means
						// no previous room when play resumes.
						sub_state = 0; state_timer = 0;
						next_game_state = GameState.GS_MAIN_MENU;
						paused = false;
						room_prev = -1;
					}
					break;
				case 10:
					paused = false;
					break;
			}
			// States 9 and 10 are left out because the background has already been destroyed in
			// both.
			if (!ui_manager.TypeExists(UIElementType.PAUSE_MENU_BG) && pause_state < 9)
			{
				Debug.Log("NO PAUSE MENU: " + pause_state);
			}
		}
		/// <summary>
		/// Toggles booster index booster (0 to 4) for the pause boosters rows. An owned booster can
		/// always be switched off, but can be switched on only while fewer than booster_max are
		/// active; otherwise, or if it is not owned, a popup explains why.
		/// </summary>
		public
		void SelectBooster(int booster)
		{
			if (player.booster_got[booster])
			{
				// With booster_max 2 and two active, a third inactive booster is refused, but
				// either active one can still be turned off through the branch below.
				if (player.booster_max > player.BoostersActive())
				{	
					if (player.booster_active[booster])
					{
						player.booster_active[booster] = false;
						audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SELECT, 0.8f, -0.2f);
					}
					else
					{
						player.booster_active[booster] = true;
						audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SELECT, 0.9f, 0.1f);
					}
				}
				else if (player.booster_active[booster])
				{
					player.booster_active[booster] = false;
					audio.PlayCue((int)UnityCueID.ACB_CUE_MENU_SELECT, 0.8f, -0.2f);
				}
				else
				{
					audio.PlayCue((int)UnityCueID.ACB_CUE_CROSS, 1f, 0f);					
					PausePopupMessage(LS("PAUSE_DEACTIVATE_FIRST"));
				}
			}
			else
			{
				PausePopupMessage(LS("PAUSE_FIND_FIRST"));
				audio.PlayCue((int)UnityCueID.ACB_CUE_CROSS, 1f, 0f);
			}
		}
		
		/// <summary>
		/// Keeps at most one minor popup by destroying any existing one before creating the new one
		/// 280 units above centre.
		/// </summary>
		public
		void PausePopupMessage(string s)
		{
			ui_manager.DestroyType(UIElementType.POPUP_MESSAGE_MINOR);
			ui_manager.CreateUIElement(Vector3.up * 280, 8010, UIElementType.POPUP_MESSAGE_MINOR, s);
		}
		
		/// <summary>
		/// Allocates one UsablesData and one MapRoom for each of the MAX_ROOMS rooms before
		/// CreateMaps runs, then fills the first five entries of the C_map colour table.
		/// </summary>
		public
		void InitRooms()
		{
			room_usables = new UsablesData[MAX_ROOMS];
			for (int i = 0; i < MAX_ROOMS; ++i)
			{
				room_usables[i] = new UsablesData();
			}
			
			map_room = new MapRoom[MAX_ROOMS];
			for (int i = 0; i < MAX_ROOMS; ++i)
			{
				map_room[i] = new MapRoom();
			}
			
			CreateMaps();
			
			C_map[0] = C_white;
			C_map[1] = C_map_cave;
			C_map[2] = C_map_sewer;
			C_map[3] = C_map_city;
			C_map[4] = C_map_factory;
		}
		
		
		
		/// <summary>
		/// Restores new-game defaults: every room's usables and map entries, the world flags,
		/// counters and room indices. It calls Reset on the entries InitRooms created, so InitRooms
		/// must run first.
		/// </summary>
		public
		void ResetWorld()
		{
			num_saves = 0;
			for (int i = 0; i < MAX_ROOMS; ++i)
			{
				room_usables[i].Reset();
			}
			for (int i = 0; i < MAX_ROOMS; ++i)
			{
				map_room[i].Reset();
			}
			
			beat_mojo = false;
			visited_factory = false;
			visited_city = false;
			visited_sewer = false;
			robots_destroyed = 0;
			map_visit_count = 0;
			map_clear_count = 0;
			room_prev = -1;
		
			room_num = 0;
			num_keys = 0;
			boss_pct = 0;
			dc_health = 0;
			dc_booster = 0;
			dc_power = 0;
			dc_rooms = 0;
			dc_with_enemy = 0;
		}
		
		/// <summary>
		/// Sets room_sky from room_num: rooms 58, 59 and 63 always have sky, rooms 52, 56, 61 and
		/// 64 only in quest2, and all others none.
		/// </summary>
		public
		void SetRoomSky()
		{
			switch (room_num)
			{
				//Caverns
				case 58:
				case 59:
				case 63:
					room_sky = true;
					break;
				//Sewers
				case 52:
				case 56:
				//City
				case 61:
				case 64:
					room_sky = quest2;
					break;
				default:
					room_sky = false;
					break;
			}
		}
		
		/// <summary>
		/// Maps room_world 2, 3 and 4 to offsets 1, 2 and 3; every other world value gives 0.
		/// </summary>
		public
		int WorldMusicOffset()
		{
			switch (room_world)
			{
				case 2: return 1;
				case 3: return 2;
				case 4: return 3;
			}
			return 0;
		}
	}
}
