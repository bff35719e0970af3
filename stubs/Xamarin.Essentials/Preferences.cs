// Stand-in for Xamarin.Essentials.Preferences and SecureStorage: values persist to preferences.json and
// securestorage.json in StandIn.DataDirectory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        static readonly object gate = new object();

        const string FileName = "preferences.json";

        public static string Get(string key, string defaultValue) => Read(key, defaultValue);

        public static bool Get(string key, bool defaultValue) => Read(key, defaultValue);

        public static int Get(string key, int defaultValue) => Read(key, defaultValue);

        public static void Set(string key, string value) => Write(key, value);

        public static void Set(string key, bool value) => Write(key, value);

        public static void Set(string key, int value) => Write(key, value);

        public static void Remove(string key) => Write<string>(key, null);

        static T Read<T>(string key, T defaultValue) => Read(FileName, key, defaultValue);

        static void Write<T>(string key, T value) => Write(FileName, key, value);

        internal static T Read<T>(string fileName, string key, T defaultValue)
        {
            lock (gate)
            {
                return Load(fileName).TryGetValue(key, out var value) && value != null
                    ? JsonConvert.DeserializeObject<T>(value)
                    : defaultValue;
            }
        }

        internal static void Write<T>(string fileName, string key, T value)
        {
            lock (gate)
            {
                var values = Load(fileName);
                // As on a device, setting null removes the key, so Get answers its default again.
                if (value == null)
                    values.Remove(key);
                else
                    values[key] = JsonConvert.SerializeObject(value);
                File.WriteAllText(FilePath(fileName), JsonConvert.SerializeObject(values, Formatting.Indented));
            }
        }

        static string FilePath(string fileName) => Path.Combine(StandIn.Folder(StandIn.DataDirectory), fileName);

        static Dictionary<string, string> Load(string fileName) =>
            File.Exists(FilePath(fileName))
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath(fileName))) ?? new Dictionary<string, string>()
                : new Dictionary<string, string>();
    }

    /// <summary>
    /// Stand-in for Xamarin.Essentials.SecureStorage: a device keeps these values encrypted with a key
    /// from its key store; here they go to their own file, securestorage.json, apart from the
    /// preferences.
    /// </summary>
    public static class SecureStorage
    {
        const string FileName = "securestorage.json";

        public static Task<string> GetAsync(string key) => Task.FromResult(Preferences.Read<string>(FileName, key, null));

        public static Task SetAsync(string key, string value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            Preferences.Write(FileName, key, value);
            return Task.CompletedTask;
        }

        public static bool Remove(string key)
        {
            bool had = Preferences.Read<string>(FileName, key, null) != null;
            Preferences.Write<string>(FileName, key, null);
            return had;
        }
    }
}
