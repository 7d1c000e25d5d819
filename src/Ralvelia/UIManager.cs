using UnityEngine;

namespace Ralvelia
{
	// fixed pool of on-screen panels (UIElement): creates, fades out, updates and draws them by sort
	public class UIManager
	{
		// HUD + pause screen + popups + stacked achievement banners fit with room to spare
		public const int MAX_UI_ELEMENTS = 64;

		public UIElement[] ui_element;

		private int[] draw_order; // slot indices, reordered by sort before each Draw (no allocation)

		public UIManager(RGame g)
		{
			ui_element = new UIElement[MAX_UI_ELEMENTS];
			draw_order = new int[MAX_UI_ELEMENTS];
			for (int i = 0; i < MAX_UI_ELEMENTS; i++)
			{
				ui_element[i] = new UIElement(g);
			}
		}

		// first slot that is not alive, or -1 when the pool is full
		private int FreeSlot()
		{
			for (int i = 0; i < MAX_UI_ELEMENTS; i++)
			{
				if (!ui_element[i].alive)
				{
					return i;
				}
			}
			Debug.Log("UIManager: pool full (" + MAX_UI_ELEMENTS + ")");
			return -1;
		}

		// owner is never read; every element gets -1
		public int CreateUIElement(Vector2 pos, int sort, UIElementType t)
		{
			int i = FreeSlot();
			if (i >= 0)
			{
				ui_element[i].Create(pos, i, sort, t, -1);
			}
			return i;
		}

		public int CreateUIElement(Vector2 pos, int sort, UIElementType t, string s1)
		{
			int i = FreeSlot();
			if (i >= 0)
			{
				ui_element[i].Create(pos, i, sort, t, -1, s1);
			}
			return i;
		}

		public int CreateUIElement(Vector2 pos, int sort, UIElementType t, string s1, string s2)
		{
			int i = FreeSlot();
			if (i >= 0)
			{
				ui_element[i].Create(pos, i, sort, t, -1, s1, s2);
			}
			return i;
		}

		public int CreateUIElement(Vector2 pos, int sort, UIElementType t, string s1, string s2, string s3)
		{
			int i = FreeSlot();
			if (i >= 0)
			{
				ui_element[i].Create(pos, i, sort, t, -1, s1, s2, s3);
			}
			return i;
		}

		public int CreateUIElement(Vector2 pos, int sort, UIElementType t, string s1, string s2, int c)
		{
			int i = FreeSlot();
			if (i >= 0)
			{
				ui_element[i].Create(pos, i, sort, t, -1, s1, s2, c);
			}
			return i;
		}

		// fades out every alive element of this type; each one sets alive=false itself at alpha 0
		public void DestroyType(UIElementType t)
		{
			for (int i = 0; i < MAX_UI_ELEMENTS; i++)
			{
				if (ui_element[i].alive && ui_element[i].type == t)
				{
					ui_element[i].FadeAndDie();
				}
			}
		}

		// fades out every alive element (MAIN_BG slides out this way)
		public void DestroyAll()
		{
			for (int i = 0; i < MAX_UI_ELEMENTS; i++)
			{
				if (ui_element[i].alive)
				{
					ui_element[i].FadeAndDie();
				}
			}
		}

		public bool TypeExists(UIElementType t)
		{
			for (int i = 0; i < MAX_UI_ELEMENTS; i++)
			{
				if (ui_element[i].alive && ui_element[i].type == t)
				{
					return true;
				}
			}
			return false;
		}

		public void Update()
		{
			for (int i = 0; i < MAX_UI_ELEMENTS; i++)
			{
				if (ui_element[i].alive)
				{
					ui_element[i].Update();
				}
			}
		}

		// draws alive elements by ascending sort, ties in slot order (stable insertion sort)
		public void Draw()
		{
			int n = 0;
			for (int i = 0; i < MAX_UI_ELEMENTS; i++)
			{
				if (!ui_element[i].alive)
				{
					continue;
				}
				int s = ui_element[i].sort;
				int j = n;
				while (j > 0 && ui_element[draw_order[j - 1]].sort > s)
				{
					draw_order[j] = draw_order[j - 1];
					j--;
				}
				draw_order[j] = i;
				n++;
			}

			for (int k = 0; k < n; k++)
			{
				ui_element[draw_order[k]].Draw();
			}
		}
	}
}
