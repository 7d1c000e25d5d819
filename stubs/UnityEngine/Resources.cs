// Stand-in for the game engine's asset loading: text from files under EngineHost.ResourcesRoot, blank placeholders for art and sound.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	// Text file content.
	public class TextAsset : Object
	{
		readonly string content;

		internal TextAsset(string name, string text)
		{
			this.name = name;
			content = text ?? "";
		}

		public string text
		{
			get { return content; }
		}
	}

	// Loads assets by path (relative to the resources root, no extension).
	public static class Resources
	{
		// Placeholders handed out so far, so a path always gives the same object.
		static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

		// TextAsset: <root>/<path>.txt read as Latin-1, null when there is no such file.
		// Texture or Texture2D: blank 4x4 texture; MovieTexture: blank movie; AudioClip: blank clip.
		// Other types: null.
		public static Object Load(string path, Type type)
		{
			if (path == null || type == null)
				return null;
			if (type == typeof(TextAsset))
				return LoadText(path);

			string name = AssetName(path);
			string key = type.FullName + "|" + path;
			Object asset;
			if (placeholders.TryGetValue(key, out asset))
				return asset;

			if (type == typeof(Texture2D) || type == typeof(Texture))
			{
				Texture2D t = new Texture2D(4, 4);
				t.name = name;
				asset = t;
			}
			else if (type == typeof(MovieTexture))
				asset = new MovieTexture(name, MovieTexture.PlaceholderDuration);
			else if (type == typeof(AudioClip))
				asset = new AudioClip(name, AudioClip.PlaceholderLength);
			else
				return null;

			placeholders[key] = asset;
			return asset;
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		// Nothing is ever unloaded.
		public static void UnloadUnusedAssets()
		{
		}

		internal static void Reset()
		{
			placeholders.Clear();
		}

		static TextAsset LoadText(string path)
		{
			string root = EngineHost.ResourcesRoot;
			if (string.IsNullOrEmpty(root))
				return null;
			string rel = path.Replace('\\', '/').Replace('/', Path.DirectorySeparatorChar);
			string file = Path.Combine(root, rel + ".txt");
			if (!File.Exists(file))
				return null;
			return new TextAsset(AssetName(path), File.ReadAllText(file, Encoding.Latin1));
		}

		// Last part of the path, as assets are named.
		static string AssetName(string path)
		{
			string p = path.Replace('\\', '/');
			int i = p.LastIndexOf('/');
			return i < 0 ? p : p.Substring(i + 1);
		}
	}
}
