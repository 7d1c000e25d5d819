using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Ralvelia;

// The host's part of starting the game: what the engine does around UnityManager, and no more.
// dotnet run --project examples/Host -- [--frames N] [--input FILE] [--data DIR] [--editor true]
// Input file: one line a press, "FRAME KEY [FRAMES_HELD]" (KEY a KeyCode name, held 1 frame by default),
// or "FRAME Mouse X Y [FRAMES_HELD]" (pointer to pixel X, Y from the bottom left; held 0 frames = just moved there).
static class Program
{
	static int Main(string[] args)
	{
		int frames = 600;
		string input = null;
		string data = Path.Combine(Path.GetTempPath(), "ralvelia-data");
		bool editor = false; // run as in the editor: its debug keys (F3 deletes the save) work
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			switch (args[i])
			{
				case "--frames": frames = int.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
				case "--input": input = args[i + 1]; break;
				case "--data": data = args[i + 1]; break;
				case "--editor": editor = bool.Parse(args[i + 1]); break;
				default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
			}
		}

		var keys = new List<(int frame, KeyCode key, int held)>();
		var mouse = new List<(int frame, Vector2 pos, int held)>();
		if (input != null)
		{
			foreach (string line in File.ReadAllLines(input))
			{
				string[] f = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				if (f.Length < 2 || f[0].StartsWith("#"))
					continue;
				int frame = int.Parse(f[0], CultureInfo.InvariantCulture);
				if (f[1] == "Mouse")
				{
					Vector2 p = new Vector2(float.Parse(f[2], CultureInfo.InvariantCulture), float.Parse(f[3], CultureInfo.InvariantCulture));
					mouse.Add((frame, p, f.Length > 4 ? int.Parse(f[4], CultureInfo.InvariantCulture) : 1));
				}
				else
				{
					keys.Add((frame, (KeyCode)Enum.Parse(typeof(KeyCode), f[1]), f.Length > 2 ? int.Parse(f[2], CultureInfo.InvariantCulture) : 1));
				}
			}
		}

		EngineHost.ResourcesRoot = FindResources();
		EngineHost.DataPath = data;
		EngineHost.IsEditor = editor;
		EngineHost.SetScreenSize(1280, 720);
		EngineHost.Logged += s => Console.WriteLine(s);

		UnityManager manager = new GameObject("UnityManager").AddComponent<UnityManager>();

		string state = null;
		Vector2 pointer = Vector2.zero;
		int n = 0;
		for (; n < frames && !EngineHost.QuitRequested; n++)
		{
			var held = new List<KeyCode>();
			foreach (var k in keys)
			{
				if (n >= k.frame && n < k.frame + k.held)
					held.Add(k.key);
			}
			bool button = false;
			foreach (var m in mouse)
			{
				if (n == m.frame)
					pointer = m.pos;
				if (n >= m.frame && n < m.frame + m.held)
					button = true;
			}
			EngineHost.SetKeys(held);
			EngineHost.SetMouse(pointer, button);
			EngineHost.RunFrame();

			string now = manager.game.game_state.ToString();
			if (now != state)
			{
				state = now;
				Console.WriteLine("state " + state);
			}
		}
		Console.WriteLine("end frame=" + n + " state=" + manager.game.game_state + " sub=" + manager.game.sub_state + " room=" + manager.game.room_num);
		return 0;
	}

	// src/Resources of the checkout this program was built from
	static string FindResources()
	{
		for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
		{
			string p = Path.Combine(d.FullName, "src", "Resources");
			if (Directory.Exists(p))
				return p;
		}
		return Path.Combine("src", "Resources");
	}
}
