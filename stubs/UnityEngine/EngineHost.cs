// Stand-in for the game engine's own frame loop: the host program and the tests set screen, input and folders here and run frames.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	// Host-facing side of the engine stand-in. One frame: Start (once) for each new script, Update for all,
	// LateUpdate for all, then playing movies and audio sources move on by one frame time; after the frame in which
	// Application.Quit was called, OnApplicationQuit for all.
	// All state is static: run one game at a time.
	public static class EngineHost
	{
		// Length of one frame in seconds (Time.deltaTime).
		public const float FrameTime = 1f / 60f;

		// A script component and its engine messages (null where it has none).
		sealed class Script
		{
			public MonoBehaviour behaviour;
			public Action awake;
			public Action start;
			public Action update;
			public Action late_update;
			public Action quit;
		}

		static readonly List<Script> scripts = new List<Script>();
		static readonly Dictionary<MonoBehaviour, Script> script_of = new Dictionary<MonoBehaviour, Script>();
		static readonly List<AudioSource> audio_sources = new List<AudioSource>();
		static readonly List<MovieTexture> playing_movies = new List<MovieTexture>();

		static bool quit_sent;
		static HashSet<KeyCode> keys_held = new HashSet<KeyCode>();
		static HashSet<KeyCode> keys_prev = new HashSet<KeyCode>();
		static readonly bool[] mouse_held = new bool[3];
		static readonly bool[] mouse_prev = new bool[3];
		internal static Vector3 mousePosition;
		internal static string[] joystickNames = new string[0];

		// Folder holding the game's data as the engine would ship it (text assets are <root>/<path>.txt).
		public static string ResourcesRoot { get; set; }

		// Folder returned by Application.persistentDataPath (created when first asked for).
		public static string DataPath { get; set; }

		// Application.isEditor: false unless the host runs as the editor would (its debug keys work).
		public static bool IsEditor { get; set; }

		// Set by Application.Quit.
		public static bool QuitRequested { get; internal set; }

		// Frames run so far (Time.frameCount).
		public static int FrameCount { get; private set; }

		// Every Debug.Log line.
		public static event Action<string> Logged;

		// Forgets all components, time, input, the quit flag and the editor flag;
		// screen back to 1280x720 and engine settings to their defaults. ResourcesRoot, DataPath and Logged listeners stay.
		public static void Reset()
		{
			scripts.Clear();
			script_of.Clear();
			audio_sources.Clear();
			playing_movies.Clear();
			keys_held = new HashSet<KeyCode>();
			keys_prev = new HashSet<KeyCode>();
			Array.Clear(mouse_held, 0, mouse_held.Length);
			Array.Clear(mouse_prev, 0, mouse_prev.Length);
			mousePosition = Vector3.zero;
			joystickNames = new string[0];
			QuitRequested = false;
			quit_sent = false;
			IsEditor = false;
			FrameCount = 0;
			Screen.Reset();
			QualitySettings.vSyncCount = QualitySettings.DefaultVSyncCount;
			Resources.Reset();
			Random.Reseed(Random.DefaultSeed);
		}

		public static void SetScreenSize(int width, int height)
		{
			Screen.screen_width = width;
			Screen.screen_height = height;
		}

		// The keys held this frame (replaces the previous set; stays until set again).
		public static void SetKeys(IEnumerable<KeyCode> held)
		{
			keys_held = held == null ? new HashSet<KeyCode>() : new HashSet<KeyCode>(held);
		}

		// Pointer in pixels (origin bottom-left) and the buttons held this frame.
		public static void SetMouse(Vector2 pixelPos, bool left, bool right = false)
		{
			mousePosition = new Vector3(pixelPos.x, pixelPos.y, 0f);
			mouse_held[0] = left;
			mouse_held[1] = right;
		}

		// Runs one frame (see the class comment), then keeps this frame's input for edge detection.
		public static void RunFrame()
		{
			Script[] now = scripts.ToArray();
			foreach (Script s in now)
			{
				if (Runs(s) && !s.behaviour.started)
				{
					s.behaviour.started = true;
					if (s.start != null)
						s.start();
				}
			}
			foreach (Script s in now)
			{
				if (Runs(s) && s.behaviour.started && s.update != null)
					s.update();
			}
			foreach (Script s in now)
			{
				if (Runs(s) && s.behaviour.started && s.late_update != null)
					s.late_update();
			}

			foreach (MovieTexture m in playing_movies.ToArray())
			{
				m.Advance(FrameTime);
				if (!m.isPlaying)
					playing_movies.Remove(m);
			}
			foreach (AudioSource a in audio_sources.ToArray())
				a.Advance(FrameTime);

			// a quit asked for during the frame is announced to the scripts at its end, once
			if (QuitRequested && !quit_sent)
			{
				quit_sent = true;
				foreach (Script s in now)
				{
					if (s.behaviour.awoken && s.quit != null)
						s.quit();
				}
			}

			keys_prev = new HashSet<KeyCode>(keys_held);
			Array.Copy(mouse_held, mouse_prev, mouse_held.Length);
			FrameCount++;
		}

		internal static void WriteLog(string line)
		{
			Action<string> listeners = Logged;
			if (listeners != null)
				listeners(line);
		}

		internal static void Register(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				Script s = new Script
				{
					behaviour = mb,
					awake = FindMessage(mb, "Awake"),
					start = FindMessage(mb, "Start"),
					update = FindMessage(mb, "Update"),
					late_update = FindMessage(mb, "LateUpdate"),
					quit = FindMessage(mb, "OnApplicationQuit")
				};
				scripts.Add(s);
				script_of[mb] = s;
			}
			AudioSource a = c as AudioSource;
			if (a != null)
				audio_sources.Add(a);
		}

		// Awake runs once, when the component is on an active object.
		internal static void AwakeIfNeeded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.awoken || mb.gameObject == null || !mb.gameObject.activeSelf)
				return;
			mb.awoken = true;
			Script s;
			if (script_of.TryGetValue(mb, out s) && s.awake != null)
				s.awake();
		}

		internal static void AddPlayingMovie(MovieTexture m)
		{
			if (!playing_movies.Contains(m))
				playing_movies.Add(m);
		}

		internal static bool KeyHeld(KeyCode key, bool previous)
		{
			int b = key - KeyCode.Mouse0;
			if (b >= 0 && b < mouse_held.Length)
				return previous ? mouse_prev[b] : mouse_held[b];
			return previous ? keys_prev.Contains(key) : keys_held.Contains(key);
		}

		internal static bool AnyWentDown()
		{
			foreach (KeyCode k in keys_held)
				if (!keys_prev.Contains(k))
					return true;
			for (int i = 0; i < mouse_held.Length; i++)
				if (mouse_held[i] && !mouse_prev[i])
					return true;
			return false;
		}

		static bool Runs(Script s)
		{
			MonoBehaviour mb = s.behaviour;
			return mb.awoken && mb.enabled && mb.gameObject != null && mb.gameObject.activeSelf;
		}

		// The parameterless instance method of that name, public or not, declared on the type or a base
		// below MonoBehaviour (most derived wins); null when there is none.
		static Action FindMessage(MonoBehaviour target, string name)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(flags))
				{
					if (m.Name != name || m.GetParameters().Length != 0 || m.IsGenericMethodDefinition)
						continue;
					if (m.ReturnType == typeof(void))
						return (Action)Delegate.CreateDelegate(typeof(Action), target, m);
					return () => Invoke(m, target);
				}
			}
			return null;
		}

		// Calls a non-void message, passing on its own exception rather than a reflection wrapper.
		static void Invoke(MethodInfo m, object target)
		{
			try
			{
				m.Invoke(target, null);
			}
			catch (TargetInvocationException e) when (e.InnerException != null)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}
}
