using UnityEngine;
using System.Collections.Generic;
using System.IO;

// The keyed string tables in Resources/Strings: one row a line, the key and then a column a language
// (column 1 is English), split by tabs. The rows of every table read so far are numbered together.
public static class StringTable
{
	private const string m_TablePath = "Strings/";
	
	private static List<string[]> m_Rows = new List<string[]>();
	
	// Each table read so far, with the row number of each key
	private static Dictionary<string, Dictionary<string, int>> m_Tables = new Dictionary<string, Dictionary<string, int>>();
	
	// The number of the key's row, or -1 if the table has no such key
	public static int FindIndexByKey(string key, string table)
	{
		Dictionary<string, int> keys;
		if (!m_Tables.TryGetValue(table, out keys))
		{
			keys = LoadTable(table);
		}
		
		int index;
		if (keys.TryGetValue(key, out index))
		{
			return index;
		}
		
		Debug.LogWarning("Missing key " + key + " in " + table);
		return -1;
	}
	
	// The row's text in the column, or empty if there is none
	public static string GetEntry(int index, int column)
	{
		if (index < 0 || index >= m_Rows.Count || column >= m_Rows[index].Length)
		{
			return string.Empty;
		}
		
		return m_Rows[index][column];
	}
	
	private static Dictionary<string, int> LoadTable(string table)
	{
		Dictionary<string, int> keys = new Dictionary<string, int>();
		m_Tables[table] = keys;
		
		foreach (string[] columns in ReadRows(Resources.Load(m_TablePath + table) as TextAsset))
		{
			keys[columns[0]] = m_Rows.Count;
			m_Rows.Add(columns);
		}
		
		return keys;
	}
	
	// The rows of a table file: the columns of each line, split by tabs (blank lines and notes left out)
	public static List<string[]> ReadRows(TextAsset tableFile)
	{
		List<string[]> rows = new List<string[]>();
		StringReader reader = new StringReader(tableFile.text);
		string line;
		while ((line = reader.ReadLine()) != null)
		{
			string[] columns = line.Split('\t');
			if (columns.Length >= 2)
			{
				rows.Add(columns);
			}
		}
		
		return rows;
	}
}
