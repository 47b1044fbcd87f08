// Stand-in for the Unity engine (UnityEngine), which does not run here: PlayerPrefs, kept in
// memory and written by Save to a file beside the program, which a later run reads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Only Save writes the file, whereas Unity also saves when the application quits; anything set
    /// since the last Save is lost once Unload drops the in-memory copy and the next access rereads
    /// the file.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");

        // Each value is stored behind a letter for its type: i, f or s.
        static Dictionary<string, string> stored;

        static Dictionary<string, string> values
        {
            get
            {
                if (stored == null)
                {
                    stored = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
                }
                return stored;
            }
        }

        internal static void Unload()
        {
            stored = null;
        }

        static string get(string key, char type)
        {
            string value;
            return values.TryGetValue(key, out value) && value[0] == type ? value.Substring(1) : null;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = "i" + value.ToString(CultureInfo.InvariantCulture);
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = "f" + value.ToString("R", CultureInfo.InvariantCulture);
        }

        public static void SetString(string key, string value)
        {
            values[key] = "s" + value;
        }

        public static int GetInt(string key, int defaultValue)
        {
            var value = get(key, 'i');
            return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            var value = get(key, 'f');
            return value == null ? defaultValue : float.Parse(value, CultureInfo.InvariantCulture);
        }

        public static string GetString(string key, string defaultValue)
        {
            return get(key, 's') ?? defaultValue;
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            values.Clear();
        }

        public static void Save()
        {
            File.WriteAllText(file, JsonSerializer.Serialize(values));
        }
    }
}
