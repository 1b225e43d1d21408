// Stand-in for NGUI's Localization: Get(key) looks the key up in the Resources TextAsset "Localization",
// NGUI's CSV format (first row "KEY,English,Korean,..."), in the current language's column.
// Without a table, an unknown key or language, or an empty cell, the key itself is returned.
using System;
using System.Collections.Generic;
using CsvHelper;
using UnityEngine;

public static class Localization
{
	static string mLanguage = "English";
	static Dictionary<string, string[]> table;
	static List<string> languages;

	// Changing the language re-localizes live UILocalize labels, as NGUI broadcasts OnLocalize.
	public static string language
	{
		get { return mLanguage; }
		set
		{
			if (mLanguage != value)
			{
				mLanguage = value;
				Engine.Broadcast("OnLocalize");
			}
		}
	}

	public static string Get(string key)
	{
		if (table == null)
		{
			Load();
		}
		string[] row;
		int column = languages.IndexOf(mLanguage) + 1;
		if (column > 0 && key != null && table.TryGetValue(key, out row) && column < row.Length && row[column] != string.Empty)
		{
			return row[column];
		}
		return key;
	}

	static void Load()
	{
		table = new Dictionary<string, string[]>();
		languages = new List<string>();
		TextAsset asset = Resources.Load("Localization") as TextAsset;
		if (asset == null)
		{
			return;
		}
		// NGUI's format: comma-separated with quoted cells; a literal \n in a cell is a line break.
		using (CsvReader reader = CsvReader.FromText(asset.text, new CsvReaderOptions { HasHeader = false, Separator = ',' }))
		{
			bool header = true;
			while (reader.Read())
			{
				string[] row = Array.ConvertAll(reader.Current.ToArray(), cell => cell.Replace("\\n", "\n"));
				if (header)
				{
					header = false;
					languages.AddRange(row);
					languages.RemoveAt(0);
				}
				else if (row[0] != string.Empty)
				{
					table[row[0]] = row;
				}
			}
		}
	}
}
