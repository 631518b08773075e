// Stand-in for the NGUI interface kit's Localization: reads Resources/Localization.txt, whose
// first row is KEY,English,... ; `language` picks the column, and Get gives the key itself when
// the key or its text is missing.
using System.Collections.Generic;
using UnityEngine;

public static class Localization
{
	private static string[] _languages;
	private static Dictionary<string, string[]> _texts;

	public static string language = "English";

	public static string Get(string key)
	{
		if (_texts == null)
			Load();
		int column = System.Array.IndexOf(_languages, language);
		string[] row;
		if (column > 0 && _texts.TryGetValue(key, out row) && column < row.Length && row[column].Length > 0)
			return row[column];
		return key;
	}

	private static void Load()
	{
		_texts = new Dictionary<string, string[]>();
		_languages = new string[0];
		TextAsset asset = Resources.Load("Localization") as TextAsset;
		if (asset == null)
			return;
		foreach (string line in asset.text.Split('\n'))
		{
			string[] cells = line.TrimEnd('\r').Split(',');
			if (_languages.Length == 0)
				_languages = cells;
			else if (cells[0].Length > 0)
				_texts[cells[0]] = cells;
		}
	}
}
