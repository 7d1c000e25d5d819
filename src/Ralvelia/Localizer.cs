using UnityEngine;
using System.Collections.Generic;

namespace Ralvelia
{
	// text table of the current language: key -> text, read from Resources/Languages/<name>.txt
	public class Localizer
	{
		public RGame game;
		public string language; // name of the loaded file, empty before the first LoadLanguage

		private Dictionary<string, string> texts;

		public Localizer(RGame g)
		{
			game = g;
			language = string.Empty;
			texts = new Dictionary<string, string>();
		}

		// File format: one entry a line, KEY=text (split at the first '='; key and text trimmed).
		// Blank lines and lines starting with '#' are ignored. Text is Latin-1 (256-glyph fonts).
		public void LoadLanguage(string name)
		{
			TextAsset text_file = (TextAsset) Resources.Load("Languages/" + name, typeof(TextAsset));
			if (text_file == null)
			{
				Debug.Log("LANGUAGE NOT FOUND: " + name);
				return;
			}

			texts.Clear();
			string[] lines = text_file.text.Split('\n');
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i].Trim();
				if (line.Length == 0 || line[0] == '#')
				{
					continue;
				}
				int eq = line.IndexOf('=');
				if (eq <= 0)
				{
					continue;
				}
				texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
			}
			language = name;

			// achievement names and descriptions were built from the old texts
			if (game.achieve_manager != null)
			{
				game.achieve_manager.UpdateAchievementNames();
			}
		}

		// the text of key, or the key itself when it has none (also before any language is loaded)
		public string LocalizeString(string key)
		{
			if (key == null)
			{
				return string.Empty;
			}
			string s;
			if (texts.TryGetValue(key, out s))
			{
				return s;
			}
			return key;
		}
	}
}
