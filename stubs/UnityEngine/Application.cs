// Stand-in for the Unity engine: Application (levels, quit, URLs) and PlayerPrefs, kept in a file the start names.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// Always false, though Unity gives true when running inside the editor.
		/// </summary>
		public static bool isEditor { get { return false; } }

		public static void LoadLevel(string name) { Engine.RequestLevel(name); }

		public static void LoadLevelAsync(string levelName) { Engine.RequestLevel(levelName); }

		public static void Quit() { Engine.QuitRequested = true; Engine.Log("Application.Quit"); }

		/// <summary>
		/// Only logs the address; Unity opens it in a browser.
		/// </summary>
		public static void OpenURL(string url) { Engine.Log("OpenURL " + url); }
	}

	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, string> s_Values = new SortedDictionary<string, string>(StringComparer.Ordinal);
		static string s_File;
		internal static bool s_Dirty;

		/// <summary>Where the save is kept; the start names it and reads it back.</summary>
		public static void Open(string file)
		{
			s_File = file;
			s_Values.Clear();
			if (file != null && File.Exists(file))
				foreach (string line in File.ReadAllLines(file))
				{
					int tab = line.IndexOf('\t');
					if (tab > 0) s_Values[line.Substring(0, tab)] = line.Substring(tab + 1);
				}
		}

		internal static void Flush()
		{
			if (!s_Dirty || s_File == null) return;
			s_Dirty = false;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in s_Values) lines.Add(kv.Key + "\t" + kv.Value);
			File.WriteAllLines(s_File, lines);
		}

		public static IEnumerable<KeyValuePair<string, string>> All { get { return s_Values; } }

		public static bool HasKey(string key) { return s_Values.ContainsKey(key); }

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			string v;
			return s_Values.TryGetValue(key, out v) && int.TryParse(v, out int i) ? i : defaultValue;
		}

		public static string GetString(string key) { return GetString(key, ""); }

		public static string GetString(string key, string defaultValue)
		{
			string v;
			return s_Values.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value) { s_Values[key] = value.ToString(); s_Dirty = true; }

		/// <summary>
		/// Newlines become spaces so each pair stays on one line of the save file; Unity stores the
		/// string unchanged.
		/// </summary>
		public static void SetString(string key, string value) { s_Values[key] = value.Replace('\n', ' '); s_Dirty = true; }
	}
}
