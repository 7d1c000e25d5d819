using System;
using System.IO;
using UnityEngine;
using Ralvelia;
using Xunit;

// the engine loop is static: one game at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ralvelia.Tests
{
	// Starts the game the way the host program does and feeds it frames of input
	public class GameHost
	{
		public UnityManager manager;
		public RGame game { get { return manager.game; } }

		// a fresh engine, the game's resources, a new data folder (or the one given), one frame run
		public static GameHost Start(string data = null)
		{
			EngineHost.Reset();
			EngineHost.ResourcesRoot = FindResources();
			EngineHost.DataPath = data ?? NewDataFolder();
			EngineHost.SetScreenSize(1280, 720);
			GameHost h = new GameHost();
			h.manager = new GameObject("UnityManager").AddComponent<UnityManager>();
			h.Frames(1);
			return h;
		}

		public static string NewDataFolder()
		{
			return Path.Combine(Path.GetTempPath(), "ralvelia-test-" + Guid.NewGuid().ToString("N"));
		}

		// n frames with these keys held on the first one, none after
		public void Frames(int n, params KeyCode[] keys)
		{
			for (int i = 0; i < n && !EngineHost.QuitRequested; i++)
			{
				EngineHost.SetKeys(i == 0 ? keys : new KeyCode[0]);
				EngineHost.RunFrame();
			}
		}

		// n frames with the keys held on each
		public void Hold(int n, params KeyCode[] keys)
		{
			for (int i = 0; i < n; i++)
			{
				EngineHost.SetKeys(keys);
				EngineHost.RunFrame();
			}
			EngineHost.SetKeys(new KeyCode[0]);
		}

		// walks with the key held until she is sent to room, then lets her arrive (frames)
		public void WalkInto(int room, KeyCode key, int arrive = 60)
		{
			for (int i = 0; i < 900 && game.room_num != room; i++)
				Hold(1, key);
			Assert.Equal(room, game.room_num);
			Frames(arrive);
		}

		// presses the key and waits until the state is reached (at most max frames)
		public void PressUntil(KeyCode key, RGame.GameState state, int max = 600)
		{
			Frames(1, key);
			RunUntil(state, max);
		}

		public void RunUntil(RGame.GameState state, int max = 600)
		{
			for (int i = 0; i < max && game.game_state != state; i++)
				Frames(1);
			Assert.Equal(state, game.game_state);
		}

		// a start on a new data folder (or the one given) to the main menu; the first run on a data
		// folder goes through the graphics menu
		public static GameHost ToMainMenu(string data = null, bool first_run = false)
		{
			GameHost h = Start(data);
			h.SkipToMainMenu(data == null || first_run);
			return h;
		}

		// from the start: past the logos; on a first run the graphics menu, apply and back; then the
		// main menu's first frames
		public void SkipToMainMenu(bool first_run = true)
		{
			PressUntil(KeyCode.Return, RGame.GameState.GS_INIT);
			if (first_run)
			{
				PressUntil(KeyCode.Return, RGame.GameState.GS_GRAPHICS);
				Frames(2);
				for (int i = 0; i < 4; i++)
					Frames(3, KeyCode.DownArrow);
				Frames(3, KeyCode.Return); // apply
				PressUntil(KeyCode.Escape, RGame.GameState.GS_MAIN_MENU);
			}
			RunUntil(RGame.GameState.GS_MAIN_MENU);
			Frames(3);
		}

		// a first run to the main menu, then a new game: she has landed in room 00
		public static GameHost NewGame()
		{
			GameHost h = ToMainMenu();
			h.StartGame();
			return h;
		}

		// from the main menu: New game, quest 1 (or 2), the offered difficulty; slot 1 is highlighted
		public void ToSaveSlots(bool quest2 = false)
		{
			Frames(3, KeyCode.DownArrow);
			PressUntil(KeyCode.Return, RGame.GameState.GS_QUEST_SELECT);
			Frames(3, KeyCode.DownArrow);
			if (quest2)
				Frames(3, KeyCode.DownArrow);
			PressUntil(KeyCode.Return, RGame.GameState.GS_DIFF_SELECT);
			Frames(3);
			PressUntil(KeyCode.Return, RGame.GameState.GS_SAVE_SLOTS);
			Frames(3, KeyCode.DownArrow);
		}

		// from the main menu: a new game of quest 1 (or 2) in slot 1 (overwritten if used), the movies
		// skipped; she has landed in room 00
		public void StartGame(bool quest2 = false)
		{
			ToSaveSlots(quest2);
			Frames(1, KeyCode.Return);
			Frames(30);
			if (game.save_slots[0].num_saves > 0 && game.game_state == RGame.GameState.GS_SAVE_SLOTS)
			{
				Frames(3, KeyCode.DownArrow); // overwrite
				Frames(1, KeyCode.Return);
			}
			SkipMovies();
			Frames(150);
		}

		// selects through any movie until play goes on (or max frames)
		public void SkipMovies(int max = 900)
		{
			for (int i = 0; i < max && game.game_state != RGame.GameState.GS_GAMEPLAY; i += 10)
				Frames(10, game.game_state == RGame.GameState.GS_MOVIE ? KeyCode.Return : KeyCode.None);
			Assert.Equal(RGame.GameState.GS_GAMEPLAY, game.game_state);
		}

		static string FindResources()
		{
			for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
			{
				string p = Path.Combine(d.FullName, "src", "Resources");
				if (Directory.Exists(p))
					return p;
			}
			throw new DirectoryNotFoundException("src/Resources");
		}
	}
}
