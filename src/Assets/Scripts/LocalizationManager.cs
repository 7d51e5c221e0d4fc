using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

// Turns string ids into the text of the current language.
// Each language has one table file in Resources/Strings, named after the language; a language
// without its own file reads the English one. One entry a line: "table,id", a tab, the text, and
// optionally a tab and the name of the voice clip for that line. "\n" in a text stands for a new line.
public static class LocalizationManager
{
	public enum Language
	{
		English,
		French,
		German,
		Italian,
		Spanish,
		Polish,
		Russian,
		KOREAN,
		KOREANSALES
	}
	
	private const string m_LanguageKey = "Language";
	private const string m_TablePath = "Strings/";
	
	// "<stringid:table,id>"
	private static readonly Regex m_StringIdPattern = new Regex(@"<stringid:(\d+),(\d+)>");
	
	public static Language m_CurrentLanguage;
	
	// The entries of the language read last, keyed by "table,id"
	private static Dictionary<string, string> m_Strings = null;
	private static Dictionary<string, string> m_AudioFileNames = null;
	private static Language m_LoadedLanguage;
	
	// The language chosen last time, or English
	static LocalizationManager()
	{
		m_CurrentLanguage = Language.English;
		
		string savedLanguage = PlayerPrefs.GetString(m_LanguageKey, string.Empty);
		if (Enum.IsDefined(typeof(Language), savedLanguage))
		{
			m_CurrentLanguage = (Language)Enum.Parse(typeof(Language), savedLanguage);
		}
	}
	
	// Chosen in the language menu, kept for the next start
	public static void changeLanguage(Language language)
	{
		m_CurrentLanguage = language;
		PlayerPrefs.SetString(m_LanguageKey, language.ToString());
		PlayerPrefs.Save();
	}
	
	// Replaces each string id in the text with its string; any other text stays as it is.
	// An id the table doesn't hold gives an empty string.
	public static string LocalizeString(string text)
	{
		return m_StringIdPattern.Replace(text, match => GetString(int.Parse(match.Groups[1].Value), int.Parse(match.Groups[2].Value)));
	}
	
	public static string GetString(int table, int id)
	{
		LoadTable();
		
		string text;
		if (m_Strings.TryGetValue(table + "," + id, out text))
		{
			return text;
		}
		
		Debug.LogWarning("Missing string " + table + "," + id + " in " + m_CurrentLanguage);
		return string.Empty;
	}
	
	// The name of the voice clip for the line of the first string id in the text, or empty if it has none
	public static string GetAudioFileName(string text)
	{
		Match match = m_StringIdPattern.Match(text);
		if (!match.Success)
		{
			return string.Empty;
		}
		
		LoadTable();
		
		string audioFileName;
		if (m_AudioFileNames.TryGetValue(match.Groups[1].Value + "," + match.Groups[2].Value, out audioFileName))
		{
			return audioFileName;
		}
		
		return string.Empty;
	}
	
	// Reads the table of the current language, unless it is already read
	private static void LoadTable()
	{
		if (m_Strings != null && m_LoadedLanguage == m_CurrentLanguage)
		{
			return;
		}
		
		TextAsset tableFile = Resources.Load(m_TablePath + m_CurrentLanguage.ToString()) as TextAsset;
		if (tableFile == null)
		{
			tableFile = Resources.Load(m_TablePath + Language.English.ToString()) as TextAsset;
		}
		
		m_Strings = new Dictionary<string, string>();
		m_AudioFileNames = new Dictionary<string, string>();
		m_LoadedLanguage = m_CurrentLanguage;
		
		foreach (string[] columns in StringTable.ReadRows(tableFile))
		{
			m_Strings[columns[0]] = columns[1].Replace("\\n", "\n");
			if (columns.Length > 2 && columns[2] != string.Empty)
			{
				m_AudioFileNames[columns[0]] = columns[2];
			}
		}
	}
}
