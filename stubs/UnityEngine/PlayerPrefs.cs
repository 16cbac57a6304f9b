// Plain stand-in of the Unity engine's PlayerPrefs: key = value lines in a file in Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public class PlayerPrefs
    {
        static string File { get { return Path.Combine(Application.persistentDataPath ?? ".", "playerprefs.txt"); } }

        static Dictionary<string, string> Read()
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            if (System.IO.File.Exists(File))
                foreach (string line in System.IO.File.ReadAllLines(File))
                {
                    int eq = line.IndexOf('=');
                    if (eq > 0) d[line.Substring(0, eq)] = line.Substring(eq + 1);
                }
            return d;
        }

        static void Write(string key, string value)
        {
            Dictionary<string, string> d = Read();
            d[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> p in d) lines.Add(p.Key + "=" + p.Value);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(File)));
            System.IO.File.WriteAllLines(File, lines);
        }

        static string Get(string key)
        {
            string v;
            return Read().TryGetValue(key, out v) ? v : null;
        }

        /// <summary>
        /// Every Set call already rewrites the whole file, so Save does nothing here; Unity keeps
        /// changes in memory and writes them to disk on Save or when the application quits.
        /// </summary>
        public static void Save() { }
        public static void SetInt(string key, int value) { Write(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Write(key, value.ToString("R", CultureInfo.InvariantCulture)); }
        public static int GetInt(string key, int defaultValue = 0) { int v; return int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { float v; return float.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue; }
    }
}
