// Stand-in for the game engine's application, time, screen and log API: answers from what EngineHost sets and records.
using System;
using System.IO;

namespace UnityEngine
{
	// The running program.
	public static class Application
	{
		// The editor only when the host says so (EngineHost.IsEditor).
		public static bool isEditor
		{
			get { return EngineHost.IsEditor; }
		}

		// Asks the host to stop (EngineHost.QuitRequested).
		public static void Quit()
		{
			EngineHost.QuitRequested = true;
		}

		// Opens nothing: there is no browser here.
		public static void OpenURL(string url)
		{
		}

		// Does nothing anyone can see: there is no renderer, so there is no picture to save.
		public static void CaptureScreenshot(string filename, int superSize)
		{
		}

		// The folder the host set (EngineHost.DataPath), created when missing.
		public static string persistentDataPath
		{
			get
			{
				string path = EngineHost.DataPath;
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Path.GetTempPath(), "Ralvelia");
				Directory.CreateDirectory(path);
				return path;
			}
		}
	}

	// Frame clock, advanced by EngineHost.RunFrame.
	public static class Time
	{
		// Fixed frame length, 1/60 s.
		public static float deltaTime
		{
			get { return EngineHost.FrameTime; }
		}

		// Seconds from the first frame to the start of this one.
		public static float time
		{
			get { return EngineHost.FrameCount * EngineHost.FrameTime; }
		}

		// Same as time: there is only one level.
		public static float timeSinceLevelLoad
		{
			get { return time; }
		}
	}

	// A display mode.
	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public int refreshRate { get; set; }
	}

	// The window: its size is set by the host (EngineHost.SetScreenSize) or by SetResolution.
	public static class Screen
	{
		internal const int DefaultWidth = 1280;
		internal const int DefaultHeight = 720;

		static readonly int[,] modes =
		{
			{ 640, 480 }, { 800, 600 }, { 1024, 576 }, { 1024, 768 }, { 1152, 864 }, { 1280, 720 },
			{ 1280, 800 }, { 1280, 960 }, { 1440, 900 }, { 1600, 900 }, { 1680, 1050 }, { 1920, 1080 }
		};

		internal static int screen_width = DefaultWidth;
		internal static int screen_height = DefaultHeight;

		public static int width
		{
			get { return screen_width; }
		}

		public static int height
		{
			get { return screen_height; }
		}

		// Kept; there is no cursor to hide.
		public static bool lockCursor { get; set; }

		public static bool fullScreen { get; set; }

		// Takes effect at once.
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			screen_width = width;
			screen_height = height;
			fullScreen = fullscreen;
		}

		// Fixed list of common 4:3, 16:10 and 16:9 modes at 60 Hz, smallest first.
		public static Resolution[] resolutions
		{
			get
			{
				Resolution[] r = new Resolution[modes.GetLength(0)];
				for (int i = 0; i < r.Length; i++)
					r[i] = new Resolution { width = modes[i, 0], height = modes[i, 1], refreshRate = 60 };
				return r;
			}
		}

		internal static void Reset()
		{
			screen_width = DefaultWidth;
			screen_height = DefaultHeight;
			lockCursor = false;
			fullScreen = false;
		}
	}

	// Graphics quality settings; only kept.
	public static class QualitySettings
	{
		internal const int DefaultVSyncCount = 1;

		// 0 = off, 1 = every screen refresh.
		public static int vSyncCount { get; set; } = DefaultVSyncCount;
	}

	// Log: each line goes to EngineHost.Logged listeners.
	public static class Debug
	{
		public static void Log(object message)
		{
			EngineHost.WriteLog(message == null ? "Null" : message.ToString());
		}
	}
}
