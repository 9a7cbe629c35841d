// Stands in for the Game Data Editor runtime (GameDataEditor): the JSON data file of records, each
// naming its schema in "_gdeSchema", and the saved values kept in PlayerPrefs as "<key>_<field>".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
    public abstract class IGDEData
    {
        protected string _key;

        public abstract void LoadFromDict(string dataKey, Dictionary<string, object> dict);

        public abstract void LoadFromSavedData(string dataKey);
    }

    public static class GDEDataManager
    {
        // Record key -> record dictionary, as read from the data file.
        public static Dictionary<string, object> DataDictionary { get; private set; } = new Dictionary<string, object>();

        // Reads Resources/<dataFileName> (a TextAsset).
        public static bool Init(string dataFileName)
        {
            TextAsset asset = Resources.Load<TextAsset>(dataFileName);
            if (asset == null)
            {
                Debug.LogError("GDEDataManager: no data file " + dataFileName);
                return false;
            }
            using (JsonDocument doc = JsonDocument.Parse(asset.text))
                DataDictionary = (Dictionary<string, object>)ToValue(doc.RootElement);
            return true;
        }

        static object ToValue(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject())
                        dict[p.Name] = ToValue(p.Value);
                    return dict;
                case JsonValueKind.Array:
                    List<object> list = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray())
                        list.Add(ToValue(item));
                    return list;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: long l; return e.TryGetInt64(out l) ? (object)l : e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }

        public static bool Get(string key, out Dictionary<string, object> data)
        {
            object record;
            DataDictionary.TryGetValue(key, out record);
            data = record as Dictionary<string, object>;
            return data != null;
        }

        public static bool GetBool(string savedName, bool defaultValue) { return PlayerPrefs.GetInt(savedName, defaultValue ? 1 : 0) == 1; }

        public static int GetInt(string savedName, int defaultValue) { return PlayerPrefs.GetInt(savedName, defaultValue); }

        public static float GetFloat(string savedName, float defaultValue) { return PlayerPrefs.GetFloat(savedName, defaultValue); }

        public static string GetString(string savedName, string defaultValue)
        {
            return PlayerPrefs.HasKey(savedName) ? PlayerPrefs.GetString(savedName) : defaultValue;
        }

        public static void SetBool(string savedName, bool value) { PlayerPrefs.SetInt(savedName, value ? 1 : 0); }

        public static void SetInt(string savedName, int value) { PlayerPrefs.SetInt(savedName, value); }

        public static void SetFloat(string savedName, float value) { PlayerPrefs.SetFloat(savedName, value); }

        public static void SetString(string savedName, string value) { PlayerPrefs.SetString(savedName, value); }

        // Deletes the saved value, so the file's value holds again.
        public static void ResetToDefault(string key, string fieldName) { PlayerPrefs.DeleteKey(key + "_" + fieldName); }
    }

    // Reads typed values from a record dictionary; a missing value (or no dictionary) gives the
    // type's default and false.
    public static class GDEExtensionMethods
    {
        public static bool TryGetBool(this Dictionary<string, object> dict, string key, out bool value)
        {
            return TryGet(dict, key, out value, o => Convert.ToBoolean(o, CultureInfo.InvariantCulture));
        }

        public static bool TryGetInt(this Dictionary<string, object> dict, string key, out int value)
        {
            return TryGet(dict, key, out value, o => Convert.ToInt32(o, CultureInfo.InvariantCulture));
        }

        public static bool TryGetFloat(this Dictionary<string, object> dict, string key, out float value)
        {
            return TryGet(dict, key, out value, o => Convert.ToSingle(o, CultureInfo.InvariantCulture));
        }

        public static bool TryGetString(this Dictionary<string, object> dict, string key, out string value)
        {
            return TryGet(dict, key, out value, o => Convert.ToString(o, CultureInfo.InvariantCulture));
        }

        // Builds the record of that key and loads it from its dictionary (and saved data).
        public static bool TryGetCustom<T>(this Dictionary<string, object> dict, string key, out T value) where T : IGDEData, new()
        {
            Dictionary<string, object> record;
            value = null;
            if (!TryGet(dict, key, out record, o => o as Dictionary<string, object>) || record == null)
                return false;
            value = new T();
            value.LoadFromDict(key, record);
            return true;
        }

        static bool TryGet<T>(Dictionary<string, object> dict, string key, out T value, Func<object, T> convert)
        {
            object o;
            value = default(T);
            if (dict == null || !dict.TryGetValue(key, out o) || o == null)
                return false;
            value = convert(o);
            return true;
        }
    }
}
