// Stand-in for Xamarin.Essentials.Preferences: values kept in preferences.json under
// FileSystem.AppDataDirectory, read on first use and written at every Set.
using System.IO;
using Newtonsoft.Json.Linq;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        static readonly object sync = new object();
        static JObject values;
        static string loadedPath;

        public static string Get(string key, string defaultValue) => Get<string>(key, defaultValue);

        public static bool Get(string key, bool defaultValue) => Get<bool>(key, defaultValue);

        public static int Get(string key, int defaultValue) => Get<int>(key, defaultValue);

        /// <summary>
        /// Setting null removes the key, so Get answers the default again.
        /// </summary>
        public static void Set(string key, string value) => Set(key, value == null ? null : new JValue(value));

        public static void Set(string key, bool value) => Set(key, new JValue(value));

        public static void Set(string key, int value) => Set(key, new JValue(value));

        static T Get<T>(string key, T defaultValue)
        {
            lock (sync)
            {
                var token = Load()[key];
                return token == null ? defaultValue : token.ToObject<T>();
            }
        }

        static void Set(string key, JToken value)
        {
            lock (sync)
            {
                var store = Load();
                if (value == null)
                {
                    store.Remove(key);
                }
                else
                {
                    store[key] = value;
                }
                File.WriteAllText(loadedPath, store.ToString());
            }
        }

        // Loads again when AppDataDirectory has changed, so each folder keeps its own values.
        static JObject Load()
        {
            var path = Path.Combine(FileSystem.AppDataDirectory, "preferences.json");
            if (values == null || path != loadedPath)
            {
                values = File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : new JObject();
                loadedPath = path;
            }
            return values;
        }
    }
}
