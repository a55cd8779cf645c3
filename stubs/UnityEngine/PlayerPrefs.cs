// Stand-in for UnityEngine.PlayerPrefs (headless engine stand-in): kept in PlayerPrefs.json in the data
// folder, written on Save and when the game quits, so that a later run sees this run's saves.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using UnityEngine.Headless;

namespace UnityEngine
{

    public sealed class PlayerPrefs
    {
        // Each value is stored with its type: "i:5", "f:0.5", "s:text".
        static Dictionary<string, string> s_Values;

        /// <summary>
        /// Prefs live in a JSON file in the data folder, unlike Unity, which keeps them in the
        /// platform's own store, such as the registry on Windows.
        /// </summary>
        static string FilePath { get { return Path.Combine(Engine.DataPath, "PlayerPrefs.json"); } }

        internal static void Reset() { s_Values = null; }

        static Dictionary<string, string> Values
        {
            get
            {
                if (s_Values == null)
                {
                    s_Values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, string>()
                        : new Dictionary<string, string>();
                }
                return s_Values;
            }
        }

        static bool TryGet(string key, char type, out string value)
        {
            value = null;
            if (key == null || !Values.TryGetValue(key, out string v) || v.Length < 2 || v[0] != type) return false;
            value = v.Substring(2);
            return true;
        }

        public static void SetInt(string key, int value) { Values[key] = "i:" + value.ToString(CultureInfo.InvariantCulture); }
        public static void SetFloat(string key, float value) { Values[key] = "f:" + value.ToString("R", CultureInfo.InvariantCulture); }
        public static void SetString(string key, string value) { Values[key] = "s:" + (value ?? ""); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            return TryGet(key, 'i', out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            return TryGet(key, 'f', out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            return TryGet(key, 's', out string v) ? v : defaultValue;
        }

        public static bool HasKey(string key) { return key != null && Values.ContainsKey(key); }
        public static void DeleteAll() { Values.Clear(); }

        public static void Save()
        {
            Directory.CreateDirectory(Engine.DataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true }));
        }
    }
}
