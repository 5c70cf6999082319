// Plain stand-in for the Unity engine: PlayerPrefs (only what the game calls).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    /// <summary>
    /// Kept in "PlayerPrefs.txt" in the current working folder, one "type TAB key TAB value" a line,
    /// so values last from one run to the next. Loaded on first use, written on every change.
    /// </summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, string[]> prefs;

        public static int GetInt(string key, int defaultValue = 0)
        {
            string v = Get(key, "int");
            return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            string v = Get(key, "float");
            return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, "string") ?? defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, "int", value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "string", value ?? ""); }

        public static void DeleteAll()
        {
            Prefs().Clear();
            // Here DeleteAll, like every Set, rewrites the file at once, whereas Unity keeps
            // changes in memory and writes them on Save or when the application quits.
            Save();
        }

        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string[]> e in Prefs())
            {
                sb.Append(e.Value[0] + "\t" + Escape(e.Key) + "\t" + Escape(e.Value[1]) + "\n");
            }
            File.WriteAllText(FileName, sb.ToString());
        }

        static Dictionary<string, string[]> Prefs()
        {
            if (prefs == null)
            {
                prefs = new Dictionary<string, string[]>();
                foreach (string line in File.Exists(FileName) ? File.ReadAllLines(FileName) : new string[0])
                {
                    string[] parts = line.Split('\t');
                    if (parts.Length == 3)
                    {
                        prefs[Unescape(parts[1])] = new[] { parts[0], Unescape(parts[2]) };
                    }
                }
            }
            return prefs;
        }

        /// <summary>The stored text, or null when the key is missing or stored with another type.</summary>
        static string Get(string key, string type)
        {
            string[] e;
            return Prefs().TryGetValue(key, out e) && e[0] == type ? e[1] : null;
        }

        static void Set(string key, string type, string value)
        {
            Prefs()[key] = new[] { type, value };
            Save();
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            return Regex.Replace(s, @"\\(.)", m =>
            {
                string c = m.Groups[1].Value;
                return c == "t" ? "\t" : c == "n" ? "\n" : c == "r" ? "\r" : c;
            });
        }
    }
}
