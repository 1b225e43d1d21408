/*
 * Checks the saved-value layer and the CSV splitter. EncryptedPlayerPrefs must return the caller's
 * default for missing keys and for entries that were altered or written raw through PlayerPrefs.
 * SplitCsvGrid must build a [column, row] grid that keeps quoted commas and turns doubled quotes
 * into one.
 */
using UnityEngine;
using Xunit;

/// <summary>The saved-value and table rules every job rests on.</summary>
public class DataTests
{
	[Fact]
	public void SavedValuesGiveTheDefaultWhenMissingOrTampered()
	{
		using (Play p = new Play())
		{
			Assert.Equal(7, EncryptedPlayerPrefs.GetInt("nothing", 7));
			Assert.Equal("", EncryptedPlayerPrefs.GetString("nothing"));
			EncryptedPlayerPrefs.SetInt("Slot0_gold", 500);
			Assert.Equal(500L, EncryptedPlayerPrefs.GetLong("Slot0_gold", 0));
			EncryptedPlayerPrefs.SetFloat("distance", 12.5f);
			Assert.Equal(12.5f, EncryptedPlayerPrefs.GetFloat("distance"));

			string stored = PlayerPrefs.GetString("Slot0_gold");
			// Replaces the text before the first '|' and keeps the rest, so the entry no longer
			// matches and the default 3 comes back.
			PlayerPrefs.SetString("Slot0_gold", "999999" + stored.Substring(stored.IndexOf('|')));
			Assert.Equal(3L, EncryptedPlayerPrefs.GetLong("Slot0_gold", 3));
			PlayerPrefs.SetString("Slot0_gem", "50");
			Assert.Equal(0, EncryptedPlayerPrefs.GetInt("Slot0_gem"));
		}
	}

	[Fact]
	public void CsvGridIsColumnByRowWithQuotesAndNoTrailingRecord()
	{
		string[,] g = CSVReader.SplitCsvGrid("1,\"Skeleton, \"\"big\"\"\",3\n2,Troll,4\n\n");
		Assert.Equal(2, g.GetUpperBound(1));
		Assert.Equal("Skeleton, \"big\"", g[1, 0]);
		Assert.Equal("4", g[2, 1]);
		Assert.Null(g[0, 2]);
	}
}
