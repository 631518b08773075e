// Stand-in for the Unity engine's data services: PlayerPrefs kept in a file (the setting
// PLAYERPREFS_PATH, default playerprefs.txt in the working folder) and Resources read from the
// Resources folder beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> _values;

		private static string Path
		{
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.txt"; }
		}

		// Read at first use; one "key<TAB>value" a line, ints written as text.
		private static Dictionary<string, string> Values
		{
			get
			{
				if (_values == null)
				{
					_values = new Dictionary<string, string>();
					if (File.Exists(Path))
						foreach (string line in File.ReadAllLines(Path))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0)
								_values[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
				}
				return _values;
			}
		}

		/// <summary>Forgets what was read, so the file is read again at the next use.</summary>
		internal static void Reload()
		{
			_values = null;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			string v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string v;
			int i;
			return Values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value.ToString();
		}

		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, string> pair in Values)
				sb.Append(pair.Key).Append('\t').Append(pair.Value).Append('\n');
			File.WriteAllText(Path, sb.ToString());
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>The file at that path under Resources, whatever its extension; null when there is none.</summary>
		public static Object Load(string path)
		{
			string file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = System.IO.Path.GetDirectoryName(file);
			if (!Directory.Exists(dir))
				return null;
			foreach (string f in Directory.GetFiles(dir, System.IO.Path.GetFileName(file) + ".*"))
			{
				TextAsset asset = new TextAsset();
				asset.name = System.IO.Path.GetFileNameWithoutExtension(f);
				asset.text = File.ReadAllText(f);
				return asset;
			}
			return null;
		}
	}
}
