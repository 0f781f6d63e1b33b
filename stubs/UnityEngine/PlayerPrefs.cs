// Stand-in for the engine (UnityEngine): PlayerPrefs, small saved settings. They are kept in the file
// PlayerPrefs.txt under Application.persistentDataPath (read on first use, written on every change).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";

        private static Dictionary<string, object> s_Values;
        private static string s_LoadedFrom;

        private static Dictionary<string, object> Values
        {
            get
            {
                string path = FilePath;
                if (s_Values == null || s_LoadedFrom != path)
                {
                    s_Values = Load(path);
                    s_LoadedFrom = path;
                }
                return s_Values;
            }
        }

        /// <summary>
        /// This stub keeps the values in one text file; Unity keeps PlayerPrefs in a store that
        /// depends on the platform, such as the registry on Windows.
        /// </summary>
        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, FileName); }
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // Every setter here rewrites the whole file at once; Unity keeps changes in memory
            // until Save is called or the application quits.
            Save();
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            object v;
            if (Values.TryGetValue(key, out v) && v is int)
            {
                return (int)v;
            }
            return defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
            Save();
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0f);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object v;
            if (Values.TryGetValue(key, out v) && v is float)
            {
                return (float)v;
            }
            return defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value ?? "";
            Save();
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            object v;
            if (Values.TryGetValue(key, out v) && v is string)
            {
                return (string)v;
            }
            return defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key))
            {
                Save();
            }
        }

        /// <summary>Writes all values to the file: one line per key, "type TAB key TAB value", escaped.</summary>
        public static void Save()
        {
            Dictionary<string, object> values = Values;
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in values)
            {
                string type;
                string text;
                if (kv.Value is int)
                {
                    type = "i";
                    text = ((int)kv.Value).ToString(CultureInfo.InvariantCulture);
                }
                else if (kv.Value is float)
                {
                    type = "f";
                    text = ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture);
                }
                else
                {
                    type = "s";
                    text = (string)kv.Value;
                }
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(text)).Append('\n');
            }
            string path = FilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, sb.ToString(), Encoding.UTF8);
        }

        private static Dictionary<string, object> Load(string path)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            if (!File.Exists(path))
            {
                return values;
            }
            string[] lines = File.ReadAllText(path, Encoding.UTF8).Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                string[] parts = lines[i].Split('\t');
                if (parts.Length != 3)
                {
                    continue;
                }
                string key = Unescape(parts[1]);
                string text = Unescape(parts[2]);
                switch (parts[0])
                {
                    case "i":
                        int iv;
                        if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out iv))
                        {
                            values[key] = iv;
                        }
                        break;
                    case "f":
                        float fv;
                        if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out fv))
                        {
                            values[key] = fv;
                        }
                        break;
                    default:
                        values[key] = text;
                        break;
                }
            }
            return values;
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    i++;
                    char n = s[i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
    }
}
