// Stand-in for the Unity engine: PlayerPrefs, kept in memory and written to a file in persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// The game stores strings only, so its typed reads find no int or float and give the default.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath {
			get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); }
		}

		static Dictionary<string, string> Values {
			get {
				if (values == null)
					values = Read();
				return values;
			}
		}

		internal static void Forget()
		{
			values = null;
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() { Values.Clear(); }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { return defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return defaultValue; }

		public static string GetString(string key, string defaultValue = "")
		{
			string v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}

		// One entry a line: key and value, separated by a tab.
		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, string> e in Values)
				sb.Append(e.Key).Append('\t').Append(e.Value).Append('\n');
			File.WriteAllText(FilePath, sb.ToString());
		}

		static Dictionary<string, string> Read()
		{
			Dictionary<string, string> read = new Dictionary<string, string>();
			if (!File.Exists(FilePath))
				return read;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				int tab = line.IndexOf('\t');
				if (0 <= tab)
					read[line.Substring(0, tab)] = line.Substring(tab + 1);
			}
			return read;
		}
	}
}
