using UnityEngine;
using System;

namespace Ralvelia
{
	// reads keyboard, gamepad buttons and the pointer once a frame into menu edges, movement and bindings
	public class Controller
	{
		/* Default bindings (ResetKeyboard / ResetGamepad; saved as ints ZK* / ZG*):
		 *
		 * action        keyboard            gamepad (JoystickButtonN, 360 label)
		 * move up       UpArrow             JoystickButton10 (d-pad up)
		 * move down     DownArrow           JoystickButton11 (d-pad down)
		 * move left     LeftArrow           JoystickButton12 (d-pad left)
		 * move right    RightArrow          JoystickButton13 (d-pad right)
		 * punch left    Z                   JoystickButton2 (X)
		 * punch right   X                   JoystickButton1 (B)
		 * dash          C                   JoystickButton0 (A)
		 * weapon        V                   JoystickButton3 (Y)
		 * girl prev     A                   JoystickButton4 (LB)
		 * girl next     S                   JoystickButton5 (RB)
		 * exit          Q                   JoystickButton6 (BACK)
		 * pause         Escape (fixed)      JoystickButton7 (START)
		 * pause tabs    A / S (fixed)       JoystickButton4 / 5 (LB / RB)
		 * menu select   Return, KeypadEnter, Space (fixed)    JoystickButton0 (A)
		 * menu back     Escape, Backspace (fixed)             JoystickButton1 (B)
		 * Menus also move with the arrow keys whatever up/down are bound to.
		 */

		public const int NUM_TOUCH_BUTTONS = 6; // 0 stick, 1 weapon, 2 punch/fly, 3 dash, 4 pause, 5 girl
		public const int REPEAT_DELAY = 15; // frames held before menu up/down repeat (MENU_MINI_DELAY 0.25 s)
		public const int REPEAT_RATE = 6; // frames between repeats
		public const float VJ_RANGE = 60f; // virtual stick: UI units for a full deflection

		public RGame game;

		// keyboard bindings (pause, lb, rb are fixed and not saved)
		public KeyCode kc_kb_up;
		public KeyCode kc_kb_down;
		public KeyCode kc_kb_left;
		public KeyCode kc_kb_right;
		public KeyCode kc_kb_exit;
		public KeyCode kc_kb_pause;
		public KeyCode kc_kb_fire_left;
		public KeyCode kc_kb_fire_right;
		public KeyCode kc_kb_dash;
		public KeyCode kc_kb_weapon;
		public KeyCode kc_kb_girl_next;
		public KeyCode kc_kb_girl_prev;
		public KeyCode kc_kb_lb;
		public KeyCode kc_kb_rb;

		// gamepad bindings (all saved)
		public KeyCode kc_gp_up;
		public KeyCode kc_gp_down;
		public KeyCode kc_gp_left;
		public KeyCode kc_gp_right;
		public KeyCode kc_gp_select;
		public KeyCode kc_gp_back;
		public KeyCode kc_gp_lb;
		public KeyCode kc_gp_rb;
		public KeyCode kc_gp_exit;
		public KeyCode kc_gp_pause;
		public KeyCode kc_gp_fire_left;
		public KeyCode kc_gp_fire_right;
		public KeyCode kc_gp_dash;
		public KeyCode kc_gp_weapon;
		public KeyCode kc_gp_girl_next;
		public KeyCode kc_gp_girl_prev;

		// 1 on the frame the input goes down (menu_up/down also on auto-repeat frames), else 0
		public int menu_up;
		public int menu_down;
		public int menu_select;
		public int menu_back;
		public int menu_exit;
		public int menu_lb;
		public int menu_rb;
		public int button_pause;

		// play actions: 1 on the frame the input goes down, 2 while it stays held, else 0
		public int button_fire_left;
		public int button_fire_right;
		public int button_dash;
		public int button_weapon;
		public int button_girl_prev;
		public int button_girl_next;

		// a select to act on this frame: pointer release, or set by code to fake one (RGame clears it)
		public bool select_up;

		public Vector2 stick_move; // movement, each axis -1..1, y down
		public Vector2 vj_pos; // virtual stick deflection, length <= 1

		// pointer in UI space (origin screen centre, y down), as UpdateInput computed it
		public Vector2[] unity_touch_pos;
		public Vector2 last_touch_pos; // unity_touch_pos[0] of the previous frame
		public Vector2 touch_posL; // last pointer position on the left half
		public Vector2 touch_posR; // last pointer position on the right half
		public int touch_frames_any; // frames the pointer is held; -1 = held into a new state, blocked until release

		public TouchButton[] touch_button;

		public bool use_gamepad; // a gamepad button was the last input used
		public bool use_touch; // touch screen instead of mouse (copied to game.use_touch)

		private int hold_up;
		private int hold_down;
		private Vector3 last_mouse;
		private bool mouse_seen;

		private static KeyCode[] all_keys; // every KeyCode, for capturing a new binding

		public Controller(RGame g)
		{
			game = g;

			unity_touch_pos = new Vector2[1];
			touch_button = new TouchButton[NUM_TOUCH_BUTTONS];
			for (int i = 0; i < NUM_TOUCH_BUTTONS; i++)
			{
				touch_button[i] = new TouchButton();
			}

			if (all_keys == null)
			{
				all_keys = (KeyCode[]) Enum.GetValues(typeof(KeyCode));
			}

			ResetKeyboard();
			ResetGamepad();
		}

		public void ResetKeyboard()
		{
			kc_kb_up = KeyCode.UpArrow;
			kc_kb_down = KeyCode.DownArrow;
			kc_kb_left = KeyCode.LeftArrow;
			kc_kb_right = KeyCode.RightArrow;
			kc_kb_exit = KeyCode.Q;
			kc_kb_pause = KeyCode.Escape;
			kc_kb_fire_left = KeyCode.Z;
			kc_kb_fire_right = KeyCode.X;
			kc_kb_dash = KeyCode.C;
			kc_kb_weapon = KeyCode.V;
			kc_kb_girl_prev = KeyCode.A;
			kc_kb_girl_next = KeyCode.S;
			kc_kb_lb = KeyCode.A;
			kc_kb_rb = KeyCode.S;
		}

		public void ResetGamepad()
		{
			kc_gp_up = KeyCode.JoystickButton10;
			kc_gp_down = KeyCode.JoystickButton11;
			kc_gp_left = KeyCode.JoystickButton12;
			kc_gp_right = KeyCode.JoystickButton13;
			kc_gp_select = KeyCode.JoystickButton0;
			kc_gp_back = KeyCode.JoystickButton1;
			kc_gp_lb = KeyCode.JoystickButton4;
			kc_gp_rb = KeyCode.JoystickButton5;
			kc_gp_exit = KeyCode.JoystickButton6;
			kc_gp_pause = KeyCode.JoystickButton7;
			kc_gp_fire_left = KeyCode.JoystickButton2;
			kc_gp_fire_right = KeyCode.JoystickButton1;
			kc_gp_dash = KeyCode.JoystickButton0;
			kc_gp_weapon = KeyCode.JoystickButton3;
			kc_gp_girl_prev = KeyCode.JoystickButton4;
			kc_gp_girl_next = KeyCode.JoystickButton5;
		}

		// once a frame, after RGame.UpdateInput and before the state handlers
		public void Update()
		{
			bool gp = game.opt_allow_gamepad;

			// menu edges
			menu_up = Repeat(Held(kc_kb_up) || Input.GetKey(KeyCode.UpArrow) || (gp && Held(kc_gp_up)), ref hold_up);
			menu_down = Repeat(Held(kc_kb_down) || Input.GetKey(KeyCode.DownArrow) || (gp && Held(kc_gp_down)), ref hold_down);
			menu_select = Down(KeyCode.Return) || Down(KeyCode.KeypadEnter) || Down(KeyCode.Space) || (gp && Down(kc_gp_select)) ? 1 : 0;
			menu_back = Down(KeyCode.Escape) || Down(KeyCode.Backspace) || (gp && Down(kc_gp_back)) ? 1 : 0;
			menu_exit = Down(kc_kb_exit) || (gp && Down(kc_gp_exit)) ? 1 : 0;
			menu_lb = Down(kc_kb_lb) || (gp && Down(kc_gp_lb)) ? 1 : 0;
			menu_rb = Down(kc_kb_rb) || (gp && Down(kc_gp_rb)) ? 1 : 0;
			button_pause = Down(kc_kb_pause) || (gp && Down(kc_gp_pause)) ? 1 : 0;
			button_fire_left = Action(kc_kb_fire_left, kc_gp_fire_left, gp);
			button_fire_right = Action(kc_kb_fire_right, kc_gp_fire_right, gp);
			button_dash = Action(kc_kb_dash, kc_gp_dash, gp);
			button_weapon = Action(kc_kb_weapon, kc_gp_weapon, gp);
			button_girl_prev = Action(kc_kb_girl_prev, kc_gp_girl_prev, gp);
			button_girl_next = Action(kc_kb_girl_next, kc_gp_girl_next, gp);

			// which device was used last
			bool pad_down = gp && AnyGamepadDown();
			bool mouse_down = Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1) || Input.GetMouseButtonDown(2);
			Vector3 mp = Input.mousePosition;
			bool mouse_moved = mouse_seen && mp != last_mouse;
			last_mouse = mp;
			mouse_seen = true;

			if (pad_down)
			{
				use_gamepad = true;
			}
			else if (Input.anyKeyDown || mouse_moved)
			{
				use_gamepad = false;
			}

			// keys take the menus back from the pointer; moving or clicking the mouse hands them to it
			if (menu_up == 1 || menu_down == 1 || menu_select == 1 || menu_back == 1 || menu_lb == 1 || menu_rb == 1)
			{
				game.menu_use_mouse = false;
			}
			if (!use_touch && (mouse_moved || mouse_down))
			{
				game.menu_use_mouse = true;
			}

			UpdatePointer();

			// movement from the bound directions, plus the virtual stick on touch screens
			stick_move.x = Axis(Held(kc_kb_left) || (gp && Held(kc_gp_left)), Held(kc_kb_right) || (gp && Held(kc_gp_right)));
			stick_move.y = Axis(Held(kc_kb_up) || (gp && Held(kc_gp_up)), Held(kc_kb_down) || (gp && Held(kc_gp_down)));
			if (use_touch)
			{
				stick_move.x = Mathf.Clamp(stick_move.x + vj_pos.x, -1f, 1f);
				stick_move.y = Mathf.Clamp(stick_move.y + vj_pos.y, -1f, 1f);
			}
		}

		// pointer position, hold count and release (a release is a select, like InputPressComplete)
		private void UpdatePointer()
		{
			last_touch_pos = unity_touch_pos[0];
			unity_touch_pos[0] = game.mouse_position_ui;
			bool was_blocked = touch_frames_any < 0;

			int frames = use_touch ? game.touch_frames : game.mouse_frames;
			if (frames <= 0)
			{
				touch_frames_any = 0;
			}
			else if (touch_frames_any < 0 || (game.second_frame && frames > 1))
			{
				touch_frames_any = -1;
			}
			else
			{
				touch_frames_any = frames;
			}

			if (frames > 0)
			{
				if (unity_touch_pos[0].x < 0f)
				{
					touch_posL = unity_touch_pos[0];
				}
				else
				{
					touch_posR = unity_touch_pos[0];
				}
			}

			// virtual stick: a held touch on the left half deflects it from the stick button
			vj_pos = Vector2.zero;
			if (use_touch && touch_frames_any > 0 && unity_touch_pos[0].x < 0f)
			{
				vj_pos = (touch_posL - touch_button[0].pos) / VJ_RANGE;
				float m = vj_pos.magnitude;
				if (m > 1f)
				{
					vj_pos = vj_pos / m;
				}
			}

			// a press held into this state does not select when it ends
			if ((game.mouse_up || game.touch_up) && game.menu_use_mouse && !was_blocked)
			{
				select_up = true;
			}
		}

		// true when this frame holds a select, or a back press when back_selection >= 0 (it then
		// becomes menu_selection); the same shape as RGame.InputPressComplete
		public bool PushedSelect(int back_selection = -1)
		{
			if (select_up || menu_select == 1)
			{
				return true;
			}

			if (menu_back == 1 || menu_back == 2)
			{
				// not on the first frame of a state, so the press that opened a menu cannot close it
				if (back_selection > -1 && !game.second_frame)
				{
					game.menu_selection = back_selection;
					return true;
				}
			}
			return false;
		}

		// any key, button, click or touch went down this frame
		public bool PushedSomething()
		{
			return Input.anyKeyDown || game.touch_frames == 1;
		}

		// a keyboard key (not Escape, a mouse or a joystick button) went down: it goes to game.captured_input
		public bool CaptureKeyboardInput()
		{
			for (int i = 0; i < all_keys.Length; i++)
			{
				KeyCode kc = all_keys[i];
				if (kc == KeyCode.None || kc == KeyCode.Escape || IsMouse(kc) || IsJoystick(kc))
				{
					continue;
				}
				if (Input.GetKeyDown(kc))
				{
					game.captured_input = kc;
					return true;
				}
			}
			return false;
		}

		// a gamepad button (JoystickButton0..19) went down: it goes to game.captured_input
		public bool CaptureGamepadInput()
		{
			for (int i = 0; i < 20; i++)
			{
				KeyCode kc = KeyCode.JoystickButton0 + i;
				if (Input.GetKeyDown(kc))
				{
					game.captured_input = kc;
					return true;
				}
			}
			return false;
		}

		// binds game.captured_input to the controls row (1..12); a row that had it gets the old key
		public void AssignKeyboard(int selection)
		{
			if (selection == 6)
			{
				return; // keyboard pause is locked
			}
			KeyCode kc = game.captured_input;
			KeyCode old = GetKeyboard(selection);
			for (int i = 1; i <= 12; i++)
			{
				if (i != selection && i != 6 && GetKeyboard(i) == kc)
				{
					SetKeyboard(i, old);
				}
			}
			SetKeyboard(selection, kc);
		}

		public void AssignGamepad(int selection)
		{
			KeyCode kc = game.captured_input;
			KeyCode old = GetGamepad(selection);
			for (int i = 1; i <= 12; i++)
			{
				if (i != selection && GetGamepad(i) == kc)
				{
					SetGamepad(i, old);
				}
			}
			SetGamepad(selection, kc);
		}

		// PC: no touch screen, the pointer is the mouse
		public void InitTouch()
		{
			use_touch = false;
			game.use_touch = use_touch;
			InitTouchPositions();
		}

		// default layout for opt_vc_size and opt_vc_flip; stored opt_vc_offset (non-zero) are absolute
		public void InitTouchPositions()
		{
			float[] sizes = { 60f, 70f, 85f };
			float s = sizes[Mathf.Clamp(game.opt_vc_size, 0, 2)];
			float l = RGame.UI_LEFT;
			float r = RGame.UI_RIGHT;
			float t = RGame.UI_TOP;
			float b = RGame.UI_BOTTOM;

			SetTouchButton(0, new Vector2(l + 180f, b - 170f), 95f, true);
			SetTouchButton(1, new Vector2(r - 120f, b - 260f), s, false);
			SetTouchButton(2, new Vector2(r - 210f, b - 100f), s, false);
			SetTouchButton(3, new Vector2(r - 320f, b - 260f), s, false);
			SetTouchButton(4, new Vector2(r - 70f, t + 70f), 50f, false);
			SetTouchButton(5, new Vector2(r - 120f, b - 410f), s, false);

			if (game.opt_vc_flip)
			{
				FlipTouchButtons();
			}

			for (int i = 0; i < 4 && i < game.opt_vc_offset.Length; i++)
			{
				if (game.opt_vc_offset[i] != Vector2.zero)
				{
					touch_button[i].pos = game.opt_vc_offset[i];
					touch_button[i].left_side = touch_button[i].pos.x < 0f;
				}
				LimitTouchButton(i);
			}
		}

		// mirrors the layout left to right
		public void FlipTouchButtons()
		{
			for (int i = 0; i < NUM_TOUCH_BUTTONS; i++)
			{
				touch_button[i].pos.x = -touch_button[i].pos.x;
				touch_button[i].left_side = !touch_button[i].left_side;
			}
		}

		// keeps button i inside its half of the screen
		public void LimitTouchButton(int i)
		{
			TouchButton tb = touch_button[i];
			float m = tb.size;
			float min_x = tb.left_side ? RGame.UI_LEFT + m : m;
			float max_x = tb.left_side ? -m : RGame.UI_RIGHT - m;
			tb.pos.x = Mathf.Clamp(tb.pos.x, min_x, max_x);
			tb.pos.y = Mathf.Clamp(tb.pos.y, RGame.UI_TOP + m, RGame.UI_BOTTOM - m);
		}

		private void SetTouchButton(int i, Vector2 pos, float size, bool left)
		{
			touch_button[i].pos = pos;
			touch_button[i].size = size;
			touch_button[i].y_clip = size;
			touch_button[i].left_side = left;
			touch_button[i].flash = 0f;
		}

		// controls rows: 1 up, 2 down, 3 left, 4 right, 5 exit, 6 pause, 7 punch left, 8 punch right,
		// 9 dash, 10 weapon, 11 girl prev, 12 girl next
		private KeyCode GetKeyboard(int selection)
		{
			switch (selection)
			{
				case 1: return kc_kb_up;
				case 2: return kc_kb_down;
				case 3: return kc_kb_left;
				case 4: return kc_kb_right;
				case 5: return kc_kb_exit;
				case 6: return kc_kb_pause;
				case 7: return kc_kb_fire_left;
				case 8: return kc_kb_fire_right;
				case 9: return kc_kb_dash;
				case 10: return kc_kb_weapon;
				case 11: return kc_kb_girl_prev;
				case 12: return kc_kb_girl_next;
			}
			return KeyCode.None;
		}

		private void SetKeyboard(int selection, KeyCode kc)
		{
			switch (selection)
			{
				case 1: kc_kb_up = kc; break;
				case 2: kc_kb_down = kc; break;
				case 3: kc_kb_left = kc; break;
				case 4: kc_kb_right = kc; break;
				case 5: kc_kb_exit = kc; break;
				case 6: kc_kb_pause = kc; break;
				case 7: kc_kb_fire_left = kc; break;
				case 8: kc_kb_fire_right = kc; break;
				case 9: kc_kb_dash = kc; break;
				case 10: kc_kb_weapon = kc; break;
				case 11: kc_kb_girl_prev = kc; break;
				case 12: kc_kb_girl_next = kc; break;
			}
		}

		private KeyCode GetGamepad(int selection)
		{
			switch (selection)
			{
				case 1: return kc_gp_up;
				case 2: return kc_gp_down;
				case 3: return kc_gp_left;
				case 4: return kc_gp_right;
				case 5: return kc_gp_exit;
				case 6: return kc_gp_pause;
				case 7: return kc_gp_fire_left;
				case 8: return kc_gp_fire_right;
				case 9: return kc_gp_dash;
				case 10: return kc_gp_weapon;
				case 11: return kc_gp_girl_prev;
				case 12: return kc_gp_girl_next;
			}
			return KeyCode.None;
		}

		private void SetGamepad(int selection, KeyCode kc)
		{
			switch (selection)
			{
				case 1: kc_gp_up = kc; break;
				case 2: kc_gp_down = kc; break;
				case 3: kc_gp_left = kc; break;
				case 4: kc_gp_right = kc; break;
				case 5: kc_gp_exit = kc; break;
				case 6: kc_gp_pause = kc; break;
				case 7: kc_gp_fire_left = kc; break;
				case 8: kc_gp_fire_right = kc; break;
				case 9: kc_gp_dash = kc; break;
				case 10: kc_gp_weapon = kc; break;
				case 11: kc_gp_girl_prev = kc; break;
				case 12: kc_gp_girl_next = kc; break;
			}
		}

		private static bool Held(KeyCode kc)
		{
			return kc != KeyCode.None && Input.GetKey(kc);
		}

		private static bool Down(KeyCode kc)
		{
			return kc != KeyCode.None && Input.GetKeyDown(kc);
		}

		// 1 on the frame the keyboard or (if allowed) gamepad binding goes down, 2 while held, else 0
		private static int Action(KeyCode kb, KeyCode pad, bool gp)
		{
			if (Down(kb) || (gp && Down(pad)))
			{
				return 1;
			}
			return Held(kb) || (gp && Held(pad)) ? 2 : 0;
		}

		// 1 on the first held frame and on each repeat frame after REPEAT_DELAY, else 0
		private static int Repeat(bool held, ref int hold)
		{
			if (!held)
			{
				hold = 0;
				return 0;
			}
			hold++;
			if (hold == 1 || (hold > REPEAT_DELAY && (hold - REPEAT_DELAY - 1) % REPEAT_RATE == 0))
			{
				return 1;
			}
			return 0;
		}

		private static float Axis(bool neg, bool pos)
		{
			return (pos ? 1f : 0f) - (neg ? 1f : 0f);
		}

		private static bool AnyGamepadDown()
		{
			for (int i = 0; i < 20; i++)
			{
				if (Input.GetKeyDown(KeyCode.JoystickButton0 + i))
				{
					return true;
				}
			}
			return false;
		}

		private static bool IsMouse(KeyCode kc)
		{
			return kc >= KeyCode.Mouse0 && kc <= KeyCode.Mouse6;
		}

		// JoystickButton0..19 and any per-joystick codes the engine numbers above them
		private static bool IsJoystick(KeyCode kc)
		{
			return kc >= KeyCode.JoystickButton0;
		}
	}
}
