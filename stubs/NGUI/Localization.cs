// Stand-in for NGUI's Localization: the table read once from the TextAsset "Localization" in
// Resources, a CSV whose first row is KEY and the language names and whose other rows are a key and
// its texts. Get answers in the current language, or the key itself where there is no text.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
	private static Dictionary<string, string[]> s_Dictionary;
	private static string[] s_Languages;
	private static string s_Language;
	private static int s_Column;

	/// <summary>The language columns of the table, in order.</summary>
	public static string[] knownLanguages
	{
		get
		{
			Load();
			return s_Languages;
		}
	}

	/// <summary>Key to texts, one per known language.</summary>
	public static Dictionary<string, string[]> dictionary
	{
		get
		{
			Load();
			return s_Dictionary;
		}
	}

	/// <summary>The current language (the first known one until set); an unknown name is kept but finds no text.</summary>
	public static string language
	{
		get
		{
			Load();
			return s_Language;
		}
		set
		{
			Load();
			s_Language = value;
			s_Column = System.Array.IndexOf(s_Languages, value);
		}
	}

	public static string Get(string key)
	{
		Load();
		string[] texts;
		if (key != null && s_Column >= 0 && s_Dictionary.TryGetValue(key, out texts) && s_Column < texts.Length && !string.IsNullOrEmpty(texts[s_Column]))
			return texts[s_Column];
		return key;
	}

	private static void Load()
	{
		if (s_Dictionary != null)
			return;
		s_Dictionary = new Dictionary<string, string[]>();
		s_Languages = new string[0];
		TextAsset asset = Resources.Load("Localization", typeof(TextAsset)) as TextAsset;
		if (asset == null)
		{
			Debug.LogWarning("Localization: no \"Localization\" table in Resources");
		}
		else
		{
			List<List<string>> rows = ReadCsv(asset.text);
			if (rows.Count > 0)
				s_Languages = rows[0].GetRange(1, rows[0].Count - 1).ToArray();
			for (int i = 1; i < rows.Count; i++)
			{
				List<string> row = rows[i];
				if (row.Count == 0 || row[0].Length == 0)
					continue;
				string[] texts = new string[s_Languages.Length];
				for (int j = 0; j < texts.Length; j++)
					texts[j] = j + 1 < row.Count ? row[j + 1] : string.Empty;
				s_Dictionary[row[0]] = texts;
			}
		}
		s_Language = s_Languages.Length > 0 ? s_Languages[0] : null;
		s_Column = s_Languages.Length > 0 ? 0 : -1;
	}

	/// <summary>Rows of fields: commas separate, quotes may enclose commas, line breaks and doubled quotes; a literal \n becomes a line break, as NGUI reads it.</summary>
	private static List<List<string>> ReadCsv(string text)
	{
		List<List<string>> rows = new List<List<string>>();
		List<string> row = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;
		bool any = false;
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (quoted)
			{
				if (c == '"' && i + 1 < text.Length && text[i + 1] == '"')
				{
					field.Append('"');
					i++;
				}
				else if (c == '"')
				{
					quoted = false;
				}
				else
				{
					field.Append(c);
				}
				continue;
			}
			if (c == '"')
			{
				quoted = true;
				any = true;
			}
			else if (c == ',')
			{
				row.Add(Unescape(field));
				any = true;
			}
			else if (c == '\n' || c == '\r')
			{
				if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
					i++;
				if (any || field.Length > 0)
					row.Add(Unescape(field));
				rows.Add(row);
				row = new List<string>();
				any = false;
			}
			else
			{
				field.Append(c);
				any = true;
			}
		}
		if (any || field.Length > 0)
		{
			row.Add(Unescape(field));
			rows.Add(row);
		}
		return rows;
	}

	private static string Unescape(StringBuilder field)
	{
		string value = field.ToString().Replace("\\n", "\n");
		field.Clear();
		return value;
	}

	internal static void ResetState()
	{
		s_Dictionary = null;
		s_Languages = null;
		s_Language = null;
		s_Column = -1;
	}
}
