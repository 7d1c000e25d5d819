// Stand-in for the game engine's input API: answers from the keys and mouse EngineHost sets for the frame.
using System;

namespace UnityEngine
{
	// Key and button codes. Saved bindings are these numbers; JoystickButton0..19 must stay 330..349.
	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Quote = 39,
		Comma = 44,
		Minus = 45,
		Period = 46,
		Slash = 47,
		Alpha0 = 48,
		Alpha1 = 49,
		Alpha2 = 50,
		Alpha3 = 51,
		Alpha4 = 52,
		Alpha5 = 53,
		Alpha6 = 54,
		Alpha7 = 55,
		Alpha8 = 56,
		Alpha9 = 57,
		Semicolon = 59,
		Equals = 61,
		LeftBracket = 91,
		Backslash = 92,
		RightBracket = 93,
		BackQuote = 96,
		A = 97,
		B = 98,
		C = 99,
		D = 100,
		E = 101,
		F = 102,
		G = 103,
		H = 104,
		I = 105,
		J = 106,
		K = 107,
		L = 108,
		M = 109,
		N = 110,
		O = 111,
		P = 112,
		Q = 113,
		R = 114,
		S = 115,
		T = 116,
		U = 117,
		V = 118,
		W = 119,
		X = 120,
		Y = 121,
		Z = 122,
		Delete = 127,
		Keypad0 = 256,
		Keypad1 = 257,
		Keypad2 = 258,
		Keypad3 = 259,
		Keypad4 = 260,
		Keypad5 = 261,
		Keypad6 = 262,
		Keypad7 = 263,
		Keypad8 = 264,
		Keypad9 = 265,
		KeypadEnter = 271,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Insert = 277,
		Home = 278,
		End = 279,
		PageUp = 280,
		PageDown = 281,
		F1 = 282,
		F2 = 283,
		F3 = 284,
		F4 = 285,
		F5 = 286,
		F6 = 287,
		F7 = 288,
		F8 = 289,
		F9 = 290,
		F10 = 291,
		F11 = 292,
		F12 = 293,
		CapsLock = 301,
		RightShift = 303,
		LeftShift = 304,
		RightControl = 305,
		LeftControl = 306,
		RightAlt = 307,
		LeftAlt = 308,
		Mouse0 = 323,
		Mouse1 = 324,
		Mouse2 = 325,
		Mouse3 = 326,
		Mouse4 = 327,
		Mouse5 = 328,
		Mouse6 = 329,
		JoystickButton0 = 330,
		JoystickButton1 = 331,
		JoystickButton2 = 332,
		JoystickButton3 = 333,
		JoystickButton4 = 334,
		JoystickButton5 = 335,
		JoystickButton6 = 336,
		JoystickButton7 = 337,
		JoystickButton8 = 338,
		JoystickButton9 = 339,
		JoystickButton10 = 340,
		JoystickButton11 = 341,
		JoystickButton12 = 342,
		JoystickButton13 = 343,
		JoystickButton14 = 344,
		JoystickButton15 = 345,
		JoystickButton16 = 346,
		JoystickButton17 = 347,
		JoystickButton18 = 348,
		JoystickButton19 = 349
	}

	// One finger on a touch screen.
	public struct Touch
	{
		public Vector2 position;
	}

	// Keyboard, mouse and pad state of the current frame.
	public static class Input
	{
		// Held this frame.
		public static bool GetKey(KeyCode key)
		{
			return EngineHost.KeyHeld(key, false);
		}

		// Held this frame and not on the previous one.
		public static bool GetKeyDown(KeyCode key)
		{
			return EngineHost.KeyHeld(key, false) && !EngineHost.KeyHeld(key, true);
		}

		// Any key or mouse button went down this frame.
		public static bool anyKeyDown
		{
			get { return EngineHost.AnyWentDown(); }
		}

		// Buttons: 0 left, 1 right, 2 middle.
		public static bool GetMouseButton(int button)
		{
			return GetKey(MouseKey(button));
		}

		public static bool GetMouseButtonDown(int button)
		{
			return GetKeyDown(MouseKey(button));
		}

		static KeyCode MouseKey(int button)
		{
			if (button < 0 || button > 6)
				throw new ArgumentException("Invalid mouse button index " + button);
			return KeyCode.Mouse0 + button;
		}

		// Pointer in pixels, origin bottom-left.
		public static Vector3 mousePosition
		{
			get { return EngineHost.mousePosition; }
		}

		// No touch screen here: always 0.
		public static int touchCount
		{
			get { return 0; }
		}

		// There are no touches, so every index is out of range.
		public static Touch GetTouch(int index)
		{
			throw new ArgumentException("Index out of bounds: no touch screen (touchCount is 0)");
		}

		// Names of the connected pads (empty unless the host set some).
		public static string[] GetJoystickNames()
		{
			return (string[])EngineHost.joystickNames.Clone();
		}
	}
}
