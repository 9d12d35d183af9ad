// Stand-in for the Unity engine: PlayerPrefs, kept in Engine.DataFolder/Persistent/PlayerPrefs.json.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;

        static string FilePath { get { return Path.Combine(Engine.DataFolder, "Persistent", "PlayerPrefs.json"); } }

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, JsonElement>();
                    if (File.Exists(FilePath))
                    {
                        try
                        {
                            values = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) ?? values;
                        }
                        catch (JsonException e)
                        {
                            Debug.LogWarning("PlayerPrefs file unreadable: " + e.Message);
                        }
                    }
                }
                return values;
            }
        }

        internal static void Reset() { values = null; }

        static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            // Every set rewrites the whole file at once in this stub. Unity keeps changes in
            // memory and writes them on Save or when the application quits.
            Save();
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            JsonElement e;
            return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v) ? v : defaultValue;
        }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }

        public static float GetFloat(string key, float defaultValue)
        {
            JsonElement e;
            return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }

        public static string GetString(string key, string defaultValue)
        {
            JsonElement e;
            return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key)) Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true }));
        }
    }
}
