// Stand-in for Xamarin.Essentials.Preferences: values persist to preferences.json in StandIn.DataDirectory.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        static readonly object gate = new object();

        static string FilePath => Path.Combine(StandIn.Folder(StandIn.DataDirectory), "preferences.json");

        public static string Get(string key, string defaultValue) => Read(key, defaultValue);

        public static bool Get(string key, bool defaultValue) => Read(key, defaultValue);

        public static int Get(string key, int defaultValue) => Read(key, defaultValue);

        public static void Set(string key, string value) => Write(key, value);

        public static void Set(string key, bool value) => Write(key, value);

        public static void Set(string key, int value) => Write(key, value);

        static T Read<T>(string key, T defaultValue)
        {
            lock (gate)
            {
                return Load().TryGetValue(key, out var value) && value != null
                    ? JsonConvert.DeserializeObject<T>(value)
                    : defaultValue;
            }
        }

        static void Write<T>(string key, T value)
        {
            lock (gate)
            {
                var values = Load();
                // As on a device, setting null removes the key, so Get answers its default again.
                if (value == null)
                    values.Remove(key);
                else
                    values[key] = JsonConvert.SerializeObject(value);
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(values, Formatting.Indented));
            }
        }

        static Dictionary<string, string> Load() =>
            File.Exists(FilePath)
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, string>()
                : new Dictionary<string, string>();
    }
}
