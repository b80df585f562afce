// Stand-in for the Unity engine: PlayerPrefs, kept in a file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public sealed class PlayerPrefs
    {
        static Dictionary<string, string> prefs;
        static string loadedFrom;

        static Dictionary<string, string> Prefs
        {
            get
            {
                string file = FilePath;
                if (prefs == null || loadedFrom != file)
                {
                    loadedFrom = file;
                    prefs = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
                }
                return prefs;
            }
        }

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static void Set(string key, string value)
        {
            Prefs[key] = value;
            File.WriteAllText(loadedFrom, JsonSerializer.Serialize(prefs));
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Prefs.TryGetValue(key, out string v) && v.StartsWith("i:") && int.TryParse(v.Substring(2), out int i) ? i : defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            return Prefs.TryGetValue(key, out string v) && v.StartsWith("s:") ? v.Substring(2) : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, "i:" + value); }

        public static void SetString(string key, string value) { Set(key, "s:" + value); }
    }
}
