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
