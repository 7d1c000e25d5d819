using UnityEngine;
using Ralvelia;
using Xunit;

namespace Ralvelia.Tests
{
	// rules the menus rest on: select/back, the UI pool and its draw order, text lookup
	public class MenuRulesTests
	{
		[Fact]
		public void BackPressSelectsTheBackItemExceptOnTheFirstFrameOfAState()
		{
			GameHost h = GameHost.Start();
			Controller c = h.game.controller;
			h.game.second_frame = false;
			h.game.menu_selection = 0;

			EngineHost.SetKeys(new[] { KeyCode.Escape });
			c.Update();
			Assert.False(c.PushedSelect()); // no back item: back is not a select
			Assert.Equal(0, h.game.menu_selection);
			Assert.True(c.PushedSelect(3));
			Assert.Equal(3, h.game.menu_selection);

			h.game.second_frame = true; // the press that opened this state
			h.game.menu_selection = 0;
			Assert.False(c.PushedSelect(3));
			Assert.Equal(0, h.game.menu_selection);
		}

		[Fact]
		public void UIPoolRefusesWhenFullAndDrawsBySort()
		{
			GameHost h = GameHost.Start();
			UIManager ui = h.game.ui_manager;
			int front = ui.CreateUIElement(new Vector2(-5000f, 0f), 5000, UIElementType.SKIP);
			int back = ui.CreateUIElement(new Vector2(5000f, 0f), 1000, UIElementType.SKIP);
			Assert.True(front < back);
			for (int i = 0; i < 10; i++)
				ui.Update(); // fade in
			h.game.Draw();

			// the lower sort (placed right) reaches the UI layer's buffer first
			UnityRenderLayer layer = h.game.url[14];
			int first_left = -1, first_right = -1;
			for (int i = 0; i < layer.quads_drawn * 4; i++)
			{
				if (first_left < 0 && layer.MXvertices[i].x < -3000f) first_left = i;
				if (first_right < 0 && layer.MXvertices[i].x > 3000f) first_right = i;
			}
			Assert.True(first_right >= 0 && first_left > first_right);

			int n = 0;
			while (ui.CreateUIElement(Vector2.zero, 0, UIElementType.SKIP) >= 0)
				n++;
			Assert.Equal(UIManager.MAX_UI_ELEMENTS - 2, n);
			Assert.Equal(-1, ui.CreateUIElement(Vector2.zero, 0, UIElementType.SKIP, "a", "b"));
		}

		[Fact]
		public void TextIsTheKeyUntilALanguageIsLoaded()
		{
			GameHost h = GameHost.Start();
			Assert.Equal("MENU_OFF", h.game.LS("MENU_OFF"));
			string name = h.game.achieve_manager.achieve_names[0];

			h.game.localizer.LoadLanguage("english");
			Assert.Equal("OFF", h.game.LS("MENU_OFF"));
			Assert.Equal("NO_SUCH_KEY", h.game.LS("NO_SUCH_KEY"));
			Assert.NotEqual(name, h.game.achieve_manager.achieve_names[0]); // rebuilt in the language

			h.game.localizer.LoadLanguage("no_such_language"); // keeps the texts it had
			Assert.Equal("OFF", h.game.LS("MENU_OFF"));
		}

		// every glyph of a font lies inside its atlas, and neighbours share at most a border of a pixel or two
		[Fact]
		public void EachGlyphHasItsOwnPlaceInItsFontsAtlas()
		{
			GameHost h = GameHost.Start();
			foreach (FontInfo f in h.game.font)
			{
				CharInfo[] c = f.char_infos;
				for (int i = 0; i < c.Length; i++)
				{
					if (c[i].width == 0)
						continue;
					Assert.True(c[i].x + c[i].width <= f.char_res_w && c[i].y + c[i].height <= f.char_res_h, "glyph " + i);
					for (int j = i + 1; j < c.Length; j++)
					{
						int w = System.Math.Min(c[i].x + c[i].width, c[j].x + c[j].width) - System.Math.Max(c[i].x, c[j].x);
						int hh = System.Math.Min(c[i].y + c[i].height, c[j].y + c[j].height) - System.Math.Max(c[i].y, c[j].y);
						Assert.True(c[j].width == 0 || System.Math.Min(w, hh) <= 2, "glyphs " + i + " and " + j);
					}
				}
			}
		}
	}
}
