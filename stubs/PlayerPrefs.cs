// Stand-in for the Unity engine (not the engine itself): PlayerPrefs, kept in a file that the host names.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, int> values;

        /// <summary>The file the settings are kept in; null keeps them in memory only.</summary>
        public static string path
        {
            get { return file; }
            set { file = value; values = null; }
        }

        static Dictionary<string, int> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, int>();
                if (file != null && File.Exists(file))
                {
                    foreach (var line in File.ReadAllLines(file))
                    {
                        int at = line.LastIndexOf('=');
                        if (at > 0 && int.TryParse(line.Substring(at + 1), out var v)) values[line.Substring(0, at)] = v;
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out var v) ? v : defaultValue; }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // Writes the file on every set, whereas the engine saves only on quit or on
            // PlayerPrefs.Save.
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        static void Save()
        {
            if (file == null) return;
            var lines = new List<string>();
            foreach (var pair in values) lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(file, lines);
        }
    }
}
