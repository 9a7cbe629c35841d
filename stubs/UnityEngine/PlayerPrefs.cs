// Stand-in for Unity's PlayerPrefs (UnityEngine): typed values by key, kept in memory and written by
// Save to a file in Application.persistentDataPath, which is read when that folder changes.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // Each value is stored as its type letter (i, f, s), a colon and its text.
        static Dictionary<string, string> values = new Dictionary<string, string>();
        static string loadedFrom;

        static PlayerPrefs() { Engine.Resetting += () => values = new Dictionary<string, string>(); }

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (Application.persistentDataPath != loadedFrom)
                {
                    loadedFrom = Application.persistentDataPath;
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        static string Get(string key, char type)
        {
            string value;
            return Values.TryGetValue(key, out value) && value[0] == type ? value.Substring(2) : null;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string value = Get(key, 'i');
            return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            string value = Get(key, 'f');
            return value == null ? defaultValue : float.Parse(value, CultureInfo.InvariantCulture);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, 's') ?? defaultValue;
        }

        public static void SetInt(string key, int value) { Values[key] = "i:" + value.ToString(CultureInfo.InvariantCulture); }

        public static void SetFloat(string key, float value) { Values[key] = "f:" + value.ToString("R", CultureInfo.InvariantCulture); }

        public static void SetString(string key, string value) { Values[key] = "s:" + value; }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteKey(string key) { Values.Remove(key); }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }
}
