// Stand-in for the Unity engine (UnityEngine): PlayerPrefs kept in the text file PlayerPrefs.txt under Application.persistentDataPath, plain implementation.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // One entry a line: type (i, f or s), tab, key, tab, value; backslash, tab, CR and LF escaped.
        static Dictionary<string, (char type, string value)> entries;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, (char, string)> Entries
        {
            get
            {
                if (entries != null) return entries;
                entries = new Dictionary<string, (char, string)>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                    {
                        string[] parts = line.Split('\t');
                        if (parts.Length == 3 && parts[0].Length == 1) entries[Unescape(parts[1])] = (parts[0][0], Unescape(parts[2]));
                    }
                return entries;
            }
        }

        // Host side: drop the in-memory values; the next call reads the file again.
        public static void Reload() => entries = null;
        public static IEnumerable<KeyValuePair<string, string>> All()
        {
            foreach (var kv in Entries) yield return new KeyValuePair<string, string>(kv.Key, kv.Value.Item2);
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            StringBuilder sb = new StringBuilder();
            foreach (var kv in Entries) sb.Append(kv.Value.Item1).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value.Item2)).Append('\n');
            string tmp = FilePath + ".tmp";
            File.WriteAllText(tmp, sb.ToString(), new UTF8Encoding(false));
            File.Move(tmp, FilePath, true);
        }

        public static bool HasKey(string key) => Entries.ContainsKey(key);
        public static void DeleteKey(string key) => Entries.Remove(key);
        public static void DeleteAll() => Entries.Clear();

        public static void SetInt(string key, int value) => Entries[key] = ('i', value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Entries[key] = ('f', value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Entries[key] = ('s', value ?? "");

        public static int GetInt(string key, int defaultValue = 0) =>
            Entries.TryGetValue(key, out var e) && e.Item1 == 'i' && int.TryParse(e.Item2, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) =>
            Entries.TryGetValue(key, out var e) && e.Item1 == 'f' && float.TryParse(e.Item2, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") =>
            Entries.TryGetValue(key, out var e) && e.Item1 == 's' ? e.Item2 : defaultValue;

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");

        static string Unescape(string s)
        {
            if (s.IndexOf('\\') < 0) return s;
            StringBuilder sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c != '\\' || i + 1 >= s.Length) { sb.Append(c); continue; }
                char n = s[++i];
                sb.Append(n == 't' ? '\t' : n == 'r' ? '\r' : n == 'n' ? '\n' : n);
            }
            return sb.ToString();
        }
    }
}
