using System;
using System.Collections.Generic;
using CsvHelper;

// Splits a CSV table into a [column, row] grid with one spare column and one spare row.
public static class CSVReader {
	public static string[,] SplitCsvGrid(string csvText)
	{
		List<string[]> records = new List<string[]>();
		int maxCols = 0;
		using (CsvReader reader = CsvReader.FromText(csvText, new CsvReaderOptions { HasHeader = false, Separator = ',' }))
		{
			while (reader.Read())
			{
				string[] fields = reader.Current.ToArray();
				if (Array.TrueForAll(fields, string.IsNullOrWhiteSpace))
					continue;
				records.Add(fields);
				maxCols = Math.Max(maxCols, fields.Length);
			}
		}

		string[,] grid = new string[maxCols + 1, records.Count + 1];
		for (int row = 0; row < records.Count; row++)
		{
			for (int col = 0; col < records[row].Length; col++)
				grid[col, row] = records[row][col];
		}
		return grid;
	}
}
