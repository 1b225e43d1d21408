// Stand-in for NGUI's Localization: Get(key) looks the key up in the Resources TextAsset "Localization",
// NGUI's CSV format (first row "KEY,English,Korean,..."), in the current language's column.
// Without a table, an unknown key or language, or an empty cell, the key itself is returned.
using System.Collections.Generic;
using System.Text;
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
		List<string[]> rows = ReadCsv(asset.text);
		for (int i = 1; i < rows.Count; i++)
		{
			table[rows[i][0]] = rows[i];
		}
		if (rows.Count > 0)
		{
			languages.AddRange(rows[0]);
			languages.RemoveAt(0);
		}
	}

	// Comma-separated rows; a quoted cell may hold commas, line breaks and "" for a quote. A literal \n in a cell is a line break.
	static List<string[]> ReadCsv(string text)
	{
		List<string[]> rows = new List<string[]>();
		List<string> cells = new List<string>();
		StringBuilder cell = new StringBuilder();
		bool quoted = false;
		text += "\n";
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (quoted)
			{
				if (c != '"')
				{
					cell.Append(c);
				}
				else if (i + 1 < text.Length && text[i + 1] == '"')
				{
					cell.Append('"');
					i++;
				}
				else
				{
					quoted = false;
				}
			}
			else if (c == '"')
			{
				quoted = true;
			}
			else if (c == ',' || c == '\n')
			{
				cells.Add(cell.ToString().Replace("\\n", "\n"));
				cell.Length = 0;
				if (c == '\n')
				{
					if (cells.Count > 1 || cells[0] != string.Empty)
					{
						rows.Add(cells.ToArray());
					}
					cells.Clear();
				}
			}
			else if (c != '\r')
			{
				cell.Append(c);
			}
		}
		return rows;
	}
}
