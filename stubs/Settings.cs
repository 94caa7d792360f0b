// Stand-in for Xam.Plugins.Settings (Plugin.Settings, not served here): key/value settings kept as
// JSON in a file under ALSAVEX_DATA.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Stubs;

namespace Plugin.Settings
{
    public class CrossSettings
    {
        public static CrossSettings Current { get; } = new CrossSettings();

        static string FilePath { get { return Path.Combine(Phone.DataFolder, "settings.json"); } }

        /// <summary>
        /// Reads the whole JSON file on every call, where the plugin uses the platform's preference
        /// store.
        /// </summary>
        static Dictionary<string, string> Read()
        {
            return File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
        }

        public string GetValueOrDefault(string key, string defaultValue)
        {
            return Read().TryGetValue(key, out var value) ? value : defaultValue;
        }

        public bool AddOrUpdateValue(string key, string value)
        {
            var values = Read();
            values[key] = value;
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(values));
            return true;
        }
    }
}
