// Stand-in for UnityEngine's PlayerPrefs: string values kept in PlayerPrefs.json in the folder the
// host sets (PlayerPrefs.Folder; null keeps them in memory only). The file is read on first use and
// written on every change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private const string k_FileName = "PlayerPrefs.json";
		private static string s_Folder;
		private static SortedDictionary<string, string> s_Values;

		/// <summary>Host hook: the folder of the prefs file; setting it drops what was read from the old one.</summary>
		public static string Folder
		{
			get { return s_Folder; }
			set
			{
				s_Folder = value;
				s_Values = null;
			}
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static string GetString(string key)
		{
			return GetString(key, string.Empty);
		}

		public static string GetString(string key, string defaultValue)
		{
			string value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value ?? string.Empty;
			Save();
		}

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key))
				Save();
		}

		public static void Save()
		{
			if (s_Folder == null || s_Values == null)
				return;
			Directory.CreateDirectory(s_Folder);
			File.WriteAllText(Path.Combine(s_Folder, k_FileName), JsonSerializer.Serialize(s_Values, new JsonSerializerOptions { WriteIndented = true }));
		}

		private static SortedDictionary<string, string> Values
		{
			get
			{
				if (s_Values == null)
				{
					s_Values = new SortedDictionary<string, string>(System.StringComparer.Ordinal);
					string path = s_Folder == null ? null : Path.Combine(s_Folder, k_FileName);
					if (path != null && File.Exists(path))
					{
						Dictionary<string, string> read = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path));
						if (read != null)
						{
							foreach (KeyValuePair<string, string> pair in read)
								s_Values[pair.Key] = pair.Value;
						}
					}
				}
				return s_Values;
			}
		}

		internal static void ResetState()
		{
			s_Folder = null;
			s_Values = null;
		}
	}
}
