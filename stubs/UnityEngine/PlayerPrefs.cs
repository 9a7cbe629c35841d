// Stand-in for Unity's PlayerPrefs (UnityEngine): typed values by key, kept in memory and in a file in
// Application.persistentDataPath, written on each change and read when that folder changes.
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

        // Reset forgets the folder, so the next use reads the file again.
        static PlayerPrefs() { Engine.Resetting += () => loadedFrom = null; }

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

        static void Set(string key, string value)
        {
            if (value == null) Values.Remove(key); else Values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }

        public static void SetInt(string key, int value) { Set(key, "i:" + value.ToString(CultureInfo.InvariantCulture)); }

        public static void SetFloat(string key, float value) { Set(key, "f:" + value.ToString("R", CultureInfo.InvariantCulture)); }

        public static void SetString(string key, string value) { Set(key, "s:" + value); }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteKey(string key) { Set(key, null); }
    }
}
