// Working replacement of the PreviewLabs preferences library: a typed key-value store kept in
// memory, loaded from <Application.persistentDataPath>/prefs.txt on first use and written back
// only on Flush. When persistentDataPath changes, the store reloads from the new folder (unflushed
// changes are dropped). With no data path set it lives in memory only.
//
// File: one entry a line, "type:key=value", type one of int long float bool string; numbers in
// the invariant culture; in keys and values '\', newline, CR, ':' and '=' are escaped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		const string FILE_NAME = "prefs.txt";

		static Dictionary<string, object> values;
		static string loaded_dir;

		public static bool HasKey(string key)
		{
			return Store().ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			return Get(key, 0);
		}

		public static long GetLong(string key)
		{
			return Get(key, 0L);
		}

		public static float GetFloat(string key)
		{
			return Get(key, 0f);
		}

		public static bool GetBool(string key)
		{
			return Get(key, false);
		}

		public static string GetString(string key, string default_value)
		{
			return Get(key, default_value);
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value);
		}

		public static void SetLong(string key, long value)
		{
			Set(key, value);
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, value);
		}

		public static void SetBool(string key, bool value)
		{
			Set(key, value);
		}

		public static void SetString(string key, string value)
		{
			Set(key, value ?? string.Empty);
		}

		// Empties the store; the file follows on the next Flush.
		public static void DeleteAll()
		{
			Store().Clear();
		}

		// Writes the whole store to the file.
		public static void Flush()
		{
			Dictionary<string, object> store = Store();
			if (string.IsNullOrEmpty(loaded_dir))
				return;
			List<string> keys = new List<string>(store.Keys);
			keys.Sort(StringComparer.Ordinal);
			StringBuilder sb = new StringBuilder();
			foreach (string key in keys)
			{
				object v = store[key];
				sb.Append(TypeName(v)).Append(':').Append(Escape(key)).Append('=').Append(Escape(Format(v))).Append('\n');
			}
			Directory.CreateDirectory(loaded_dir);
			File.WriteAllText(Path.Combine(loaded_dir, FILE_NAME), sb.ToString(), new UTF8Encoding(false));
		}

		// A stored value of another type gives the default.
		static T Get<T>(string key, T default_value)
		{
			object v;
			if (Store().TryGetValue(key, out v) && v is T)
				return (T)v;
			return default_value;
		}

		static void Set(string key, object value)
		{
			Store()[key] = value;
		}

		// The store for the current data path, loaded from its file if the path changed.
		static Dictionary<string, object> Store()
		{
			string dir = UnityEngine.Application.persistentDataPath;
			if (values != null && dir == loaded_dir)
				return values;
			values = new Dictionary<string, object>();
			loaded_dir = dir;
			if (string.IsNullOrEmpty(dir))
				return values;
			string path = Path.Combine(dir, FILE_NAME);
			if (!File.Exists(path))
				return values;
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
			{
				int colon = line.IndexOf(':');
				int eq = line.IndexOf('=');
				if (colon < 0 || eq < colon)
					continue;
				object v = Parse(line.Substring(0, colon), Unescape(line.Substring(eq + 1)));
				if (v != null)
					values[Unescape(line.Substring(colon + 1, eq - colon - 1))] = v;
			}
			return values;
		}

		static string TypeName(object v)
		{
			if (v is int)
				return "int";
			if (v is long)
				return "long";
			if (v is float)
				return "float";
			if (v is bool)
				return "bool";
			return "string";
		}

		static string Format(object v)
		{
			if (v is float)
				return ((float)v).ToString("R", CultureInfo.InvariantCulture);
			if (v is bool)
				return (bool)v ? "true" : "false";
			return Convert.ToString(v, CultureInfo.InvariantCulture);
		}

		// Null for an unknown type or a value that does not parse (the line is skipped).
		static object Parse(string type, string s)
		{
			CultureInfo ic = CultureInfo.InvariantCulture;
			switch (type)
			{
				case "int":
					int i;
					return int.TryParse(s, NumberStyles.Integer, ic, out i) ? (object)i : null;
				case "long":
					long l;
					return long.TryParse(s, NumberStyles.Integer, ic, out l) ? (object)l : null;
				case "float":
					float f;
					return float.TryParse(s, NumberStyles.Float, ic, out f) ? (object)f : null;
				case "bool":
					bool b;
					return bool.TryParse(s, out b) ? (object)b : null;
				case "string":
					return s;
			}
			return null;
		}

		static string Escape(string s)
		{
			StringBuilder sb = new StringBuilder(s.Length);
			foreach (char c in s)
			{
				switch (c)
				{
					case '\\': sb.Append("\\\\"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case ':': sb.Append("\\c"); break;
					case '=': sb.Append("\\e"); break;
					default: sb.Append(c); break;
				}
			}
			return sb.ToString();
		}

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c != '\\' || i + 1 == s.Length)
				{
					sb.Append(c);
					continue;
				}
				char e = s[++i];
				switch (e)
				{
					case 'n': sb.Append('\n'); break;
					case 'r': sb.Append('\r'); break;
					case 'c': sb.Append(':'); break;
					case 'e': sb.Append('='); break;
					default: sb.Append(e); break;
				}
			}
			return sb.ToString();
		}
	}
}
