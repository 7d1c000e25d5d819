using UnityEngine;

namespace Ralvelia
{
	// one on-screen touch button (0 stick, 1 weapon, 2 punch/fly, 3 dash, 4 pause, 5 girl), UI space
	public class TouchButton
	{
		public Vector2 pos; // centre, UI space (origin screen centre, y down)
		public float size; // half extent before the 15-unit border DrawTouchControls takes off
		public float y_clip; // half height of the punch/fly bar (button 2)
		public float flash; // 1 when just moved or pressed, fades to 0
		public int tex_index; // UI atlas entry of the button's backdrop
		public bool left_side; // belongs to the left half of the screen (flip swaps it)

		public TouchButton()
		{
			pos = Vector2.zero;
			size = 70f;
			y_clip = 70f;
			flash = 0f;
			tex_index = 67;
			left_side = false;
		}
	}
}
