using UnityEngine;
using Ralvelia;
using Xunit;

namespace Ralvelia.Tests
{
	public class StartTests
	{
		// first run: logos, graphics menu, main menu, quit confirm, Yes; the second run goes straight to the main menu
		[Fact]
		public void StartsToTheMainMenuAndQuits()
		{
			GameHost h = GameHost.Start();
			string data = EngineHost.DataPath;
			Assert.Equal(RGame.GameState.GS_INIT0, h.game.game_state);
			h.Frames(1);
			Assert.True(h.game.url[0].quads_drawn > 0); // the logo on the backdrop layer
			h.SkipToMainMenu();

			Assert.True(h.game.url[14].quads_drawn > 0); // menu and its backdrop on the UI layer
			int sel = h.game.menu_selection;
			h.Frames(3, KeyCode.DownArrow);
			Assert.Equal(sel + 1, h.game.menu_selection);
			h.Frames(3, KeyCode.UpArrow);
			Assert.Equal(sel, h.game.menu_selection);

			h.PressUntil(KeyCode.Q, RGame.GameState.GS_QUIT_CONFIRM);
			h.Frames(3);
			h.Frames(60, KeyCode.Return); // Yes
			Assert.True(EngineHost.QuitRequested);

			h = GameHost.Start(data);
			h.RunUntil(RGame.GameState.GS_INIT);
			h.RunUntil(RGame.GameState.GS_MAIN_MENU, 300);
		}
	}
}
