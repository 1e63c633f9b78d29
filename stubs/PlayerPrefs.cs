// Stand-in for Unity's PlayerPrefs: keys kept in a plain text file, one "key<TAB>int|float<TAB>value"
// a line. The file is PLAYERPREFS_FILE, or playerprefs.txt in the working folder; the first read
// loads it and Save writes it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static string fichero = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
		private static Dictionary<string, object> claves;

		private static Dictionary<string, object> Claves
		{
			get
			{
				if (claves == null)
				{
					claves = new Dictionary<string, object>();
					if (File.Exists(fichero))
						foreach (string[] c in File.ReadAllLines(fichero).Select(l => l.Split('\t')))
							claves[c[0]] = c[1] == "int" ? int.Parse(c[2], CultureInfo.InvariantCulture) : (object)float.Parse(c[2], CultureInfo.InvariantCulture);
				}
				return claves;
			}
		}

		public static int GetInt(string key, int defaultValue) { return Claves.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue) { return Claves.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static void SetInt(string key, int value) { Claves[key] = value; }
		public static void SetFloat(string key, float value) { Claves[key] = value; }

		public static void Save()
		{
			File.WriteAllLines(fichero, Claves.Select(c => c.Key + "\t" + (c.Value is int ? "int" : "float") + "\t" + Convert.ToString(c.Value, CultureInfo.InvariantCulture)));
		}

		public static void DeleteAll() { claves = new Dictionary<string, object>(); }

		// The host's part: another file, read on the next use.
		public static void UseFile(string path) { fichero = path; claves = null; }
	}
}
